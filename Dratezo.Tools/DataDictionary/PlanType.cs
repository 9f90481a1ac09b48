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

        [Description("购房")]
        House = 14,

        [Description("购车")]
        Car = 15
    }
}
