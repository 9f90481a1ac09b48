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
        public void NewUpdateAndDeleteClient()
        {
            Guid user = db.NewUser("client-owner@example.com", "pw", new DateTime(2031, 1, 1));
            Guid id = db.NewClient(user, "Zhang");
            Client client = ClientDAL.GetClientById(id);
            Assert.Equal("Zhang", client.ClientName);
            Assert.NotEqual(default(DateTime), client.CreateDate);

            client.SponseName = "Liu";
            client.ExpendGrowth = 0.035m;
            ClientDAL.UpdateClient(client);
            client = ClientDAL.GetClientById(id);
            Assert.Equal("Liu", client.SponseName);
            Assert.Equal(0.035m, client.ExpendGrowth);

            ClientDAL.DeleteClient(user, id);
            Assert.Null(ClientDAL.GetClientById(id));
        }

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
            var list = ClientDAL.GetUserClients(user);

            var row = Assert.Single(list);
            Assert.Equal(kept, row.ClientId);
            Assert.Equal(2700m, row.TNA);
            Assert.Equal(1500m, row.TotalFinancialAsset);
            Assert.NotNull(row.LastPlanDate);
        }

        [Fact]
        public void AnotherUserCannotDeleteTheClient()
        {
            Guid owner = db.NewUser("owner2@example.com", "pw", new DateTime(2031, 1, 1));
            Guid stranger = db.NewUser("stranger@example.com", "pw", new DateTime(2031, 1, 1));
            Guid id = db.NewClient(owner, "Safe");
            ClientDAL.DeleteClient(stranger, id);
            Assert.NotNull(ClientDAL.GetClientById(id));
            Assert.Single(ClientDAL.GetUserClients(owner));
        }

        [Fact]
        public void AssetsAndLiabilitiesAreSavedAndUpdated()
        {
            Guid id = db.NewClient(db.NewUser("assets@example.com", "pw", new DateTime(2031, 1, 1)), "A");
            AssetLiabilityDAL.NewAssetLiabilitiy(new Asset { ClientId = id, Cash = 12345678.91m },
                                                 new Liability { ClientId = id, ConsumerLoan2 = 300m, ConsumerLoan2Years = 3, ConsumerLoan2Rate = 0.0615m });
            Asset asset = null; Liability liability = null;
            AssetLiabilityDAL.GetAssetLiability(id, ref asset, ref liability);
            Assert.Equal(12345678.91m, asset.Cash);
            Assert.Equal(0.0615m, liability.ConsumerLoan2Rate);
            Assert.Null(liability.OtherDebtRate);

            asset.Gold = 10m;
            AssetLiabilityDAL.UpdateAsset(asset);
            AssetLiabilityDAL.GetAssetLiability(id, ref asset, ref liability);
            Assert.Equal(10m, asset.Gold);
        }

        [Fact]
        public void IncomeAndOutcomeKeepTheirFamilyTotals()
        {
            Guid id = db.NewClient(db.NewUser("income@example.com", "pw", new DateTime(2031, 1, 1)), "I");
            IncomeOutcomeDAL.NewIncomeOutcome(new Income { ClientId = id, FamilySalary = 120000, FamilyRental = 6000 },
                                              new Outcome { ClientId = id, FamilyEat = 20000, FamilyTel = 1200 });
            Income income = null; Outcome outcome = null;
            IncomeOutcomeDAL.GetIncomeOutcome(id, ref income, ref outcome);
            Assert.Equal(126000, income.FamilyTotal);
            Assert.Equal(21200, outcome.FamilyTotal);

            income.WSalary = 5000; income.FamilySalary = 60000;
            IncomeOutcomeDAL.UpdateIncome(income);
            outcome.FamilyTel = 0;
            IncomeOutcomeDAL.UpdateOutcome(outcome);
            IncomeOutcomeDAL.GetIncomeOutcome(id, ref income, ref outcome);
            Assert.Equal(5000, income.WSalary);
            Assert.Equal(66000, income.FamilyTotal);
            Assert.Equal(20000, outcome.FamilyTotal);
        }

        [Fact]
        public void RiskResultsNewestComesBackAndIsUpdated()
        {
            Guid id = db.NewClient(db.NewUser("risk@example.com", "pw", new DateTime(2031, 1, 1)), "R");
            RiskDAL.SaveResult(new QuestionResult { ClientId = id, Version = 2, Result = XElement.Parse("<Answers><Q1>3</Q1></Answers>") },
                               new RiskResult { ClientId = id, Version = 2, RiskCapacity = 60, RiskAttitude = 40, Stock_Default = 0.5m });
            QuestionResult qr = null; RiskResult rr = null;
            RiskDAL.GetResult(id, 2, ref qr, ref rr);
            Assert.True(rr.ResultId > 0);
            Assert.Equal("3", qr.Result.Element("Q1").Value);
            Assert.Equal(0.5m, rr.Stock_Default);

            rr.RiskAttitude = 70;
            RiskDAL.SaveResult(qr, rr);
            RiskDAL.GetResult(id, 2, ref qr, ref rr);
            Assert.Equal(70, rr.RiskAttitude);
            RiskDAL.GetResult(id, 1, ref qr, ref rr);
            Assert.Null(rr);
        }

        [Fact]
        public void ClientCommentsAreSavedAndUpdated()
        {
            Guid id = db.NewClient(db.NewUser("comment@example.com", "pw", new DateTime(2031, 1, 1)), "C");
            Assert.Null(ClientCommentDAL.GetClientComment(id));
            ClientCommentDAL.NewClientComment(new ClientComment { ClientId = id, PlanComment = "save more", AssetComment = XElement.Parse("<Comments><Cash>ok</Cash></Comments>") });
            ClientComment comment = ClientCommentDAL.GetClientComment(id);
            comment.PlanComment = "save much more";
            ClientCommentDAL.UpdateClientComment(comment);
            comment = ClientCommentDAL.GetClientComment(id);
            Assert.Equal("save much more", comment.PlanComment);
            Assert.Equal("ok", comment.AssetComment.Element("Cash").Value);
        }
    }
}
