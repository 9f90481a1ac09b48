/*
 * Dialog that lets the user tick which report pages to generate and remembers the choice per user
 * and client. On construction it lists every PlanReportPage member. It also loads the last saved
 * selection from the SQLite report table into a separate list. Checkbox events keep pageList in
 * step with the ticks. OK turns that list into the Setting XML, ORs the pages into one flag value,
 * optionally merges in the previous pages, and saves the value with FilePath for next time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using CFP.Utils;
using System.Xml.Linq;
using Dratezo.Tools.DataDictionary;
using Dratezo.Business;

namespace CFP.Dialog
{
    /// <summary>
    /// Pairs a report page value with its description text, so a list item can show a name and
    /// still carry the page.
    /// </summary>
    public class PageIetm
    {
        public string Name { get; set; }

        public PlanReportPage Page { get; set; }
    }

    /// <summary>
    /// ReportTypeDlg.xaml 的交互逻辑
    /// </summary>
    public partial class ReportTypeDlg : DialogBase
    {
        /// <summary>
        /// Built by the OK handler with one child per newly ticked page, named after the enum
        /// member and holding "1". It stays null if OK never gets past its empty-selection check.
        /// </summary>
        public XElement Setting { get; private set; }

        /// <summary>
        /// Settable from outside but readable only here, where it is passed along when the
        /// selection is saved.
        /// </summary>
        public string FilePath {
            private get; set;
        }

        /// <summary>
        /// File path stored with the previous saved selection; it stays null when no previous
        /// record could be read.
        /// </summary>
        public string PreFile { get; private set; }

        /// <summary>
        /// Pages currently ticked in the dialog, kept free of duplicates by the checkbox handlers.
        /// </summary>
        private List<PlanReportPage> pageList;

        /// <summary>
        /// Pages flagged true in the previous saved record; they are merged into the saved value
        /// when IsOverride is checked.
        /// </summary>
        private List<PageIetm> preReports;

        #region 构造函数
        public ReportTypeDlg()
        {
            this.InitializeComponent();
            this.InitializeControl();
            // Once the visual tree is ready, selects every entry in the page list.
            this.Loaded += (s, e) => {
                this.ReportTypeList.SelectAll();
            };
        }

        /// <summary>
        /// Yields one item per member of PlanReportPage, in the order Enum.GetValues returns them,
        /// each named by its description.
        /// </summary>
        public List<PageIetm> GetAllPageIetm() {
            List<PageIetm> ietms = new List<PageIetm>();
            // Enum.GetValues returns an array whose runtime type is PlanReportPage[], so this cast
            // succeeds and the null check is only a guard.
            PlanReportPage[] pages = Enum.GetValues(typeof(PlanReportPage)) as PlanReportPage[];
            if (pages != null && pages.Length > 0) {
                foreach(PlanReportPage page in pages) {
                    ietms.Add(new PageIetm() { Page = page, Name = page.GetDescription() });
                }
            }
            return ietms;
        }

        private void InitializeControl() {
            this.pageList = new List<PlanReportPage>();
            List<PageIetm> ietms = this.GetAllPageIetm();
            this.preReports = new List<PageIetm>();
            // The page list binds to the full item set, while the previous-selection list is
            // filled separately below.
            this.ReportTypeList.DataContext = ietms;
            this.GetPreviousData();
        }

        /// <summary>
        /// 获取上次数据
        /// </summary>
        private void GetPreviousData() {
            // Any failure, such as no row, a missing column or a non-bool value, is caught, and
            // the dialog then shows no previous selection with IsOverride left as the markup set
            // it. A failure after PreFile is assigned can leave PreFile set while preReports stays
            // empty.
            try {
                var ds = Dratezo.Entity.Sqlite.PlanReportDAL.GetReportList(UserManager.CurrentUser.UserId, GlobalDataInstance.Instance.CurrentClientID);
                if (ds == null || ds.Tables.Count < 1) {
                    return;
                }
                // Only the first row of the first table is read; each page column holds whether
                // that page was chosen.
                var datatable = ds.Tables[0];
                var dict = new Dictionary<PlanReportPage, bool>() { 
                {PlanReportPage.PlanCharts,(bool)datatable.Rows[0]["CoverPage"]},
                {PlanReportPage.BasicInformation,(bool)datatable.Rows[0]["BasicInformation"]},
                {PlanReportPage.AssetEvaluation,(bool)datatable.Rows[0]["AssetEvaluation"]},
                {PlanReportPage.Planning,(bool)datatable.Rows[0]["Planning"]},
                {PlanReportPage.Summary,(bool)datatable.Rows[0]["Summary"]},
                {PlanReportPage.Disclaimers,(bool)datatable.Rows[0]["Disclaimer"]},
                {PlanReportPage.FinancialParam,(bool)datatable.Rows[0]["FinancialParam"]},
                {PlanReportPage.CashFlowTable,(bool)datatable.Rows[0]["CashFlowTable"]}
            };
                this.PreFile = ds.Tables[0].Rows[0]["FilePath"].ToStringEmpty();
                var date = datatable.Rows[0].Field<DateTime>("CreateDate");
                // Appends a full-width colon and the creation date as year-month-day to the
                // existing label text.
                this.tx_lastTime.Text = this.tx_lastTime.Text + date.ToString("：yyyy-MM-dd");
                // Only pages marked true become previous-selection items.
                foreach (var item in dict) {
                    if (item.Value) {
                        this.preReports.Add(new PageIetm() { Page = item.Key, Name = item.Key.GetDescription() });
                    }
                }
                this.PreviousReportType.DataContext = this.preReports;
                // The override option becomes usable only after a previous record has been read
                // without error.
                this.IsOverride.IsEnabled = true;
            } catch {

            }
        }
        #endregion

        #region 按钮事件
        /// <summary>
        /// 确定
        /// </summary>
        private void OkButton_Click(object sender, RoutedEventArgs e) {
            // With nothing ticked, the dialog stays open and Setting is not built.
            if (this.pageList.Count < 1) {
                return;
            }
            try {
                Setting = new XElement("Setting");
                // Starts from no page and ORs each ticked value in, treating PlanReportPage as bit
                // flags, so ticking two pages stores their combined bits as one value.
                PlanReportPage page = 0;
                this.pageList.ForEach(item => {
                    Setting.Add(new XElement(item.ToString(), "1"));
                    page |= item;
                });
                // Previous pages are merged only into the saved value, not into Setting, so the
                // caller's XML lists just the newly ticked pages.
                if (this.IsOverride.IsChecked == true) {
                    this.preReports.ForEach(item => {
                        page |= item.Page;
                    });
                }
                // The dialog result is set before the save, so a save that throws is swallowed
                // with the result already true.
                this._parentDialogFrame.DialogResult = true;
                // 保存记录，避免下次生成时还要重选
                Dratezo.Entity.Sqlite.PlanReportDAL.SaveReport(UserManager.CurrentUser.UserId, GlobalDataInstance.Instance.CurrentClientID, page, this.FilePath);
            } catch {

            }
        }

        /// <summary>
        /// Only checkboxes whose Tag is a PlanReportPage are tracked, and a page already listed is
        /// not added again.
        /// </summary>
        private void Chkbox_Checked(object sender, RoutedEventArgs e) {
            var check = sender as CheckBox;
            if (check == null) {
                return;
            }
            if (check.Tag is PlanReportPage) {
                var page = (PlanReportPage)check.Tag;
                if (!this.pageList.Contains(page)) {
                    this.pageList.Add(page);
                }
            }
        }

        /// <summary>
        /// Removes the page tagged on the checkbox; untagged boxes, or pages not in the list,
        /// change nothing.
        /// </summary>
        private void Chkbox_UnChecked(object sender, RoutedEventArgs e) {
            var check = sender as CheckBox;
            if (check == null) {
                return;
            }
            if (check.Tag is PlanReportPage) {
                var page = (PlanReportPage)check.Tag;
                if (this.pageList.Contains(page)) {
                    this.pageList.Remove(page);
                }
            }
        }

        private void ShowPrevious(object sender, RoutedEventArgs e) {
            this.stackPanel.Visibility = Visibility.Visible;
        }

        private void HiddenPrevious(object sender, RoutedEventArgs e) {
            // Collapsed also frees the panel's layout space, unlike Hidden.
            this.stackPanel.Visibility = Visibility.Collapsed;
        }
        #endregion
    }
}
