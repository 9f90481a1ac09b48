using System;
using System.ComponentModel;

namespace Dratezo.Tools.DataDictionary
{
    /// <summary>
    /// The group a plan belongs to, stored as Plans.PlanGroupId; the description titles its charts.
    /// </summary>
    public enum PlanGroup
    {
        [Description("保险规划")]
        保险类 = 1,

        [Description("退休规划")]
        退休类 = 2,

        [Description("税务规划")]
        税务类 = 3,

        [Description("债务规划")]
        债务类 = 4,

        [Description("教育金规划")]
        教育金类 = 5,

        [Description("投资规划")]
        投资类 = 6,

        [Description("特殊资金规划")]
        特殊资金类 = 7
    }
}
