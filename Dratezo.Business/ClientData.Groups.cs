using System;
using System.Collections.Generic;
using System.Linq;
using Dratezo.Entity;
using Dratezo.PlanAlgorithm;
using Dratezo.Tools.DataDictionary;

namespace Dratezo.Business
{
    /// <summary>
    /// The client's plan groups and the cash-flow projection they feed (DoCalc).
    /// </summary>
    public partial class ClientData
    {
        private InsuranceGroup _insuranceGroup;
        private RetireGroup _retireGroup;
        private InvestGroup _investGroup;
        private DebtGroup _debtGroup;
        private EducationGroup _educationGroup;
        private TaxGroup _taxGroup;
        private Guid? _groupsClientId;

        public InsuranceGroup InsuranceGroup { get { return GetGroup(ref _insuranceGroup); } set { _insuranceGroup = value; } }
        public RetireGroup RetireGroup { get { return GetGroup(ref _retireGroup); } set { _retireGroup = value; } }
        public InvestGroup InvestGroup { get { return GetGroup(ref _investGroup); } set { _investGroup = value; } }
        public DebtGroup DebtGroup { get { return GetGroup(ref _debtGroup); } set { _debtGroup = value; } }
        public EducationGroup EducationGroup { get { return GetGroup(ref _educationGroup); } set { _educationGroup = value; } }
        public TaxGroup TaxGroup { get { return GetGroup(ref _taxGroup); } set { _taxGroup = value; } }

        /// <summary>
        /// The group of the current client, read from the client's current plans on first use;
        /// the groups start over when another client is loaded.
        /// </summary>
        private T GetGroup<T>(ref T group) where T : BusinessPlanGroup, new()
        {
            Guid? clientId = ClientInfo == null ? (Guid?)null : ClientInfo.ClientId;
            if (clientId != _groupsClientId)
            {
                _insuranceGroup = null; _retireGroup = null; _investGroup = null;
                _debtGroup = null; _educationGroup = null; _taxGroup = null;
                group = null;
                _groupsClientId = clientId;
            }
            if (group == null)
            {
                group = new T();
                if (clientId.HasValue && clientId.Value != Guid.Empty)
                    group.Load(PlanDAL.GetClientPlans(clientId.Value, null));
            }
            return group;
        }

        private IEnumerable<BusinessPlanGroup> GetGroups()
        {
            return new BusinessPlanGroup[] { InsuranceGroup, RetireGroup, InvestGroup, DebtGroup, EducationGroup, TaxGroup };
        }

        /// <summary>
        /// Reads the groups from the plans of the loaded client's current project.
        /// </summary>
        partial void LoadPlans()
        {
            LoadPlans(PlanDAL.GetClientPlans(ClientInfo.ClientId, null));
        }

        /// <summary>
        /// Puts the plans into new groups (e.g. the plans of a loaded project).
        /// </summary>
        internal void LoadPlans(List<Plan> plans)
        {
            _groupsClientId = ClientInfo == null ? (Guid?)null : ClientInfo.ClientId;
            _insuranceGroup = new InsuranceGroup(); _retireGroup = new RetireGroup(); _investGroup = new InvestGroup();
            _debtGroup = new DebtGroup(); _educationGroup = new EducationGroup(); _taxGroup = new TaxGroup();
            foreach (BusinessPlanGroup group in GetGroups())
                group.Load(plans);
        }

        /// <summary>
        /// Loads the plans of the client's final project (the one with ProjectStatus set).
        /// </summary>
        public void LoadFinalProject()
        {
            Project final = PlanDAL.GetProjectList(ClientInfo.ClientId).FirstOrDefault(p => p.ProjectStatus);
            if (final != null)
                LoadPlans(PlanDAL.GetClientPlans(final.ProjectId));
        }

        /// <summary>
        /// True when the current client has a plan with content in the group.
        /// </summary>
        public static bool HasGroup(PlanGroup group)
        {
            return Get().GetGroups().SelectMany(g => g.Plans).Any(p => p.PlanGroupId == (int)group
                && p.UIData != null && p.UIData.Elements().Any(e => e.HasElements));
        }

        private static List<double> _incomes = new List<double>();
        private static List<double> _outcomes = new List<double>();
        private static List<double> _cash = new List<double>();
        private static List<double> _totalAssets = new List<double>();
        private static List<double> _netAssets = new List<double>();
        private static Dictionary<int, List<DebtItem>> _debts = new Dictionary<int, List<DebtItem>>();

        /// <summary>
        /// Yearly income of the last DoCalc, from this year to the end of the client's life.
        /// </summary>
        public static List<double> GetIncomeList() { return new List<double>(_incomes); }

        /// <summary>
        /// Yearly spending of the last DoCalc, as negative numbers (income plus outcome is the
        /// year's cash flow, as PlanAdjust's lists and the charts take them).
        /// </summary>
        public static List<double> GetOutcomeList() { return new List<double>(_outcomes); }

        /// <summary>
        /// Yearly net cash flow of the last DoCalc, the investment return included.
        /// </summary>
        public static List<double> GetFinancialCashList() { return new List<double>(_cash); }

        internal static List<double> GetTotalAssetList() { return new List<double>(_totalAssets); }
        internal static List<double> GetNetAssetList() { return new List<double>(_netAssets); }
        internal static Dictionary<int, List<DebtItem>> GetDebtsByAge() { return _debts.ToDictionary(d => d.Key, d => new List<DebtItem>(d.Value)); }

        public static void DoCalc()
        {
            DoCalc(null);
        }

        /// <summary>
        /// Projects the current client's cash flow from this year to the end of life (80 plus
        /// AddLifeYears): the household's incomes, spending and existing loans, the commands of
        /// every plan group but the excluded one, and the liquid assets invested at the planned
        /// return.
        /// </summary>
        public static void DoCalc(PlanGroup? excludedGroup)
        {
            ClientData data = Get();
            int start = DateTime.Now.Year, end = GetEndYear(data.ClientInfo);
            List<CashFlowCommand> commands = data.GetCommands(excludedGroup);
            CashFlow flow = data.NewCashFlow(commands, data.GetReturnRate(excludedGroup));
            var years = Enumerable.Range(start, end - start + 1).ToList();
            _incomes = years.Select(y => commands.Select(c => c.GetCashFlow(y)).Where(c => c > 0).Sum()).ToList();
            _outcomes = years.Select(y => commands.Select(c => c.GetCashFlow(y)).Where(c => c < 0).Sum()).ToList();
            _cash = flow.GetInvestCash(start, end);
            _totalAssets = flow.GetTotalAsset(start, end, true);
            _netAssets = flow.GetNetAsset(start, end, true);
            int birthYear = data.ClientInfo.ClientBirth.Year;
            _debts = years.ToDictionary(y => y - birthYear, y => flow.GetDebts(y));
        }

        /// <summary>
        /// The lowest yearly return at which the client's liquid assets never run out with all
        /// plans (to 0.01%), NaN when not even 100% is enough.
        /// </summary>
        public double GetEssentialReturn()
        {
            int start = DateTime.Now.Year, end = GetEndYear(ClientInfo);
            List<CashFlowCommand> commands = GetCommands(null);
            Func<double, bool> enough = rate =>
            {
                CashFlow flow = NewCashFlow(commands, rate);
                return flow.GetLiquitity(start, end, true).All(l => l >= 0);
            };
            if (enough(0))
                return 0;
            if (!enough(1))
                return double.NaN;
            double low = 0, high = 1;
            while (high - low > 0.0001)
            {
                double mid = (low + high) / 2;
                if (enough(mid))
                    high = mid;
                else
                    low = mid;
            }
            return high;
        }

        private CashFlow NewCashFlow(List<CashFlowCommand> commands, double returnRate)
        {
            return new CashFlow { Commands = commands, param = NewParam(returnRate) };
        }

        /// <summary>
        /// The projection's span, the client's assets (all of them, and the financial ones that
        /// are invested) and the return.
        /// </summary>
        private CashFlowParam NewParam(double returnRate)
        {
            return new CashFlowParam
            {
                StartYear = DateTime.Now.Year, LiveYear = GetEndYear(ClientInfo), ReturnRate = returnRate,
                TNA = AssetLiability.GetTotalAsset(ClientAsset),
                Liquidity = InvestGroup.GetFinancialAssets(ClientAsset)
            };
        }

        /// <summary>
        /// The current client's commands and projection parameters with the given plans in
        /// place of the client's plan groups (projects, adjustments, simulations).
        /// </summary>
        internal static List<CashFlowCommand> GetCommands(List<Plan> plans, out CashFlowParam param)
        {
            ClientData current = Get();
            var data = new ClientData
            {
                ClientInfo = current.ClientInfo, ClientAsset = current.ClientAsset, ClientLiability = current.ClientLiability,
                ClientIncome = current.ClientIncome, ClientOutcome = current.ClientOutcome
            };
            data.LoadPlans(plans);
            param = data.NewParam(data.GetReturnRate(null));
            return data.GetCommands((PlanGroup?)null);
        }

        private double GetReturnRate(PlanGroup? excludedGroup)
        {
            return InvestGroup.GetPlannedReturn(this, excludedGroup != PlanGroup.投资类);
        }

        internal static int GetEndYear(Client client)
        {
            return client.ClientBirth.Year + 80 + client.AddLifeYears;
        }

        /// <summary>
        /// The yearly spending of the client (H, monthly), the spouse (W, monthly) or the family
        /// (Family, yearly) in the Outcome items, less the items named.
        /// </summary>
        internal static double GetOutcome(Outcome outcome, string who, params string[] except)
        {
            if (outcome == null)
                return 0;
            double sum = typeof(Outcome).GetProperties()
                .Where(p => p.PropertyType == typeof(int) && p.Name.StartsWith("Family") && !except.Contains(p.Name.Substring(6)))
                .Select(p => typeof(Outcome).GetProperty(who + p.Name.Substring(6)))
                .Sum(p => (int)p.GetValue(outcome, null));
            return who == "Family" ? sum : sum * 12;
        }

        private List<CashFlowCommand> GetCommands(PlanGroup? excludedGroup)
        {
            var commands = new List<CashFlowCommand>();
            Client client = ClientInfo;
            int start = DateTime.Now.Year, end = GetEndYear(client);
            RetireGroup retire = excludedGroup == PlanGroup.退休类 ? new RetireGroup() : RetireGroup;
            var members = new List<FamilyMember> { FamilyMember.Client };
            if (client.SponseBirth.HasValue)
                members.Add(FamilyMember.Sponse);
            foreach (FamilyMember member in members)
            {
                bool client1 = member == FamilyMember.Client;
                string who = client1 ? "H" : "W";
                int retireYear = retire.GetRetireYear(member);
                double growth = (double)(client1 ? client.ClientIncomeGrowth : client.SponseIncomeGrowth ?? 0);
                double work = ClientIncome == null ? 0 : 12.0 * (int)typeof(Income).GetProperty(who + "Salary").GetValue(ClientIncome, null)
                    + 12.0 * (int)typeof(Income).GetProperty(who + "Labor").GetValue(ClientIncome, null);
                commands.Add(new RegularIncomeCommand(CashItem.Income) { Income = work, IncomeGrowth = growth, BeginYear = start, IncomeStopYear = Math.Max(retireYear, start) });
                double spend = GetOutcome(ClientOutcome, who, "Bank");
                double expendGrowth = (double)client.ExpendGrowth;
                int change = Math.Min(Math.Max(retireYear, start), end + 1);
                commands.Add(new RegularOutcomeCommand(CashItem.Outcome) { Outcome = spend, OutcomeGrowth = expendGrowth, BeginYear = start, OutcomeStopYear = change });
                commands.Add(new RegularOutcomeCommand(CashItem.Outcome)
                {
                    Outcome = spend * Math.Pow(1 + expendGrowth, change - start) * retire.GetAdjust(member),
                    OutcomeGrowth = expendGrowth, BeginYear = change, OutcomeStopYear = end + 1
                });
            }
            if (ClientIncome != null)
                commands.Add(new RegularIncomeCommand(CashItem.Income) { Income = ClientIncome.FamilyRental, BeginYear = start, IncomeStopYear = end + 1 });
            bool includeDebts = excludedGroup != PlanGroup.债务类 && excludedGroup != PlanGroup.特殊资金类;
            commands.AddRange(DebtGroup.GetExistingLoans(ClientLiability, includeDebts ? DebtGroup.GetPrepayPlan() : null));
            foreach (BusinessPlanGroup group in GetGroups())
                if (group.Group != excludedGroup && (includeDebts || !(group is DebtGroup)))
                    commands.AddRange(group.GetCommands(this));
            return commands;
        }
    }
}
