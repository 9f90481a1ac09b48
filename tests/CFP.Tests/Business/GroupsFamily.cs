using System;
using CFP.Tests.Data;
using Dratezo.Business;
using Dratezo.Entity;

namespace CFP.Tests.Business
{
    /// <summary>
    /// A made-up household on the stand-in database, entered the way the program does: an
    /// advisor in Shanghai (city 2) with the default parameters, a client of 40 (born
    /// this year - 40, retiring at 60) earning 20000 a month and spending 5000, with 500000 in
    /// stock and deposits, a 2000000 house and a 300000 house loan; the spouse (38, 3000 a month earned and spent)
    /// and a child of 5 are optional.
    /// </summary>
    internal static class GroupsFamily
    {
        public static readonly int Year = DateTime.Now.Year;

        public static Client NewClient(StandInDatabase db, bool spouse)
        {
            string email = Guid.NewGuid().ToString("N") + "@example.com";
            Guid userId = UserDAL.NewUser(new User { Email = email, Password = "pw", UserName = email, ExpireDate = new DateTime(2031, 1, 1), CityId = 2 });
            UserManager.Login(email, "pw", "1.0");

            var client = new Client
            {
                ClientName = "张", ClientBirth = new DateTime(Year - 40, 3, 1), Gender = true, ClientRetireAge = 60,
                ClientAnnualIncome = 240000, ClientIncomeGrowth = 0.05m, ExpendAdjust = 0.8m, ExpendGrowth = 0.03m,
                Child1Birth = spouse ? new DateTime(Year - 5, 6, 1) : (DateTime?)null
            };
            if (spouse)
            {
                client.SponseName = "李";
                client.SponseBirth = new DateTime(Year - 38, 8, 1);
                client.SponseRetireAge = 55;
                client.SponseAnnualIncome = 36000;
                client.SponseIncomeGrowth = 0.03m;
            }
            Guid id = ClientManager.NewClient(userId, client);
            AssetLiability.NewAssetLiability(new Asset { ClientId = id, Stock = 200000, DepositG1Year = 300000, Deposit1Year = 300000, House = 2000000 },
                new Liability { ClientId = id, HouseLoan1 = 300000, HouseLoan1Years = 10, HouseLoan1Rate = 4.9m });
            IncomeOutcome.NewIncomeOutcome(new Income { ClientId = id, HSalary = 20000, WSalary = spouse ? 3000 : 0 },
                new Outcome { ClientId = id, HEat = 5000, WEat = spouse ? 3000 : 0 });
            return ClientManager.GetClientById(id);
        }

        /// <summary>
        /// Reads the client again from the database, as opening it in the client list does.
        /// </summary>
        public static ClientData Reload()
        {
            ClientManager.GetClientById(ClientData.Get().ClientInfo.ClientId);
            return ClientData.Get();
        }
    }
}
