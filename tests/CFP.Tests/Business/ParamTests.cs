using System.Linq;
using System.Xml.Linq;
using CFP.Tests.Data;
using Dratezo.Business;
using Dratezo.Tools.DataDictionary;
using Xunit;
using static CFP.Tests.Business.GroupsFamily;

namespace CFP.Tests.Business
{
    /// <summary>
    /// The parameter screen (参数设置) as its Save stores it: the document loaded, the elements its
    /// boxes stand for edited, stored through ParamManager.Update as the advisor's own; the plans
    /// then read the edited values.
    /// </summary>
    [Collection(StandInDatabase.Collection)]
    public class ParamTests : IClassFixture<StandInDatabase>
    {
        private readonly StandInDatabase db;
        public ParamTests(StandInDatabase db) { this.db = db; }

        [Fact]
        public void EditedParametersChangeThePlans()
        {
            NewClient(db, true);
            ClientData data = ClientData.Get();
            data.EducationGroup.SetChildEducation(FamilyMember.Child1, new XElement("ChildEducation", new XElement("Type", "Child1"),
                new XElement("Age", 5), new XElement("Nursery", "China")));
            ClientData.DoCalc();
            double wealth = data.InvestGroup.GetTNAList().Last();

            // 一年定期 4%, 消费贷款 4年以下 6%, 幼儿园 国内 20000 a year.
            XElement financial = ParamManager.Get(ParamType.Financial);
            financial.Element("Deposit1Year").Value = "0.04";
            financial.Element("ConsumerRates").Element("ConsumerRate").Element("Rate").Value = "6";
            ParamManager.Update(ParamType.Financial, financial);
            XElement education = ParamManager.Get(ParamType.Education);
            education.Element("Nursery").Element("China").Value = "20000";
            ParamManager.Update(ParamType.Education, education);

            // The 200000 in stock at 10% and the 300000 one-year deposit at the edited 4%.
            Assert.Equal(0.4 * 0.10 + 0.6 * 0.04, data.InvestGroup.GetAssetInvestReturn(), 6);
            Assert.Equal(6, DebtGroup.GetConsumerRate(3));
            Assert.Equal(-20000, data.EducationGroup.GetAnnualPay(FamilyMember.Child1).Single().Cash, 6);
            ClientData.DoCalc();
            Assert.True(data.InvestGroup.GetTNAList().Last() > wealth);
        }
    }
}
