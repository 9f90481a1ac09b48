using System;
using System.Xml.Linq;
using CFP.Data;
using CFP.Tests.Data;
using Dratezo.Business;
using Dratezo.Entity;
using Dratezo.Tools.DataDictionary;
using Xunit;

namespace CFP.Tests.Business
{
    /// <summary>
    /// Parameters, assets, income, the risk questionnaire and the financial diagnosis of the
    /// current client, through Dratezo.Business as the screens call it, on the SQL Server stand-in.
    /// </summary>
    [Collection(StandInDatabase.Collection)]
    public class FinanceTests : IClassFixture<StandInDatabase>
    {
        private readonly StandInDatabase db;
        public FinanceTests(StandInDatabase db) { this.db = db; }

        /// <summary>
        /// Each test passes its own e-mail, so its user's clients and parameters don't meet another
        /// test's. The new client becomes the current one, which the ClientData.Get() calls that
        /// follow rely on.
        /// </summary>
        private Guid NewCurrentClient(string email)
        {
            Guid userId = db.LogIn(email);
            return ClientManager.NewClient(userId, new Client { ClientName = "客户", ClientBirth = new DateTime(1978, 3, 1), Gender = true, ClientRetireAge = 60 });
        }

        [Fact]
        public void ReadAndUpdateAParameter()
        {
            db.LogIn("param-a@example.com");
            XElement rate = ParamManager.Get(ParamType.Rate);
            // Until the user saves a copy, the shipped rates supply CPI 0.03.
            Assert.Equal(0.03, ParamManager.GetItem<double>(ParamType.Rate, "CPI"));

            rate.Element("CPI").Value = "0.025";
            ParamManager.Update(ParamType.Rate, rate);
            Assert.Equal(0.025, ParamManager.GetItem<double>(ParamType.Rate, "CPI"));
            // A second save replaces the user's own copy.
            rate.Element("CPI").Value = "0.02";
            ParamManager.Update(ParamType.Rate, rate);
            Assert.Equal(0.02, ParamManager.GetItem<double>(ParamType.Rate, "CPI"));
            // An unknown item reads as 0 instead of throwing.
            Assert.Equal(0, ParamManager.GetItem<double>(ParamType.Rate, "NoSuchItem"));

            db.LogIn("param-b@example.com");
            // Another user still gets the shipped 0.03; the saved copy belongs only to the first
            // user.
            Assert.Equal(0.03, ParamManager.GetItem<double>(ParamType.Rate, "CPI"));
        }

        [Fact]
        public void SaveAssetsAndReadTheTotals()
        {
            Guid id = NewCurrentClient("assets@example.com");
            var asset = new Asset { ClientId = id, Cash = 10000, Stock = 50000, House = 1000000, Car = 100000 };
            var liability = new Liability
            {
                ClientId = id, HouseLoan1 = 600000, HouseLoan1Years = 20, HouseLoan1Rate = 5m,
                ConsumerLoan1 = 120000, ConsumerLoan1Years = 10, OtherDebt = 30000
            };
            AssetsOP.SaveAssetLiability(asset, liability);

            // Total assets are 10000 + 50000 + 1000000 + 100000 = 1160000, of which cash and stock
            // (60000) are financial. Liabilities are 600000 + 120000 = 720000.
            Assert.Equal(1160000, AssetLiability.GetTotalAsset());
            Assert.Equal(60000, AssetLiability.GetFinancialAsset());
            Assert.Equal(720000, AssetLiability.GetTotalLiability());
            // 600000 at 5 % over 20 years, 120000 interest-free over 10; OtherDebt has no term.
            Assert.Equal(3959.73 + 1000, AssetLiability.GetMonthPay(), 2);

            asset.Cash = 20000;
            AssetsOP.UpdateAsset(asset);
            liability.HouseLoan1 = 500000;
            AssetsOP.UpdateLiability(liability);
            // Reloading the client makes the totals read the updated rows; only the figures that
            // changed are checked after it.
            ClientManager.GetClientById(id);
            Assert.Equal(1170000, AssetLiability.GetTotalAsset());
            Assert.Equal(620000, AssetLiability.GetTotalLiability());
        }

        [Fact]
        public void SaveIncomeAndOutcomeAndReadTheTotals()
        {
            Guid id = NewCurrentClient("income@example.com");
            var income = new Income { ClientId = id, HSalary = 10000, WSalary = 8000, FamilySalary = 216000, FamilyInvest = 12000 };
            var outcome = new Outcome
            {
                ClientId = id, HDiet = 1000, WDiet = 500, FamilyDiet = 18000, HCloth = 300, FamilyCloth = 6000,
                WEducation = 1000, FamilyEducation = 12000, FamilyBank = 24000
            };
            AssetsOP.SaveIncomeOutcome(income, outcome);

            // Only the family columns count: income is 216000 + 12000, and outcome is 18000 + 6000
            // + 12000 + 24000. The monthly H and W columns add nothing.
            Assert.Equal(228000, IncomeOutcome.GetTotalIncome());
            Assert.Equal(60000, IncomeOutcome.GetTotalOutcome());
            Assert.Equal(new[] { 18000, 6000, 12000 }, new[] { IncomeOutcome.GetHomeTotal(), IncomeOutcome.GetEntertainmentTotal(), IncomeOutcome.GetBringupTotal() });
            // The client's (H) and the spouse's (W) columns are monthly; their totals are yearly.
            Assert.Equal(new[] { 12000, 3600, 0 }, new[] { IncomeOutcome.GetClientHomeTotal(), IncomeOutcome.GetClientEntertainmentTotal(), IncomeOutcome.GetClientBringupTotal() });
            Assert.Equal(new[] { 6000, 0, 12000 }, new[] { IncomeOutcome.GetSponseHomeTotal(), IncomeOutcome.GetSponseEntertainmentTotal(), IncomeOutcome.GetSponseBringupTotal() });
            // The retirement plan weighs its three spending adjustments by each adult's own totals.
            Assert.Equal(73.08, PlanOP.GetAdjust(FamilyMember.Client, 80, 50, 100));
            Assert.Equal(93.33, PlanOP.GetAdjust(FamilyMember.Sponse, 80, 50, 100));

            income.FamilyInvest = 24000;
            AssetsOP.UpdateIncome(income);
            outcome.FamilyBank = 36000;
            AssetsOP.UpdateOutcome(outcome);
            ClientManager.GetClientById(id);
            Assert.Equal(240000, IncomeOutcome.GetTotalIncome());
            Assert.Equal(72000, IncomeOutcome.GetTotalOutcome());
        }

        [Fact]
        public void AnswerAndSaveARiskQuestionnaire()
        {
            Guid id = NewCurrentClient("risk@example.com");
            QuestionResult qr = null;
            RiskResult rr = null;
            // With no saved result for version 1, both refs stay null.
            RiskEvaluation.GetResult(1, ref qr, ref rr);
            Assert.Null(qr);
            Assert.Null(rr);

            rr = new RiskResult { RiskAttitude = 70, Stock_Default = 0.4m };
            rr.ClientId = id;
            rr.Version = 1;
            rr.MaxLostRate = 20;
            rr.Stock_Customer = 0.5m;
            qr = new QuestionResult { ClientId = id, Version = 1, Result = XElement.Parse("<Answers><Answer id=\"R11\">3</Answer></Answers>") };
            // The save fills in rr.ResultId. Checking it against the second save's ResultId shows
            // that saving again updates the same row instead of adding one.
            RiskEvaluation.SaveResult(ref qr, ref rr);

            QuestionResult savedQ = null;
            RiskResult saved = null;
            RiskEvaluation.GetResult(1, ref savedQ, ref saved);
            Assert.Equal(rr.Stock_Default, saved.Stock_Default);
            Assert.Equal("3", savedQ.Result.Element("Answer").Value);

            saved.Stock_Customer = 0.3m;
            RiskEvaluation.SaveResult(ref savedQ, ref saved);
            RiskEvaluation.GetResult(1, ref savedQ, ref saved);
            Assert.Equal(0.3m, saved.Stock_Customer);
            Assert.Equal(rr.ResultId, saved.ResultId);
        }

        [Fact]
        public void AFirstRiskTestIsStoredWithTheRecommendationForItsAnswers()
        {
            Guid id = NewCurrentClient("risk-first@example.com");
            // As 查看结果 saves a first test: the recommendation's boxes are still empty.
            var rr = new RiskResult { ClientId = id, Version = 1, RiskAttitude = 85 };
            var qr = new QuestionResult { ClientId = id, Version = 1, Result = XElement.Parse("<Answers><Answer id=\"R11\">5</Answer></Answers>") };
            RiskEvaluation.SaveResult(ref qr, ref rr);

            // A first save with empty boxes stores CalcResult's mix for the attitude, and that mix
            // sums to 1.
            RiskResult expected = RiskEvaluation.CalcResult(85), saved = null;
            QuestionResult savedQ = null;
            RiskEvaluation.GetResult(1, ref savedQ, ref saved);
            Assert.Equal(new[] { expected.Stock_Default, expected.Bond_Default, expected.Cash_Default, expected.Other_Default, 1m },
                new[] { saved.Stock_Default, saved.Bond_Default, saved.Cash_Default, saved.Other_Default,
                    saved.Stock_Default + saved.Bond_Default + saved.Cash_Default + saved.Other_Default });
            // The investment plan's 测评结果 is that mix.
            ClientData.Get().InvestGroup.ReCalcFrontier();
            // Without a saved result the risk return is NaN (see GroupsTests), so a number here
            // means the stored mix is read.
            Assert.False(double.IsNaN(ClientData.Get().InvestGroup.GetRiskReturn()));
        }

        [Fact]
        public void TheAdvisorsDiagnosisCommentIsKeptUntilRegenerated()
        {
            NewCurrentClient("comment@example.com");
            Guid id = ClientData.Get().ClientInfo.ClientId;
            AssetEvaluation.SetComment(new XElement("AssetEvaluation", new XElement("AssetLiabilityComment", "负债偏重，建议提前还贷")));
            // A second SetComment replaces the first.
            AssetEvaluation.SetComment(new XElement("AssetEvaluation", new XElement("AssetLiabilityComment", "建议提前还贷")));

            ClientManager.GetClientById(id);
            // Passing false returns the advisor's saved text, and passing true regenerates it. The
            // allocation comment, which was never saved, falls back to generated text.
            Assert.Equal("建议提前还贷", AssetEvaluation.GetAssetLiabilityComment(false));
            Assert.Contains("资产负债率", AssetEvaluation.GetAssetLiabilityComment(true));
            Assert.Contains("流动性比率", AssetEvaluation.GetAssetAllocationComment(false));
        }

        /// <summary>
        /// A made-up client in memory: assets 1,000,000 (cash 60,000, stocks 140,000, house),
        /// a 400,000 interest-free loan over 20 years, income 220,000 and outcome 120,000 a year.
        /// </summary>
        private static void MadeUpClient(int salary)
        {
            // This builds the client in memory only, with no database call; the summary's income
            // of 220,000 holds for a salary of 200000.
            ClientData.PrepareToNewClient();
            ClientData data = ClientData.Get();
            data.ClientInfo = new Client { ClientBirth = new DateTime(DateTime.Today.Year - 35, 1, 1) };
            data.ClientAsset = new Asset { Cash = 60000, Stock = 140000, House = 800000 };
            data.ClientLiability = new Liability { HouseLoan1 = 400000, HouseLoan1Years = 20 };
            data.ClientIncome = new Income { FamilySalary = salary, FamilyInvest = 20000 };
            data.ClientOutcome = new Outcome { FamilyDiet = 96000, FamilyCloth = 24000 };
        }

        [Fact]
        public void TheDiagnosisRatiosOfAMadeUpClient()
        {
            MadeUpClient(200000);
            // Net assets are 600000 of 1000000, and the 400000 loan is 0.4 of them. The loan costs
            // 20000 a year against an income of 220000, and 100000 of that income is saved.
            Assert.Equal(0.6, AssetEvaluation.GetPaymentRatio(), 6);
            Assert.Equal(0.4, AssetEvaluation.GetAssetLiabilityRatio(), 6);
            Assert.Equal(20000.0 / 220000, AssetEvaluation.GetLiabilityIncomeRatio(), 6);
            Assert.Equal(100000.0 / 220000, AssetEvaluation.GetSaveRatio(), 6);
            // Stock of 140000 over net assets of 600000. Cash of 60000 covers six months of the
            // 10000 monthly spending. Investment income of 20000 over spending of 120000.
            Assert.Equal(140000.0 / 600000, AssetEvaluation.GetInvestNavRatio(), 6);
            Assert.Equal(6, AssetEvaluation.GetCirculateRatio(), 6);
            Assert.Equal(20000.0 / 120000, AssetEvaluation.GetFreedomRatio(), 6);
            Assert.Equal(0.15, AssetEvaluation.GetSenseRatio(), 6);
            // With no insurance the ratio is 0.
            Assert.Equal(0, AssetEvaluation.GetInsuranceRatio());

            Assert.Equal("负债水平合理", AssetEvaluation.GetAssetLiabilityRatioComment());
            Assert.Equal("流动性合理", AssetEvaluation.GetCirculateRatioComment());
            Assert.Equal("投资比例偏低", AssetEvaluation.GetInvestNavRatioComment());
            Assert.Equal("尚未实现财务自由", AssetEvaluation.GetFreedomRatioComment());
            Assert.Equal("收入主要来自工资劳务，来源单一", AssetEvaluation.GetIncomeSourceComment());
            Assert.Contains("储蓄能力合理", AssetEvaluation.GetIncomeOutcomeComment(false));
        }

        [Fact]
        public void WithoutIncomeTheRatiosHaveNoRating()
        {
            MadeUpClient(0);
            // With no income the insurance ratio is double.MaxValue rather than a division by
            // zero, and the ratio comments fall back to 数据不足.
            ClientData.Get().ClientIncome = null;
            Assert.Equal(double.MaxValue, AssetEvaluation.GetInsuranceRatio());
            Assert.Equal("数据不足", AssetEvaluation.GetSaveRatioComment());
            Assert.Equal("数据不足", AssetEvaluation.GetInsuranceRatioComment());
            Assert.Equal("数据不足", AssetEvaluation.GetIncomeSourceComment());
        }

        [Fact]
        public void RiskCapacityCountsTheHomeSavingsAndInvestmentsAndTheHeldMix()
        {
            MadeUpClient(200000);
            // 75 less the age, 6 for a house with a loan, 10 for saving 45 % of the income and
            // 30 times the invested share (140000 of 200000) of the financial assets; the
            // questionnaire's mix is RiskMatrixTests'.
            Assert.Equal(40 + 6 + 10 + 21, RiskEvaluation.GetRiskCapacity());

            double stock = 0, bond = 0, cash = 0, other = 0;
            RiskEvaluation.GetAssetAllocation(ref stock, ref bond, ref cash, ref other);
            // Held mix: stock 140000 and cash 60000 of 200000 financial assets.
            Assert.Equal(new[] { 0.7, 0, 0.3, 0 }, new[] { stock, bond, cash, other });
        }
    }
}
