using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Xsl;
using Dratezo.Entity;
using Dratezo.Tools.DataDictionary;

namespace Dratezo.Business
{
    /// <summary>
    /// Word reports of the current client: the client's data as XML, through an XSL style sheet, into
    /// word/document.xml of a copy of the .docx template.
    /// </summary>
    public static class PlanReport
    {
        const string DocumentPart = "word/document.xml";
        static readonly XNamespace w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";

        /// <summary>
        /// 家庭财富诊断报告
        /// </summary>
        public static void DiagnosisReport(string templateFile, string xslFile, string saveFile)
        {
            XDocument doc = Transform(GetReportData(null), xslFile);
            SavePackage(templateFile, saveFile, DocumentPart, doc);
        }

        /// <summary>
        /// 理财规划报告: setting lists the chosen pages (PlanReportPage names). A previous report's pages
        /// are kept after the new ones when previousFile names an existing file.
        /// </summary>
        public static void GeneratePlanReport(string templateFile, string xslFile, string saveFile, string previousFile, XElement setting)
        {
            // Read before saving, because the previous report may be the file about to be overwritten.
            XDocument previous = string.IsNullOrEmpty(previousFile) || !File.Exists(previousFile) ? null : ReadPart(previousFile, DocumentPart);
            XDocument doc = Transform(GetReportData(setting ?? new XElement("Setting")), xslFile);
            if (previous != null)
            {
                XElement body = doc.Root.Element(w + "body");
                body.Add(previous.Root.Element(w + "body").Elements().Where(e => e.Name != w + "sectPr"));
            }
            SavePackage(templateFile, saveFile, DocumentPart, doc);
        }

        /// <summary>
        /// Report/Setting, Date, Client, Asset, Liability, Income, Outcome, Totals, Comment, Plans,
        /// FinancialParam and CashFlow of the current client; a null setting leaves out the plan pages.
        /// </summary>
        static XElement GetReportData(XElement setting)
        {
            ClientData data = ClientData.Get();
            ClientComment comment = data.ClientComment;
            double asset = AssetLiability.GetTotalAsset(), liability = AssetLiability.GetTotalLiability();
            XElement report = new XElement("Report",
                new XElement("Date", DateTime.Today.ToString("yyyy-MM-dd")),
                ToXml("Client", data.ClientInfo), ToXml("Asset", data.ClientAsset), ToXml("Liability", data.ClientLiability),
                ToXml("Income", data.ClientIncome), ToXml("Outcome", data.ClientOutcome),
                new XElement("Totals",
                    new XElement("TotalAsset", asset), new XElement("TotalLiability", liability), new XElement("NetAsset", asset - liability),
                    new XElement("TotalIncome", IncomeOutcome.GetTotalIncome()), new XElement("TotalOutcome", IncomeOutcome.GetTotalOutcome())),
                new XElement("Comment",
                    new XElement("PlanComment", comment == null ? null : comment.PlanComment),
                    new XElement("AssetComment", comment == null ? null : comment.AssetComment)));
            if (setting == null)
                return report;
            report.AddFirst(new XElement(setting));
            report.Add(new XElement("Plans", PlanDAL.GetClientPlans(data.ClientInfo.ClientId, null).Select(p => ToXml("Plan", p))),
                new XElement("FinancialParam", ParamManager.Get(ParamType.Financial)),
                new FutureCash().GetCashFlowTable());
            return report;
        }

        /// <summary>
        /// One child per readable property of a simple type, e.g. &lt;Client&gt;&lt;ClientName&gt;...
        /// </summary>
        internal static XElement ToXml(string name, object entity)
        {
            XElement e = new XElement(name);
            if (entity == null)
                return e;
            foreach (var p in entity.GetType().GetProperties())
            {
                if (p.GetIndexParameters().Length > 0)
                    continue;
                Type t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime) || t == typeof(Guid) || t == typeof(XElement))
                    e.Add(new XElement(p.Name, p.GetValue(entity, null)));
            }
            return e;
        }

        internal static XDocument Transform(XElement data, string xslFile)
        {
            XslCompiledTransform xslt = new XslCompiledTransform();
            xslt.Load(xslFile);
            XDocument doc = new XDocument();
            using (var writer = doc.CreateWriter())
                xslt.Transform(data.CreateReader(), writer);
            return doc;
        }

        /// <summary>
        /// Copies the template to saveFile and replaces one part of the package with content.
        /// </summary>
        internal static void SavePackage(string templateFile, string saveFile, string partName, XDocument content)
        {
            File.Copy(templateFile, saveFile, true);
            using (ZipArchive zip = new ZipArchive(File.Open(saveFile, FileMode.Open), ZipArchiveMode.Update))
            {
                ZipArchiveEntry entry = zip.GetEntry(partName);
                if (entry != null)
                    entry.Delete();
                using (Stream s = zip.CreateEntry(partName).Open())
                    content.Save(s);
            }
        }

        internal static XDocument ReadPart(string file, string partName)
        {
            using (ZipArchive zip = new ZipArchive(File.OpenRead(file), ZipArchiveMode.Read))
            using (Stream s = zip.GetEntry(partName).Open())
                return XDocument.Load(s);
        }
    }
}
