using System.ComponentModel;

namespace Veldedex.Tools.DataType {
    #region 客户组合属性
    /// <summary>
    /// Values are stored as integers; the Description attribute holds the text shown to users.
    /// </summary>
    public enum PortfolioAttribute {
        [Description("私有")]
        None = 0,

        [Description("允许网站查看")]
        View = 1,

        [Description("允许别人发表评论")]
        Comment = 2
    };
    #endregion

    #region 报告类型
    public enum REPORTTYPE
    {
        [Description("--")]
        None = 0,

        [Description("风险评估报告")]
        Risk = 1,

        [Description("组合透视报告")]
        Xray = 2,

        [Description("客户整体报告")]
        Portfolio = 3,

        [Description("基金报告")]
        Funds = 4,

        [Description("用户自定义报告")]
        UserDefined = 5
    }
    #endregion

    #region 交易类型
    /// <summary>
    /// 交易类型
    /// </summary>
    public enum TRANSACTIONTYPE { 
        /// <summary>
        /// Delete is 0, so an uninitialised TRANSACTIONTYPE reads as Delete.
        /// </summary>
        [Description("删除")]
        Delete = 0,

        [Description("观察")]
        Watch = 1,

        [Description("申购")]
        SG = 2,

        [Description("认购")]
        RG = 3,

        [Description("赎回")]
        SH = 4,

        [Description("买入")]
        Buy = 5,

        [Description("卖出")]
        Sell = 6,

        [Description("分红")]
        Dividend = 7,

        [Description("拆分")]
        Split = 8,

        [Description("分红再投资")]
        Reinvest = 9,

        [Description("定投")]
        RegularInvest = 10
    };

    #endregion

    #region 报告自动发送频率
    public enum ReportRssFrequency { 
        [Description("月末")]
        EveryMonth = 0,

        [Description("季度末")]
        EveryQuarter = 1
    };
    #endregion
}
