using System;
using System.Linq;
using Dratezo.Entity;

namespace Dratezo.Business
{
    /// <summary>
    /// 当前客户数据容器：客户资料、资产、负债、收入、支出和诊断评语。ClientManager loads a client
    /// into a new container, so nothing of the previous client (its plan groups included) stays.
    /// The plan groups are declared in ClientData.Groups.cs.
    /// </summary>
    public partial class ClientData
    {
        private static ClientData _current = new ClientData();

        public static ClientData Get()
        {
            return _current;
        }

        /// <summary>
        /// 新建客户前清空当前客户。
        /// </summary>
        public static void PrepareToNewClient()
        {
            _current = new ClientData();
        }

        /// <summary>
        /// Makes client, read with its assets, liabilities, income, outcome and comment, the
        /// current client; a null client leaves an empty container.
        /// </summary>
        internal static void Load(Client client)
        {
            ClientData data = new ClientData();
            if (client != null)
            {
                Asset asset = null;
                Liability liability = null;
                Income income = null;
                Outcome outcome = null;
                AssetLiabilityDAL.GetAssetLiability(client.ClientId, ref asset, ref liability);
                IncomeOutcomeDAL.GetIncomeOutcome(client.ClientId, ref income, ref outcome);
                data.ClientInfo = client;
                data.ClientAsset = asset;
                data.ClientLiability = liability;
                data.ClientIncome = income;
                data.ClientOutcome = outcome;
                data.ClientComment = ClientCommentDAL.GetClientComment(client.ClientId);
                data.LoadPlans();
            }
            _current = data;
        }

        /// <summary>
        /// Reads the plan groups of the client just loaded (ClientData.Groups.cs).
        /// </summary>
        partial void LoadPlans();

        public Client ClientInfo { get; set; }

        public Asset ClientAsset { get; set; }

        public Liability ClientLiability { get; set; }

        public Income ClientIncome { get; set; }

        public Outcome ClientOutcome { get; set; }

        public ClientComment ClientComment { get; set; }

        /// <summary>
        /// 城市：税率和社保费率按城市取。客户没有城市字段，用理财师（当前用户）所在城市。
        /// </summary>
        public int CityId
        {
            get
            {
                using (PlanDataContext db = DbFactory.GetDbContext())
                {
                    return db.Users.Where(u => u.UserId == UserManager.CurrentUser.UserId).Select(u => u.CityId).FirstOrDefault();
                }
            }
        }
    }
}
