using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using CFP.Tests.Data;
using Dratezo.Business;
using Xunit;

namespace CFP.Tests.Business
{
    /// <summary>
    /// Word reports and the Excel cash-flow table of a made-up client, written from the shipped
    /// templates and read back.
    /// </summary>
    [Collection(StandInDatabase.Collection)]
    public class ReportTests : IClassFixture<StandInDatabase>
    {
        /// <summary>
        /// Namespace of Word text runs (w:t).
        /// </summary>
        private static readonly XNamespace w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
        /// <summary>
        /// Namespace of spreadsheet rows, strings and values.
        /// </summary>
        private static readonly XNamespace x = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
        private readonly string folder;

        public ReportTests(StandInDatabase db)
        {
            GroupsFamily.NewClient(db, false);
            folder = db.Folder;
        }

        private static string Template(string file)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
        }

        /// <summary>
        /// GetEntry returns null for a missing part, so Open then throws.
        /// </summary>
        private static XDocument Read(string file, string part)
        {
            using (var zip = ZipFile.OpenRead(file))
            using (var s = zip.GetEntry(part).Open())
                return XDocument.Load(s);
        }

        private static string Text(string docx)
        {
            // Every run ends in "|", so an assertion can pin run boundaries, e.g. "理财规划报告|张 "
            // means the title run is followed by a run that begins with the client's name.
            return string.Concat(Read(docx, "word/document.xml").Descendants(w + "t").Select(t => t.Value + "|"));
        }

        [Fact]
        public void APlanReportHasTheChosenPagesAndKeepsThePreviousOnes()
        {
            string first = Path.Combine(folder, "first.docx"), second = Path.Combine(folder, "second.docx");
            // Setting picks the pages to write; "" means there is no previous report to keep.
            PlanReport.GeneratePlanReport(Template("reporttemplate/planreport.docx"), Template("reporttemplate/planreport.xsl"), first, "",
                new XElement("Setting", new XElement("PlanCharts", 1), new XElement("CashFlowTable", 1)));
            string text = Text(first);
            Assert.Contains("理财规划报告|张 ", text);
            Assert.Contains("|" + 40 + "|", text);
            Assert.DoesNotContain("免责声明", text);

            // Passing the first report keeps its pages; only the disclaimers are newly chosen.
            PlanReport.GeneratePlanReport(Template("reporttemplate/planreport.docx"), Template("reporttemplate/planreport.xsl"), second, first,
                new XElement("Setting", new XElement("Disclaimers", 1)));
            text = Text(second);
            // The new disclaimers come before the kept title page.
            Assert.True(text.IndexOf("免责声明") < text.IndexOf("理财规划报告"));
            Assert.Contains("现金流量表", text);
        }

        [Fact]
        public void ADiagnosisReportShowsTheTotals()
        {
            string file = Path.Combine(folder, "diagnosis.docx");
            ClientData.Get().ClientIncome.FamilySalary = 240000;
            PlanReport.DiagnosisReport(Template("reporttemplate/assetevaluation.docx"), Template("reporttemplate/assetevaluation.xsl"), file);
            string text = Text(file);
            Assert.Contains("家庭财富诊断报告|张 ", text);
            // Each total is a run of its own, right after its label.
            Assert.Contains("TotalAsset|" + AssetLiability.GetTotalAsset() + "|", text);
            Assert.Contains("TotalIncome|240000|", text);
        }

        [Fact]
        public void TheCashFlowExportHasARowAYear()
        {
            string file = Path.Combine(folder, "cash.xlsx");
            ExportToExcel.ExportCashFlow(Template("exceltemplate/cashflow.xlsx"), Template("exceltemplate/cashflow.xsl"), file);
            var rows = Read(file, "xl/worksheets/sheet1.xml").Descendants(x + "row").ToList();
            // Two header rows plus one row a year for 41 years.
            Assert.Equal(2 + 41, rows.Count);
            Assert.Equal("张", rows[0].Descendants(x + "t").Last().Value);
            // A year's row starts with the client's age.
            Assert.Equal(40.ToString(), rows[2].Descendants(x + "v").First().Value);
            Assert.NotNull(Read(file, "xl/workbook.xml").Root);
        }
    }
}
