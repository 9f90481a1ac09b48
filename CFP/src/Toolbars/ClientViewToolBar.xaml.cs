/*
 * Adjusts which toolbar buttons are visible according to the screen the toolbar sits on. The host
 * sets ViewName, and when the control loads, a switch on that name shows and collapses buttons.
 * Each case touches only the buttons it names, so all others keep the visibility given in the
 * markup. An unknown or null name changes nothing. Because the switch runs on Loaded, ViewName
 * must be set before the control enters the visual tree.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Composite.Modularity;
using Unity;
using Microsoft.Practices.Composite.Events;

namespace CFP.Toolbars
{
    /// <summary>
    /// ClientViewToolBar.xaml 的交互逻辑
    /// </summary>
    public partial class ClientViewToolBar : UserControl
    {
        /// <summary>
        /// Matched case-sensitively against the switch labels; set it before Loaded fires.
        /// </summary>
        public string ViewName { get; set; }

        public ClientViewToolBar()
        {
            this.InitializeComponent();

            // Deferring to Loaded lets a ViewName assigned after construction still take effect.
            this.Loaded += new RoutedEventHandler(ClientViewToolBar_Loaded);
        }

        private void ClientViewToolBar_Loaded(object sender, RoutedEventArgs e)
        {
            switch (ViewName)
            {
                // Client info hides back and the exports, and shows save and next.
                case "ClientInfo":
                    BTN_Last.Visibility = Visibility.Collapsed;
                    BTN_Save.Visibility = Visibility.Visible;
                    BTN_Next.Visibility = Visibility.Visible;
                    BTN_ExportPDF.Visibility = Visibility.Collapsed;
                    BTN_ExportExcel.Visibility = Visibility.Collapsed;
                    break;
                // These two screens share one layout, with back, save and next shown and the
                // exports hidden.
                case "AssetsInfo":
                case "IncomeInfo":
                    BTN_Last.Visibility = Visibility.Visible;
                    BTN_Save.Visibility = Visibility.Visible;
                    BTN_Next.Visibility = Visibility.Visible;
                    BTN_ExportPDF.Visibility = Visibility.Collapsed;
                    BTN_ExportExcel.Visibility = Visibility.Collapsed;
                    break;
                // The diagnosis view offers save, PDF export and a re-diagnosis button, with no
                // back or next.
                case "FinancialDiagnosis":
                    BTN_Last.Visibility = Visibility.Collapsed;
                    BTN_Save.Visibility = Visibility.Visible;
                    BTN_Next.Visibility = Visibility.Collapsed;
                    BTN_ExportPDF.Visibility = Visibility.Visible;
                    BTN_ExportExcel.Visibility = Visibility.Collapsed;
                    BTN_ReFinancialDiagnosis.Visibility = Visibility.Visible;
                    break;
                // The parameter view hides navigation and the exports and adds import; save is
                // left as the markup sets it.
                case "param":
                    BTN_Last.Visibility = Visibility.Collapsed;
                    BTN_Next.Visibility = Visibility.Collapsed;
                    BTN_ExportPDF.Visibility = Visibility.Collapsed;
                    BTN_ExportExcel.Visibility = Visibility.Collapsed;
                    BTN_Import.Visibility = Visibility.Visible;
                    break;
                // The questionnaire keeps back and save as the markup sets them, hides next and
                // the exports, and adds result viewing and re-evaluation.
                case "Questionnaire":
                    BTN_Next.Visibility = Visibility.Collapsed;
                    BTN_ExportPDF.Visibility = Visibility.Collapsed;
                    BTN_ExportExcel.Visibility = Visibility.Collapsed;
                    BTN_ViewResult.Visibility = Visibility.Visible;
                    BTN_ReEvaluation.Visibility = Visibility.Visible;
                    break;
                // Only the refresh button is hidden; every other button keeps its markup
                // visibility.
                case "InvestPlan":
                    BTN_Refresh.Visibility = Visibility.Collapsed;
                    break;
                // These plan screens share one layout: navigation and exports hidden, refresh and
                // plan PDF shown, and save untouched.
                case "EducationPlan":
                case "InsurancePlan":
                case "InvesmentPlan":
                case "TaxPlan":
                case "RetirePlan":
                case "OverAllPlan":
                case "OthersPlan":
                    BTN_Last.Visibility = Visibility.Collapsed;
                    BTN_Next.Visibility = Visibility.Collapsed;
                    BTN_Refresh.Visibility = Visibility.Visible;
                    BTN_ExportPDF.Visibility = Visibility.Collapsed;
                    BTN_ExportExcel.Visibility = Visibility.Collapsed;
                    BTN_PlanPdf.Visibility = Visibility.Visible;
                    break;
                // Solution management swaps save for load and cancel, with navigation and exports
                // hidden.
                case "SolutionManage":
                    BTN_Last.Visibility = Visibility.Collapsed;
                    BTN_Next.Visibility = Visibility.Collapsed;
                    BTN_ExportPDF.Visibility = Visibility.Collapsed;
                    BTN_ExportExcel.Visibility = Visibility.Collapsed;
                    BTN_Save.Visibility = Visibility.Collapsed;
                    BTN_LoadSolution.Visibility = Visibility.Visible;
                    BTN_Cancel.Visibility = Visibility.Visible;
                    break;
                // Report management shows view, cancel and import-report, and hides save,
                // navigation and the exports.
                case "ReportManage":
                    BTN_Last.Visibility = Visibility.Collapsed;
                    BTN_Next.Visibility = Visibility.Collapsed;
                    BTN_ExportPDF.Visibility = Visibility.Collapsed;
                    BTN_ExportExcel.Visibility = Visibility.Collapsed;
                    BTN_Save.Visibility = Visibility.Collapsed;
                    BTN_ViewReport.Visibility = Visibility.Visible;
                    BTN_Cancel.Visibility = Visibility.Visible;
                    BTN_ImportReport.Visibility = Visibility.Visible;
                    break;
                // The future cash view hides navigation and shows refresh; the exports and save
                // are untouched.
                case "FutureCash":
                    BTN_Last.Visibility = Visibility.Collapsed;
                    BTN_Next.Visibility = Visibility.Collapsed;
                    BTN_Refresh.Visibility = Visibility.Visible;
                    break;
                // The future wealth view leaves PDF export as the only visible button among those
                // it handles.
                case "FutureWealth":
                    BTN_Last.Visibility = Visibility.Collapsed;
                    BTN_Next.Visibility = Visibility.Collapsed;
                    BTN_Save.Visibility = Visibility.Collapsed;
                    BTN_ExportPDF.Visibility = Visibility.Visible;
                    BTN_ExportExcel.Visibility = Visibility.Collapsed;
                    break;
                // The plan view shows PDF export, priority and cancel, and hides navigation, save
                // and Excel export.
                case "PlanView":
                    BTN_Last.Visibility = Visibility.Collapsed;
                    BTN_Next.Visibility = Visibility.Collapsed;
                    BTN_ExportPDF.Visibility = Visibility.Visible;
                    BTN_Save.Visibility = Visibility.Collapsed;
                    BTN_ExportExcel.Visibility = Visibility.Collapsed;
                    BTN_Priority.Visibility = Visibility.Visible;
                    BTN_Cancel.Visibility = Visibility.Visible;
                    break;


            }
        }

    }
}
