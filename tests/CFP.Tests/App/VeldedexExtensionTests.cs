using System;
using System.Xml.Linq;
using CFP.Infrastructure;
using CFP.Utils;
using Dratezo.Tools.DataDictionary;
using Xunit;

namespace CFP.Tests.App
{
    // The screens' conversions (CFP.Utils.VeldedexExtension): what does not parse gives the default.
    public class VeldedexExtensionTests
    {
        [Fact]
        public void TextAndXmlValuesConvertWithTheirDefaults()
        {
            Assert.Equal(13, "12.6".ToInt32());
            Assert.Equal(-1, " abc ".ToInt32(-1));
            Assert.Equal(-1, ((string)null).ToDouble(-1));
            Assert.Equal(2.5, new XElement("Rate", " 2.5 ").ToDouble());
            Assert.Equal(7, ((XElement)null).ToInt32(7));
            Assert.Equal(FamilyMember.Sponse, new XElement("Type", "Sponse").ToEnum(FamilyMember.Client));
            Assert.Equal(FamilyMember.Client, "nobody".ToEnum(FamilyMember.Client));
        }

        // The modified checks compare a screen's XML with its backup copy.
        [Fact]
        public void CopyIsDeepAndEqualsExComparesContent()
        {
            var plan = new XElement("FurtherStudies", new XElement("FurtherStudy", new XElement("Years", 2)));
            XElement backup = plan.Copy();
            Assert.True(plan.EqualsEx(backup));
            plan.Element("FurtherStudy").SetElementValue("Years", 3);
            Assert.False(plan.EqualsEx(backup));
            Assert.True(((XElement)null).EqualsEx(null));
            Assert.True(new XElement("SocailInsurancePlan").IsNullOrEmpty());
            Assert.True(backup.NotNullOrEmpty());
        }

        // ClientsModule and ClientController find a view's class by its ViewNames description.
        [Fact]
        public void ViewDescriptionNamesTheViewClass()
        {
            Assert.Equal("Clients.ClientListView", ViewNames.ClientListView.GetDescription());
            Assert.Equal("SpecialPlan.MainPage", ViewNames.OthersPlan.GetDescription());
            Assert.Equal("1.23", 12345.6.To10KF2().ToString());
        }

        // The screens' and reports' figures (CFP.Utils.Common.FormatterNumber, which NumberConverter
        // binds), shown by a format key and read back in the unit the key names.
        [Fact]
        public void FiguresShowAndReadBackByTheirFormat()
        {
            Type common = typeof(VeldedexExtension).Assembly.GetType("CFP.Utils.Common");
            Func<object, string, object> format = (value, type) => common.GetMethod("FormatterNumber", new[] { value.GetType(), typeof(string) })
                .Invoke(null, new[] { value, type });
            Assert.Equal("1,234,568", format(1234567.8, null));
            Assert.Equal("5.25", format(0.0525, " % "));
            Assert.Equal("123.46", format(1234567.8, "10k"));
            Assert.Equal("1,234.5", format(12345000.0, "money10k"));
            Assert.Equal(0.0525, (double)format((object)"5.25", "%"), 10);
            Assert.Equal(123460.0, (double)format((object)"12.346", "money10k"), 6);
        }
    }
}
