using System;
using System.ComponentModel;

namespace Dratezo.Tools.DataDictionary
{
    /// <summary>
    /// A phase of a child's schooling, in the order of the plan XML elements Nursery..Doctor; the
    /// name is stored, the number is the combo index.
    /// </summary>
    public enum EducationPhase
    {
        [Description("幼儿园")]
        幼儿园 = 0,

        [Description("小学")]
        小学 = 1,

        [Description("初中")]
        初中 = 2,

        [Description("高中")]
        高中 = 3,

        [Description("大学")]
        大学 = 4,

        [Description("硕士")]
        硕士 = 5,

        [Description("博士")]
        博士 = 6
    }
}
