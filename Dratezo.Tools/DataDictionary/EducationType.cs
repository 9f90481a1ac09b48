using System;
using System.ComponentModel;

namespace Dratezo.Tools.DataDictionary
{
    /// <summary>
    /// Where a child studies in one phase: a place of the Education fee table (China, Abroad) or
    /// None; the plan XML stores the name (the default record writes China and None), the combo its
    /// number. 学龄前教育 and 高等教育 are CboEduFormatter's fallbacks, no place, so not offered.
    /// </summary>
    public enum EducationType
    {
        [Description("不就读")]
        None = 0,

        [Description("国内")]
        China = 1,

        [Description("国外")]
        Abroad = 2,

        学龄前教育 = 3,

        高等教育 = 4
    }
}
