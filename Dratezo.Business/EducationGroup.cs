using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Dratezo.Entity;
using Dratezo.PlanAlgorithm;
using Dratezo.Tools.DataDictionary;

namespace Dratezo.Business
{
    /// <summary>
    /// Education plans: each child's schooling (where each phase is taken: China, None, ...),
    /// the adults' further studies, and the fee table the yearly payments come from.
    /// </summary>
    public class EducationGroup : BusinessPlanGroup
    {
        /// <summary>
        /// Phase elements of a ChildEducation in school order (EducationPhase 幼儿园..博士).
        /// </summary>
        private static readonly string[] Phases = { "Nursery", "Primary", "Junior", "Senior", "University", "Master", "Doctor" };

        private XElement _educationFee;

        public EducationGroup()
            : base(PlanGroup.教育金类)
        {
        }

        /// <summary>
        /// The fee table the plan uses (EducationFee kept in the child plans), or the advisor's
        /// Education parameters: one element per phase with Age and Years attributes and a yearly
        /// fee per place (China, Abroad, ...), and the yearly fee Growth.
        /// </summary>
        public XElement EducationFee
        {
            get
            {
                if (_educationFee == null)
                    _educationFee = GetPlans(PlanType.ChildEducation).Select(p => p.Value.Element("EducationFee"))
                        .FirstOrDefault(e => e != null);
                return _educationFee == null ? ParamManager.Get(ParamType.Education) : new XElement(_educationFee.Elements().First());
            }
            set
            {
                _educationFee = value == null ? null : new XElement("EducationFee", value);
                foreach (FamilyMember child in GetFamilyMembers())
                {
                    XElement plan = GetPlan(PlanType.ChildEducation, child);
                    plan.Elements("EducationFee").Remove();
                    if (_educationFee != null)
                        plan.Add(_educationFee);
                    SetPlan(PlanType.ChildEducation, child, CashItem.Outcome, plan);
                }
            }
        }

        public XElement GetChildEducation(FamilyMember member) { return GetPlan(PlanType.ChildEducation, member); }
        public XElement GetStudyPlan(FamilyMember member) { return GetPlan(PlanType.FurtherStudy, member) ?? new XElement("FurtherStudies"); }

        public void SetChildEducation(FamilyMember child, XElement childEducation)
        {
            XElement plan = new XElement(childEducation);
            if (_educationFee != null && plan.HasElements && plan.Element("EducationFee") == null)
                plan.Add(_educationFee);
            SetPlan(PlanType.ChildEducation, child, CashItem.Outcome, plan);
        }

        public void SetStudy(FamilyMember member, XElement furtherStudies)
        {
            SetPlan(PlanType.FurtherStudy, member, CashItem.Outcome, furtherStudies);
        }

        /// <summary>
        /// The children that have an education plan.
        /// </summary>
        internal IEnumerable<FamilyMember> GetFamilyMembers()
        {
            return GetPlans(PlanType.ChildEducation).Select(p => p.Key).ToList();
        }

        /// <summary>
        /// The child's age this year from the client's ChildNBirth (or ChildNAge); 0 for a child
        /// not born yet.
        /// </summary>
        public static int GetChildAge(FamilyMember child)
        {
            Client client = ClientData.Get().ClientInfo;
            string name = child.ToString();
            var birth = (DateTime?)typeof(Client).GetProperty(name + "Birth").GetValue(client, null);
            if (birth.HasValue)
                return DateTime.Now.Year - birth.Value.Year;
            var age = (byte?)typeof(Client).GetProperty(name + "Age").GetValue(client, null);
            return age ?? 0;
        }

        /// <summary>
        /// The phase a child of its age attends, by the phases' starting ages in the fee table.
        /// </summary>
        public static EducationPhase GetChildCurrentPhase(FamilyMember child)
        {
            int age = GetChildAge(child);
            XElement fee = ParamManager.Get(ParamType.Education);
            int phase = 0;
            for (int i = 0; i < Phases.Length; i++)
            {
                XElement one = fee.Element(Phases[i]);
                if (one != null && (int)one.Attribute("Age") <= age)
                    phase = i;
            }
            return (EducationPhase)phase;
        }

        /// <summary>
        /// The member's education payments: a child's, one negative cash per remaining school year
        /// from this year on, the fees growing yearly by the table's Growth; an adult's further
        /// studies, the yearly fee (AnnualPay) in each remaining one of its Years from BeginYear.
        /// </summary>
        public List<CommandResult> GetAnnualPay(FamilyMember member)
        {
            var result = new List<CommandResult>();
            int now = DateTime.Now.Year;
            foreach (XElement study in GetStudyPlan(member).Elements("FurtherStudy"))
            {
                int begin = (int)study.Element("BeginYear");
                for (int year = Math.Max(begin, now); year < begin + (int)study.Element("Years"); year++)
                    result.Add(new CommandResult { commandItem = CashItem.Outcome, Year = year, Cash = -(double)study.Element("AnnualPay") });
            }
            XElement plan = GetChildEducation(member);
            if (plan == null || !plan.HasElements)
                return result;
            XElement fee = EducationFee;
            int age = (int)plan.Element("Age");
            // a planned child's Age is 0 or less: the screen keeps its birth year as this year - Age
            int birthYear = now - age;
            double growth = (double?)fee.Element("Growth") ?? 0;
            foreach (string phase in Phases)
            {
                XElement table = fee.Element(phase);
                string place = (string)plan.Element(phase);
                if (table == null || place == null || table.Element(place) == null)
                    continue;
                int start = birthYear + (int)table.Attribute("Age");
                for (int year = Math.Max(start, now); year < start + (int)table.Attribute("Years"); year++)
                    result.Add(new CommandResult
                    {
                        commandItem = CashItem.Outcome, Year = year,
                        Cash = -(double)table.Element(place) * Math.Pow(1 + growth, year - now)
                    });
            }
            return result;
        }

        internal override IEnumerable<CashFlowCommand> GetCommands(ClientData data)
        {
            return GetFamilyMembers().Concat(GetPlans(PlanType.FurtherStudy).Select(p => p.Key))
                .Select(member => (CashFlowCommand)new ResultCommand(CashItem.Outcome, GetAnnualPay(member))).ToList();
        }
    }
}
