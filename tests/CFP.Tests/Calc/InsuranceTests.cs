using System;
using System.IO;
using System.Xml.Linq;
using Dratezo.PlanAlgorithm;
using Xunit;

namespace CFP.Tests.Calc
{
    /// <summary>
    /// Against the shipped Data/Rate.xml: Shanghai (city 2) in 2015 has an average wage of 5451
    /// (2014's) and an employee share of 8% + 2% + 0.5% + 7% = 17.5%.
    /// </summary>
    public class InsuranceTests
    {
        private static readonly XElement Rate = XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Rate.xml"));

        private static SocailInsurance Insurance()
        {
            return new SocailInsurance(new SocialInsuranceParam { Months = Rate.Element("Months"), MonthSalary = Rate.Element("SalaryStandard") });
        }

        [Theory]
        [InlineData(10000, 8250)]                  // inside the base range
        [InlineData(2000, 2000 - 3270.6 * 0.175)]  // below 60% of 5451 the base is 3270.6
        [InlineData(20000, 20000 - 16353 * 0.175)] // above 300% the base is 16353
        public void PayAfterTheFourInsurancesAndBack(double salary, double after)
        {
            var insurance = Insurance();
            Assert.Equal(after, insurance.GetAfter4Insurance(2, 2015, salary), 6);
            Assert.Equal(salary, insurance.GetBefore4Insurance(2, 2015, after), 6);
        }

        [Fact]
        public void PensionAndHousingFundBalances()
        {
            var insurance = Insurance();
            // 8000 a month: 8% and 7% of it, twelve times a year, on top of 10000.
            Assert.Equal(new[] { 17680, 25360, 33040.0 }, insurance.GetLifeInsuranceCash(2, 2015, 10000, 8000, 0, 0, 3));
            Assert.Equal(new[] { 16720, 23440, 30160.0 }, insurance.GetHouseFundCash(2, 2015, 10000, 8000, 0, 0, 3));

            // 15 paid years (10 past, 5 to come) at age 55: paid from 60 to 95 over 139 months.
            var pension = insurance.GetPension(2, 2015, 8000, 0, 10, 5, 1960);
            Assert.Equal(36, pension.Count);
            Assert.Equal(22051.2237, pension[0], 4);
            // Fewer than 15 paid years pay out the account alone.
            Assert.Equal(new[] { 10 * 7680.0 }, insurance.GetPension(2, 2015, 8000, 0, 5, 5, 1960));
        }

        [Fact]
        public void LifeInsuranceNeed()
        {
            var life = new LifeInsurance(new LifeInsuranceParam { FinancialParam = Rate })
            {
                MyParam = new LifeInsuranceParam.MemberParam { Age = 30, RetireAge = 60, AnnualIncome = 200000, IncomeGrowth = 0.05, AnnualOutcome = 80000, Medical = 100000 },
                SponseParam = new LifeInsuranceParam.MemberParam { Age = 28, RetireAge = 55, AnnualIncome = 60000, AnnualOutcome = 50000 },
                FamilyParam = new LifeInsuranceParam.FamilyParam { ChildEducation = 300000, Liability = 500000, Financial = 200000 },
            };
            // Discounted at the real growth (0.05 - 0.03) / 1.03 with the CPI of Rate.xml.
            Assert.Equal(2709226.73, life.GetMyIncomeInsurance(), 2);
            Assert.Equal(1076192.38, life.GetMyForSponseInsurance(), 2);
            Assert.Equal(2000000, life.GetMySimpleInsurance(10));
            // The need is floored at zero when the family's assets cover it.
            life.FamilyParam = new LifeInsuranceParam.FamilyParam { Financial = 5000000 };
            Assert.Equal(0, life.GetMyForSponseInsurance());
        }

        [Fact]
        public void PropertyInsuranceFee()
        {
            var normal = new PropertyInsurance(PropertyInsuranceType.Normal) { Estate = 500000, House = new Construction(ConstructionLevel.Two, 100000, false) };
            Assert.Equal(1000 + 200, normal.GetFee(), 6);
            var all = new PropertyInsurance(PropertyInsuranceType.All) { Estate = 500000, Duration = PropertyInsuranceYear.Three };
            Assert.Equal(1500, all.GetFee(), 6);
        }
    }
}
