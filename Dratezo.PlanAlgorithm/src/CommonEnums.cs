/*
 * Declares the enumerations shared by the planning code, plus the CommandResult record a command
 * returns. Most enum members carry a System.ComponentModel.Description attribute with the Chinese
 * label to show for them. The members of ParameterType, PropertyInsuranceType,
 * PropertyInsuranceYear and ConstructionLevel carry no attribute.
 */
using Dratezo.Tools.DataDictionary;

namespace Dratezo.PlanAlgorithm
{
    /// <summary>
    /// 定义用户参数类型
    /// </summary>
    public enum ParameterType
    {
        /// <summary>
        /// CarInsurance is pinned to 0, so the members after it take 1 to 5 in declaration order;
        /// reordering them changes their numeric values.
        /// </summary>
        CarInsurance = 0,

        PersonalIncomeTax,

        SocailInsurance,

        LifeInsurance,

        CashFlow,

        TaxRate
    }

    public enum CarClass
    {
        [System.ComponentModel.Description("家庭自用车")]
        PrivateCars,

        [System.ComponentModel.Description("非营业货车")]
        NonBusinessTruck,

        [System.ComponentModel.Description("摩托车")]
        MotorCycle
    }

    public enum CarInsuranceType
    {
        [System.ComponentModel.Description("交通事故责任强制保险")]
        TrafficCompulsoryInsurance,

        [System.ComponentModel.Description("第三者责任险")]
        ThirdPartyLiabilityInsurance,

        [System.ComponentModel.Description("车辆损失险")]
        CarDamageInsurance,

        [System.ComponentModel.Description("车身玻璃单独破碎险")]
        BreakageOfGlassInsurance,

        [System.ComponentModel.Description("车辆盗抢险")]
        TheftProtectionInsurance
    }

    public enum CarProducingPlace
    {
        [System.ComponentModel.Description("国产")]
        Local,

        [System.ComponentModel.Description("进口")]
        Import
    }

    /// <summary>
    /// The ordinals run 0 to 6 and are not the limits themselves; the amount exists only as the
    /// Description string. For example, Fifty has ordinal 3 but description "50".
    /// </summary>
    public enum InsuranceLimit
    {
        [System.ComponentModel.Description("5")]
        Five,

        [System.ComponentModel.Description("10")]
        Ten,

        [System.ComponentModel.Description("20")]
        Twenty,

        [System.ComponentModel.Description("50")]
        Fifty,

        [System.ComponentModel.Description("100")]
        Hundred,

        [System.ComponentModel.Description("500")]
        FiveHundred,

        [System.ComponentModel.Description("1000")]
        Thousand
    }

    /// <summary>
    /// 物业投保类型
    /// </summary>
    public enum PropertyInsuranceType
    {
        Normal,

        All
    }

    /// <summary>
    /// 物业投保年限
    /// </summary>
    public enum PropertyInsuranceYear
    {
        One,

        Three,

        Five
    }

    /// <summary>
    /// 定义建筑等级
    /// </summary>
    public enum ConstructionLevel
    {
        One,

        Two,
        
        Three
    }
    
    /// <summary>
    /// 命令执行后返回参数
    /// </summary>
    public struct CommandResult 
    {
        /// <summary>
        /// CommandResult is a struct, so assigning it copies every field; changing a field on a
        /// copy leaves the returned value untouched.
        /// </summary>
        public string CommandName;

        public CashItem commandItem;

        public int Year;

        public double Cash;

        public double FixedAsset;

        public double Debt;
    }
}
