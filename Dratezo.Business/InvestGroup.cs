using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Dratezo.Entity;
using Dratezo.Tools.DataDictionary;

namespace Dratezo.Business
{
    /// <summary>
    /// The investment plan: the client's mix of stock, bond, cash and other assets, the
    /// efficient frontier of those four classes (long only), and the return the chosen mix gives
    /// the cash-flow projection.
    /// </summary>
    public class InvestGroup : BusinessPlanGroup
    {
        private static readonly string[] Classes = { "Stock", "Bond", "Cash", "Other" };
        /// <summary>
        /// The financial assets held, each at its expected return in the Financial parameters: the
        /// element of its name (the class's Return for Stock, Bond and Cash), Future at Other's.
        /// </summary>
        private static readonly string[] Items = { "Cash", "Cash1Year", "MoneyFund", "Cash1YearForeign", "Deposit1Year", "Deposit2Year",
            "Deposit3Year", "Deposit5Year", "Bond", "BondFund", "BalanceFund", "EquityFund", "Stock", "Gold", "Future" };
        private const double Step = 0.02;
        /// <summary>
        /// A frontier point is within the client's loss limit when its return less 1.645 standard
        /// deviations (a 5% one-sided loss) is not below it.
        /// </summary>
        private const double LossZ = 1.645;

        private double[] _returns;
        private double[,] _cov;
        private List<double[]> _frontier = new List<double[]>();

        public InvestGroup()
            : base(PlanGroup.投资类)
        {
        }

        public XElement GetInvestPlan() { return GetPlan(PlanType.InvestPlan, FamilyMember.Client); }
        public void SetInvestPlan(XElement plan) { SetPlan(PlanType.InvestPlan, FamilyMember.Client, CashItem.比例投资, plan); }

        /// <summary>
        /// Shares of the client's financial assets now held in stock, bond, cash and other
        /// (RiskEvaluation.GetAssetAllocation).
        /// </summary>
        public static void GetAssetAllocation(ref double stock, ref double bond, ref double cash, ref double other)
        {
            RiskEvaluation.GetAssetAllocation(ref stock, ref bond, ref cash, ref other);
        }

        /// <summary>
        /// The client's investable (financial) assets in yuan: cash and equivalents plus financial
        /// investments, as AssetLiability counts them.
        /// </summary>
        internal static double GetFinancialAssets(Asset asset)
        {
            return asset == null ? 0 : AssetLiability.GetCashAsset(asset) + AssetLiability.GetInvestAsset(asset);
        }

        /// <summary>
        /// Reads the classes' expected returns, standard deviations and correlations (Financial
        /// parameters: Stock, Bond, Cash and Other elements with Return and Std, and Correlation
        /// rows) and keeps the efficient frontier of the long-only mixes in steps of 2%.
        /// </summary>
        public void ReCalcFrontier()
        {
            LoadClasses();

            var mixes = new List<double[]>();
            int n = (int)Math.Round(1 / Step);
            for (int a = 0; a <= n; a++)
                for (int b = 0; a + b <= n; b++)
                    for (int c = 0; a + b + c <= n; c++)
                        mixes.Add(new[] { a * Step, b * Step, c * Step, (n - a - b - c) * Step });
            // Walking from the least risky mix up, a mix is efficient when it returns more than
            // every less risky one.
            _frontier = new List<double[]>();
            double best = double.NegativeInfinity;
            foreach (var point in mixes.Select(m => new[] { GetStd(m), GetReturn(m), m[0], m[1], m[2], m[3] }).OrderBy(p => p[0]).ThenByDescending(p => p[1]))
            {
                if (point[1] > best + 1e-12)
                {
                    _frontier.Add(point);
                    best = point[1];
                }
            }
        }

        private void LoadClasses()
        {
            XElement financial = ParamManager.Get(ParamType.Financial);
            _returns = Classes.Select(c => (double)financial.Element(c).Element("Return")).ToArray();
            double[] std = Classes.Select(c => (double)financial.Element(c).Element("Std")).ToArray();
            var rows = financial.Element("Correlation").Elements("Row").Select(r => r.Value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)).ToList();
            _cov = new double[4, 4];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    _cov[i, j] = double.Parse(rows[i][j], System.Globalization.CultureInfo.InvariantCulture) * std[i] * std[j];
        }

        /// <summary>
        /// Expected yearly return of a mix of the four classes.
        /// </summary>
        internal static double GetReturn(double stock, double bond, double cash, double other)
        {
            var group = new InvestGroup();
            group.LoadClasses();
            return group.GetReturn(new[] { stock, bond, cash, other });
        }

        /// <summary>
        /// Standard deviation of the current client's planned mix (CurStd), else of the mix held.
        /// </summary>
        internal static double GetStdDev()
        {
            InvestGroup group = ClientData.Get().InvestGroup;
            XElement plan = group.GetInvestPlan();
            if (plan != null && plan.HasElements && (double)plan.Element("CurStd") != 0)
                return (double)plan.Element("CurStd");
            group.LoadClasses();
            return group.GetStd(RiskEvaluation.GetAssetAllocation(ClientData.Get().ClientAsset));
        }

        private double GetReturn(double[] mix)
        {
            return mix.Select((w, i) => w * _returns[i]).Sum();
        }

        private double GetStd(double[] mix)
        {
            double variance = 0;
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    variance += mix[i] * mix[j] * _cov[i, j];
            return Math.Sqrt(Math.Max(variance, 0));
        }

        /// <summary>
        /// The frontier as (standard deviation, return) rows, least risky first.
        /// </summary>
        public double[,] GetFrontier()
        {
            var result = new double[_frontier.Count, 2];
            for (int i = 0; i < _frontier.Count; i++)
            {
                result[i, 0] = _frontier[i][0];
                result[i, 1] = _frontier[i][1];
            }
            return result;
        }

        /// <summary>
        /// The stock, bond, cash and other shares of each frontier point.
        /// </summary>
        public double[][] GetWeight()
        {
            return _frontier.Select(p => new[] { p[2], p[3], p[4], p[5] }).ToArray();
        }

        public double GetRiskFreeRate()
        {
            return _returns[2];
        }

        private double[] GetBest()
        {
            return _frontier.OrderByDescending(p => (p[1] - GetRiskFreeRate()) / p[0]).First();
        }

        /// <summary>
        /// Standard deviation of the frontier point with the best return per unit of risk over
        /// the risk-free (cash) rate.
        /// </summary>
        public double GetFrontierBestX() { return GetBest()[0]; }
        public double GetFrontierBestY() { return GetBest()[1]; }

        public double GetAssetInvestReturn() { return GetHeldReturn(ClientData.Get().ClientAsset); }
        public double GetAssetInvestStd() { return GetStd(RiskEvaluation.GetAssetAllocation(ClientData.Get().ClientAsset)); }

        /// <summary>
        /// The mix the client's risk test recommends (RiskResult *_Default shares), or NaN
        /// without a test.
        /// </summary>
        private double[] GetRiskMix()
        {
            QuestionResult qr = null;
            RiskResult rr = null;
            RiskDAL.GetResult(ClientData.Get().ClientInfo.ClientId, 1, ref qr, ref rr);
            if (rr == null)
                return null;
            double[] mix = { (double)rr.Stock_Default, (double)rr.Bond_Default, (double)rr.Cash_Default, (double)rr.Other_Default };
            double total = mix.Sum();
            return total > 0 ? mix.Select(m => m / total).ToArray() : null;
        }

        public double GetRiskReturn()
        {
            double[] mix = GetRiskMix();
            return mix == null ? double.NaN : GetReturn(mix);
        }

        public double GetRiskStd()
        {
            double[] mix = GetRiskMix();
            return mix == null ? double.NaN : GetStd(mix);
        }

        /// <summary>
        /// The range of standard deviations of the frontier points whose 5% loss stays within the
        /// lowest return the client accepts; NaN when no point does.
        /// </summary>
        public void GetLossRateRange(double minReturn, ref double minStd, ref double maxStd)
        {
            var within = _frontier.Where(p => p[1] - LossZ * p[0] >= minReturn).Select(p => p[0]).ToList();
            minStd = within.Count == 0 ? double.NaN : within.Min();
            maxStd = within.Count == 0 ? double.NaN : within.Max();
        }

        /// <summary>
        /// The yearly return the planned mix (CurReturn) earns, or the current mix's when there
        /// is no plan or it is left out.
        /// </summary>
        internal double GetPlannedReturn(ClientData data, bool usePlan)
        {
            XElement plan = GetInvestPlan();
            if (usePlan && plan != null && plan.HasElements && (double)plan.Element("CurReturn") != 0)
                return (double)plan.Element("CurReturn");
            return GetHeldReturn(data.ClientAsset);
        }

        /// <summary>
        /// The yearly return of the financial assets held, the fixed deposits (DepositG1Year) by
        /// their terms.
        /// </summary>
        private static double GetHeldReturn(Asset a)
        {
            double total = GetFinancialAssets(a);
            if (total == 0)
                return 0;
            XElement financial = ParamManager.Get(ParamType.Financial);
            return Items.Sum(n =>
            {
                XElement item = financial.Element(n == "Future" ? "Other" : n);
                return Convert.ToDouble(typeof(Asset).GetProperty(n).GetValue(a, null)) * (double)(item.Element("Return") ?? item);
            }) / total;
        }
    }
}
