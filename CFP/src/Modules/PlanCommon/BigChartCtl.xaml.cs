/*
 * Shows a chart as dialog content: the control returns itself as DialogCtrl, offers no resize
 * rectangle and does nothing on ResetFocus. When loaded, it titles the chart and starts a
 * background worker while a busy animation and wait cursor are shown. When the worker completes,
 * it refreshes the chart and restores the normal look.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using Visifire.Charts;
using CFP.Data;
using CFP.Utils;
using Microsoft.Win32;
using CFP.Dialog;
using VeldeDex.UI.Controls;

namespace CFP.Modules.PlanCommon
{
    /// <summary>
    /// BigChartCtl.xaml 的交互逻辑
    /// </summary>
    public partial class BigChartCtl : UserControl, IDialogCtrl
    {
        private DialogFrame _parentDialogFrame;
        public DialogFrame ParentDialogFrame { set { _parentDialogFrame = value; } }
        /// <summary>
        /// Must be set before the control loads, because the Loaded handler copies it into the
        /// chart title.
        /// </summary>
        public string Title = string.Empty;
        public BigChartCtl()
        {
            InitializeComponent();
        }     
        public Rectangle ResizeRectangle
        {
            get
            {
                // Null means the frame gets no resize handle from this control.
                return null;
            }
        } 
        public UserControl DialogCtrl
        {
            get
            {
                return this;
            }
        }
        public  void ResetFocus()
        {
        }

        private void CustomCtl_Loaded(object sender, RoutedEventArgs e)
        {
            thisChart.ChartTitle = Title;
            System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
            bw.WorkerReportsProgress = false;
            bw.WorkerSupportsCancellation = false;
            bw.DoWork += (s, args) => {
                thisChart.ShowMarker=true;
            };
            bw.RunWorkerCompleted += (s, args) =>
            {
                
                // Started from the UI thread, the completion handler runs back on it, so the chart
                // and cursor can be updated here.
                thisChart.Refresh();
                BusyAnimation.Visibility = Visibility.Hidden;
                Cursor = Cursors.Arrow;
            };
            bw.RunWorkerAsync();
            // The wait cursor is set after the worker starts, but completion cannot run until this
            // handler returns, so it is always restored afterwards.
            Cursor = Cursors.Wait;
            BusyAnimation.Visibility = Visibility.Visible;
        }
        
    }
}
