using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Dratezo.Entity;

namespace Dratezo.Business
{
    /// <summary>
    /// 风险测评：当前客户的问卷结果、风险承受能力和推荐资产配置（比例为小数）。
    /// </summary>
    public class RiskEvaluation
    {
        /// <summary>
        /// 当前客户该版本问卷的最新结果；没有时两者为 null。
        /// </summary>
        public static void GetResult(int version, ref QuestionResult questionResult, ref RiskResult riskResult)
        {
            RiskDAL.GetResult(ClientData.Get().ClientInfo.ClientId, version, ref questionResult, ref riskResult);
        }

        /// <summary>
        /// 保存问卷和测评结果；a result already stored (ResultId above 0) is updated. The stored
        /// capacity and recommended mix (*_Default) are those for the stored attitude (CalcResult).
        /// </summary>
        public static void SaveResult(ref QuestionResult questionResult, ref RiskResult riskResult)
        {
            // CalcResult recomputes capacity from the client data as it is at save time. Only the
            // capacity and the *_Default values are copied back, so the caller's RiskAttitude is
            // kept as given.
            RiskResult recommended = CalcResult(riskResult.RiskAttitude);
            riskResult.RiskCapacity = recommended.RiskCapacity;
            riskResult.Stock_Default = recommended.Stock_Default;
            riskResult.Bond_Default = recommended.Bond_Default;
            riskResult.Cash_Default = recommended.Cash_Default;
            riskResult.Other_Default = recommended.Other_Default;
            RiskDAL.SaveResult(questionResult, riskResult);
        }

        /// <summary>
        /// 推荐配置：程序目录下 config\assetallocation.xml 的风险矩阵中，风险承受能力（GetRiskCapacity）和
        /// 风险态度（问卷得分）都落在其范围（含两端）内的那一格（风险矩阵标红的同一格）的配置。
        /// </summary>
        public static RiskResult CalcResult(int score)
        {
            int capacity = GetRiskCapacity();
            // The matrix file is read on every call. First throws when no cell covers both values,
            // so the cells must cover every capacity from 0 to 100 and every attitude score. Where
            // cells overlap, the first in document order wins.
            XElement cell = XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config", "assetallocation.xml"))
                .Descendants("AssetAllocation").First(c => Holds(c.Element("RiskCapacity"), capacity) && Holds(c.Element("RiskAttitude"), score));
            RiskResult result = new RiskResult();
            result.RiskCapacity = (short)capacity;
            result.RiskAttitude = (short)score;
            result.Stock_Default = (decimal)cell.Element("Stock_Default");
            result.Bond_Default = (decimal)cell.Element("Bond_Default");
            result.Cash_Default = (decimal)cell.Element("Cash_Default");
            result.Other_Default = (decimal)cell.Element("Other_Default");
            return result;
        }

        private static bool Holds(XElement range, int score)
        {
            // Both bounds are inclusive. A missing range element or Min/Max attribute throws
            // instead of failing the match.
            return score >= (int)range.Attribute("Min") && score <= (int)range.Attribute("Max");
        }

        /// <summary>
        /// 风险承受能力（0–100）：年龄 50 分（25 岁及以下满分，每大一岁减 1 分），置业 10 分（有房无房贷
        /// 10，有房有房贷 6，无房 2），储蓄比率 10 分（30% 及以上满分），金融投资资产占金融资产的比例
        /// 30 分。
        /// </summary>
        public static int GetRiskCapacity()
        {
            ClientData data = ClientData.Get();
            // Only calendar years count, so the birthday within the year is ignored. Age 30 gives
            // 75 − 30 = 45 points, and 75 or over gives 0.
            int age = DateTime.Today.Year - data.ClientInfo.ClientBirth.Year;
            double score = Math.Max(0, Math.Min(50, 75 - age));
            Asset asset = data.ClientAsset;
            if (asset != null && asset.House > 0)
                score += AssetLiability.GetTotalLiability() > 0 ? 6 : 10;
            else
                score += 2;
            double income = IncomeOutcome.GetTotalIncome();
            if (income > 0)
                score += Math.Max(0, Math.Min(10, (income - IncomeOutcome.GetTotalOutcome()) / income / 0.3 * 10));
            double financial = AssetLiability.GetFinancialAsset();
            if (financial > 0)
                score += AssetLiability.GetInvestAsset(asset) / financial * 30;
            // Math.Round rounds halves to even, so 12.5 becomes 12.
            return (int)Math.Round(score);
        }

        /// <summary>
        /// 当前金融资产的配置：股票（股票、股票及混合基金）、债券（债券、债券基金、一年以上定期）、
        /// 现金（现金及现金等价物）、其他（期货、黄金）；没有金融资产时都为 0。
        /// </summary>
        public static void GetAssetAllocation(ref double stock, ref double bond, ref double cash, ref double other)
        {
            double[] mix = GetAssetAllocation(ClientData.Get().ClientAsset);
            stock = mix[0]; bond = mix[1]; cash = mix[2]; other = mix[3];
        }

        internal static double[] GetAssetAllocation(Asset a)
        {
            double total = a == null ? 0 : AssetLiability.GetCashAsset(a) + AssetLiability.GetInvestAsset(a);
            // With no asset row or zero holdings, four zeros are returned instead of NaN shares.
            if (total == 0)
                return new double[4];
            // The order is stock, bond, cash, other, which the public overload reads by index.
            return new[] { (double)(a.Stock + a.EquityFund + a.BalanceFund) / total, (double)(a.Bond + a.BondFund + a.DepositG1Year) / total,
                AssetLiability.GetCashAsset(a) / total, (double)(a.Future + a.Gold) / total };
        }
    }
}
