using System;
using System.Data;
using System.Linq;
using Dratezo.Entity.Sqlite;
using Dratezo.Tools.DataDictionary;
using Xunit;

namespace CFP.Tests.Data
{
    [Collection(StandInDatabase.Collection)]
    public class LocalStoreTests : IClassFixture<StandInDatabase>
    {
        public LocalStoreTests(StandInDatabase db) { }

        [Fact]
        public void RememberedLoginsNewestLast()
        {
            UserLocalDAL.SaveUserInfo("a@example.com", "pa");
            UserLocalDAL.SaveUserInfo("b@example.com", "");
            // Saving an email again replaces its password and moves it to the end. Entries read
            // back as "email,password", so an empty password leaves a trailing comma.
            UserLocalDAL.SaveUserInfo("a@example.com", "pa2");
            Assert.Equal(new[] { "b@example.com,", "a@example.com,pa2" }, UserLocalDAL.GetEmailList());
            UserLocalDAL.DeleteUserInfo("a@example.com");
            Assert.Equal(new[] { "b@example.com," }, UserLocalDAL.GetEmailList());
        }

        [Fact]
        public void ReportListNewestFirstAndDeletedByItsTime()
        {
            Guid user = Guid.NewGuid(), client = Guid.NewGuid();
            PlanReportDAL.SaveReport(user, client, PlanReportPage.PlanCharts | PlanReportPage.Summary, "/reports/one.doc");
            // A report for another client must not appear in this client's list.
            PlanReportDAL.SaveReport(user, Guid.NewGuid(), PlanReportPage.Planning, "/reports/other-client.doc");
            // Puts the second report over a second later, so the two reports of this client sort
            // apart and the delete by time matches only one.
            System.Threading.Thread.Sleep(1100);
            PlanReportDAL.SaveReport(user, client, PlanReportPage.CashFlowTable, "/reports/two.doc");

            DataTable table = PlanReportDAL.GetReportList(user, client).Tables[0];
            Assert.Equal(new[] { "/reports/two.doc", "/reports/one.doc" }, table.Rows.Cast<DataRow>().Select(r => (string)r["FilePath"]));
            DataRow older = table.Rows[1];
            // The report saved with PlanCharts | Summary reads back with CoverPage and Summary set
            // and Planning clear.
            Assert.True((bool)older["CoverPage"] && (bool)older["Summary"] && !(bool)older["Planning"]);
            // Column 1 holds the client id as text; column 2 holds the saved time.
            Assert.Equal(client, new Guid(older[1].ToString()));

            // As the report page does: the time is read back from the row's text.
            PlanReportDAL.DeleteReport(client, DateTime.Parse(older[2].ToString()));
            Assert.Equal("/reports/two.doc", Assert.Single(PlanReportDAL.GetReportList(user, client).Tables[0].Rows.Cast<DataRow>())["FilePath"]);
        }
    }
}
