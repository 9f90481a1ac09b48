using System;
using System.ComponentModel;

namespace Dratezo.Tools.DataDictionary
{
    /// <summary>
    /// How a life-insurance premium is paid. The name goes to the premium procedures and matches
    /// the LifeFee columns; the number is stored in plan XML.
    /// </summary>
    public enum InsurancePayMethod
    {
        [Description("趸缴")]
        OneTime = 0,

        [Description("3年缴")]
        Pay3Year = 1,

        [Description("5年缴")]
        Pay5Year = 2,

        [Description("10年缴")]
        Pay10Year = 3,

        [Description("15年缴")]
        Pay15Year = 4,

        [Description("20年缴")]
        Pay20Year = 5,

        [Description("缴至退休")]
        UntillRetire = 6
    }
}
