using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Dratezo.Entity;
using Dratezo.PlanAlgorithm;

namespace Dratezo.Business
{
    /// <summary>
    /// 未来现金流: the yearly liquidity, net and total assets and debts before planning (no plans,
    /// the screen's 理财规划前 series) and of the projects compared with it. Index 0 of every list is
    /// the current year.
    /// </summary>
    public class FutureCash
    {
        private PlanCalc _before, _final;
        private Dictionary<int, PlanCalc> _compare = new Dictionary<int, PlanCalc>();

        public static List<Project> GetProjectList(Guid clientId)
        {
            return PlanDAL.GetProjectList(clientId);
        }

        public static void SetFinalProject(int projectId)
        {
            PlanDAL.SetFinalProject(projectId);
        }

        private PlanCalc Before
        {
            get { return _before ?? (_before = new PlanCalc(new List<Plan>())); }
        }

        /// <summary>
        /// The plans of the final project (ProjectStatus set), else the client's current plans.
        /// </summary>
        private PlanCalc Final
        {
            get
            {
                if (_final == null)
                {
                    Guid clientId = ClientData.Get().ClientInfo.ClientId;
                    Project final = PlanDAL.GetProjectList(clientId).FirstOrDefault(p => p.ProjectStatus);
                    _final = new PlanCalc(final == null ? PlanDAL.GetClientPlans(clientId, null) : PlanDAL.GetClientPlans(final.ProjectId));
                }
                return _final;
            }
        }

        /// <summary>
        /// Calculates the given projects; the per-project getters read only these.
        /// </summary>
        public void SetCompareProject(int[] projectIds)
        {
            _compare = projectIds.Distinct().ToDictionary(id => id,
                id => _compare.ContainsKey(id) ? _compare[id] : new PlanCalc(PlanDAL.GetClientPlans(id)));
        }

        public List<double> GetFinancialCashList() { return Before.GetCashList(); }
        public List<double> GetNAVList() { return Before.GetNAVList(); }
        public List<double> GetTNAList() { return Before.GetTNAList(); }
        public List<double> GetFinancialCashList(int projectId) { return _compare[projectId].GetCashList(); }
        public List<double> GetNAVList(int projectId) { return _compare[projectId].GetNAVList(); }
        public List<double> GetTNAList(int projectId) { return _compare[projectId].GetTNAList(); }

        /// <summary>
        /// The debts before planning in the year the client reaches age.
        /// </summary>
        public List<DebtItem> GetDebts(int age)
        {
            return Before.GetDebts(age);
        }

        public List<DebtItem> GetDebts(int projectId, int age)
        {
            return _compare[projectId].GetDebts(age);
        }

        /// <summary>
        /// The final project's table, one Row (Age, Year, Cash, TNA, NAV, Debt) a year, for the
        /// cash-flow export and the plan report.
        /// </summary>
        internal XElement GetCashFlowTable()
        {
            Client client = ClientData.Get().ClientInfo;
            List<double> cash = Final.GetCashList(), tna = Final.GetTNAList(), nav = Final.GetNAVList();
            XElement table = new XElement("CashFlow", new XAttribute("Client", client.ClientName ?? string.Empty));
            int age = DateTime.Today.Year - client.ClientBirth.Year;
            for (int i = 0; i < cash.Count; i++, age++)
                table.Add(new XElement("Row", new XElement("Age", age), new XElement("Year", client.ClientBirth.Year + age),
                    new XElement("Cash", Math.Round(cash[i], 2)), new XElement("TNA", Math.Round(tna[i], 2)), new XElement("NAV", Math.Round(nav[i], 2)),
                    new XElement("Debt", Math.Round(Final.GetDebts(age).Sum(d => d.Amount), 2))));
            return table;
        }
    }
}
