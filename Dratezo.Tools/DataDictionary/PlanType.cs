using System;
using System.ComponentModel;

namespace Dratezo.Tools.DataDictionary
{
    /// <summary>
    /// The kind of a plan, stored as Plans.PlanTypeId (house 14 and car 15 are looked up by
    /// number).
    /// </summary>
    public enum PlanType
    {
        /// <summary>
        /// These numbers are stored as Plans.PlanTypeId, so an existing member must keep its value.
        /// </summary>
        [Description("寿险")]
        InLifeInsurcePlan = 1,

        [Description("医疗险")]
        InMedicalInsurcePlan = 2,

        [Description("意外险")]
        InAccidentInsurcePlan = 3,

        [Description("财产险")]
        InPropertyInsurcePlan = 4,

        [Description("车险")]
        InCarInsurcePlan = 5,

        [Description("退休规划")]
        Retire = 6,

        [Description("投资规划")]
        InvestPlan = 7,

        [Description("子女教育")]
        ChildEducation = 8,

        [Description("进修")]
        FurtherStudy = 9,

        [Description("社保养老金")]
        SocailInsurance = 10,

        [Description("企业年金(DB)")]
        AnnuityDB = 11,

        [Description("企业年金(DC)")]
        AnnuityDC = 12,

        /// <summary>
        /// No member has 13; House and Car are also looked up by their numbers 14 and 15.
        /// </summary>
        [Description("购房")]
        House = 14,

        [Description("购车")]
        Car = 15,

        [Description("税务规划")]
        Tax = 16,

        [Description("消费贷款")]
        ConsumerLoan = 17,

        [Description("抵押贷款")]
        Mortgage = 18,

        [Description("提前还款")]
        Prepay = 19,

        [Description("预算管理")]
        Budget = 20
    }
}
