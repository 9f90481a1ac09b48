using System;
using System.ComponentModel;

namespace Dratezo.Tools.DataDictionary
{
    /// <summary>
    /// How a loan is paid back, stored as a number in the plan XML.
    /// </summary>
    public enum PayBackMethod
    {
        [Description("等额本息")]
        AverageCapitalPlusInterest = 0
    }
}
