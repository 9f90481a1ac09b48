using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using CFP.Tests.Data;
using Dratezo.Business;
using Dratezo.Entity;
using Dratezo.PlanAlgorithm;
using Dratezo.Tools.DataDictionary;
using Xunit;

namespace CFP.Tests.Business
{
    /// <summary>
    /// The overall plan, projects, future cash flow and wealth simulation of a made-up client,
    /// through the business classes as the screens call them, on the SQL Server stand-in.
    /// </summary>
    [Collection(StandInDatabase.Collection)]
    public class PlanTests : IClassFixture<StandInDatabase>
    {
        private readonly Guid clientId;
        /// <summary>
        /// Yearly lists are indexed from this year, so the client's age a sits at index a - 40.
        /// GetAllDebt is keyed by age instead, as in [age] and [50].
        /// </summary>
        private const int age = 40;

        /// <summary>
        /// GroupsFamily's single client (40, an existing house loan), who also plans to buy a
        /// house at 49: 100 万, 60 万 of it on a 20-year loan.
        /// </summary>
        public PlanTests(StandInDatabase db)
        {
            clientId = GroupsFamily.NewClient(db, false).ClientId;
            var debt = new DebtGroup();
            debt.SetHouseLoan(XElement.Parse("<Loans><Loan><TotalAmount>100</TotalAmount><LoanAmount>60</LoanAmount><LoanRate>5</LoanRate>"
                + "<LoanYears>20</LoanYears><BeginYear>" + AgeYear(49) + "</BeginYear><LoanPayMethod>0</LoanPayMethod></Loan></Loans>"));
            // Saving makes the planned house part of the data every PlanAdjust starts from. Each
            // test therefore begins with one project, and one more save makes two.
            debt.SaveProject("购房");
        }

        /// <summary>
        /// Calendar year in which the client is a, e.g. AgeYear(49) is Year + 9.
        /// </summary>
        private static int AgeYear(int a) { return GroupsFamily.Year - age + a; }

        [Fact]
        public void ALoanAddsItsAmountAndDebtUntilUndone()
        {
            var adjust = new PlanAdjust();
            adjust.Loan(100000, 5, 5);
            // The loan comes in this year, less this year's instalments.
            Assert.InRange(adjust.GetIncomeList(false)[0] - adjust.GetIncomeList(true)[0], 70000, 100000);
            // true gives the lists before the adjustment and false after it, so the new loan shows
            // only in the adjusted debts.
            Assert.DoesNotContain(adjust.GetAllDebt(true)[age], d => d.item == CashItem.Debt_ConsumeLoan);
            DebtItem loan = adjust.GetAllDebt(false)[age].Single(d => d.item == CashItem.Debt_ConsumeLoan);
            // The balance at 40 is below the 100000 borrowed because this year's instalments are
            // already paid.
            Assert.InRange(loan.Amount, 70000, 90000);
            // Outcomes are held as negative numbers, so the extra instalments make next year's
            // value smaller.
            Assert.True(adjust.GetOutcomeList(false)[1] < adjust.GetOutcomeList(true)[1]);

            adjust.UndoAdjust();
            // Undoing must bring the adjusted net asset values back to the unadjusted ones, year
            // by year.
            Assert.Equal(adjust.GetNAVList(true), adjust.GetNAVList(false));
        }

        [Fact]
        public void ADelayedHouseIsSavedAsANewProject()
        {
            var adjust = new PlanAdjust();
            // The only adjustable consumer plan is the house the constructor saved.
            BusinessPlan house = adjust.GetCanAdjustConsumerPlans().Single();
            Assert.Equal(PlanType.House, (PlanType)house.PlanTypeId);
            // BeginYear_old keeps the saved year while BeginYear takes the edit.
            Assert.Equal(AgeYear(49), house.GetItem<int>("//BeginYear_old"));
            house.SetItemValue("//BeginYear", AgeYear(52));
            // Moving the purchase from 49 to 52 takes the house out of the debts at 50.
            Assert.Contains(adjust.GetAllDebt(true)[50], d => d.item == CashItem.Buy_HousePlan);
            Assert.DoesNotContain(adjust.GetAllDebt(false)[50], d => d.item == CashItem.Buy_HousePlan);

            adjust.SaveProject("规划统筹");
            Assert.Equal(2, ProjectManager.GetProjectList(clientId).Count);
            // A fresh PlanAdjust reads the project just saved, so the moved year persists.
            Assert.Equal(AgeYear(52), new PlanAdjust().GetCanAdjustConsumerPlans().Single().GetItem<int>("//BeginYear"));
        }

        [Fact]
        public void RetirementAgeComesFromTheClientUntilSet()
        {
            var adjust = new PlanAdjust();
            // With no retirement plan saved, the age comes from the client's own record.
            Assert.Equal(60, adjust.GetRetireAge(FamilyMember.Client));
            adjust.SetRetireAge(FamilyMember.Client, 63);
            Assert.Equal(63, adjust.GetRetireAge(FamilyMember.Client));
            // Three more years of salary: more income in the year the client is 61.
            Assert.True(adjust.GetIncomeList(false)[61 - age] > adjust.GetIncomeList(true)[61 - age]);
            // SetRetireAge changes only the plan, never the client record.
            Assert.Equal(60, ClientData.Get().ClientInfo.ClientRetireAge);

            RetireGroup retire = ClientData.Get().RetireGroup;
            retire.SetRetirePlan(FamilyMember.Client, XElement.Parse("<RetirePlan><RetireYear>" + AgeYear(58) + "</RetireYear></RetirePlan>"));
            retire.SaveProject("退休");
            adjust = new PlanAdjust();
            // A saved retirement plan stores a year, read back as an age: AgeYear(58) gives 58.
            Assert.Equal(58, adjust.GetRetireAge(FamilyMember.Client));
            adjust.SetRetireAge(FamilyMember.Client, 62);
            adjust.SaveProject("推迟退休");
            Assert.Equal(62, new PlanAdjust().GetRetireAge(FamilyMember.Client));
        }

        [Fact]
        public void SellingTheHousePaysOffTheChosenLoan()
        {
            var adjust = new PlanAdjust();
            // DeleteLoan names the existing house loan that the sale pays off.
            adjust.SellAsset(XElement.Parse("<SellAsset><SellYear>" + GroupsFamily.Year + "</SellYear><Sell><Car>0</Car><House>2000000</House>"
                + "<Valuables>0</Valuables><Other>0</Other></Sell><SellAssetAmount>2000000</SellAssetAmount><DeleteLoan>HouseLoan1</DeleteLoan></SellAsset>"));
            Assert.NotNull(adjust.GetSellAssetPlan());
            Assert.Equal(adjust.GetIncomeList(true)[0] + 2000000, adjust.GetIncomeList(false)[0], 2);
            // Before the sale the existing loan is owed at 40; afterwards nothing is, since the
            // planned house loan starts at 49.
            Assert.Contains(adjust.GetAllDebt(true)[age], d => d.item == CashItem.Fixed_Balance);
            Assert.Empty(adjust.GetAllDebt(false)[age]);
            // No more instalments after the sale.
            Assert.True(adjust.GetOutcomeList(false)[1] > adjust.GetOutcomeList(true)[1]);
        }

        [Fact]
        public void BudgetAndRiskSteps()
        {
            // Set on the loaded client data before PlanAdjust reads it.
            ClientData.Get().ClientIncome.FamilySalary = 240000;
            ClientData.Get().ClientOutcome.FamilyEat = 60000;
            var adjust = new PlanAdjust();
            // (240000 - 60000) / 240000 = 0.75.
            Assert.Equal(0.75, adjust.GetInOutSavingRate(), 6);
            adjust.SetSavingRate(50);
            Assert.Equal(50, adjust.GetCurrentSavingRate());
            // Saving half of the yearly 240000 leaves 120000 to spend, 60000 more than now.
            Assert.Equal(adjust.GetOutcomeList(true)[0] - 60000, adjust.GetOutcomeList(false)[0], 2);

            double stock = 0.2, bond = 0.3, cash = 0.05, other = 0.45;
            // Moves the shares from 0.2, 0.3, 0.05 to 0.3, 0.25, 0, keeping the total at 1 and
            // leaving other untouched.
            adjust.AddRiskInvest(ref stock, ref bond, ref cash, ref other);
            Assert.Equal(new[] { 0.3, 0.25, 0.0, 0.45 }, new[] { stock, bond, cash, other }.Select(v => Math.Round(v, 6)));
            adjust.SetAssetAllocation(1, 0, 0, 0);
            Assert.NotEqual(adjust.GetNAVList(true).Last(), adjust.GetNAVList(false).Last());
        }

        [Fact]
        public void AProjectIsSavedListedAndLoaded()
        {
            BusinessPlan house = GroupSnapshot.GetPlanList(PlanGroup.特殊资金类).Single();
            // The priority is stored as a byte, as the check below compares.
            GroupSnapshot.SetPlanPriority(house, PlanPriority.CanDelete);
            GroupSnapshot.SaveProject("规划概览");
            List<Project> projects = ProjectManager.GetProjectList(clientId);
            // The constructor's project plus this one.
            Assert.Equal(2, projects.Count);
            Assert.Equal((byte)PlanPriority.CanDelete, GroupSnapshot.GetPlanList(PlanGroup.特殊资金类).Single().Priority);

            GroupSnapshot.DeletePlan(GroupSnapshot.GetPlanList(PlanGroup.特殊资金类));
            GroupSnapshot.SaveProject("规划概览2");
            Assert.Empty(GroupSnapshot.GetPlanList(PlanGroup.特殊资金类));

            // Loading the first overview brings the house plan back; the data without any project
            // has none.
            ProjectManager.LoadProject(projects.Single(p => p.ProjectName == "规划概览").ProjectId);
            Assert.NotNull(ClientData.Get().DebtGroup.GetBuyHousePlan());
            ProjectManager.LoadNoProjectData();
            Assert.Null(ClientData.Get().DebtGroup.GetBuyHousePlan());
        }

        [Fact]
        public void FutureCashBeforePlanningAndOfComparedProjects()
        {
            // Only the constructor's project exists at this point.
            int first = FutureCash.GetProjectList(clientId).Single().ProjectId;
            var adjust = new PlanAdjust();
            adjust.Loan(100000, 5, 5);
            adjust.SaveProject("借款");
            int second = FutureCash.GetProjectList(clientId).Single(p => p.ProjectId != first).ProjectId;

            var cash = new FutureCash();
            List<double> tna = cash.GetTNAList();
            // One value a year, this year included.
            Assert.Equal(41, tna.Count);
            Assert.Equal(tna.Count, cash.GetNAVList().Count);
            Assert.Equal(tna.Count, cash.GetFinancialCashList().Count);
            // Before planning (理财规划前) has no plans: no house at 49; the final project, compared as the screen selects it, has it.
            Assert.DoesNotContain(cash.GetDebts(50), d => d.item == CashItem.Buy_HousePlan);

            // Once compared, each project's lists are read by its id.
            cash.SetCompareProject(new[] { first, second });
            Assert.Contains(cash.GetDebts(first, 50), d => d.item == CashItem.Buy_HousePlan);
            Assert.DoesNotContain(cash.GetDebts(first, age), d => d.item == CashItem.Debt_ConsumeLoan);
            Assert.Contains(cash.GetDebts(second, age), d => d.item == CashItem.Debt_ConsumeLoan);
            // The second project adds the loan to this year's cash, less this year's instalments,
            // as in the PlanAdjust test.
            Assert.InRange(cash.GetFinancialCashList(second)[0] - cash.GetFinancialCashList(first)[0], 70000, 100000);
            Assert.NotEqual(cash.GetNAVList(first).Last(), cash.GetNAVList(second).Last());
        }

        [Fact]
        public void SimulatedWealthKeepsItsOrderAtEachAge()
        {
            var simulate = new FortuneSimulate();
            // Three scenarios, read back as 1 (low) to 3 (high).
            simulate.DoCalc(3);
            List<double> low = simulate.GetCashList(1), middle = simulate.GetCashList(2), high = simulate.GetCashList(3);
            Assert.Equal(41, low.Count);
            for (int i = 0; i < low.Count; i++)
                Assert.True(low[i] <= middle[i] && middle[i] <= high[i], "age " + (age + i));
            Assert.True(low.Last() < high.Last());

            int project = FortuneSimulate.GetProjectList(clientId).Single().ProjectId;
            // Simulates from a saved project instead of the current data.
            var after = new FortuneSimulate(project);
            after.DoCalc(1);
            Assert.Equal(low.Count, after.GetCashList(1).Count);

            simulate.SetPlanComment("稳健");
            // A later comment replaces the earlier one.
            simulate.SetPlanComment("积极");
            Assert.Equal("积极", ClientCommentDAL.GetClientComment(clientId).PlanComment);
        }
    }
}
