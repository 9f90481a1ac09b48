using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Dratezo.Entity;
using Dratezo.Tools.DataDictionary;

namespace Dratezo.Business
{
    /// <summary>
    /// 规划概览: the current plans of each group as last listed, with the priorities and deletions
    /// made since, saved together as a new project.
    /// </summary>
    public static class GroupSnapshot
    {
        private static Dictionary<PlanGroup, List<BusinessPlan>> _groups = new Dictionary<PlanGroup, List<BusinessPlan>>();
        private static List<BusinessPlan> _deleted = new List<BusinessPlan>();

        public static List<BusinessPlan> GetPlanList(PlanGroup group)
        {
            List<BusinessPlan> plans = PlanDAL.GetClientPlans(ClientData.Get().ClientInfo.ClientId, group).Select(p => new BusinessPlan(p)).ToList();
            _groups[group] = plans;
            _deleted.RemoveAll(p => p.PlanGroupId == (int)group);
            return plans;
        }

        public static void SetPlanPriority(BusinessPlan plan, PlanPriority priority)
        {
            plan.Priority = (byte)priority;
        }

        /// <summary>
        /// The plans are left out of the next SaveProject; calling it again with the same plans
        /// changes nothing.
        /// </summary>
        public static void DeletePlan(List<BusinessPlan> plans)
        {
            foreach (BusinessPlan plan in plans.ToList())
            {
                if (!_deleted.Contains(plan))
                    _deleted.Add(plan);
                foreach (List<BusinessPlan> list in _groups.Values)
                    list.Remove(plan);
            }
        }

        /// <summary>
        /// Saves the listed plans as a new project. A deleted plan goes with an empty plan XML, which
        /// PlanDAL.SaveClientPlans neither inserts nor links again.
        /// </summary>
        public static void SaveProject(string projectName)
        {
            List<Plan> plans = _groups.Values.SelectMany(list => list).Select(p => p.ToPlan()).ToList();
            foreach (BusinessPlan p in _deleted)
            {
                Plan plan = p.ToPlan();
                plan.UIData = new XElement("Plan", new XElement("Deleted"));
                plans.Add(plan);
            }
            PlanDAL.SaveClientPlans(ClientData.Get().ClientInfo.ClientId, projectName, plans);
            _deleted.Clear();
        }
    }
}
