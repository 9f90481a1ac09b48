using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Dratezo.PlanAlgorithm;
using Dratezo.Tools.DataDictionary;

namespace Dratezo.Business
{
    /// <summary>
    /// The tax plan: the client's and spouse's incomes by tax item, the family strategy chosen
    /// and the yearly tax it saves (TaxEarn), which the screen works out with FamilyIncomeTax.
    /// </summary>
    public class TaxGroup : BusinessPlanGroup
    {
        public TaxGroup()
            : base(PlanGroup.税务类)
        {
        }

        public XElement GetTaxPlan() { return GetPlan(PlanType.Tax, FamilyMember.Client); }
        public void SetTaxPlan(XElement plan) { SetPlan(PlanType.Tax, FamilyMember.Client, CashItem.Income, plan); }

        /// <summary>
        /// The tax saved each year until the client retires.
        /// </summary>
        internal override IEnumerable<CashFlowCommand> GetCommands(ClientData data)
        {
            XElement plan = GetTaxPlan();
            if (plan == null || plan.Element("TaxEarn") == null)
                yield break;
            yield return new RegularIncomeCommand(CashItem.Income)
            {
                Income = (double)plan.Element("TaxEarn"), BeginYear = DateTime.Now.Year, IncomeStopYear = Math.Max(data.RetireGroup.GetRetireYear(FamilyMember.Client), DateTime.Now.Year)
            };
        }
    }
}
