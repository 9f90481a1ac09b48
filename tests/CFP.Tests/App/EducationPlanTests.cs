using System;
using System.Linq;
using System.Xml.Linq;
using CFP.Tests.Data;
using CFP.Utils;
using Dratezo.Business;
using Dratezo.Tools.DataDictionary;
using Xunit;
using static CFP.Tests.Business.GroupsFamily;

namespace CFP.Tests.App
{
    /// <summary>
    /// The education plan screen's choices as it keeps them: the places its phase drop-downs offer
    /// (it stores the EducationType name of the chosen value) and a planned child's birth year.
    /// </summary>
    [Collection(StandInDatabase.Collection)]
    public class EducationPlanTests : IClassFixture<StandInDatabase>
    {
        private readonly StandInDatabase db;
        public EducationPlanTests(StandInDatabase db) { this.db = db; }

        [Fact]
        public void ThePhaseDropDownsOfferNoneAndEachPlaceOfTheFeeTable()
        {
            NewClient(db, false);
            var places = ParamManager.Get(ParamType.Education).Elements().SelectMany(p => p.Elements()).Select(e => e.Name.LocalName).Distinct();
            var offered = ComboBoxOP.GetComboBoxItems(typeof(EducationType)).Select(i => ((EducationType)i.ItemValue).ToString());
            Assert.Equal(new[] { "None" }.Concat(places), offered);
        }

        [Fact]
        public void APlannedChildPaysFromTheBirthYearTyped()
        {
            NewClient(db, false);
            var group = ClientData.Get().EducationGroup;
            // born in two years: the screen's birth-year box keeps Age as this year - birth year
            group.SetChildEducation(FamilyMember.Child2, new XElement("ChildEducation", new XElement("Type", "Child2"),
                new XElement("Age", -2), new XElement("Nursery", "Abroad")));
            var pay = group.GetAnnualPay(FamilyMember.Child2);
            Assert.Equal(Year + 2 + 3, pay[0].Year);
            Assert.Equal(-80000 * Math.Pow(1.05, 5), pay[0].Cash, 6);
        }
    }
}
