/*
 * Static UI helpers used across the application: loading tax rates once, showing modal dialogs and
 * message boxes, formatting numbers for reports, detecting unsaved edits in the active view,
 * switching the current client, and exporting Excel and Word reports. All message-box overloads
 * route to MessageBoxEx, which wraps a ConfirmDlgCtrl in a DialogFrame through ShowModelDialog.
 * They return true only when that dialog returns true. The report exports check that the Office
 * component is installed and build paths under the application folder. They then hand the export,
 * and the opening of the file, to ThreadOP.Run, where failures are logged. The active view,
 * current client ID and flags are read from GlobalDataInstance.
 */
using System;
using System.IO;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using VeldeDex.UI.Controls;

using Dratezo.Tools;
using Dratezo.Entity;
using Dratezo.Business;
using CFP.Dialog;
using System.Reflection;
using System.Text;
using Dratezo.Tools.DataDictionary;
using log4net;
using System.Diagnostics;
using Dratezo.FOF.Log;
using Dratezo.PlanAlgorithm.Tax;
using CFP.Data;
using CFP.Infrastructure;

namespace CFP.Utils
{
    class Common
    {
        #region 税率
        public static void SetTaxParm()
        {
            // Rates load only while TaxRateParam.TaxRate is null. A failed load is swallowed and
            // leaves it null, so a later call retries.
            if(TaxRateParam.TaxRate == null)
            {
                try
                {
                    TaxRateParam.TaxRate = ParamManager.Get(ParamType.Tax);
                }
                catch
                {
                }
            }
        }
        #endregion 

        #region 弹窗

        /// <summary>
        /// 显示对话框
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="ctl"></param>
        /// <returns></returns>
        public static bool ShowModelDialog(Window parent, IDialogCtrl ctl)
        {
            // The frame sizes itself to the content, cannot be maximised or minimised and stays
            // out of the taskbar. The parent, even when null, is passed straight to
            // ModelDialog.Show.
            var dlgFrame = new DialogFrame(ctl)
            {
                MaximizeButtonState = WindowButtonState.Disable,
                MinimizeButtonState = WindowButtonState.Disable,                
                SizeToContent = SizeToContent.WidthAndHeight,
                ShowInTaskbar = false
            };
            return ModelDialog.Show(dlgFrame, parent);
        }

        public static bool ShowDialog(IDialogCtrl ctl)
        {
            return ShowModelDialog(null, ctl);
        }


        /// <summary>
        /// 显示确认信息框
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="text"></param>
        /// <param name="img"></param>
        /// <returns></returns>
        public static bool ShowMessageDialog(Window parent, string text, MessageBoxImage img)
        {
            // OK/Cancel confirmation. Any false result from the dialog counts as cancel.
            return Common.MessageBoxEx(parent, text, MessageBoxButton.OKCancel, img);
        }

        public static bool ShowMessageDialog(Window parent, string text)
        {
            return Common.MessageBoxEx(parent, text, MessageBoxButton.OKCancel);
        }

        public static bool ShowMessageDialog(string text)
        {
            return Common.MessageBoxEx(null, text, MessageBoxButton.OKCancel);
        }

        /// <summary>
        /// 显示信息框
        /// </summary>
        /// <param name="button">按钮类型</param>
        /// <param name="parent">父窗口</param>
        /// <param name="img">显示信息类型</param>
        /// <param name="text">显示的信息内容</param>
        /// <returns></returns>
        public static bool MessageBoxEx(Window parent, string text, MessageBoxButton button, MessageBoxImage img)
        {
            ConfirmDlgCtrl ctl = new ConfirmDlgCtrl();
            ctl.ConfirmDialogButton = button;
            ctl.ConfirmDialogImg = img;
            ctl.MessageText = text;

            // The comparison with true turns the dialog result into a plain yes or no for every
            // overload above and below.
            return Common.ShowModelDialog(parent, ctl) == true;
        }

        public static bool MessageBoxEx(Window parent, string text, MessageBoxButton button)
        {
            // Overloads without an icon use Exclamation.
            return Common.MessageBoxEx(parent, text, button, MessageBoxImage.Exclamation);
        }


        /// <summary>
        /// 显示单按钮的信息框
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="text"></param>
        /// <param name="img"></param>
        /// <returns></returns>
        public static bool MessageBoxShow(Window parent, string text, MessageBoxImage img)
        {
            // Single OK button; the return value is still the dialog result.
            return Common.MessageBoxEx(parent, text, MessageBoxButton.OK, img);
        }


        public static bool MessageBoxShow(Window parent, string text)
        {
            return Common.MessageBoxEx(parent, text, MessageBoxButton.OK);
        }


        public static bool MessageBoxShow(string msg, MessageBoxImage img)
        {
            return Common.MessageBoxShow(null, msg, img);
        }

        public static bool MessageBoxShow(string msg)
        {
            return Common.MessageBoxShow(null, msg);
        }

        #endregion

        #region 对象测试代码
        /// <summary>
        /// 格式化对象为字符
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string ConvertObjectToString(object obj)
        {
            if(obj==null)
                return string.Empty;
            Type t=obj.GetType();
            // Type.GetProperties lists public properties, including static ones, and each is
            // written as Name:value; with no separator between pairs other than the semicolon. For
            // example, an object with Id 3 and Code 7 gives Id:3;Code:7;. An object with no public
            // properties, or a null object, gives an empty string.
            PropertyInfo[] ps=t.GetProperties();
            if (ps == null || ps.Length < 1)
                return string.Empty;
            StringBuilder sb = new StringBuilder();
            foreach (PropertyInfo p in ps)
            {
                string value = p.GetValue(obj, null).ToStringOrNull();
                sb.AppendFormat("{0}:{1};", p.Name, value);
            }
            return sb.ToString();
        }
        #endregion

        #region 创建报表
        public static string FormatterNumber(double data, string type)
        {
            // The type key is trimmed and matched case-insensitively. A null, empty or unknown key
            // falls back to the "money" format, a whole number with group separators; in an en-US
            // culture, 1234567.8 gives 1,234,568.
            if (string.IsNullOrEmpty(type))
                type = string.Empty;
            type = type.Trim().ToLower();

            switch (type)
            {
                case "%":
                    // Ratios are shown as percentages with up to two decimals; 0.1234 gives 12.34.
                    return (data * 100).ToString("##0.##");
                case "10k":
                    // Both 10k keys pass the value through Format10KShow first and differ only in
                    // the format string applied afterwards.
                    data = Dratezo.Tools.Utils.Format10KShow(data, true);
                    return data.ToString("n");
                case "money10k":
                    data = Dratezo.Tools.Utils.Format10KShow(data, true);
                    return data.ToString("###,##0.##");
                case "f2":
                    return (data).ToString("f2");
                case "f2money":
                    return data.ToString("###,##0.##");
                case "f2money1":
                    return data.ToString("###,##0.00");
                case "num":
                    return (data).ToString("##0.##");
                case "int":
                    return (data).ToString("##0");
                case "money":
                default:
                    return (data).ToString("###,##0");
            }
        }

        /// <summary>
        /// 格式化数字字符
        /// </summary>
        /// <param name="sVal"></param>
        /// <param name="type"></param>
        /// <returns></returns>        
        public static double FormatterNumber(object sVal, string type)
        {
            // Reverses the display formatting for entered text. "%" divides by 100 and both 10k
            // keys multiply by 10000, so "12.5" with "%" gives 0.125 and "3" with "10k" gives
            // 30000. Any other key returns the parsed number unchanged. Here type is neither
            // trimmed nor null-guarded, so the key must match apart from case.
            var data = sVal.ToStringOrNull().ToDouble();
            switch (type.ToLower())
            {
                case "%":
                    data/=100;
                    break;
                case "10k":
                case "money10k":
                    data*=10000;
                    break;
            }
            return data;
        }
        #endregion

        #region 视图切换判断
        public static bool ActiveViewModified()
        {
            // False when no view is active.
            return GlobalDataInstance.Instance.ActiveView != null && GlobalDataInstance.Instance.ActiveView.IsModified;
        }
        #endregion

        #region 方案保存

        public static void SaveAction(Func<Action, bool> action, string plan, ref string saveName)
        {
            // If the name dialog is not confirmed, neither saveName nor the action is touched.
            // Otherwise the chosen name is written to saveName before the action runs, the action
            // is given a null callback, and its bool result is ignored.
            var ctl = new Modules.PlanCommon.SavePlan(plan);
            var value = ShowDialog(ctl);
            if (value != true)
                return;

            saveName = ctl.saveName;
            action(null);
        }
        #endregion

        #region 视图跳转判断

        public static bool CheckCurrentView(out bool isModified)
        {
            var c = GlobalDataInstance.Instance.ActiveView;

            // Returns true only when the active view has unsaved changes and the user agrees to
            // save. isModified tells the caller whether there were changes at all, because false
            // covers both nothing to save and the user declining.
            isModified = c == null ? false : c.IsModified;
            if (isModified)
            {
                return Common.ShowMessageDialog("当前的内容已经被修改,是否保存?");
            }
            return false;
        }
        #endregion

        #region 视图与客户设置

        /// <summary>
        /// 切换到视图
        /// </summary>
        /// <param name="client"></param>
        /// <param name="view"></param>
        public static void ChangeToClient(sp_GetUserClientResult client, ViewNames view)
        {
            if (client == null)
                return;

            // The client is reloaded only when the id changes. The name is set directly, GetClient
            // refills the shared ClientData, and its return value is discarded here.
            if (GlobalDataInstance.Instance.CurrentClientID != client.ClientId)  //不等时，重新设置和加载
            {
                //更新客户
                GlobalDataInstance.Instance.CurrentClientID = client.ClientId;
                GlobalDataInstance.Instance.CurrentClient.ClientName = client.ClientName;
                ClientListOP.GetClient(client.ClientId);
            }

            // ViewNames.StartViewFlag means "switch client only" and fires no view change.
            if (view != ViewNames.StartViewFlag)
            {
                //触发更新
                CFPCommands.OnViewChangedCommand.Execute(view);
            } 
        }


        #endregion


        #region 表格报表

        public static void ExportToExcel(string Folder, string filePre)
        {
            var isInstall = OfficeVersion.IsInstalledOffice(OfficeComponent.Excel);
            if(!isInstall)
            {
                MessageBoxShow("未安装Excel,请安装后重试!");
                return;
            }

            string appPath = Setting.Instance.ApplicationPath;
            string folder = Path.Combine(appPath, Folder);
            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);
            

            // Unlike folder, which uses Path.Combine, these paths are plain concatenations, so
            // ApplicationPath must end with a separator. The saved name is the client id, then
            // filePre, then the eight-digit date, so a second export for the same client, prefix
            // and day overwrites the first.
            string template = appPath + "exceltemplate\\cashflow.xlsx";
            string xslfile = appPath + "exceltemplate\\cashflow.xsl";
            string savefile = string.Format(@"{0}\{3}{1}{2}.xlsx", folder, filePre, DateTime.Now.ToString(@"yyyyMMdd"), GlobalDataInstance.Instance.CurrentClientID);
            // Exceptions from the export or from starting Explorer are only logged; the user sees
            // no message.
            Action callback = (() =>
            {
                try
                {
                    Dratezo.Business.ExportToExcel.ExportCashFlow(template, xslfile, savefile);
                    Process.Start("explorer.exe", savefile);
                }
                catch (Exception e)
                {
                    Logger.GetLogger().Error(e);
                }
                
            });
            ThreadOP.Run(callback, null);
            
        }

        #endregion





        #region 创建Word报表
        /// <summary>
        /// 生成家庭财富诊断报告
        /// </summary>
        public static void BulidDiagnosisReport()
        {
            BulidWordReport("Reports", "reporttemplate\\assetevaluation.docx", "reporttemplate\\assetevaluation.xsl", true);
        }

        public static void BulidSuggestReport()
        {
            BulidWordReport("Reports", "reporttemplate\\planreport.docx", "reporttemplate\\planreport.xsl", false);
        }


        static void BulidWordReport(string Folder, string relativeTemplate, string relativeXslFile, bool isDiagnosis)
        {
            bool isInstall = OfficeVersion.IsInstalledOffice(OfficeComponent.Word);
            if(!isInstall)
            {
                MessageBoxShow("未安装Word,请安装后重试!");
                return;
            }
            string appPath = Setting.Instance.ApplicationPath;
            // Folder is appended without Path.Combine, so ApplicationPath must end with a
            // separator here too.
            string folder = appPath +Folder;
            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);
            string template = appPath + relativeTemplate;
            string xslfile = appPath + relativeXslFile;
            // Diagnosis reports get a Diagnosis prefix ahead of the client id and date. Plan
            // reports use the client id and date alone, so repeated exports on the same day reuse
            // the name.
            string savefile = isDiagnosis ?
                string.Format(@"{0}\Diagnosis{2}{1}.docx", folder, DateTime.Now.ToString(@"yyyyMMdd"),GlobalDataInstance.Instance.CurrentClientID) :
                string.Format(@"{0}\{2}{1}.docx", folder, DateTime.Now.ToString(@"yyyyMMdd"),GlobalDataInstance.Instance.CurrentClientID);
            XElement setting = null;

            string preFile = string.Empty;
            // Only the plan report asks for options, and cancelling that dialog returns before any
            // export starts. preFile stays empty unless the override box is checked.
            if (!isDiagnosis)
            {
                var ctl = new CFP.Dialog.ReportTypeDlg();
                ctl.FilePath = savefile;
                if (Common.ShowDialog(ctl) != true)
                    return;
                if (ctl.IsOverride.IsChecked == true)
                {
                    preFile = ctl.PreFile;
                }
                setting = ctl.Setting;
            }

            Action callback = (() =>
            {
                try
                {
                    // isDiagnosis chooses the generator. The options and preFile gathered above
                    // are used only by the plan report, and failures are logged without a message.
                    if (isDiagnosis)
                    {
                        PlanReport.DiagnosisReport(template, xslfile, savefile);
                    }
                    else
                    {
                        PlanReport.GeneratePlanReport(template, xslfile, savefile, preFile, setting);
                    }
                    

                    Process.Start("explorer.exe", savefile);
                }
                catch (Exception e)
                {
                    Logger.GetLogger().Error(e);
                }
                
            });
            ThreadOP.Run(callback, null);
        }
        #endregion
    }
}
