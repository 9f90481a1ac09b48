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
    /// Retirement plans of the client and the spouse: retirement year and spending after it,
    /// social-insurance pension, enterprise annuities (DB, DC) and other retirement goals.
    /// </summary>
    public class RetireGroup : BusinessPlanGroup
    {
        public RetireGroup()
            : base(PlanGroup.退休类)
        {
        }

        public XElement GetRetirePlan(FamilyMember member) { return GetPlan(PlanType.Retire, member); }
        public XElement GetSocailInsurancePlan(FamilyMember member) { return GetPlan(PlanType.SocailInsurance, member); }
        public XElement GetDBPlan(FamilyMember member) { return GetPlan(PlanType.AnnuityDB, member); }
        public XElement GetDCPlan(FamilyMember member) { return GetPlan(PlanType.AnnuityDC, member); }
        /// <summary>
        /// The household's other retirement goals, kept as its retirement plan (FamilyMember.None).
        /// </summary>
        public XElement GetRetireAuxiliaryPlan() { return GetPlan(PlanType.Retire, FamilyMember.None); }

        public void SetRetirePlan(FamilyMember member, XElement plan) { SetPlan(PlanType.Retire, member, CashItem.Outcome, plan); }
        public void SetSocailInsurancePlan(FamilyMember member, XElement plan) { SetPlan(PlanType.SocailInsurance, member, CashItem.Income, plan); }
        public void SetAnnuityDB(FamilyMember member, XElement plan) { SetPlan(PlanType.AnnuityDB, member, CashItem.Income, plan); }
        public void SetAnnuityDC(FamilyMember member, XElement plan) { SetPlan(PlanType.AnnuityDC, member, CashItem.Income, plan); }
        public void SetAuxiliaryPlan(XElement plan) { SetPlan(PlanType.Retire, FamilyMember.None, CashItem.Outcome, plan); }

        /// <summary>
        /// 预算管理 (the overall plan's 量入为出 and 预算管理): the share of the income in percent that the
        /// household saves until the client retires; null when none is set.
        /// </summary>
        public double? GetSavingRate()
        {
            XElement plan = GetPlan(PlanType.Budget, FamilyMember.None);
            return plan == null ? null : (double?)plan.Element("SavingRate");
        }

        public void SetSavingRate(double savingRate) { SetPlan(PlanType.Budget, FamilyMember.None, CashItem.Fixed_Balance, new XElement("Budget", new XElement("SavingRate", savingRate))); }

        /// <summary>
        /// The member's retirement year: the plan's RetireYear, else birth year plus the retirement
        /// age of the client's data.
        /// </summary>
        internal int GetRetireYear(FamilyMember member)
        {
            XElement plan = GetRetirePlan(member);
            if (plan != null && plan.Element("RetireYear") != null)
                return (int)plan.Element("RetireYear");
            Client client = ClientData.Get().ClientInfo;
            return member == FamilyMember.Client ? client.ClientBirth.Year + client.ClientRetireAge
                : client.SponseBirth.Value.Year + (client.SponseRetireAge ?? client.ClientRetireAge);
        }

        /// <summary>
        /// Share of the member's spending kept after retirement: the mean of the plan's home,
        /// entertainment and bring-up adjustments, else the client's ExpendAdjust.
        /// </summary>
        internal double GetAdjust(FamilyMember member)
        {
            XElement plan = GetRetirePlan(member);
            if (plan == null || plan.Element("HomeAdjust") == null)
                return (double)ClientData.Get().ClientInfo.ExpendAdjust;
            return ((double)plan.Element("HomeAdjust") + (double)plan.Element("EntertainmentAdjust") + (double)plan.Element("BringupAdjust")) / 3;
        }

        /// <summary>
        /// The pension has to be typed in when the member is retired already.
        /// </summary>
        public bool NeedUserInput(FamilyMember member)
        {
            return GetRetireYear(member) <= DateTime.Now.Year;
        }

        private static SocailInsurance GetSocailInsurance(out SocialInsuranceParam param)
        {
            XElement rate = ParamManager.Get(ParamType.Rate);
            param = new SocialInsuranceParam { Months = rate.Element("Months"), MonthSalary = rate.Element("SalaryStandard") };
            return new SocailInsurance(param);
        }

        /// <summary>
        /// The average salary of the client's city, the social-insurance salary standard.
        /// </summary>
        public double GetSalaryStandard()
        {
            SocialInsuranceParam param;
            GetSocailInsurance(out param);
            return param.GetAverageSalary(ClientData.Get().CityId, DateTime.Now.Year);
        }

        /// <summary>
        /// The member's first yearly social-insurance pension and the last year it is paid, from
        /// the account balance, the year contributions started, the rate and the salary standard.
        /// </summary>
        public void GetSocailInsurancePensionAll(FamilyMember member, double balance, int socialStartYear, double ngFee, double salaryStandard, ref double retireYearIncome, ref int endYear)
        {
            Client client = ClientData.Get().ClientInfo;
            bool client1 = member == FamilyMember.Client;
            int birthYear = client1 ? client.ClientBirth.Year : client.SponseBirth.Value.Year;
            int retireYear = GetRetireYear(member);
            int workStart = (client1 ? client.ClientWorkYears : client.SponseWorkYears) ?? socialStartYear;
            double growth = (double)(client1 ? client.ClientIncomeGrowth : client.SponseIncomeGrowth ?? 0);
            SocialInsuranceParam param;
            List<double> pensions = GetSocailInsurance(out param).GetPensionForAll(ClientData.Get().CityId, balance, salaryStandard, growth, ngFee,
                workStart, socialStartYear, Math.Max(retireYear - DateTime.Now.Year, 0), birthYear);
            retireYearIncome = pensions.FirstOrDefault();
            endYear = retireYear + Math.Max(pensions.Count - 1, 0);
        }

        /// <summary>
        /// Pensions and annuities from retirement, DC contributions before it, the other
        /// retirement goals' spending, and the saving rate, which changes the yearly outcome until
        /// the client retires by the difference to the outcome now.
        /// </summary>
        internal override IEnumerable<CashFlowCommand> GetCommands(ClientData data)
        {
            var commands = new List<CashFlowCommand>();
            int end = ClientData.GetEndYear(data.ClientInfo);
            foreach (var plan in GetPlans(PlanType.SocailInsurance))
                commands.Add(new RegularIncomeCommand(CashItem.Income)
                {
                    Income = (double)plan.Value.Element("RetireYearIncome"), BeginYear = GetRetireYear(plan.Key),
                    IncomeGrowth = (double?)plan.Value.Element("AnnualGrowth") ?? 0, IncomeStopYear = Math.Max((int?)plan.Value.Element("EndYear") ?? end, GetRetireYear(plan.Key)) + 1
                });
            foreach (var plan in GetPlans(PlanType.AnnuityDB))
                commands.Add(new RegularIncomeCommand(CashItem.Income)
                {
                    Income = (double)plan.Value.Element("RetireYearIncome"), BeginYear = GetRetireYear(plan.Key),
                    IncomeGrowth = (double?)plan.Value.Element("AnnualGrowth") ?? 0, IncomeStopYear = end + 1
                });
            foreach (var plan in GetPlans(PlanType.AnnuityDC))
                commands.Add(new AnnuityDCCommand(CashItem.Income)
                {
                    Account = (double)plan.Value.Element("Account"), AnnualPay = (double)plan.Value.Element("AnnualPay"),
                    InvestReturn = (double)plan.Value.Element("InvestReturn"), SalaryGrowth = (double?)plan.Value.Element("AnnualGrowth") ?? 0,
                    BeginYear = DateTime.Now.Year, RetireYear = GetRetireYear(plan.Key), EndYear = end
                });
            foreach (var plan in GetPlans(PlanType.Retire))
                commands.AddRange(plan.Value.Elements("RetireAuxiliaryPlan").Select(goal => new RegularOutcomeCommand(CashItem.Outcome)
                {
                    Outcome = (double)goal.Element("AnnualMoney"), BeginYear = (int)goal.Element("BeginYear"),
                    OutcomeGrowth = (double)goal.Element("AnnualGrowth"), OutcomeStopYear = (int)goal.Element("BeginYear") + (int)goal.Element("NeedYears")
                }));
            double? saving = GetSavingRate();
            if (saving.HasValue)
                commands.Add(new RegularIncomeCommand(CashItem.Fixed_Balance)
                {
                    Income = IncomeOutcome.GetTotalOutcome() - IncomeOutcome.GetTotalIncome() * (1 - saving.Value / 100),
                    BeginYear = DateTime.Now.Year, IncomeStopYear = Math.Max(DateTime.Now.Year, GetRetireYear(FamilyMember.Client))
                });
            return commands;
        }
    }
}
