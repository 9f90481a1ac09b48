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
                var column = typeof(Liability).GetProperty(name);
                if (column == null)
                    continue;
                double amount = Convert.ToDouble(column.GetValue(liability, null));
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
}
