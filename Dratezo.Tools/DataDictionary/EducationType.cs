using System;
using System.ComponentModel;

namespace Dratezo.Tools.DataDictionary
{
    /// <summary>
    /// Where a child studies in one phase; the plan XML stores the name (the default record writes
    /// China and None), the combo its number.
    /// </summary>
    public enum EducationType
    {
        [Description("不就读")]
        None = 0,

        [Description("国内")]
        China = 1,

        [Description("学龄前教育")]
        学龄前教育 = 2,

        [Description("高等教育")]
        高等教育 = 3
    }
}
