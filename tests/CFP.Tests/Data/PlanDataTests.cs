using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Dratezo.Entity;
using Dratezo.Tools.DataDictionary;
using Xunit;

namespace CFP.Tests.Data
{
    [Collection(StandInDatabase.Collection)]
    public class PlanDataTests : IClassFixture<StandInDatabase>
    {
        private readonly StandInDatabase db;
        public PlanDataTests(StandInDatabase db) { this.db = db; }

        private static Plan NewPlan(string name, PlanGroup group)
        {
            // The Amount of 100 is read back from the second project below.
            return new Plan { PlanName = name, PlanGroupId = (int)group, PlanTypeId = 1, FamilyMember = 1, UIData = XElement.Parse("<UIData><Plan><Amount>100</Amount></Plan></UIData>") };
        }

        [Fact]
        public void SavedPlansAndProjectsAreReadBack()
        {
            Guid client = db.NewClient(db.NewUser("plans@example.com", "pw", new DateTime(2031, 1, 1)), "P");
            // Ids come from the database and are positive.
            List<int> ids = PlanDAL.SaveClientPlans(client, "first", new List<Plan> { NewPlan("school", PlanGroup.教育金类), NewPlan("pension", PlanGroup.退休类) });
            Assert.All(ids, id => Assert.True(id > 0));

            // A second save of one group carries the other group's plans into the new project.
            Plan school = PlanDAL.GetClientPlans(client, PlanGroup.教育金类).Single();
            // The rename shows that the second project holds the changed copy, while the first
            // still holds "school".
            school.PlanName = "university";
            PlanDAL.SaveClientPlans(client, "second", new List<Plan> { school });

            List<Project> projects = PlanDAL.GetProjectList(client).OrderBy(p => p.ProjectId).ToList();
            Assert.Equal(new[] { "first", "second" }, projects.Select(p => p.ProjectName));
            // With no group given, the plans are those of the latest project, including "pension",
            // which was carried over.
            Assert.Equal(new[] { "pension", "university" }, PlanDAL.GetClientPlans(client, null).Select(p => p.PlanName).OrderBy(n => n));
            Assert.Equal(new[] { "pension", "school" }, PlanDAL.GetClientPlans(projects[0].ProjectId).Select(p => p.PlanName).OrderBy(n => n));
            // The UIData XML survives the round trip into the carried-over project.
            Assert.Equal("100", PlanDAL.GetClientPlans(projects[1].ProjectId)[0].UIData.Element("Plan").Element("Amount").Value);
        }

        [Fact]
        public void OneFinalProjectAndDeletedProjectsGo()
        {
            Guid client = db.NewClient(db.NewUser("final@example.com", "pw", new DateTime(2031, 1, 1)), "F");
            PlanDAL.SaveClientPlans(client, "a", new List<Plan> { NewPlan("x", PlanGroup.保险类) });
            PlanDAL.SaveClientPlans(client, "b", new List<Plan> { NewPlan("y", PlanGroup.保险类) });
            List<Project> projects = PlanDAL.GetProjectList(client).OrderBy(p => p.ProjectId).ToList();

            // Setting a final project clears the flag on the client's other projects, so only one
            // stays final.
            PlanDAL.SetFinalProject(projects[0].ProjectId);
            PlanDAL.SetFinalProject(projects[1].ProjectId);
            Assert.Equal(new[] { false, true }, PlanDAL.GetProjectList(client).OrderBy(p => p.ProjectId).Select(p => p.ProjectStatus));

            projects[1].Comment = "chosen";
            PlanDAL.UpdateProject(projects[1]);
            // Deleting a project also removes its plans.
            PlanDAL.DeleteClientProject(projects[0].ProjectId);
            Project left = Assert.Single(PlanDAL.GetProjectList(client));
            Assert.Equal("chosen", left.Comment);
            Assert.Empty(PlanDAL.GetClientPlans(projects[0].ProjectId));
        }

        [Fact]
        public void InsuranceProductsPayMethodsAndFees()
        {
            // The shipped term products, one a sex; a type offers the pay methods of its first fee row.
            Assert.Equal(new bool?[] { true, false }, InsuranceDAL.GetProductList(LifeInsuranceType.FixedTime).Select(p => p.Gender));
            // This changes the shared database. It drops Pay3Year from the list below, and the
            // throw at the end relies on it.
            db.Execute("InsuranceDbConn", "UPDATE [dbo].[LifeFee] SET [Pay3Year] = NULL WHERE [ProductId] = 3");
            Assert.Equal(new List<InsurancePayMethod> { InsurancePayMethod.OneTime, InsurancePayMethod.Pay5Year, InsurancePayMethod.Pay10Year, InsurancePayMethod.Pay15Year,
                InsurancePayMethod.Pay20Year, InsurancePayMethod.UntillRetire }, InsuranceDAL.GetPayMethod(LifeInsuranceType.LifeTime));
            // The rate per 1000 yuan of the band the age is in (a man's whole life, 10 years' pay).
            Assert.Equal(41.25 * 100, InsuranceDAL.GetLifeTimeFee(true, 100000, 39, InsurancePayMethod.Pay10Year));
            // Age 40 falls in the next band: 53.75 × 100 = 5375.
            Assert.Equal(53.75 * 100, InsuranceDAL.GetLifeTimeFee(true, 100000, 40, InsurancePayMethod.Pay10Year));
            // No rate for this cover: the procedure leaves the fee NULL and the DAL throws.
            Assert.Throws<InvalidOperationException>(() => InsuranceDAL.GetLifeTimeFee(true, 100000, 35, InsurancePayMethod.Pay3Year));
        }
    }
}
