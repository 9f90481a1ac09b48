using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Dratezo.Entity;
using Dratezo.PlanAlgorithm;
using Dratezo.Tools.DataDictionary;

namespace Dratezo.Business
{
    /// <summary>
    /// 规划统筹: what-if adjustments of the client's current plans (delay retirement or consumption,
    /// sell assets, borrow, budget, riskier investment). They change copies of the plans and add
    /// cash-flow commands; "before" lists come from the plans as saved, "after" lists from the copies.
    /// </summary>
    public class PlanAdjust
    {
        /// <summary>
        /// 最保守的债务: total debts stay within this share of total assets.
        /// </summary>
        private const double MaxDebtRatio = 0.5;
        /// <summary>
        /// Share of all assets that one AddRiskInvest step moves from cash and bonds to stock.
        /// </summary>
        private const double RiskStep = 0.1;

        private readonly List<Plan> _plans;
        private List<Plan> _adjusted;
        private Dictionary<FamilyMember, int> _retireAges;
        private XElement _sellPlan;
        private PlanCalc _before, _after;

        public PlanAdjust()
        {
            _plans = PlanDAL.GetClientPlans(Client.ClientId, null);
            UndoAdjust();
        }

        private static Client Client
        {
            get { return ClientData.Get().ClientInfo; }
        }

        public void UndoAdjust()
        {
            _adjusted = _plans.Select(p => new BusinessPlan(p).ToPlan()).ToList();
            _retireAges = new Dictionary<FamilyMember, int>();
            _sellPlan = null;
            _after = null;
        }

        #region 统筹前后
        private PlanCalc Calc(bool beforeAdjust)
        {
            if (beforeAdjust)
                return _before ?? (_before = new PlanCalc(_plans));
            if (_after == null)
            {
                var commands = new List<CashFlowCommand>();
                List<Plan> plans = _adjusted;
                if (_sellPlan != null)
                {
                    commands.Add(GetSellCommand(_sellPlan));
                    plans = GetRepayments(_sellPlan);
                }
                _after = new PlanCalc(plans, commands, _retireAges);
            }
            return _after;
        }

        public List<double> GetNAVList(bool beforeAdjust) { return Calc(beforeAdjust).GetNAVList(); }
        public List<double> GetTNAList(bool beforeAdjust) { return Calc(beforeAdjust).GetTNAList(); }
        public List<double> GetIncomeList(bool beforeAdjust) { return Calc(beforeAdjust).GetIncomeList(); }
        public List<double> GetOutcomeList(bool beforeAdjust) { return Calc(beforeAdjust).GetOutcomeList(); }
        public Dictionary<int, List<DebtItem>> GetAllDebt(bool beforeAdjust) { return Calc(beforeAdjust).GetAllDebt(); }
        #endregion

        #region 推迟退休
        private RetireGroup GetRetireGroup()
        {
            var retire = new RetireGroup();
            retire.Load(_adjusted);
            return retire;
        }

        private static int BirthYear(FamilyMember member)
        {
            return member == FamilyMember.Sponse ? Client.SponseBirth.Value.Year : Client.ClientBirth.Year;
        }

        /// <summary>
        /// The age set here, else the retirement plan's, else the client's data's.
        /// </summary>
        public int GetRetireAge(FamilyMember member)
        {
            if (_retireAges.ContainsKey(member))
                return _retireAges[member];
            return GetRetireGroup().GetRetireYear(member) - BirthYear(member);
        }

        /// <summary>
        /// Moves the retirement plan's RetireYear; without one, the calculation takes the age in place
        /// of the client's data's.
        /// </summary>
        public void SetRetireAge(FamilyMember member, int retireAge)
        {
            _retireAges[member] = retireAge;
            RetireGroup retire = GetRetireGroup();
            XElement plan = retire.GetRetirePlan(member);
            if (plan != null && plan.Element("RetireYear") != null)
            {
                plan.SetElementValue("RetireYear", BirthYear(member) + retireAge);
                retire.SetRetirePlan(member, plan);
                _adjusted = Replace(_adjusted, retire, PlanType.Retire);
            }
            _after = null;
        }
        #endregion

        #region 推迟消费
        /// <summary>
        /// The house and car plans, whose BeginYear can be delayed; BeginYear_old keeps the year first
        /// planned.
        /// </summary>
        public List<BusinessPlan> GetCanAdjustConsumerPlans()
        {
            _after = null;
            var plans = new List<BusinessPlan>();
            foreach (Plan plan in _adjusted.Where(p => p.PlanTypeId == (int)PlanType.House || p.PlanTypeId == (int)PlanType.Car))
            {
                XElement begin = plan.UIData.XPathSelectElement("//BeginYear");
                if (begin == null)
                    continue;
                if (plan.UIData.XPathSelectElement("//BeginYear_old") == null)
                    begin.AddAfterSelf(new XElement("BeginYear_old", begin.Value));
                // The business plan shares the copy's XML, so its SetItemValue changes the copy.
                plans.Add(new BusinessPlan(plan));
            }
            return plans;
        }
        #endregion

        #region 资产变现
        public XElement GetSellAssetPlan()
        {
            return _sellPlan;
        }

        public void SellAsset(XElement sellPlan)
        {
            _sellPlan = sellPlan;
            _after = null;
        }

        /// <summary>
        /// The sale brings SellAssetAmount in SellYear and takes the sold assets' value out of the
        /// fixed assets.
        /// </summary>
        private static SellAssetCommand GetSellCommand(XElement plan)
        {
            return new SellAssetCommand(CashItem.Fixed_purchase)
            {
                Income = Value(plan, "SellAssetAmount"),
                SellAsset = plan.Element("Sell").Elements().Sum(e => Value(e)),
                BeginYear = (int)Value(plan, "SellYear")
            };
        }

        /// <summary>
        /// The adjusted plans with the house loans chosen in the sale (DeleteLoan, a Liability column)
        /// paid off in SellYear, as prepayments of the debt plans.
        /// </summary>
        private List<Plan> GetRepayments(XElement plan)
        {
            var debt = new DebtGroup();
            debt.Load(_adjusted);
            XElement prepays = debt.GetPrepayPlan() ?? new XElement("Prepays");
            foreach (XElement loan in plan.Elements("DeleteLoan").Reverse())
            {
                var column = typeof(Liability).GetProperty(loan.Value);
                if (column != null && column.PropertyType == typeof(decimal))
                    prepays.AddFirst(new XElement("Prepay", new XElement("PrepayType", loan.Value),
                        new XElement("PrepayAmount", column.GetValue(ClientData.Get().ClientLiability, null)), new XElement("BeginYear", Value(plan, "SellYear"))));
            }
            debt.SetPrePay(prepays);
            return Replace(_adjusted, debt, PlanType.Prepay);
        }

        private static double Value(XElement parent, string name)
        {
            return Value(parent.Element(name));
        }

        private static double Value(XElement e)
        {
            double d;
            return e != null && double.TryParse(e.Value, out d) ? d : 0;
        }
        #endregion

        #region 减负计划
        /// <summary>
        /// The most the client's debts may total: MaxDebtRatio of the total assets.
        /// </summary>
        public double GetCanLoanAmount()
        {
            return AssetLiability.GetTotalAsset() * MaxDebtRatio;
        }

        /// <summary>
        /// A consumer loan of the debt plans, received this year and paid back by equal instalments;
        /// rate in percent, as DebtGroup.GetConsumerRate gives it.
        /// </summary>
        public void Loan(double amount, int years, double rate)
        {
            var debt = new DebtGroup();
            debt.Load(_adjusted);
            XElement plan = debt.GetConsumerPlan() ?? new XElement("Loans");
            plan.Add(new XElement("Loan", new XElement("TotalAmount", 0), new XElement("LoanAmount", amount / 10000),
                new XElement("LoanRate", rate), new XElement("LoanYears", years), new XElement("BeginYear", DateTime.Today.Year),
                new XElement("LoanPayMethod", (int)PayBackMethod.AverageCapitalPlusInterest)));
            debt.SetConsumerLoan(plan);
            _adjusted = Replace(_adjusted, debt, PlanType.ConsumerLoan);
            _after = null;
        }

        /// <summary>
        /// The plans with those of this type taken from the group.
        /// </summary>
        private static List<Plan> Replace(List<Plan> plans, BusinessPlanGroup group, PlanType type)
        {
            return plans.Where(p => p.PlanTypeId != (int)type)
                .Concat(group.Plans.Where(p => p.PlanTypeId == (int)type).Select(p => p.ToPlan())).ToList();
        }
        #endregion

        #region 预算管理
        /// <summary>
        /// 量入为出: the share of this year's income left after this year's outcome (a fraction).
        /// </summary>
        public double GetInOutSavingRate()
        {
            double income = IncomeOutcome.GetTotalIncome();
            return income == 0 ? 0 : (income - IncomeOutcome.GetTotalOutcome()) / income;
        }

        /// <summary>
        /// The saving rate in percent: the one set here or saved with the plans, else the client's.
        /// </summary>
        public double GetCurrentSavingRate()
        {
            return GetRetireGroup().GetSavingRate() ?? Client.SavingRate;
        }

        /// <summary>
        /// The rate becomes the retirement group's budget plan, so the saved project keeps it.
        /// </summary>
        public void SetSavingRate(double savingRate)
        {
            RetireGroup retire = GetRetireGroup();
            retire.SetSavingRate(savingRate);
            _adjusted = Replace(_adjusted, retire, PlanType.Budget);
            _after = null;
        }
        #endregion

        #region 风险投资
        /// <summary>
        /// The investment plan's mix and the return it earns.
        /// </summary>
        public void SetAssetAllocation(double stock, double bond, double cash, double other)
        {
            var invest = new InvestGroup();
            invest.Load(_adjusted);
            XElement plan = invest.GetInvestPlan() ?? new XElement("InvestPlan");
            plan.SetElementValue("Stock", stock);
            plan.SetElementValue("Bond", bond);
            plan.SetElementValue("Cash", cash);
            plan.SetElementValue("Other", other);
            plan.SetElementValue("CurReturn", InvestGroup.GetReturn(stock, bond, cash, other));
            invest.SetInvestPlan(plan);
            _adjusted = Replace(_adjusted, invest, PlanType.InvestPlan);
            _after = null;
        }

        /// <summary>
        /// One step towards risk: RiskStep of the assets moves to stock, from cash first, then bonds.
        /// </summary>
        public void AddRiskInvest(ref double stock, ref double bond, ref double cash, ref double other)
        {
            double fromCash = Math.Min(RiskStep, cash);
            double fromBond = Math.Min(RiskStep - fromCash, bond);
            cash -= fromCash;
            bond -= fromBond;
            stock += fromCash + fromBond;
        }
        #endregion

        /// <summary>
        /// Saves the new and changed plans as a new project; plans the adjustments left unchanged stay
        /// linked.
        /// </summary>
        public void SaveProject(string name)
        {
            var changed = _adjusted.Where(p => !_plans.Any(o => o.PlanId == p.PlanId && XNode.DeepEquals(o.UIData, p.UIData))).ToList();
            PlanDAL.SaveClientPlans(Client.ClientId, name, changed);
        }
    }
}
