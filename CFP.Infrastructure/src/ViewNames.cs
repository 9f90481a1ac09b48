/*
 * Lists the application's views, each tagged with a Description text in "Module.View" form; the
 * two untagged flag members bracket the real views.
 */
using System.ComponentModel;
namespace CFP.Infrastructure
{
    public enum ViewNames
    {
        /// <summary>
        /// Zero-valued start marker, so real views number upward from 1: ClientListView is 1 and
        /// ReportManage is 19.
        /// </summary>
        StartViewFlag = 0x00,

        /// <summary>客户管理</summary>
        [Description("Clients.ClientListView")]
        ClientListView,
        /// <summary>
        /// A view's Description text is read through DescriptionAttribute by reflection, not from
        /// the enum value.
        /// </summary>
        [Description("Clients.ClientInformation")]
        ClientInformation,
        [Description("Clients.AssetsInformation")]
        AssetsInformation,
        [Description("Clients.IncomeInformation")]
        IncomeInformation,
        [Description("Clients.Questionnaire")]
        Questionnaire,
        [Description("Clients.FinancialDiagnosis")]
        FinancialDiagnosis,
        [Description("EducationPlan.MainPage")]
        EducationPlan,
        [Description("InvestPlan.MainPage")]
        InvesmentPlan,
        [Description("InsurancePlan.MainPage")]
        InsurancePlan,
        [Description("TaxPlan.MainPage")]
        TaxPlan,
        [Description("RetirePlan.MainPage")]
        RetirementPlan,
        [Description("SpecialPlan.MainPage")]
        OthersPlan,
        [Description("ParamSetting.MainPage")]
        ParamSetting,
        [Description("SolutionManage.MainPage")]
        SolutionManage,
        [Description("FutureCash.MainPage")]
        FutureCash,
        [Description("FutureWealth.MainPage")]
        FutureWealth,
        [Description("OverAllPlan.MainPage")]
        OverAllPlan,
        [Description("PlanView.MainPage")]
        PlanView,
        [Description("ReportManage.MainPage")]
        ReportManage,
        /// <summary>
        /// Marks one past the last view (20 here); inserting views before it shifts its value and
        /// theirs.
        /// </summary>
        EndViewFlag,
    }
}
