using System;
using System.Linq;
using System.Xml.Linq;
using Dratezo.Entity;
using Xunit;

namespace CFP.Tests.Data
{
    [Collection(StandInDatabase.Collection)]
    public class ClientDataTests : IClassFixture<StandInDatabase>
    {
        private readonly StandInDatabase db;
        public ClientDataTests(StandInDatabase db) { this.db = db; }

        [Fact]
        public void UserClientListShowsOnlyTheUsersClientsWithTheirAssets()
        {
            Guid user = db.NewUser("list@example.com", "pw", new DateTime(2031, 1, 1));
            Guid other = db.NewUser("other@example.com", "pw", new DateTime(2031, 1, 1));
            Guid kept = db.NewClient(user, "Kept");
            Guid gone = db.NewClient(user, "Gone");
            db.NewClient(other, "Not mine");
            AssetLiabilityDAL.NewAssetLiabilitiy(new Asset { ClientId = kept, Cash = 1000m, Stock = 500m, House = 2000m },
                                                 new Liability { ClientId = kept, HouseLoan1 = 800m, HouseLoan1Years = 10, HouseLoan1Rate = 0.05m });
            PlanDAL.SaveClientPlans(kept, "first", new[] { new Plan { PlanName = "p", UIData = XElement.Parse("<UI><Plan><A>1</A></Plan></UI>") } }.ToList());

            ClientDAL.DeleteClient(user, gone);
            // Another user cannot delete the client.
            ClientDAL.DeleteClient(other, kept);
            var list = ClientDAL.GetUserClients(user);

            // The one row left is "Kept": "Gone" was deleted, "Not mine" belongs to the other
            // user, and the other user's delete of "Kept" had no effect.
            var row = Assert.Single(list);
            Assert.Equal(kept, row.ClientId);
            // 2700 is cash 1000 + stock 500 + house 2000, less house loan 800.
            Assert.Equal(2700m, row.TNA);
            // 1500 is cash 1000 + stock 500; the house is not counted as a financial asset.
            Assert.Equal(1500m, row.TotalFinancialAsset);
            // Set by the plan saved for "Kept" above.
            Assert.NotNull(row.LastPlanDate);
        }
    }
}
