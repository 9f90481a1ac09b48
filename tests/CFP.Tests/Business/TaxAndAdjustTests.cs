using System;
using System.Collections.Generic;
using System.Linq;
using CFP.Data;
using CFP.Tests.Data;
using Dratezo.Business;
using Dratezo.PlanAlgorithm.Tax;
using Xunit;

namespace CFP.Tests.Business
{
    /// <summary>
    /// The tax tables the tax plan reads and the overall plan's saving rate, through CFP.Data and
    /// Dratezo.Business as the program calls them, on the SQL Server stand-in.
    /// </summary>
    [Collection(StandInDatabase.Collection)]
    public class TaxAndAdjustTests : IClassFixture<StandInDatabase>
    {
        private readonly StandInDatabase db;
        public TaxAndAdjustTests(StandInDatabase db) { this.db = db; }

        [Fact]
        public void LogInLoadsTheTaxTables()
        {
            TaxRateParam.TaxRate = null;
            db.LogIn("tax@example.com");
            // The shipped Tax parameter: wages deduct 3500 a month.
            Assert.Equal(3500, (int)TaxRateParam.TaxRate.Element("Private").Element("Rate").Element("Base"));
        }

        [Fact]
        public void TheSavedProjectKeepsTheSavingRate()
        {
            Guid clientId = GroupsFamily.NewClient(db, false).ClientId;
            ClientData.Get().ClientIncome.FamilySalary = 240000;
            ClientData.Get().ClientOutcome.FamilyEat = 60000;
            var adjust = new PlanAdjust();
            adjust.SetSavingRate(50);
            List<double> shown = adjust.GetOutcomeList(false);
            adjust.SaveProject("预算管理");

            Assert.Equal(50, new PlanAdjust().GetCurrentSavingRate());
            ProjectManager.LoadProject(ProjectManager.GetProjectList(clientId).Single().ProjectId);
            Assert.Equal(shown, ClientData.GetOutcomeList());
        }
    }
}
