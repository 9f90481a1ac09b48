using System;
using System.ComponentModel;

namespace Dratezo.Tools.DataDictionary
{
    /// <summary>
    /// How much a plan matters, stored as Plans.Priority.
    /// </summary>
    public enum PlanPriority
    {
        [Description("必须")]
        MustHave = 0,

        [Description("最好有")]
        BetterHave = 1,

        [Description("可删除")]
        CanDelete = 2
    }
}
