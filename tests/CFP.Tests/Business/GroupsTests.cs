using System;
using System.Linq;
using System.Xml.Linq;
using CFP.Tests.Data;
using Dratezo.Business;
using Dratezo.Entity;
using Dratezo.PlanAlgorithm;
using Dratezo.Tools.DataDictionary;
using Xunit;
using static CFP.Tests.Business.GroupsFamily;

namespace CFP.Tests.Business
{
    /// <summary>
    /// The plan groups as the planning screens use them, on the stand-in database: each group's
    /// main figure, its effect on ClientData.DoCalc (with and without the group) and its plan
    /// saved as a project and read back with the client.
    /// </summary>
    [Collection(StandInDatabase.Collection)]
    public class GroupsTests : IClassFixture<StandInDatabase>
    {
        private readonly StandInDatabase db;
        public GroupsTests(StandInDatabase db) { this.db = db; }

        /// <summary>
        /// Present value of a yearly end-of-year payment: PV(0.05, 2, 100) = 95.24 + 90.70 =
        /// 185.94. A rate of 0 gives NaN.
        /// </summary>
        private static double PV(double rate, int years, double pay)
        {
            return pay * (1 - Math.Pow(1 + rate, -years)) / rate;
        }

        /// <summary>Yearly spending this plan group adds, from DoCalc without and with it.</summary>
        private static double[] Added(PlanGroup group)
        {
            ClientData.DoCalc(group);
            var before = ClientData.GetOutcomeList();
            ClientData.DoCalc();
            // Spending is negative, so "without" minus "with" comes out positive. Both lists are
            // read at the same index, so they must be the same length.
            return ClientData.GetOutcomeList().Select((o, i) => before[i] - o).ToArray();
        }

        [Fact]
        public void EducationPaysEachSchoolYearOfAChild()
        {
            NewClient(db, true);
            Assert.Equal(5, EducationGroup.GetChildAge(FamilyMember.Child1));
            Assert.Equal(EducationPhase.幼儿园, EducationGroup.GetChildCurrentPhase(FamilyMember.Child1));
            var group = ClientData.Get().EducationGroup;
            group.SetChildEducation(FamilyMember.Child1, new XElement("ChildEducation", new XElement("Type", "Child1"), new XElement("Age", 5),
                new XElement("Nursery", "China"), new XElement("Primary", "China"), new XElement("Junior", "China"), new XElement("Senior", "None"),
                new XElement("University", "Abroad"), new XElement("Master", "None"), new XElement("Doctor", "None")));
            group.EducationFee = group.EducationFee;

            // The last nursery year at 5, primary 6-11, junior 12-14, university abroad 18-21; fees rise 5% a year.
            var pay = group.GetAnnualPay(FamilyMember.Child1);
            // 14 payments: 1 nursery, 6 primary, 3 junior and 4 university years.
            Assert.Equal(1 + 6 + 3 + 4, pay.Count);
            Assert.Equal(Year, pay[0].Year);
            Assert.Equal(-12000, pay[0].Cash, 6);
            Assert.Equal(-8000 * 1.05, pay[1].Cash, 6);
            // Index 10 is the first university year, 13 years after this one.
            Assert.Equal(-250000 * Math.Pow(1.05, 13), pay[10].Cash, 6);
            // This year only the nursery fee falls due.
            Assert.Equal(12000, Added(PlanGroup.教育金类)[0], 6);
            // The client's further study (the Furtherstudy dialog's row): 30000 a year, next year and the one after.
            group.SetStudy(FamilyMember.Client, new XElement("FurtherStudies", new XElement("FurtherStudy", new XElement("Name", "MBA"),
                new XElement("BeginYear", Year + 1), new XElement("Years", 2), new XElement("AnnualPay", 30000))));
            var added = Added(PlanGroup.教育金类);
            // The study fee is not grown; from the third year only primary school is left.
            Assert.Equal(8000 * 1.05 + 30000, added[1], 6);
            Assert.Equal(8000 * 1.05 * 1.05 + 30000, added[2], 6);
            Assert.Equal(8000 * Math.Pow(1.05, 3), added[3], 6);

            group.SaveProject("教育规划");
            // Reload reads the plan back from the database, so equal sums mean the saved XML
            // rebuilds the same payments.
            var data = Reload();
            Assert.True(ClientData.HasGroup(PlanGroup.教育金类));
            Assert.False(ClientData.HasGroup(PlanGroup.保险类));
            Assert.Equal("Abroad", (string)data.EducationGroup.GetChildEducation(FamilyMember.Child1).Element("University"));
            Assert.Equal(pay.Sum(p => p.Cash), data.EducationGroup.GetAnnualPay(FamilyMember.Child1).Sum(p => p.Cash), 6);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void LifeCoverNeededWithAndWithoutASpouse(bool spouse)
        {
            NewClient(db, spouse);
            var group = ClientData.Get().InsuranceGroup;
            // Income growth net of the 3% CPI; 20 working years left; 240000 earned and 60000 spent a year.
            double rate = (0.05 - 0.03) / 1.03;
            Assert.Equal(PV(rate, 20, 240000) - PV(rate, 20, 60000), group.GetForIncomeFee(FamilyMember.Client), 4);
            // The simple method asks for ten years of income.
            Assert.Equal(10 * 240000, group.GetSimpleInsuranceFee(FamilyMember.Client), 6);
            // The spouse's spending to 80 and the house loan, less the spouse's earnings to 55 and the financial assets.
            double family = spouse ? PV(rate, 42, 36000) + 300000 - 500000 - PV(rate, 17, 36000) : 0;
            Assert.Equal(family, group.GetForFamilyFee(FamilyMember.Client), 4);
        }

        [Fact]
        public void InsurancePremiumsArePaidAndThePlanSaved()
        {
            NewClient(db, true);
            var group = ClientData.Get().InsuranceGroup;
            Assert.Equal(4000, group.GetPropertyInsuranceFee(2000000), 6);
            Assert.Equal(1500 * 1.3 * 0.9, group.GetCarInsuranceFee(CarInsuranceTypeList.VehicleDamage, CarClass.PrivateCars, CarProducingPlace.Import, CarAgeType.TwoToSix, InsuranceLimit.Five), 6);
            Assert.Equal(1300 * 0.3, group.GetCarInsuranceFee(CarInsuranceTypeList.ThirdPartyLiability, CarClass.MotorCycle, CarProducingPlace.Local, CarAgeType.LessThanOne, InsuranceLimit.Fifty), 6);

            // As the life dialog saves them: 10 years left of a 10-year plan, a single premium (pay type 0, no years left)
            // paid once, and a 10-year plan all paid, which adds nothing.
            group.SetLifeInsurcePlan(FamilyMember.Client, new XElement("LifeInsurancePlans", new XElement("LifeInsurancePlan",
                new XElement("AnnualPay", 6000), new XElement("NeedYears", 10), new XElement("PaymentType", 3), new XElement("Amount", 50), new XElement("Insured", 1)),
                new XElement("LifeInsurancePlan", new XElement("AnnualPay", 50000), new XElement("NeedYears", 0), new XElement("PaymentType", 0), new XElement("Insured", 1)),
                new XElement("LifeInsurancePlan", new XElement("AnnualPay", 7000), new XElement("NeedYears", 0), new XElement("PaymentType", 3), new XElement("Insured", 1))));
            group.SetLifeInsurcePlan(FamilyMember.Sponse, new XElement("LifeInsurancePlans"));
            group.SetPropertyPlan(new XElement("PropertyPlans", new XElement("PropertyPlan", new XElement("AnnualPay", 4000), new XElement("Total", 200))));
            var added = Added(PlanGroup.保险类);
            // This year: 6000 + 50000 + 4000. Next year the single premium is gone. By index 10
            // the 10-year plan has ended and only the property premium is left.
            Assert.Equal(60000, added[0], 6);
            Assert.Equal(10000, added[1], 6);
            Assert.Equal(4000, added[10], 6);

            group.SaveProject("保险规划");
            var data = Reload();
            Assert.True(data.InsuranceGroup.HasPlan(FamilyMember.Client, PlanType.InLifeInsurcePlan));
            // An empty LifeInsurancePlans counts as no plan.
            Assert.False(data.InsuranceGroup.HasPlan(FamilyMember.Sponse, PlanType.InLifeInsurcePlan));
            Assert.Equal("6000", data.InsuranceGroup.GetLifeInsurancePlan(FamilyMember.Client).Element("LifeInsurancePlan").Element("AnnualPay").Value);
        }

        [Fact]
        public void RetirementPensionFollowsTheRetirementYear()
        {
            NewClient(db, false);
            var group = ClientData.Get().RetireGroup;
            // Shanghai's average monthly wage before this year (2015's in the shipped rates).
            double standard = group.GetSalaryStandard();
            Assert.Equal(5939, standard);
            double income = 0;
            int end = 0;
            group.GetSocailInsurancePensionAll(FamilyMember.Client, 0, Year - 15, 5, standard, ref income, ref end);
            var rates = XElement.Load(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Rate.xml"));
            var pensions = new SocailInsurance(new SocialInsuranceParam { Months = rates.Element("Months"), MonthSalary = rates.Element("SalaryStandard") })
                .GetPensionForAll(2, 0, standard, 0.05, 5, Year - 15, Year - 15, 20, Year - 40);
            // The group's pension matches SocailInsurance called directly with Rate.xml, and end
            // is the last year a pension is paid.
            Assert.Equal(pensions[0], income, 6);
            Assert.Equal(Year + 20 + pensions.Count - 1, end);
            Assert.False(group.NeedUserInput(FamilyMember.Client));

            // Retiring at 62 instead: pay until then, the pension and half the spending after.
            group.SetRetirePlan(FamilyMember.Client, new XElement("RetirePlan", new XElement("RetireYear", Year + 22),
                new XElement("HomeAdjust", 0.5), new XElement("EntertainmentAdjust", 0.5), new XElement("BringupAdjust", 0.5)));
            group.SetSocailInsurancePlan(FamilyMember.Client, new XElement("SocailInsurancePlan", new XElement("RetireYearIncome", income),
                new XElement("EndYear", end), new XElement("AnnualGrowth", 0)));
            group.SetAuxiliaryPlan(new XElement("RetireAuxiliaryPlans", new XElement("RetireAuxiliaryPlan", new XElement("BeginYear", Year + 25),
                new XElement("NeedYears", 5), new XElement("AnnualMoney", 10000), new XElement("AnnualGrowth", 0))));
            ClientData.DoCalc();
            // Index 21 is the last year of pay at 5% growth; from 22 the pension comes in, fixed
            // by AnnualGrowth 0.
            Assert.Equal(240000 * Math.Pow(1.05, 21), ClientData.GetIncomeList()[21], 4);
            Assert.Equal(income, ClientData.GetIncomeList()[22], 4);
            // Spending comes as negative numbers, as PlanAdjust's and the overall plan's chart (income + outcome) take it.
            Assert.Equal(-60000 * Math.Pow(1.03, 22) * 0.5, ClientData.GetOutcomeList()[22], 4);
            // In year 25 the auxiliary plan (five years from Year + 25) adds 10000 on top.
            Assert.Equal(-60000 * Math.Pow(1.03, 25) * 0.5 - 10000, ClientData.GetOutcomeList()[25], 4);

            group.SaveProject("退休规划");
            var data = Reload();
            Assert.Equal(Year + 22, (int)data.RetireGroup.GetRetirePlan(FamilyMember.Client).Element("RetireYear"));
            Assert.True(data.RetireGroup.HasPlan(FamilyMember.None, PlanType.Retire));
            Assert.Single(data.RetireGroup.GetRetireAuxiliaryPlan().Elements());
        }

        [Fact]
        public void TaxSavedUntilRetirementAndTheFinalProjectLoaded()
        {
            NewClient(db, true);
            var group = ClientData.Get().TaxGroup;
            group.SetTaxPlan(XElement.Parse("<TaxPlan><TaxEarn>5000</TaxEarn><StrategyType>FamilyIncomeAverage</StrategyType></TaxPlan>"));
            ClientData.DoCalc(PlanGroup.税务类);
            var before = ClientData.GetIncomeList();
            ClientData.DoCalc();
            // The tax saving runs through index 19, the last of the 20 working years, and stops at
            // 20.
            Assert.Equal(5000, ClientData.GetIncomeList()[19] - before[19], 6);
            Assert.Equal(0, ClientData.GetIncomeList()[20] - before[20], 6);

            group.SaveProject("税务规划A");
            group.SetTaxPlan(XElement.Parse("<TaxPlan><TaxEarn>8000</TaxEarn></TaxPlan>"));
            group.SaveProject("税务规划B");
            Guid clientId = ClientData.Get().ClientInfo.ClientId;
            // The latest save (B) is what a reload brings back. Marking A as final is what makes
            // LoadFinalProject return 5000.
            Assert.Equal("8000", Reload().TaxGroup.GetTaxPlan().Element("TaxEarn").Value);
            PlanDAL.SetFinalProject(PlanDAL.GetProjectList(clientId).Single(p => p.ProjectName == "税务规划A").ProjectId);
            ClientData.Get().LoadFinalProject();
            Assert.Equal("5000", ClientData.Get().TaxGroup.GetTaxPlan().Element("TaxEarn").Value);
        }

        [Fact]
        public void InvestmentFrontierAndThePlannedMix()
        {
            NewClient(db, false);
            double stock = 0, bond = 0, cash = 0, other = 0;
            InvestGroup.GetAssetAllocation(ref stock, ref bond, ref cash, ref other);
            // The 300000 fixed deposit (its total and its one-year detail, as the asset screen keeps both) counts once, as bond.
            Assert.Equal(new[] { 0.4, 0.6, 0, 0 }, new[] { stock, bond, cash, other });

            var group = ClientData.Get().InvestGroup;
            group.ReCalcFrontier();
            double[,] frontier = group.GetFrontier();
            double[][] weights = group.GetWeight();
            int last = weights.Length - 1;
            for (int i = 1; i <= last; i++)
                Assert.True(frontier[i, 0] > frontier[i - 1, 0] && frontier[i, 1] > frontier[i - 1, 1]);
            Assert.All(weights, w => Assert.Equal(1, w.Sum(), 6));
            // The riskiest efficient mix is all stock; the best return per risk lies on the frontier.
            Assert.Equal(new[] { 1.0, 0, 0, 0 }, weights[last]);
            Assert.Equal(0.10, frontier[last, 1], 6);
            Assert.Contains(Enumerable.Range(0, last + 1), i => frontier[i, 0] == group.GetFrontierBestX() && frontier[i, 1] == group.GetFrontierBestY());
            // The held mix at 0.10 for stock and 0.015 for bond.
            Assert.Equal(0.4 * 0.10 + 0.6 * 0.015, group.GetAssetInvestReturn(), 6);
            // This client has no saved risk result, so the risk return is NaN.
            Assert.True(double.IsNaN(group.GetRiskReturn()));
            double minStd = 0, maxStd = 0;
            group.GetLossRateRange(-0.2, ref minStd, ref maxStd);
            Assert.Equal(frontier[0, 0], minStd);
            // 1.645 is the one-sided 95 % normal quantile: the riskiest accepted mix may lose at
            // most 20 % at that level.
            Assert.True(maxStd < 0.25 && 0.10 - 1.645 * maxStd >= -0.2);

            // A better-paying planned mix leaves more at the end.
            group.SetInvestPlan(new XElement("InvestPlan", new XElement("Stock", 0.8), new XElement("Bond", 0), new XElement("Cash", 0.2),
                new XElement("Other", 0), new XElement("CurReturn", 0.085), new XElement("CurStd", 0.2)));
            ClientData.DoCalc(PlanGroup.投资类);
            double held = group.GetTNAList().Last();
            ClientData.DoCalc();
            Assert.True(group.GetTNAList().Last() > held);
            group.SaveProject("投资规划");
            Assert.True(Reload().InvestGroup.HasPlan(FamilyMember.Client, PlanType.InvestPlan));

            // The return needed: none while savings suffice, some for a 3000000 house paid in cash in
            // five years, none is enough for a 1000000000 one this year.
            Assert.Equal(0, ClientData.Get().GetEssentialReturn());
            // TotalAmount is in units of ten thousand: 300 is 3000000, and 100000 is 1000000000.
            Func<int, int, XElement> house = (price, year) => new XElement("Loans", new XElement("Loan", new XElement("TotalAmount", price),
                new XElement("BeginYear", year), new XElement("LoanYears", 0), new XElement("LoanAmount", 0), new XElement("LoanRate", 0), new XElement("LoanPayMethod", 0)));
            ClientData.Get().DebtGroup.SetHouseLoan(house(300, Year + 5));
            double needed = ClientData.Get().GetEssentialReturn();
            Assert.True(needed > 0 && needed < 1);
            ClientData.Get().DebtGroup.SetHouseLoan(house(100000, Year));
            Assert.True(double.IsNaN(ClientData.Get().GetEssentialReturn()));
        }

        [Theory]
        [InlineData(PayBackMethod.AverageCapitalPlusInterest)]
        [InlineData(PayBackMethod.AverageCapital)]
        public void AHouseBoughtOnALoan(PayBackMethod method)
        {
            NewClient(db, false);
            var group = ClientData.Get().DebtGroup;
            group.SetHouseLoan(new XElement("Loans", new XElement("Loan", new XElement("TotalAmount", 100), new XElement("BeginYear", Year),
                new XElement("LoanYears", 20), new XElement("LoanAmount", 60), new XElement("LoanRate", 4.9), new XElement("LoanPayMethod", (int)method))));
            ClientData.DoCalc();
            // Owed after the first 12 of 240 monthly payments on 600000 at 4.9%.
            double r = 0.049 / 12;
            // By equal capital, 2500 (600000 / 240) is repaid each month. By equal instalments,
            // the 228 payments left are discounted at the monthly rate.
            double owed = method == PayBackMethod.AverageCapital ? 600000 - 12 * 2500 : PV(r, 228, 600000 / PV(r, 240, 1));
            // Index 40 holds the balance after this year's payments, the same figure
            // GetLoanCapital gives for 41.
            Assert.Equal(owed, group.GetAllDebt()[40].Single(d => d.item == CashItem.Buy_HousePlan).Amount, 4);

            group.SaveProject("购房");
            Assert.Equal("60", Reload().DebtGroup.GetBuyHousePlan().Element("Loan").Element("LoanAmount").Value);
            Assert.True(ClientData.HasGroup(PlanGroup.特殊资金类));
        }

        [Fact]
        public void AnExistingLoanPrepaidAndTheLoanRates()
        {
            NewClient(db, false);
            // The house rate depends on the term: 4.9 for 20 years, 4.75 for 5.
            Assert.Equal(4.9, DebtGroup.GetHouseRate(20));
            Assert.Equal(4.75, DebtGroup.GetHouseRate(5));
            Assert.Equal(4.35, DebtGroup.GetConsumerRate(3));
            var group = ClientData.Get().DebtGroup;
            // 300000 over 10 years at 4.9%, by equal instalments: owed at 41, after this year's payments.
            double r = 0.049 / 12;
            Assert.Equal(PV(r, 108, 300000 / PV(r, 120, 1)), group.GetLoanCapital(41, "HouseLoan1"), 4);

            group.SetPrePay(new XElement("Prepays", new XElement("Prepay", new XElement("PrepayType", "HouseLoan1"),
                new XElement("PrepayAmount", 100000), new XElement("BeginYear", Year))));
            ClientData.DoCalc();
            // Prepaying 100000 this year leaves the balance of a 200000 loan on the same terms.
            Assert.Equal(PV(r, 108, 200000 / PV(r, 120, 1)), group.GetAllDebt()[40].Single().Amount, 4);
            ClientData.DoCalc(PlanGroup.债务类);
            // DoCalc(债务类) leaves the debt plan out, so the prepayment is ignored and the original
            // balance returns.
            Assert.Equal(PV(r, 108, 300000 / PV(r, 120, 1)), group.GetAllDebt()[40].Single().Amount, 4);
        }
    }
}
