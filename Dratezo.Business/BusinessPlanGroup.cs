using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Dratezo.Entity;
using Dratezo.PlanAlgorithm;
using Dratezo.Tools.DataDictionary;

namespace Dratezo.Business
{
    /// <summary>
    /// One planning screen's plans (rows of dbo.Plans of one PlanGroup, one per plan type and
    /// family member), the cash-flow commands they add to ClientData.DoCalc and the results of
    /// the last calculation.
    /// </summary>
    public class BusinessPlanGroup
    {
        private readonly PlanGroup _group;
        private readonly List<BusinessPlan> _plans = new List<BusinessPlan>();

        protected BusinessPlanGroup(PlanGroup group)
        {
            _group = group;
        }

        internal PlanGroup Group
        {
            get { return _group; }
        }

        /// <summary>
        /// The group's plan rows, empty plans included.
        /// </summary>
        internal List<BusinessPlan> Plans
        {
            get { return _plans; }
        }

        internal void Load(IEnumerable<Plan> plans)
        {
            _plans.Clear();
            _plans.AddRange(plans.Where(p => p.PlanGroupId == (int)GetPlanGroup((PlanType)p.PlanTypeId)).Select(p => new BusinessPlan(p)));
        }

        /// <summary>
        /// The PlanGroup a plan of this type is saved under.
        /// </summary>
        protected virtual PlanGroup GetPlanGroup(PlanType planType)
        {
            return _group;
        }

        /// <summary>
        /// True when the member (any member for FamilyMember.None) has a plan of this type with
        /// content.
        /// </summary>
        public bool HasPlan(FamilyMember member, PlanType planType)
        {
            return _plans.Any(p => p.PlanTypeId == (int)planType && (member == FamilyMember.None || p.FamilyMember == (byte)member)
                && GetData(p) != null && GetData(p).HasElements);
        }

        /// <summary>
        /// A copy of the plan XML of the member's plan of this type, or null when there is none.
        /// </summary>
        protected XElement GetPlan(PlanType planType, FamilyMember member)
        {
            XElement data = GetData(FindPlan(planType, member));
            return data == null ? null : new XElement(data);
        }

        /// <summary>
        /// Stores a copy of the plan XML as the member's plan of this type; an element without
        /// content leaves an empty plan, which saving drops from the project.
        /// </summary>
        protected void SetPlan(PlanType planType, FamilyMember member, CashItem item, XElement data)
        {
            BusinessPlan plan = FindPlan(planType, member);
            if (plan == null)
            {
                plan = new BusinessPlan
                {
                    PlanName = planType.ToString(), PlanGroupId = (int)GetPlanGroup(planType), PlanTypeId = (int)planType,
                    FamilyMember = (byte)member, Priority = (byte)PlanPriority.MustHave, CashItemId = (byte)item
                };
                _plans.Add(plan);
            }
            plan.UIData = new XElement("UIData", data == null ? new XElement(planType.ToString()) : new XElement(data));
        }

        private BusinessPlan FindPlan(PlanType planType, FamilyMember member)
        {
            return _plans.FirstOrDefault(p => p.PlanTypeId == (int)planType && p.FamilyMember == (byte)member);
        }

        private static XElement GetData(Plan plan)
        {
            return plan == null || plan.UIData == null ? null : plan.UIData.Elements().FirstOrDefault();
        }

        /// <summary>
        /// The plan XML of every plan of this type, one per member.
        /// </summary>
        protected IEnumerable<KeyValuePair<FamilyMember, XElement>> GetPlans(PlanType planType)
        {
            return from p in _plans
                   let data = GetData(p)
                   where p.PlanTypeId == (int)planType && data != null && data.HasElements
                   select new KeyValuePair<FamilyMember, XElement>((FamilyMember)p.FamilyMember, data);
        }

        /// <summary>
        /// Saves the group's plans as a new project of the current client; the client's other
        /// plans stay linked to it.
        /// </summary>
        public void SaveProject(string name)
        {
            List<int> ids = PlanDAL.SaveClientPlans(ClientData.Get().ClientInfo.ClientId, name, _plans.Select(p => p.ToPlan()).ToList());
            for (int i = 0; i < ids.Count; i++)
                _plans[i].PlanId = ids[i];
        }

        /// <summary>
        /// The yearly cash flows the group's plans add to the client's projection.
        /// </summary>
        internal virtual IEnumerable<CashFlowCommand> GetCommands(ClientData data)
        {
            return Enumerable.Empty<CashFlowCommand>();
        }

        /// <summary>
        /// Net assets from this year to the end of life, from the last ClientData.DoCalc.
        /// </summary>
        public List<double> GetNAVList()
        {
            return ClientData.GetNetAssetList();
        }

        /// <summary>
        /// Total assets from this year to the end of life, from the last ClientData.DoCalc.
        /// </summary>
        public List<double> GetTNAList()
        {
            return ClientData.GetTotalAssetList();
        }

        /// <summary>
        /// Debts open in each year of the last ClientData.DoCalc, keyed by the client's age.
        /// </summary>
        public Dictionary<int, List<DebtItem>> GetAllDebt()
        {
            return ClientData.GetDebtsByAge();
        }
    }
}

namespace Dratezo.Business
{
    /// <summary>
    /// A cash-flow command of yearly results worked out beforehand (e.g. education payments).
    /// </summary>
    internal class ResultCommand : CashFlowCommand
    {
        public ResultCommand(CashItem item, List<CommandResult> results)
            : base(item)
        {
            _commandResults = results;
        }

        public override List<CommandResult> GetResult()
        {
            return _commandResults;
        }
    }
}
