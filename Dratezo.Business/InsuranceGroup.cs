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
    /// Insurance plans: life, medical and accident cover of the client and the spouse, the
    /// household's property and car cover, their premiums and the life cover each one needs.
    /// </summary>
    public class InsuranceGroup : BusinessPlanGroup
    {
        /// <summary>
        /// Plans of this group are stored under the 保险类 plan group.
        /// </summary>
        public InsuranceGroup()
            : base(PlanGroup.保险类)
        {
        }

        public XElement GetLifeInsurancePlan(FamilyMember member) { return GetPlan(PlanType.InLifeInsurcePlan, member); }
        public XElement GetMedicalPlan(FamilyMember member) { return GetPlan(PlanType.InMedicalInsurcePlan, member); }
        public XElement GetAccidentPlan(FamilyMember member) { return GetPlan(PlanType.InAccidentInsurcePlan, member); }
        /// <summary>
        /// Property and car cover belong to the household and are kept under the client.
        /// </summary>
        public XElement GetPropertyPlan() { return GetPlan(PlanType.InPropertyInsurcePlan, FamilyMember.Client); }
        public XElement GetCarInsurancePlan() { return GetPlan(PlanType.InCarInsurcePlan, FamilyMember.Client); }

        /// <summary>
        /// Every insurance plan is recorded as an outcome cash item.
        /// </summary>
        public void SetLifeInsurcePlan(FamilyMember member, XElement plan) { SetPlan(PlanType.InLifeInsurcePlan, member, CashItem.Outcome, plan); }
        public void SetMedicalPlan(FamilyMember member, XElement plan) { SetPlan(PlanType.InMedicalInsurcePlan, member, CashItem.Outcome, plan); }
        public void SetAccidentPlan(FamilyMember member, XElement plan) { SetPlan(PlanType.InAccidentInsurcePlan, member, CashItem.Outcome, plan); }
        public void SetPropertyPlan(XElement plan) { SetPlan(PlanType.InPropertyInsurcePlan, FamilyMember.Client, CashItem.Outcome, plan); }
        public void SetCarInsurancePlan(XElement plan) { SetPlan(PlanType.InCarInsurcePlan, FamilyMember.Client, CashItem.Outcome, plan); }

        /// <summary>
        /// Life cover that replaces the member's net earnings until retirement.
        /// </summary>
        public double GetForIncomeFee(FamilyMember member)
        {
            // Rebuilt from the current client on every call.
            LifeInsurance life = GetLifeInsurance();
            return member == FamilyMember.Client ? life.GetMyIncomeInsurance() : life.GetSponseIncomeInsurance();
        }

        /// <summary>
        /// Life cover that keeps the family going when the member dies.
        /// </summary>
        public double GetForFamilyFee(FamilyMember member)
        {
            LifeInsurance life = GetLifeInsurance();
            return member == FamilyMember.Client ? life.GetMyForSponseInsurance() : life.GetSponseForMyInsurance();
        }

        /// <summary>
        /// Life cover as a multiple (Financial parameter InsuranceMultiple) of the member's income.
        /// </summary>
        public double GetSimpleInsuranceFee(FamilyMember member)
        {
            int multiple = ParamManager.GetItem<int>(ParamType.Financial, "InsuranceMultiple");
            LifeInsurance life = GetLifeInsurance();
            return member == FamilyMember.Client ? life.GetMySimpleInsurance(multiple) : life.GetSponseSimpleInsurance(multiple);
        }

        private LifeInsurance GetLifeInsurance()
        {
            ClientData data = ClientData.Get();
            Client client = data.ClientInfo;
            var life = new LifeInsurance(new LifeInsuranceParam { FinancialParam = ParamManager.Get(ParamType.Rate) });
            // Both members are covered to age 80 plus AddLifeYears, e.g. 5 gives 85.
            int endAge = 80 + client.AddLifeYears;
            double debts = DebtGroup.GetExistingLoans(data.ClientLiability, null).Sum(l => l.Amount);
            // Education cash flows are negative outgoings, so negating them gives the total cost.
            // Example: −20000 a year for 3 years is 60000.
            double education = data.EducationGroup.GetFamilyMembers().Sum(child => -data.EducationGroup.GetAnnualPay(child).Sum(r => r.Cash));
            life.FamilyParam = new LifeInsuranceParam.FamilyParam
            {
                ChildEducation = education,
                Liability = debts,
                Financial = InvestGroup.GetFinancialAssets(data.ClientAsset),
                FamilyFee = ClientData.GetOutcome(data.ClientOutcome, "Family")
            };
            // Ages are differences of calendar years, so the birthday within the year is ignored.
            life.MyParam = new LifeInsuranceParam.MemberParam
            {
                Age = DateTime.Now.Year - client.ClientBirth.Year,
                RetireAge = client.ClientRetireAge,
                AnnualIncome = client.ClientAnnualIncome,
                IncomeGrowth = (double)client.ClientIncomeGrowth,
                AnnualOutcome = ClientData.GetOutcome(data.ClientOutcome, "H"),
                Medical = data.ClientOutcome == null ? 0 : data.ClientOutcome.HMInsurance * 12,
                EndYear = endAge
            };
            // Without a spouse birth date, SponseParam stays unset. Otherwise the spouse's
            // retirement age defaults to the client's, and income and growth default to 0.
            if (client.SponseBirth.HasValue)
                life.SponseParam = new LifeInsuranceParam.MemberParam
                {
                    Age = DateTime.Now.Year - client.SponseBirth.Value.Year,
                    RetireAge = client.SponseRetireAge ?? client.ClientRetireAge,
                    AnnualIncome = client.SponseAnnualIncome ?? 0,
                    IncomeGrowth = (double)(client.SponseIncomeGrowth ?? 0),
                    AnnualOutcome = ClientData.GetOutcome(data.ClientOutcome, "W"),
                    Medical = data.ClientOutcome == null ? 0 : data.ClientOutcome.WMInsurance * 12,
                    EndYear = endAge
                };
            return life;
        }

        /// <summary>
        /// Yearly premium of a life product for the member's age, sex and retirement age; the
        /// amount is in yuan.
        /// </summary>
        public double GetLifeInsurancePayFee(FamilyMember member, LifeInsuranceType type, InsurancePayMethod payMethod, int amount)
        {
            Client client = ClientData.Get().ClientInfo;
            // For the spouse, sex is the opposite of client.Gender, and SponseBirth must be set or
            // .Value throws.
            bool client1 = member == FamilyMember.Client;
            bool man = client1 ? client.Gender : !client.Gender;
            int age = DateTime.Now.Year - (client1 ? client.ClientBirth.Year : client.SponseBirth.Value.Year);
            int retireAge = client1 ? client.ClientRetireAge : client.SponseRetireAge ?? client.ClientRetireAge;
            // Term and whole-life premiums depend on sex; guarantee-invest and endowment premiums
            // depend on retirement age instead.
            switch (type)
            {
                case LifeInsuranceType.FixedTime:
                    return InsuranceDAL.GetFixedTimeFee(man, amount, age, payMethod);
                case LifeInsuranceType.LifeTime:
                    return InsuranceDAL.GetLifeTimeFee(man, amount, age, payMethod);
                case LifeInsuranceType.GuaranteeInvest:
                    return InsuranceDAL.GetGuaranteeInvestFee(retireAge, amount, age, payMethod);
                // Every other type is priced as endowment.
                default:
                    return InsuranceDAL.GetEndowmentFee(retireAge, amount, age, payMethod);
            }
        }

        public double GetMedicalFee(FamilyMember member, int copies)
        {
            Client client = ClientData.Get().ClientInfo;
            bool client1 = member == FamilyMember.Client;
            int age = DateTime.Now.Year - (client1 ? client.ClientBirth.Year : client.SponseBirth.Value.Year);
            return InsuranceDAL.GetMedicalFee(client1 ? client.Gender : !client.Gender, age, copies);
        }

        public double GetAccidentFee(int amount)
        {
            return InsuranceDAL.GetAccidentFee(amount);
        }

        public List<InsurancePayMethod> GetPayMethod(LifeInsuranceType type)
        {
            return InsuranceDAL.GetPayMethod(type);
        }

        public InsuranceProduct GetProductInfo(LifeInsuranceType type)
        {
            // The first product of that type, or null when there is none.
            return InsuranceDAL.GetProductList(type).FirstOrDefault();
        }

        /// <summary>
        /// Yearly premium of household property cover (with theft) for the insured value in yuan.
        /// </summary>
        public double GetPropertyInsuranceFee(double amount)
        {
            return new PropertyInsurance(PropertyInsuranceType.Normal) { Estate = amount }.GetFee();
        }

        /// <summary>
        /// These tables are indexed by enum values cast to int, so each enum's order must match its
        /// table. The third-party table is indexed by limit, with negative limits clamped to 0.
        /// </summary>
        private static readonly double[] CarBaseFee = { 1500, 0, 300, 400, 800 };
        private static readonly double[] CarThirdPartyFee = { 700, 900, 1100, 1300, 1600, 2200, 2800 };
        private static readonly double[] CarClassFactor = { 1.0, 1.3, 0.3 };
        private static readonly double[] CarAgeFactor = { 1.0, 0.95, 0.9, 0.85 };

        /// <summary>
        /// Yearly premium of one car cover: its base fee (third-party liability by its limit)
        /// times the factors of the car class, an imported car (1.3) and the car's age.
        /// </summary>
        public double GetCarInsuranceFee(CarInsuranceTypeList insuranceType, CarClass carType, CarProducingPlace place, CarAgeType carAge, InsuranceLimit limit)
        {
            // Example: limit index 2 (1100), class 1 (×1.3), imported (×1.3) and age index 1
            // (×0.95) give 1100×1.3×1.3×0.95 = 1766.05.
            double fee = insuranceType == CarInsuranceTypeList.ThirdPartyLiability
                ? CarThirdPartyFee[Math.Max((int)limit, 0)] : CarBaseFee[(int)insuranceType];
            return fee * CarClassFactor[(int)carType] * (place == CarProducingPlace.Import ? 1.3 : 1) * CarAgeFactor[(int)carAge];
        }

        /// <summary>
        /// Premiums: life, medical and accident while NeedYears lasts, a single life premium
        /// (PaymentType 0, 趸缴) once in the first year, property and car every year; life pensions
        /// from PensionBeginYear for PensionYears.
        /// </summary>
        internal override IEnumerable<CashFlowCommand> GetCommands(ClientData data)
        {
            // Stop years are exclusive: a single premium gets year+1 and is paid once. Property
            // and car cover run through the end year.
            int year = DateTime.Now.Year, end = ClientData.GetEndYear(data.ClientInfo);
            var plans = GetPlans(PlanType.InLifeInsurcePlan).Concat(GetPlans(PlanType.InMedicalInsurcePlan))
                .Concat(GetPlans(PlanType.InAccidentInsurcePlan)).SelectMany(p => p.Value.Elements()).ToList();
            foreach (XElement plan in plans)
            {
                yield return new RegularOutcomeCommand(CashItem.Outcome)
                {
                    Outcome = Number(plan, "AnnualPay"), BeginYear = year, OutcomeStopYear = year + ((string)plan.Element("PaymentType") == "0" ? 1 : Math.Max((int)Number(plan, "NeedYears"), 0))
                };
                int pensionYear = (int)Number(plan, "PensionBeginYear");
                // A pension is added only when both the amount and the start year are positive.
                if (Number(plan, "Pension") > 0 && pensionYear > 0)
                    yield return new RegularIncomeCommand(CashItem.Income)
                    {
                        Income = Number(plan, "Pension"), BeginYear = pensionYear, IncomeStopYear = pensionYear + Math.Max((int)Number(plan, "PensionYears"), 0)
                    };
            }
            foreach (XElement plan in GetPlans(PlanType.InPropertyInsurcePlan).Concat(GetPlans(PlanType.InCarInsurcePlan)).SelectMany(p => p.Value.Elements()))
                yield return new RegularOutcomeCommand(CashItem.Outcome) { Outcome = Number(plan, "AnnualPay"), BeginYear = year, OutcomeStopYear = end + 1 };
        }

        private static double Number(XElement plan, string name)
        {
            double value;
            // A missing element or empty or unparsable text reads as 0.
            return double.TryParse((string)plan.Element(name), out value) ? value : 0;
        }
    }
}
