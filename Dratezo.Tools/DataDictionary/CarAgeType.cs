using System;
using System.ComponentModel;

namespace Dratezo.Tools.DataDictionary
{
    /// <summary>
    /// The age of an insured car; the combo index is cast to it and stored.
    /// </summary>
    public enum CarAgeType
    {
        [Description("1年以下")]
        LessThanOne = 0,

        [Description("1-2年")]
        OneToTwo = 1,

        [Description("2-6年")]
        TwoToSix = 2,

        [Description("6年以上")]
        MoreThanSix = 3
    }
}
