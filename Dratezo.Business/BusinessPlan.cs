using System;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Dratezo.Entity;

namespace Dratezo.Business
{
    /// <summary>
    /// The business side of one saved plan row: the entity Plan itself, with the year, span and
    /// amount its plan XML (UIData) holds and XPath access to that XML.
    /// </summary>
    public class BusinessPlan : Plan
    {
        public BusinessPlan()
        {
        }

        /// <summary>
        /// Takes over the columns of a row read through PlanDAL.
        /// </summary>
        public BusinessPlan(Plan plan)
        {
            PlanId = plan.PlanId;
            PlanName = plan.PlanName;
            PlanGroupId = plan.PlanGroupId;
            PlanTypeId = plan.PlanTypeId;
            FamilyMember = plan.FamilyMember;
            Priority = plan.Priority;
            CashItemId = plan.CashItemId;
            UIData = plan.UIData;
            Memo = plan.Memo;
            CreateDate = plan.CreateDate;
        }

        /// <summary>
        /// A plain entity copy, as PlanDAL inserts it.
        /// </summary>
        internal Plan ToPlan()
        {
            return new Plan
            {
                PlanId = PlanId, PlanName = PlanName, PlanGroupId = PlanGroupId, PlanTypeId = PlanTypeId,
                FamilyMember = FamilyMember, Priority = Priority, CashItemId = CashItemId,
                UIData = UIData == null ? null : new XElement(UIData), Memo = Memo
            };
        }

        /// <summary>
        /// First year the plan starts paying or earning (the earliest BeginYear in its XML).
        /// </summary>
        public int? StartYear
        {
            get
            {
                var years = Values("BeginYear").ToList();
                return years.Count == 0 ? (int?)null : (int)years.Min();
            }
        }

        /// <summary>
        /// Years the plan runs (the longest LoanYears, NeedYears or Years in its XML).
        /// </summary>
        public int? SpendYears
        {
            get
            {
                var years = Values("LoanYears").Concat(Values("NeedYears")).Concat(Values("Years")).ToList();
                return years.Count == 0 ? (int?)null : (int)years.Max();
            }
        }

        /// <summary>
        /// Money the plan moves: loan amounts (万元) as yuan, or the yearly premiums.
        /// </summary>
        public decimal? TotalMoney
        {
            get
            {
                double loans = Values("LoanAmount").Sum() * 10000;
                double pays = Values("AnnualPay").Sum();
                return loans + pays == 0 ? (decimal?)null : (decimal)(loans + pays);
            }
        }

        public T GetItem<T>(string xpath)
        {
            XElement item = UIData == null ? null : UIData.XPathSelectElement(xpath);
            if (item == null || item.Value.Length == 0)
                return default(T);
            return (T)Convert.ChangeType(item.Value, typeof(T));
        }

        public void SetItemValue(string xpath, object value)
        {
            XElement item = UIData.XPathSelectElement(xpath);
            if (item != null)
                item.Value = Convert.ToString(value);
        }

        private System.Collections.Generic.IEnumerable<double> Values(string name)
        {
            if (UIData == null)
                return Enumerable.Empty<double>();
            return UIData.Descendants(name).Select(e => { double d; return double.TryParse(e.Value, out d) ? d : 0; });
        }
    }
}
