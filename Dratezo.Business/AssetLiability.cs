/*
 * Keeps the current client's asset and liability records in ClientData and derives the totals
 * shown on the pages from them. NewAssetLiability and the two update methods pass those records to
 * AssetLiabilityDAL. The loan names in Loans are read from a Liability by reflection through
 * Value, so each total sums whichever properties the list names. GetTotalAsset and
 * GetFinancialAsset build on the cash and investment sums.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Dratezo.Entity;
using Dratezo.PlanAlgorithm;
using Dratezo.Tools.DataDictionary;

namespace Dratezo.Business
{
    /// <summary>
    /// 资产负债：保存当前客户的资产和负债，以及诊断和各页面用到的合计。
    /// </summary>
    public class AssetLiability
    {
        /// <summary>
        /// 贷款：余额字段名；各自有 名称+Years（剩余年数）和 名称+Rate（年利率，百分数，资产页“利率(%)”）。
        /// OtherDebt is not a loan here: the callers add it to the total themselves.
        /// </summary>
        private static readonly List<string> Loans = new List<string> { "ProvidentFund", "CreditCardLoan", "OtherLoan" };

        /// <summary>
        /// The list gains HouseLoan1 to HouseLoan10 and ConsumerLoan1 to ConsumerLoan10, giving 23
        /// names before any total is computed.
        /// </summary>
        static AssetLiability()
        {
            for (int i = 1; i <= 10; i++)
            {
                Loans.Add("HouseLoan" + i);
                Loans.Add("ConsumerLoan" + i);
            }
        }

        /// <summary>
        /// Stores a new asset and liability pair; they become the current client's.
        /// </summary>
        public static void NewAssetLiability(Asset asset, Liability liability)
        {
            // The records are stored first and only then become the current client's, so a failing
            // store leaves ClientData unchanged.
            AssetLiabilityDAL.NewAssetLiabilitiy(asset, liability);
            ClientData.Get().ClientAsset = asset;
            ClientData.Get().ClientLiability = liability;
        }

        public static void UpdateAsset()
        {
            AssetLiabilityDAL.UpdateAsset(ClientData.Get().ClientAsset);
        }

        public static void UpdateLiabilitiy()
        {
            AssetLiabilityDAL.UpdateLiabilitiy(ClientData.Get().ClientLiability);
        }

        /// <summary>
        /// 现金及现金等价物。
        /// </summary>
        internal static double GetCashAsset(Asset a)
        {
            return (double)(a.Cash + a.Cash1Year + a.MoneyFund + a.Cash1YearForeign);
        }

        /// <summary>
        /// 金融投资资产：一年以上定期、债券、基金、股票、期货、黄金。
        /// </summary>
        internal static double GetInvestAsset(Asset a)
        {
            return (double)(a.DepositG1Year + a.Bond + a.BondFund + a.BalanceFund + a.EquityFund + a.Stock + a.Future + a.Gold);
        }

        /// <summary>
        /// 总资产：资产页上的全部项目（现金类、实物、金融投资、保障及其他投资、其他债权）。
        /// </summary>
        public static double GetTotalAsset()
        {
            return GetTotalAsset(ClientData.Get().ClientAsset);
        }

        internal static double GetTotalAsset(Asset a)
        {
            if (a == null)
                return 0;
            // Cash and investment sums are reused here, so a field added to either one also counts
            // toward the total asset.
            return GetCashAsset(a) + GetInvestAsset(a) + (double)(a.House + a.Car + a.ValuableCollection + a.Other
                + a.InsuranceCash + a.SocialSecurity + a.HouseInvest + a.Company + a.OtherClaims);
        }

        /// <summary>
        /// 金融资产：现金及现金等价物加金融投资资产。
        /// </summary>
        public static double GetFinancialAsset()
        {
            Asset a = ClientData.Get().ClientAsset;
            // With no current asset record both financial and total assets are reported as 0.
            return a == null ? 0 : GetCashAsset(a) + GetInvestAsset(a);
        }

        /// <summary>
        /// 总负债：各项贷款余额（不含其他债务 OtherDebt）。
        /// </summary>
        public static double GetTotalLiability()
        {
            Liability l = ClientData.Get().ClientLiability;
            double total = 0;
            if (l != null)
                foreach (string loan in Loans)
                    total += (double)Value(l, loan);
            return total;
        }

        /// <summary>
        /// 月还款额：每笔贷款（含其他债务）按等额本息在剩余年限内还清（LoanCommand.GetMonthPay）。
        /// </summary>
        public static double GetMonthPay()
        {
            Liability l = ClientData.Get().ClientLiability;
            double total = 0;
            if (l == null)
                return 0;
            // A copy of Loans gets OtherDebt, so the shared static list is not changed and
            // GetTotalLiability still leaves it out.
            foreach (string loan in new List<string>(Loans) { "OtherDebt" })
            {
                double amount = (double)Value(l, loan);
                // Remaining years become months, for example 20 years gives 240.
                int months = (int)Value(l, loan + "Years") * 12;
                if (amount == 0 || months == 0)
                    continue;
                // The rate is stored as a percentage, so 4.9 is passed as 0.049; an entry with no
                // balance or no remaining years adds nothing.
                total += LoanCommand.GetMonthPay(amount, (double)Value(l, loan + "Rate") / 100, months, 0, PayBackMethod.AverageCapitalPlusInterest);
            }
            return total;
        }

        private static decimal Value(Liability l, string name)
        {
            // Every name passed must be a public property of Liability, or GetProperty returns
            // null and this line throws.
            object v = typeof(Liability).GetProperty(name).GetValue(l, null);
            // A null property value counts as 0, so blank fields add nothing to either total.
            return v == null ? 0 : Convert.ToDecimal(v);
        }
    }
}
