using System;
using System.Xml.Linq;
using Dratezo.Entity;

namespace Dratezo.Business
{
    /// <summary>
    /// 财务诊断：当前客户的家庭财务比率、评价和诊断评语。比率为小数（0.35 即 35%），流动性比率为月数。
    /// 理财师修改过的评语存于 ClientComment.AssetComment（&lt;AssetEvaluation&gt;，子元素名同方法名）。
    /// </summary>
    public class AssetEvaluation
    {
        /// <summary>
        /// Each property recomputes from the current client on every read; nothing is cached.
        /// </summary>
        private static double TotalAsset { get { return AssetLiability.GetTotalAsset(); } }
        private static double TotalLiability { get { return AssetLiability.GetTotalLiability(); } }
        private static double NetAsset { get { return TotalAsset - TotalLiability; } }
        private static double Income { get { return IncomeOutcome.GetTotalIncome(); } }
        private static double Outcome { get { return IncomeOutcome.GetTotalOutcome(); } }
        /// <summary>
        /// A client without an asset record counts as all zeros.
        /// </summary>
        private static Asset Asset { get { return ClientData.Get().ClientAsset ?? new Asset(); } }

        /// <summary>清偿比率 = 净资产 / 总资产</summary>
        public static double GetPaymentRatio() { return NetAsset / TotalAsset; }
        /// <summary>资产负债率 = 总负债 / 总资产</summary>
        public static double GetAssetLiabilityRatio() { return TotalLiability / TotalAsset; }
        /// <summary>负债收入比 = 年还款额 / 年收入</summary>
        public static double GetLiabilityIncomeRatio() { return AssetLiability.GetMonthPay() * 12 / Income; }
        /// <summary>储蓄比率 = (年收入 − 年支出) / 年收入</summary>
        public static double GetSaveRatio() { return (Income - Outcome) / Income; }
        /// <summary>投资与净资产比率 = 金融投资资产 / 净资产</summary>
        public static double GetInvestNavRatio() { return AssetLiability.GetInvestAsset(Asset) / NetAsset; }
        /// <summary>流动性比率 = 现金及现金等价物 / 月支出（月数）</summary>
        public static double GetCirculateRatio() { return AssetLiability.GetCashAsset(Asset) / (Outcome / 12); }
        /// <summary>财务自由度 = 年投资及租金收入 / 年支出</summary>
        public static double GetFreedomRatio()
        {
            // A zero outcome gives Infinity or NaN, which GetFreedomRatioComment reports as 数据不足.
            return IncomeOutcome.Sum(ClientData.Get().ClientIncome, "Family", "Invest", "Rental") / Outcome;
        }
        /// <summary>即付比率 = 现金及现金等价物 / 总负债</summary>
        public static double GetSenseRatio() { return AssetLiability.GetCashAsset(Asset) / TotalLiability; }
        /// <summary>保费支出比率 = 年商业保险费 / 年收入；没有收入时为 double.MaxValue。</summary>
        public static double GetInsuranceRatio()
        {
            double income = Income;
            // With no income, this returns MaxValue instead of dividing; Rate reads MaxValue as
            // 数据不足.
            return income == 0 ? double.MaxValue : IncomeOutcome.Sum(ClientData.Get().ClientOutcome, "Family", "Insurance") / income;
        }

        /// <summary>
        /// Example: a ratio of 0.6 is 清偿能力合理 and 0.4 is 清偿能力偏低. An upper bound of double.MaxValue
        /// means there is never a 偏高.
        /// </summary>
        public static string GetPaymentRatioComment() { return Rate(GetPaymentRatio(), 0.5, double.MaxValue, "清偿能力"); }
        public static string GetAssetLiabilityRatioComment() { return Rate(GetAssetLiabilityRatio(), 0, 0.5, "负债水平"); }
        public static string GetLiabilityIncomeRatioComment() { return Rate(GetLiabilityIncomeRatio(), 0, 0.4, "还款压力"); }
        public static string GetSaveRatioComment() { return Rate(GetSaveRatio(), 0.3, double.MaxValue, "储蓄能力"); }
        public static string GetInvestNavRatioComment() { return Rate(GetInvestNavRatio(), 0.5, double.MaxValue, "投资比例"); }
        /// <summary>
        /// Bounds are in months: 2 rates 偏低, 4 rates 合理, 8 rates 偏高.
        /// </summary>
        public static string GetCirculateRatioComment() { return Rate(GetCirculateRatio(), 3, 6, "流动性"); }
        public static string GetFreedomRatioComment()
        {
            double r = GetFreedomRatio();
            if (double.IsNaN(r) || double.IsInfinity(r)) return "数据不足";
            // Exactly 1 already counts as free, since investment and rental income then equal all
            // spending.
            return r >= 1 ? "已实现财务自由" : "尚未实现财务自由";
        }
        public static string GetSenseRatioComment() { return Rate(GetSenseRatio(), 0.7, double.MaxValue, "即时偿债能力"); }
        public static string GetInsuranceRatioComment() { return Rate(GetInsuranceRatio(), 0.05, 0.15, "保障投入"); }

        /// <summary>
        /// 合理 inside [low, high]; 偏低 below, 偏高 above; 数据不足 when a total is zero.
        /// </summary>
        private static string Rate(double value, double low, double high, string subject)
        {
            // A zero total makes a ratio NaN or Infinity. MaxValue is the no-income marker from
            // GetInsuranceRatio.
            if (double.IsNaN(value) || double.IsInfinity(value) || value == double.MaxValue)
                return "数据不足";
            if (value < low) return subject + "偏低";
            if (value > high) return subject + "偏高";
            // Both bounds are inclusive, e.g. 0.5 against [0, 0.5] rates 合理.
            return subject + "合理";
        }

        public static string GetIncomeSourceComment()
        {
            double income = Income;
            if (income == 0) return "数据不足";
            // The share of income from salary and labor. Example: 90000 of 100000 is 0.9, which
            // counts as a single source.
            double salary = IncomeOutcome.Sum(ClientData.Get().ClientIncome, "Family", "Salary", "Labor") / income;
            return salary >= 0.8 ? "收入主要来自工资劳务，来源单一" : "收入来源较多元";
        }

        public static string GetAssetLiabilityComment(bool regenerate)
        {
            // The right side of ?? is evaluated only when no saved text is used, so a saved
            // comment skips every total below.
            return Saved("AssetLiabilityComment", regenerate) ?? string.Format(
                "总资产{0:N0}元，总负债{1:N0}元，净资产{2:N0}元。资产负债率{3:P2}，{4}；清偿比率{5:P2}，{6}。",
                TotalAsset, TotalLiability, NetAsset, GetAssetLiabilityRatio(), GetAssetLiabilityRatioComment(), GetPaymentRatio(), GetPaymentRatioComment());
        }

        public static string GetAssetAllocationComment(bool regenerate)
        {
            Asset a = Asset;
            // Each share is of total assets; P2 prints 0.253 as 25.30%.
            return Saved("AssetAllocationComment", regenerate) ?? string.Format(
                "现金及现金等价物占{0:P2}，实物资产占{1:P2}，金融投资资产占{2:P2}，保障及其他投资占{3:P2}。流动性比率{4:N1}个月，{5}。",
                AssetLiability.GetCashAsset(a) / TotalAsset, (double)(a.House + a.Car + a.ValuableCollection + a.Other) / TotalAsset,
                AssetLiability.GetInvestAsset(a) / TotalAsset, (double)(a.InsuranceCash + a.SocialSecurity + a.HouseInvest + a.Company) / TotalAsset,
                GetCirculateRatio(), GetCirculateRatioComment());
        }

        public static string GetInvestAssetComment(bool regenerate)
        {
            double stock = 0, bond = 0, cash = 0, other = 0;
            RiskEvaluation.GetAssetAllocation(ref stock, ref bond, ref cash, ref other);
            return Saved("InvestAssetComment", regenerate) ?? string.Format(
                "金融投资资产{0:N0}元，投资与净资产比率{1:P2}，{2}。金融资产中股票类占{3:P2}，债券类占{4:P2}，现金类占{5:P2}，其他占{6:P2}。",
                AssetLiability.GetInvestAsset(Asset), GetInvestNavRatio(), GetInvestNavRatioComment(), stock, bond, cash, other);
        }

        public static string GetNonInvestAssetComment(bool regenerate)
        {
            Asset a = Asset;
            return Saved("NonInvestAssetComment", regenerate) ?? string.Format(
                "实物资产：房产{0:N0}元，汽车{1:N0}元，贵重收藏品{2:N0}元，其他{3:N0}元。",
                a.House, a.Car, a.ValuableCollection, a.Other);
        }

        public static string GetIncomeOutcomeComment(bool regenerate)
        {
            return Saved("IncomeOutcomeComment", regenerate) ?? string.Format(
                "家庭年收入{0:N0}元，年支出{1:N0}元，年结余{2:N0}元。储蓄比率{3:P2}，{4}；负债收入比{5:P2}，{6}。",
                Income, Outcome, Income - Outcome, GetSaveRatio(), GetSaveRatioComment(), GetLiabilityIncomeRatio(), GetLiabilityIncomeRatioComment());
        }

        public static string GetIncomeAllocationComment(bool regenerate)
        {
            Income i = ClientData.Get().ClientIncome ?? new Income();
            double income = Income;
            return Saved("IncomeAllocationComment", regenerate) ?? string.Format(
                "工资收入占{0:P2}，租金收入占{1:P2}，劳务收入占{2:P2}，投资收入占{3:P2}，{4}。",
                i.FamilySalary / income, i.FamilyRental / income, i.FamilyLabor / income, i.FamilyInvest / income, GetIncomeSourceComment());
        }

        public static string GetOutcomeAllocationComment(bool regenerate)
        {
            double outcome = Outcome;
            Outcome o = ClientData.Get().ClientOutcome ?? new Outcome();
            // The insurance share adds all three Family insurance columns.
            return Saved("OutcomeAllocationComment", regenerate) ?? string.Format(
                "银行还款占{0:P2}，保险支出占{1:P2}，家庭责任支出占{2:P2}，生活娱乐支出占{3:P2}，日常开销占{4:P2}。",
                o.FamilyBank / outcome, (o.FamilyInsurance + o.FamilyMInsurance + o.FamilyPInsurance) / outcome,
                IncomeOutcome.GetBringupTotal() / outcome, IncomeOutcome.GetEntertainmentTotal() / outcome, IncomeOutcome.GetHomeTotal() / outcome);
        }

        /// <summary>
        /// The advisor's saved comment of that name, unless regenerate is set or none is saved.
        /// </summary>
        private static string Saved(string name, bool regenerate)
        {
            ClientComment comment = ClientData.Get().ClientComment;
            // regenerate forces generated text. So does a missing comment record or a missing
            // AssetComment.
            if (regenerate || comment == null || comment.AssetComment == null)
                return null;
            // Looked up by child name, e.g. <AssetEvaluation><IncomeOutcomeComment>; a missing
            // child falls back to generated text.
            XElement e = comment.AssetComment.Element(name);
            return e == null ? null : e.Value;
        }

        /// <summary>
        /// 保存理财师修改后的诊断评语（当前客户）。
        /// </summary>
        public static void SetComment(XElement comments)
        {
            // The first save inserts a record and caches it on ClientData, so later saves update
            // it. comments replaces the whole element, so it must hold every saved comment.
            ClientData data = ClientData.Get();
            if (data.ClientComment == null)
            {
                ClientComment comment = new ClientComment { ClientId = data.ClientInfo.ClientId, AssetComment = comments };
                ClientCommentDAL.NewClientComment(comment);
                data.ClientComment = comment;
            }
            else
            {
                data.ClientComment.AssetComment = comments;
                ClientCommentDAL.UpdateClientComment(data.ClientComment);
            }
        }
    }
}
