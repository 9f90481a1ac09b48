namespace Dratezo.Business
{
    /// <summary>
    /// Excel exports of the current client.
    /// </summary>
    public static class ExportToExcel
    {
        /// <summary>
        /// The final project's yearly cash-flow table, through the XSL style sheet, as the first
        /// worksheet of a copy of the .xlsx template.
        /// </summary>
        public static void ExportCashFlow(string templateFile, string xslFile, string saveFile)
        {
            var table = new FutureCash().GetCashFlowTable();
            PlanReport.SavePackage(templateFile, saveFile, "xl/worksheets/sheet1.xml", PlanReport.Transform(table, xslFile));
        }
    }
}
