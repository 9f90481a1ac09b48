using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Dratezo.Entity;
using Dratezo.PlanAlgorithm;
using Dratezo.Tools.DataDictionary;

namespace Dratezo.Business
{
    /// <summary>
    /// Debt and special plans: buying a house, a car or consumer goods on loan, mortgaging the
    /// house or car, and prepaying the client's existing loans.
    /// </summary>
    public class DebtGroup : BusinessPlanGroup
    {
        public DebtGroup()
            : base(PlanGroup.债务类)
        {
        }

        /// <summary>
        /// Buying a house, a car or consumer goods are special-fund plans; mortgages and prepaying
        /// are debt plans.
        /// </summary>
        protected override PlanGroup GetPlanGroup(PlanType planType)
        {
            return planType == PlanType.House || planType == PlanType.Car || planType == PlanType.ConsumerLoan ? PlanGroup.特殊资金类 : PlanGroup.债务类;
        }

        /// <summary>
        /// The house-loan rate (percent) of the term's band in the Normal parameters.
        /// </summary>
        public static double GetHouseRate(int loanYears)
        {
            return GetRate(ParamType.Normal, "HouseFundRate", loanYears);
        }

        /// <summary>
        /// The consumer-loan rate (percent) of the term's band in the Financial parameters, which
        /// the parameter screen edits.
        /// </summary>
        public static double GetConsumerRate(int loanYears)
        {
            return GetRate(ParamType.Financial, "ConsumerRate", loanYears);
        }

        /// <summary>
        /// Bands start at MinYears 1, 4 and 6: the band with the largest MinYears not above the
        /// term, the first in document order when several match.
        /// </summary>
        private static double GetRate(ParamType type, string name, int loanYears)
        {
            var rates = ParamManager.Get(type).Descendants(name)
                .Select(r => new { Min = (int)r.Element("MinYears"), Rate = (double)r.Element("Rate") }).ToList();
            var band = rates.Where(r => r.Min <= Math.Max(loanYears, 1)).OrderByDescending(r => r.Min).FirstOrDefault();
            return band == null ? 0 : band.Rate;
        }

        public XElement GetBuyHousePlan() { return GetPlan(PlanType.House, FamilyMember.Client); }
        public XElement GetBuyCarPlan() { return GetPlan(PlanType.Car, FamilyMember.Client); }
        public XElement GetConsumerPlan() { return GetPlan(PlanType.ConsumerLoan, FamilyMember.Client); }
        public XElement GetMortgagePlan() { return GetPlan(PlanType.Mortgage, FamilyMember.Client); }
        public XElement GetPrepayPlan() { return GetPlan(PlanType.Prepay, FamilyMember.Client); }

        public void SetHouseLoan(XElement plan) { SetPlan(PlanType.House, FamilyMember.Client, CashItem.Buy_HousePlan, plan); }
        public void SetCarLoan(XElement plan) { SetPlan(PlanType.Car, FamilyMember.Client, CashItem.Buy_CarPlan, plan); }
        public void SetConsumerLoan(XElement plan) { SetPlan(PlanType.ConsumerLoan, FamilyMember.Client, CashItem.Debt_ConsumeLoan, plan); }
        public void SetMortagage(XElement plan) { SetPlan(PlanType.Mortgage, FamilyMember.Client, CashItem.Fixed_Balance, plan); }
        public void SetPrePay(XElement plan) { SetPlan(PlanType.Prepay, FamilyMember.Client, CashItem.Fixed_Balance, plan); }

        /// <summary>
        /// The values the client's house and car can be mortgaged for (their asset values).
        /// </summary>
        public void GetCanMortgageList(ref double houseValue, ref double carValue)
        {
            Asset asset = ClientData.Get().ClientAsset;
            houseValue = asset == null ? 0 : (double)asset.House;
            carValue = asset == null ? 0 : (double)asset.Car;
        }

        /// <summary>
        /// The principal of the client's existing loan (a Liability column such as HouseLoan1)
        /// still owed when the client reaches the age.
        /// </summary>
        public double GetLoanCapital(int startAge, string prepayType)
        {
            LoanCommand loan = GetExistingLoans(ClientData.Get().ClientLiability, null).FirstOrDefault(l => l.CommandName == prepayType);
            if (loan == null)
                return 0;
            int year = ClientData.Get().ClientInfo.ClientBirth.Year + startAge;
            return year <= loan.BeginYear ? loan.Amount : loan.GetCapital(year - 1);
        }

        internal override IEnumerable<CashFlowCommand> GetCommands(ClientData data)
        {
            var commands = new List<CashFlowCommand>();
            AddPurchases(commands, GetPlans(PlanType.House), CashItem.Buy_HousePlan, true);
            AddPurchases(commands, GetPlans(PlanType.Car), CashItem.Buy_CarPlan, true);
            AddPurchases(commands, GetPlans(PlanType.ConsumerLoan), CashItem.Debt_ConsumeLoan, false);
            foreach (var plan in GetPlans(PlanType.Mortgage))
                commands.AddRange(plan.Value.Elements("Mortgage").Select(m => NewLoan(m, CashItem.Fixed_Balance)));
            return commands;
        }

        /// <summary>
        /// Each Loan pays its TotalAmount (万元) in its BeginYear, a house or car becoming a fixed
        /// asset of that value, and borrows its LoanAmount.
        /// </summary>
        private static void AddPurchases(List<CashFlowCommand> commands, IEnumerable<KeyValuePair<FamilyMember, XElement>> plans, CashItem item, bool isAsset)
        {
            foreach (XElement loan in plans.SelectMany(p => p.Value.Elements("Loan")))
            {
                double price = (double)loan.Element("TotalAmount") * 10000;
                commands.Add(new SellAssetCommand(CashItem.Fixed_purchase)
                {
                    BeginYear = (int)loan.Element("BeginYear"), Income = -price, SellAsset = isAsset ? -price : 0
                });
                commands.Add(NewLoan(loan, item));
            }
        }

        private static LoanCommand NewLoan(XElement loan, CashItem item)
        {
            return new LoanCommand(item)
            {
                Amount = (double)loan.Element("LoanAmount") * 10000,
                Rate = (double)loan.Element("LoanRate") / 100,
                Years = (int)loan.Element("LoanYears"),
                BeginYear = (int)loan.Element("BeginYear"),
                Method = (PayBackMethod)(int)loan.Element("LoanPayMethod"),
                Received = true
            };
        }

        /// <summary>
        /// The client's existing loans from this year on (provident fund, house loans 1-10,
        /// consumer loans), each lowered by its planned prepayment.
        /// </summary>
        internal static List<LoanCommand> GetExistingLoans(Liability liability, XElement prepays)
        {
            var loans = new List<LoanCommand>();
            if (liability == null)
                return loans;
            var names = new[] { "ProvidentFund" }.Concat(Enumerable.Range(1, 10).Select(i => "HouseLoan" + i))
                .Concat(Enumerable.Range(1, 10).Select(i => "ConsumerLoan" + i));
            foreach (string name in names)
            {
                var capital = typeof(Liability).GetProperty(name);
                if (capital == null)
                    continue;
                double amount = Convert.ToDouble(capital.GetValue(liability, null));
                if (amount <= 0)
                    continue;
                var loan = new LoanCommand(name.StartsWith("Consumer") ? CashItem.Debt_ConsumeLoan : CashItem.Fixed_Balance)
                {
                    CommandName = name,
                    Amount = amount,
                    Rate = Convert.ToDouble(typeof(Liability).GetProperty(name + "Rate").GetValue(liability, null)) / 100,
                    Years = Convert.ToInt32(typeof(Liability).GetProperty(name + "Years").GetValue(liability, null)),
                    BeginYear = DateTime.Now.Year
                };
                XElement prepay = prepays == null ? null : prepays.Elements("Prepay").FirstOrDefault(p => (string)p.Element("PrepayType") == name);
                if (prepay != null)
                {
                    loan.PrepayAmount = (double)prepay.Element("PrepayAmount");
                    loan.PrepayYear = (int)prepay.Element("BeginYear");
                }
                loans.Add(loan);
            }
            return loans;
        }
    }

    /// <summary>
    /// A loan paid back monthly over Years by equal instalments (等额本息) or equal principal
    /// (等额本金): the yearly payments, the borrowed amount when Received, an optional prepayment,
    /// and the principal still owed as the command's debt.
    /// </summary>
    internal class LoanCommand : CashFlowCommand
    {
        public double Amount { get; set; }
        public double Rate { get; set; }
        public int Years { get; set; }
        public int BeginYear { get; set; }
        public PayBackMethod Method { get; set; }
        public bool Received { get; set; }
        public double PrepayAmount { get; set; }
        public int PrepayYear { get; set; }

        private readonly Dictionary<int, double> _capital = new Dictionary<int, double>();

        public LoanCommand(CashItem item)
            : base(item)
        {
        }

        /// <summary>
        /// The monthly payment of the given month (0-based) of a loan of the given principal.
        /// </summary>
        internal static double GetMonthPay(double capital, double yearRate, int months, int month, PayBackMethod method)
        {
            double r = yearRate / 12;
            if (method == PayBackMethod.AverageCapital)
                return capital / months + (capital - capital / months * month) * r;
            if (r == 0)
                return capital / months;
            return capital * r * Math.Pow(1 + r, months) / (Math.Pow(1 + r, months) - 1);
        }

        public override List<CommandResult> GetResult()
        {
            _commandResults = new List<CommandResult>();
            _capital.Clear();
            double capital = Amount;
            int months = Years * 12, start = 0;
            double principal = Amount;
            for (int year = BeginYear; capital > 0.005 && year < BeginYear + Years; year++)
            {
                double cash = year == BeginYear && Received ? Amount : 0;
                if (year == PrepayYear && PrepayAmount > 0)
                {
                    double paid = Math.Min(PrepayAmount, capital);
                    cash -= paid;
                    capital -= paid;
                    principal = capital;
                    start = (year - BeginYear) * 12;
                }
                for (int m = (year - BeginYear) * 12; m < (year - BeginYear + 1) * 12 && capital > 0.005; m++)
                {
                    double pay = GetMonthPay(principal, Rate, months - start, m - start, Method);
                    cash -= pay;
                    capital -= pay - capital * Rate / 12;
                }
                _capital[year] = Math.Max(capital, 0);
                _commandResults.Add(new CommandResult { CommandName = CommandName, commandItem = _commandItem, Year = year, Cash = cash });
            }
            return _commandResults;
        }

        /// <summary>
        /// Principal still owed at the end of the year.
        /// </summary>
        internal double GetCapital(int year)
        {
            if (_commandResults == null)
                GetResult();
            if (year < BeginYear)
                return Received ? 0 : Amount;
            double capital;
            return _capital.TryGetValue(year, out capital) ? capital : 0;
        }

        public override DebtItem GetDebt(int Year)
        {
            double capital = GetCapital(Year);
            return capital > 0 ? new DebtItem { item = _commandItem, Amount = capital } : null;
        }
    }
}
