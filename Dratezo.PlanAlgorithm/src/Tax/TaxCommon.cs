/*
 * Declares the enums used by the tax code: rate kinds (RateType), the internal FeeType for the
 * kind of figure a calculation yields, the income categories a TaxItem.Type takes (TaxType),
 * donation relief levels and the personal tax strategies. Each member's Description gives its
 * Chinese label.
 */
using System.ComponentModel;

namespace Dratezo.PlanAlgorithm.Tax
{
    public enum RateType
    {
        [Description("通用税率")]
        Normal,

        [Description("劳务报酬")]
        Work,

        [Description("个人所得税")]
        Private,

        [Description("企业所得税")]
        Company,

        [Description("金融投资所得税")]
        Invest
    }

    /// <summary>
    /// 税费类型
    /// </summary>
    internal enum FeeType
    {
        [Description("税后余额")]
        Balance,

        [Description("纳税额")]
        Fee,

        [Description("应纳税所得额")]
        Tax,

        [Description("税率")]
        Rate
    }

    /// <summary>
    /// 个人所得税的收入类型
    /// </summary>
    public enum TaxType
    {
        /// <summary>
        /// FamilyIncomeAverage balances only Salary, WorkReward, LeaseOutProperty, Bonus and
        /// AuthorRemuneration between spouses.
        /// </summary>
        [Description("工资、薪金所得")]
        Salary,
        
        [Description("年终奖")]
        Bonus,
        
        [Description("个体工商户生产、经营所得")]
        Business,
        
        [Description("对企事业单位的承包经营、承租经营所得")]
        Enterprise,
        
        [Description("劳务报酬所得")]
        WorkReward,

        [Description("稿酬所得")]
        AuthorRemuneration,

        [Description("特许权使用所得")]
        Royalty,

        [Description("利息")]
        Interest,

        [Description("股息")]
        StockDividend,

        [Description("红利")]
        NormalDividend,

        [Description("资本利得")]
        CapitalIncome,

        [Description("财产租赁所得")]
        LeaseOutProperty,

        [Description("财产转让所得")]
        TransferProperty,

        [Description("偶然所得（如：中奖、中彩）")]
        Occasionally,

        [Description("被确定征税的其他部分")]
        Other
    }

    public enum DonationType
    {
        [Description("不享受优惠")]
        None,

        [Description("享受部分优惠")]
        Thirty,

        [Description("全免税")]
        All
    }

    /// <summary>
    /// FamilyIncomeTax and the family strategies in this code use DonationSourceAllocate,
    /// WorkRewardSplit and WorkSalaryOptimize, but not DonationSplit.
    /// </summary>
    public enum PersonalTaxStrategyType
    {
        [Description("捐款多次化")]
        DonationSplit,

        [Description("捐款来源重分配")]
        DonationSourceAllocate,

        [Description("劳务报酬多次化")]
        WorkRewardSplit,

        [Description("劳务报酬和工资最优化")]
        WorkSalaryOptimize
    }
}
