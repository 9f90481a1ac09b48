using System;
using System.ComponentModel;

namespace Dratezo.Tools.DataDictionary
{
    /// <summary>
    /// The pages of a plan report, combined as flags; the names become element names of the report
    /// settings.
    /// </summary>
    [Flags]
    public enum PlanReportPage
    {
        [Description("规划图表")]
        PlanCharts = 1,

        [Description("基本信息")]
        BasicInformation = 2,

        [Description("资产评估")]
        AssetEvaluation = 4,

        [Description("规划方案")]
        Planning = 8,

        [Description("总结")]
        Summary = 16,

        [Description("免责声明")]
        Disclaimers = 32,

        [Description("财务参数")]
        FinancialParam = 64,

        [Description("现金流量表")]
        CashFlowTable = 128
    }
}
