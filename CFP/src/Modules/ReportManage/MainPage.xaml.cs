/*
 * Manages the current client's saved report files in a list bound to the first table of a DataSet
 * that is read for the current user and client. Three commands are bound: viewing opens one
 * selected file with its associated program after an Office version check, deleting removes each
 * selected file and then its database record before reloading, and importing only shows a notice.
 * Row columns are used by position: 1 is the client id, 2 the creation time and 11 the file path,
 * so rows with fewer than 12 columns are skipped.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using CFP.Infrastructure;
using Dratezo.Business;
using CFP.Utils;
using Dratezo.Entity.Sqlite;
using System.Data;
using Dratezo.Tools;
using System.IO;
using System.Diagnostics;

namespace CFP.Modules.ReportManage
{
    /// <summary>
    /// MainPage.xaml 的交互逻辑
    /// </summary>
    public partial class MainPage : ClientView
    {
        public MainPage()
        {
            InitializeComponent();
            BindCommand();

        } 

        public override ViewNames ViewName
        {
            get { return ViewNames.ReportManage; }
        }

        protected override void BindCommand()
        {
            // Each plan command routed to this page is handled here; the view, delete and import
            // handlers act on the list's current selection.
            CommandBinding clientCommandBind = new CommandBinding(Commands.PlanCommands.ViewReport);
            clientCommandBind.Executed += new ExecutedRoutedEventHandler(ViewReportHandle);
            this.CommandBindings.Add(clientCommandBind);

            CommandBinding deleteCommandBind = new CommandBinding(Commands.PlanCommands.Delete);
            deleteCommandBind.Executed += new ExecutedRoutedEventHandler(DeleteChartHandle);
            this.CommandBindings.Add(deleteCommandBind);

            CommandBinding importCommandBind = new CommandBinding(Commands.PlanCommands.ImportReport);
            importCommandBind.Executed += new ExecutedRoutedEventHandler(ImportReportHandle);
            this.CommandBindings.Add(importCommandBind);           
        }

        /// <summary>
        /// 查看选择的报告文件
        /// </summary>
        void ViewReportHandle(object sender, ExecutedRoutedEventArgs e)
        {
            // Viewing needs exactly one selected report; more or none shows a message and stops.
            if (SolutionListView.SelectedItems.Count > 1)
            {
                CFP.Utils.Common.MessageBoxShow(null,@"只能选择一个报告！");
                return;
            }

            if (SolutionListView.SelectedItems.Count < 1)
            {
                CFP.Utils.Common.MessageBoxShow(null,@"请选择需要打开的报告！");
                return;
            }

            DataRowView  selectProject = SolutionListView.SelectedItem as DataRowView;

            {
                // Column 11 holds the file path, so a row without it is ignored with no message.
                if (selectProject == null || selectProject.Row == null || selectProject.Row.ItemArray.Length < 12)
                {
                    return;
                }         

                string filePath = selectProject.Row[11].ToString();
                if (!File.Exists(filePath))
                {
                    CFP.Utils.Common.MessageBoxShow(null,"该文件不存在或已损坏！");
                    return;
                }
                try
                {
                    int version = 0;
                    string extension = Path.GetExtension(filePath);
                    // Only .docx and .xlsx get a version lookup; any other extension, such as
                    // .pdf, leaves version at 0 and is refused by the check below.
                    switch (extension.ToLower())
                    {
                        case ".docx":
                            version = OfficeVersion.GetOfficeVersion(OfficeComponent.Word);
                            break;
                        case ".xlsx":
                            version = OfficeVersion.GetOfficeVersion(OfficeComponent.Excel);
                            break;
                    }
                    // An Office version below 12 stops the file from opening.
                    if (version < 12)
                    {
                        CFP.Utils.Common.MessageBoxShow(null, "您电脑的office 版本不是07版,请升级office 版本！");
                        return;
                    }

                    // Starting the file path opens it with the program registered for its type;
                    // any failure here shows the damaged-file message instead of throwing.
                    Process.Start(filePath);
                }
                catch
                {

                    CFP.Utils.Common.MessageBoxShow(null,@"该文件不存在或已损坏，请重新生成！");
                }
            }

        }

      

        /// <summary>
        /// 删除所选报告文件
        /// </summary>
        private void DeleteChartHandle(object sender, ExecutedRoutedEventArgs e)
        {
            if (SolutionListView.SelectedItems.Count < 1)
                return;

            // Nothing is removed unless the user confirms the dialog.
            bool isConfrim = CFP.Utils.Common.ShowMessageDialog("确定要删除所选的报告吗?");
            if (!isConfrim)
                return;

            for (int i = 0; i < SolutionListView.SelectedItems.Count; i++)
            {
                
                DataRowView selectProject = SolutionListView.SelectedItems[i] as DataRowView;
                if (selectProject != null && selectProject.Row != null)
                {
                    DataRow row = selectProject.Row;
                    if (row.ItemArray.Length < 12)
                        continue;

                    // Column 1 (client id) and column 2 (creation time) identify the database
                    // record removed after the file.
                    Guid clientId = new Guid(row[1].ToString());
                    DateTime createT = Dratezo.Tools.Utils.ConvertValue<string, DateTime>(row[2].ToString(), DateTime.MinValue);

                    try
                    {
                        // The file is deleted before the record; if it is locked, the IOException
                        // is reported, the record is kept and the loop moves to the next
                        // selection.
                        File.Delete(row[11].ToString());
                    }
                    catch (IOException)
                    {
                        CFP.Utils.Common.MessageBoxShow(null, "该文件正在被使用，无法删除！");
                        continue;
                    }

                    PlanReportDAL.DeleteReport(clientId, createT);
                }
            }           

            // Reloading rebinds the list so deleted reports disappear.
            Load();

        }

        /// <summary>
        /// 导入报告
        /// </summary>
        private void ImportReportHandle(object sender, ExecutedRoutedEventArgs e)
        {
            CFP.Utils.Common.MessageBoxShow(null, "该功能需要定制开发！");
           
        }  

        public override void Load()
        {
            // ResultWork reads the DataSet that backgroundWork assigns, so ThreadOP.Run must run
            // them in that order.
            DataSet ReportList=null;
            var backgroundWork = new Action(() =>
            {
                ReportList = PlanReportDAL.GetReportList(UserManager.CurrentUser.UserId, GlobalDataInstance.Instance.CurrentClientID);
            });

            var ResultWork = new Action(() =>
            {
                // With no table returned, the client name and the current list are left as they
                // were.
                if (ReportList != null && ReportList.Tables.Count > 0)
                {
                    tx_CurClientName.Text = GlobalDataInstance.Instance.CurrentClient.ClientName;
                    SolutionListView.DataContext = ReportList.Tables[0];

                }
            });


            ThreadOP.Run(backgroundWork, ResultWork);
        }

        private void Label_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender == null)
                return;

            Label lab = (Label)sender;
            // Tag must hold a boolean; true shows a check mark and false clears the label.
            bool isChecked = (bool)lab.Tag;
            if (isChecked)
            {
                lab.Content = "√";
            }
            else
            {
                lab.Content = "";
            }
        }

     
    }
}
