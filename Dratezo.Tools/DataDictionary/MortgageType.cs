using System;
using System.ComponentModel;

namespace Dratezo.Tools.DataDictionary
{
    /// <summary>
    /// What a mortgage is on, stored as a number in the plan XML.
    /// </summary>
    public enum MortgageType
    {
        [Description("房产")]
        Real = 0,

        [Description("汽车")]
        Car = 1
    }
}
