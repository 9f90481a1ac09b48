using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Dratezo.PlanAlgorithm;
using Dratezo.PlanAlgorithm.Tax;
using Xunit;

namespace CFP.Tests.Calc
{
    /// <summary>
    /// Against the shipped Data/Tax.xml (China's 2011 brackets: wages 3500 a month deducted, 3% to
    /// 45%; labour remuneration 20% to 40%). All tax tests stay in this class because the rate
    /// table the tax classes read is shared.
    /// </summary>
    public class TaxTests
    {
        private static readonly PersonInfo Me = new PersonInfo { CityId = 2 };
        private static readonly PersonInfo Spouse = new PersonInfo { CityId = 2 };

        public TaxTests()
        {
            TaxRateParam.TaxRate = XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Tax.xml"));
        }

        private static TaxItem Item(TaxType type, double preTax, double donation = 0)
        {
            return new TaxItem { Type = type, PreTax = preTax, DonationAmount = donation };
        }

        private static double AfterTax(PersonInfo person, params TaxItem[] items)
        {
            return new PersonIncomeTax(person) { TaxItems = items.ToList() }.GetTotalAfterTax(false);
        }

        [Fact]
        public void PersonsIncomeAfterTax()
        {
            var items = new List<TaxItem> { Item(TaxType.Salary, 10000), Item(TaxType.WorkReward, 30000), Item(TaxType.NormalDividend, 10000) };
            var tax = new PersonIncomeTax(Me) { TaxItems = items };
            // 6500 at 20% - 555; 24000 at 30% - 2000; a flat 20%.
            Assert.Equal(9255 + 24800 + 8000, tax.GetTotalAfterTax(false), 6);
            Assert.Equal(9255, items[0].AfterTax, 6);
            Assert.Equal(24800, tax.GetAfterTax(TaxType.WorkReward, false), 6);
        }

        [Theory]
        [InlineData(TaxType.WorkReward, 3000, 2560)]     // 800 deducted up to 4000
        [InlineData(TaxType.Bonus, 24000, 21705)]        // the bracket of 2000 on the whole bonus
        [InlineData(TaxType.Enterprise, 57000, 56250)]   // 42000 deducted, then 5%
        [InlineData(TaxType.Interest, 10000, 10000)]     // savings interest exempt
        public void EachTypeDeductsAndRatesItsOwnWay(TaxType type, double preTax, double after)
        {
            Assert.Equal(after, AfterTax(Me, Item(type, preTax)), 6);
        }

        [Fact]
        public void ForeignerDeductsTheExtraAllowance()
        {
            Assert.Equal(10000 - (5200 * 0.2 - 555), AfterTax(new PersonInfo { Chinese = false }, Item(TaxType.Salary, 10000)), 6);
        }

        [Fact]
        public void DonationIsDeductedUpTo30PercentOrWhole()
        {
            // 6500 taxable: a donation of 3000 deducts only 1950, leaving 4550 (355 tax).
            Assert.Equal(9645, AfterTax(Me, Item(TaxType.Salary, 10000, 3000)), 6);
            var whole = Item(TaxType.Salary, 10000, 1000);
            whole.DonationType = DonationType.All;
            Assert.Equal(9455, AfterTax(Me, whole), 6);
            // Deducted pays the donation out of the income as well.
            var items = new List<TaxItem> { Item(TaxType.Salary, 10000, 3000) };
            Assert.Equal(6645, new PersonIncomeTax(Me) { TaxItems = items }.GetTotalAfterTax(true), 6);
        }

        [Fact]
        public void FamilyIncomeAverageSharesTheIncome()
        {
            var mine = new List<TaxItem> { Item(TaxType.LeaseOutProperty, 8000) };
            var spouse = new List<TaxItem>();
            new FamilyIncomeTax(Me, Spouse) { MyTax = mine, SponseTax = spouse }.SetTaxStrategy(FamilyTaxStrategyType.FamilyIncomeAverage);
            // 4000 each: 800 deducted, 20% of 3200.
            Assert.Equal(4000, mine[0].PreTax);
            Assert.Equal(3360, spouse.Single().AfterTax, 6);
        }

        [Fact]
        public void FamilyDonationGoesToTheHighestRate()
        {
            // The donation entered on the salary (20%) is paid out of the labour income (30%).
            var mine = new List<TaxItem> { Item(TaxType.Salary, 10000, 3000), Item(TaxType.WorkReward, 60000) };
            var family = new FamilyIncomeTax(Me, Spouse) { MyTax = mine, SponseTax = new List<TaxItem> { Item(TaxType.Salary, 5000) } };
            double plain = family.GetUserTotalAfterTax(false);
            family.SetTaxStrategy(FamilyTaxStrategyType.FamilyDonationSourceAllocate);
            Assert.Equal(3000, mine[1].DonationAmount);
            Assert.Equal(9255 + 48500, mine.Sum(i => i.AfterTax), 6);
            Assert.True(mine.Sum(i => i.AfterTax) > plain);
            // Without a spouse the same personal strategy runs.
            var single = new List<TaxItem> { Item(TaxType.Salary, 10000, 3000), Item(TaxType.WorkReward, 60000) };
            new FamilyIncomeTax(Me, null) { MyTax = single }.SetTaxStrategy(FamilyTaxStrategyType.FamilyIncomeAverage);
            Assert.Equal(3000, single[1].DonationAmount);
        }

        [Fact]
        public void FamilyWorkRewardSplitPaysInParts()
        {
            var mine = new List<TaxItem> { Item(TaxType.WorkReward, 60000) };
            var spouse = new List<TaxItem> { Item(TaxType.WorkReward, 3000) };
            var family = new FamilyIncomeTax(Me, Spouse) { MyTax = mine, SponseTax = spouse };
            family.SetTaxStrategy(FamilyTaxStrategyType.FamilyWorkRewardSplit);
            // 60000 at once leaves 47600; in parts above 4000 each 84%. 3000 in parts of 800 or
            // less pays nothing.
            Assert.Equal(50400, mine[0].AfterTax, 6);
            Assert.Equal(3000, spouse[0].AfterTax, 6);
            Assert.Equal(53400, family.GetAfterStrategy(TaxType.WorkReward), 6);
        }

        [Fact]
        public void FamilyWorkSalaryOptimizeShiftsBetweenSalaryAndLabour()
        {
            var mine = new List<TaxItem> { Item(TaxType.Salary, 20000), Item(TaxType.WorkReward, 0) };
            var spouse = new List<TaxItem> { Item(TaxType.Salary, 3000) };
            new FamilyIncomeTax(Me, Spouse) { MyTax = mine, SponseTax = spouse }.SetTaxStrategy(FamilyTaxStrategyType.FamilyWorkSalaryOptimize);
            // Salary above 8000 is taxed at 20%, labour above 4000 at 16%: 20000 all as salary
            // pays 3120, split 8000 / 12000 it pays 345 + 1920.
            Assert.Equal(8000, mine[0].PreTax, 6);
            Assert.Equal(12000, mine[1].PreTax, 6);
            Assert.Equal(20000 - 2265, mine.Sum(i => i.AfterTax), 6);
            Assert.Equal(3000, spouse[0].AfterTax, 6);
        }

        [Fact]
        public void DonationSplitFollowsWhatEachReceiptCanDeduct()
        {
            // Taxable 8000 and 4000 can deduct 2400 and 1200: 3000 on the first alone leaves 600
            // without relief; split 2000 and 1000, all of it counts.
            var items = new List<TaxItem> { Item(TaxType.WorkReward, 10000, 3000), Item(TaxType.WorkReward, 5000) };
            Assert.Equal(8880 + 4200, AfterTax(Me, items.Select(i => i.Clone()).ToArray()), 6);
            new PersonIncomeTax(Me) { TaxItems = items }.SetTaxStrategy(PersonalTaxStrategyType.DonationSplit);
            Assert.Equal(2000, items[0].DonationAmount, 6);
            Assert.Equal(8800 + 4400, items.Sum(i => i.AfterTax), 6);
        }
    }
}
