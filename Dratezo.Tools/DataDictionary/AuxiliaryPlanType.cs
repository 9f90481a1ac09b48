using System;
using System.ComponentModel;

namespace Dratezo.Tools.DataDictionary
{
    /// <summary>
    /// The risk style of an extra retirement saving; its description is stored in the plan XML.
    /// </summary>
    public enum AuxiliaryPlanType
    {
        [Description("保守型")]
        保守型 = 0,

        [Description("稳健型")]
        稳健型 = 1,

        [Description("进取型")]
        进取型 = 2
    }
}
