using System;
using System.Linq;
using System.Xml.Linq;
using CFP.Data;
using CFP.Tests.Data;
using Dratezo.Business;
using Dratezo.Entity;
using Dratezo.Tools.DataDictionary;
using Xunit;
using static CFP.Tests.Business.GroupsFamily;

namespace CFP.Tests.Business
{
    /// <summary>
    /// Jobs that rest on the rows the schema ships (SystemParam defaults, the insurance products and
    /// fees, the rate tables), for an account as registered, on the stand-in database as shipped.
    /// </summary>
    [Collection(StandInDatabase.Collection)]
    public class ShippedDataTests : IClassFixture<StandInDatabase>
    {
        /// <summary>
        /// The xUnit class fixture, shared by every test in this class.
        /// </summary>
        private readonly StandInDatabase db;
        public ShippedDataTests(StandInDatabase db) { this.db = db; }

        [Fact]
        public void ANewClientGetsTheDefaultValues()
        {
            // Each test logs in with its own email, so every test has its own account.
            db.LogIn("defaults@example.com");
            // The elements ClientInformation.GetClientDefaultValue reads.
            XElement ele = ClientListOP.GetClientDefaultValue();
            foreach (string name in new[] { "AddLifeYears", "ClientIncomeGrowth", "SponseIncomeGrowth", "ClientInsureAmount", "SponseInsureAmount",
                "GuaranteeYears", "ClientRetireAge", "SponseRetireAge", "ExpendAdjust", "ExpendGrowth" })
                Assert.NotNull(ele.Element(name));
            // The typed default passed to ReadXElement sets the type read: byte for ages and
            // years, decimal for rates.
            Assert.Equal(60, Dratezo.Tools.Utils.ReadXElement(ele.Element("ClientRetireAge"), (byte)0));
            Assert.Equal(55, Dratezo.Tools.Utils.ReadXElement(ele.Element("SponseRetireAge"), (byte)0));
            Assert.Equal(0.05m, Dratezo.Tools.Utils.ReadXElement(ele.Element("ClientIncomeGrowth"), (decimal)0));
            Assert.Equal(0.8m, Dratezo.Tools.Utils.ReadXElement(ele.Element("ExpendAdjust"), (decimal)0));
            Assert.Equal(5, Dratezo.Tools.Utils.ReadXElement(ele.Element("AddLifeYears"), (byte)0));
        }

        [Fact]
        public void TheClientListTotalsAreTheAssetScreens()
        {
            db.LogIn("totals@example.com");
            // CreateClient leaves the new client as the one ClientData.Get() returns, which the
            // next line reads for its id.
            Assert.True(ClientListOP.CreateClient(new Client { ClientName = "王", ClientBirth = new DateTime(1980, 1, 1), Gender = true, ClientRetireAge = 60 }));
            // The asset screen keeps DepositG1Year as the sum of the deposits by term.
            Guid id = ClientData.Get().ClientInfo.ClientId;
            // The financial assets come to 10000 cash + 300000 DepositG1Year + 50000 stock =
            // 360000. Deposit1Year and Deposit3Year (100000 + 200000) are the same money split by
            // term, and House is not counted.
            AssetsOP.SaveAssetLiability(new Asset { ClientId = id, Cash = 10000, DepositG1Year = 300000, Deposit1Year = 100000, Deposit3Year = 200000, Stock = 50000, House = 1000000 },
                new Liability { ClientId = id, HouseLoan1 = 400000, HouseLoan1Years = 10, HouseLoan1Rate = 4.9m, OtherDebt = 20000 });
            // Marks the list as changed before LoadClientList, so the row read below is expected
            // to show the assets just saved.
            GlobalDataInstance.Instance.DataFlags.ClientListChanged = true;
            ClientListOP.LoadClientList();

            // The account is new, so the list holds only the client created above.
            var row = Assert.Single(GlobalDataInstance.Instance.ClientList);
            Assert.Equal(360000m, row.TotalFinancialAsset);
            Assert.Equal((decimal)AssetsOP.GetFinancialAsset(), row.TotalFinancialAsset);
            // The 20000 taken off equals the OtherDebt saved above.
            Assert.Equal((decimal)(AssetLiability.GetTotalAsset() - AssetLiability.GetTotalLiability()) - 20000, row.TNA);
        }

        [Fact]
        public void LifeMedicalAndAccidentPremiumsOfTheShippedProducts()
        {
            NewClient(db, true);
            var group = ClientData.Get().InsuranceGroup;
            // Every life type the dialog offers lists a product and pays by each of its pay methods.
            foreach (LifeInsuranceType type in Enum.GetValues(typeof(LifeInsuranceType)))
            {
                Assert.NotNull(group.GetProductInfo(type).Description);
                // Each pay method the product offers must give a positive premium on 100000.
                foreach (InsurancePayMethod pay in group.GetPayMethod(type))
                    Assert.True(group.GetLifeInsurancePayFee(FamilyMember.Sponse, type, pay, 100000) > 0);
            }
            // 500000 yuan: 500 times the rate per 1000 of the client's (a man of 40) and the
            // spouse's (a woman of 38) band; the pensions start at 60 and 55.
            Assert.Equal(6.57 * 500, group.GetLifeInsurancePayFee(FamilyMember.Client, LifeInsuranceType.FixedTime, InsurancePayMethod.Pay20Year, 500000), 6);
            Assert.Equal(3.07 * 500, group.GetLifeInsurancePayFee(FamilyMember.Sponse, LifeInsuranceType.FixedTime, InsurancePayMethod.Pay20Year, 500000), 6);
            Assert.Equal(77.5 * 500, group.GetLifeInsurancePayFee(FamilyMember.Client, LifeInsuranceType.Endowment, InsurancePayMethod.Pay10Year, 500000), 6);
            Assert.Equal(66.25 * 500, group.GetLifeInsurancePayFee(FamilyMember.Sponse, LifeInsuranceType.Endowment, InsurancePayMethod.Pay10Year, 500000), 6);
            // The second argument multiplies a yearly fee per member: 380 for the client and 290
            // for the spouse.
            Assert.Equal(2 * 380, group.GetMedicalFee(FamilyMember.Client, 2), 6);
            Assert.Equal(2 * 290, group.GetMedicalFee(FamilyMember.Sponse, 2), 6);
            // Accident cover costs 1 per 1000 insured, so 500000 gives 500.
            Assert.Equal(500, group.GetAccidentFee(500000), 6);
        }

        [Fact]
        public void ARegisteredAccountGetsAPension()
        {
            Guid userId = db.LogIn("pension@example.com");
            ClientManager.NewClient(userId, new Client { ClientName = "赵", ClientBirth = new DateTime(Year - 40, 3, 1), Gender = true, ClientRetireAge = 60, ClientIncomeGrowth = 0.05m });
            var group = ClientData.Get().RetireGroup;
            // City 0, as registered: the national average wage before this year.
            double standard = group.GetSalaryStandard();
            Assert.Equal(5169, standard);
            double income = 0;
            int end = 0;
            // The client is 40 and retires at 60, twenty years on, so an end after Year + 20 shows
            // the pension runs into retirement. Income and end come back through ref.
            group.GetSocailInsurancePensionAll(FamilyMember.Client, 0, Year - 15, 5, standard, ref income, ref end);
            Assert.True(income > 0);
            Assert.True(end > Year + 20);
        }
    }
}
