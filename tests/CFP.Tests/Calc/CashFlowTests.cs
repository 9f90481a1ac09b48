using System.Collections.Generic;
using Dratezo.PlanAlgorithm;
using Dratezo.Tools.DataDictionary;
using Xunit;

namespace CFP.Tests.Calc
{
    public class CashFlowTests
    {
        [Fact]
        public void ProjectsIncomeOutcomeSaleAndInvestedLiquidity()
        {
            // StartYear to LiveYear spans three years, 2020 to 2022.
            var flow = new CashFlow
            {
                param = new CashFlowParam { Liquidity = 1000, TNA = 100000, ReturnRate = 0.1, StartYear = 2020, LiveYear = 2022 },
                Commands = new List<CashFlowCommand>
                {
                    new RegularIncomeCommand(CashItem.Fixed_Balance) { Income = 10000, BeginYear = 2020, IncomeStopYear = 2023 },
                    new RegularOutcomeCommand(CashItem.Debt_ConsumeLoan) { Outcome = 4000, BeginYear = 2020, OutcomeStopYear = 2023 },
                    new SellAssetCommand(CashItem.Buy_HousePlan) { Income = 50000, SellAsset = 40000, BeginYear = 2021 },
                }
            };
            // Net cash 6000, 56000, 6000; the liquidity of 1000 earns 100, then 7100 earns 710,
            // then 63810 earns 6381.
            Assert.Equal(new List<double> { 6000, 56000, 6000 }, flow.GetNonInvestCash(2020, 2022));
            // 1000 + 6000 + 56000 + 6000 = 69000 of cash, plus returns of 100 + 710 + 6381 = 7191.
            Assert.Equal(76191, flow.GetLiquitity(2022, true), 6);
            Assert.Equal(new List<double> { 100, 710, 6381 }, flow.GetInvestReturn(2020, 2022));
            Assert.Equal(69000, flow.GetLiquitity(2022, false), 6);
            Assert.Equal(135191, flow.GetTotalAsset(2022, true), 6);
            // Nothing is owed, so net equals total.
            Assert.Equal(135191, flow.GetNetAsset(2022, true), 6);
            // Regular outcomes count as spending, never as debt.
            Assert.Equal(new List<double> { 0, 0, 0 }, flow.GetDebts(2020, 2022));
        }

        [Fact]
        public void StdDevDrawsNewReturnsOnEveryCall()
        {
            var flow = new CashFlow { param = new CashFlowParam { Liquidity = 100000, ReturnRate = 0.05, StdDev = 0.2, StartYear = 2020, LiveYear = 2030 } };
            // With a standard deviation each call draws new returns, so two calls differ.
            Assert.NotEqual(flow.GetLiquitity(2030, true), flow.GetLiquitity(2030, true));
        }

        [Fact]
        public void AnnuityPaysTheGrownAccountOutInEqualYears()
        {
            var annuity = new AnnuityDCCommand(CashItem.Fixed_Balance) { AnnualPay = 1000, InvestReturn = 0.1, BeginYear = 2020, RetireYear = 2023, EndYear = 2025 };
            // Three payments grow to 1000 * 1.21 + 1000 * 1.1 + 1000 = 3310, paid back as 1210
            // from the retirement year on.
            Assert.Equal(-1000, annuity.GetCashFlow(2022));
            Assert.Equal(1210, annuity.GetCashFlow(2023), 6);
            Assert.Equal(1210, annuity.GetCashFlow(2025), 6);
            // Three contributions of -1000 and three payouts of 1210.
            Assert.Equal(-3000 + 3 * 1210, annuity.GetAccumulateCashFlow(2025), 6);
        }

        [Fact]
        public void RegularInvestmentPaymentReachesItsFutureValue()
        {
            // 100000 now plus 1000 a month for 120 months at 6% a year.
            double future = RegularInvestment.GetFurtureMoney(100000, 1000, 120, 0.06);
            Assert.Equal(346638.42, future, 2);
            // The inverse: the monthly payment that reaches that future value.
            Assert.Equal(1000, RegularInvestment.GetMonthPay(future, 0.06, 120, 100000), 6);
            // 100 * 1.03 * 1.03 = 106.09.
            Assert.Equal(106.09, RegularInvestment.GetFurtureMoney(100, 0.03, 2), 6);
        }
    }
}
