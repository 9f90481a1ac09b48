/*
 * Runs a fortune simulation a user-chosen number of times and draws the cash series before and
 * after planning in two hosted chart controls. Load and Button_Click do the calculation on a
 * background thread through ThreadOP, then call Refresh on the UI thread, which copies the
 * dictionaries into the charts through SetData. The "after" series come from the project whose
 * ProjectStatus is set, which the radio buttons change. Simulators for those projects are cached
 * per project ID until the next Load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using CFP.Utils;
using CFP.Dialog;
using CFP.Data;
using CFP.Infrastructure;
using Dratezo.Entity;
using CFP.Toolbars;
using CFP.Commands;

using Dratezo.Business;
using FutureWealthCtl;
using Dratezo.FOF.Log;
using Dratezo.Tools;

namespace CFP.Modules.FutureWealth
{
    public partial class MainPage : ClientView
    {
        #region Internal variables

        /// <summary>
        /// Produces the "before" series; GetData creates it if Load has not yet done so.
        /// </summary>
        private FortuneSimulate simulate;
        private UserControl1 ChartBeforeCtl = new UserControl1();
        private UserControl1 ChartAfterCtl = new UserControl1();
        private List<Project> projects;
        /// <summary>
        /// Cache of one simulator per final-plan project ID, so switching back to a plan reuses its
        /// simulator; Load empties it.
        /// </summary>
        private Dictionary<int, FortuneSimulate> sinulateAfter = new Dictionary<int, FortuneSimulate>();

        Dictionary<int, List<double>> _ChartDataCashBefore = new Dictionary<int, List<double>>();
        Dictionary<int, List<double>> _ChartDataCashAfter = new Dictionary<int, List<double>>();
        /// <summary>
        /// Series names keyed 1..n; both charts use it because the before and after series share
        /// those keys.
        /// </summary>
        private Dictionary<int, string> _SolutionNameBefore = new Dictionary<int, string>();

        #endregion
        #region Constructors
        public MainPage()
        {
            InitializeComponent();
            BindCommand();
        }
        protected override void BindCommand()
        {
            base.BindCommand(); 
            CommandBinding cmdBinding = new CommandBinding(ClientCommands.ExportReport);
            cmdBinding.Executed += (c, e) => ExportToPDF();

            this.CommandBindings.Add(cmdBinding);
            toolbar.BTN_ExportPDF.Content = "生成财富模拟报告";

        }
        public override void ExportToPDF()
        {
             Common.BulidSuggestReport();
        }
        #endregion

        #region Public methods

        public override ViewNames ViewName
        {
            get { return ViewNames.FutureWealth; }
        }
         
        #endregion

        #region Private methods
        public override void Load()
        {
            // CurrentClientID is only updated inside the background action, so the count resets to
            // 10 only on the first load for a new client.
            if (CurrentClientID != GlobalDataInstance.Instance.CurrentClientID)
            {
                FirstControl.Text="10";
            }
            int simulatetimes = FirstControl.Text.ToInt32();
            ClientComment comment = null;
            // The chart hosts stay hidden while data is being built and are shown again in the
            // UI-thread callback.
            hostChartBeforeCtl.Visibility = Visibility.Hidden;
            hostChartAfterCtl.Visibility = Visibility.Hidden; 
            ThreadOP.Run(() =>
            {
                if (GlobalDataInstance.Instance.CurrentClientID != Guid.Empty)
                {
                    simulate = new FortuneSimulate();
                    sinulateAfter.ClearEx();
                    _ChartDataCashBefore.ClearEx();
                    _ChartDataCashAfter.ClearEx();
                    _SolutionNameBefore.ClearEx();
                    comment = ClientData.Get().ClientComment;
                    projects = FortuneSimulate.GetProjectList(GlobalDataInstance.Instance.CurrentClientID);
                    CurrentClientID = GlobalDataInstance.Instance.CurrentClientID;
                    GetData(simulatetimes);
                }
            }, () =>
            {
                SolutionListView.DataContext = projects;
                Refresh();
                tx_ClientComment.Text = (comment == null) ? String.Empty : comment.PlanComment;


                hostChartBeforeCtl.Visibility = Visibility.Visible;
                hostChartAfterCtl.Visibility = Visibility.Visible;
            });
        }
        public override void ResetFocus()
        {
            if (FirstControl.IsVisible)
            {
                DependencyObject focusScope = FocusManager.GetFocusScope(this);
                FocusManager.SetFocusedElement(focusScope, FirstControl);
                Keyboard.Focus(FirstControl);
            }

             
        }

        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton r = sender as RadioButton;
            int count = 0;
            if (r == null || projects == null || (count = projects.Count) < 1)
                return;

            // A Tag that is missing or not a number becomes -1.
            int id = r.Tag.ToStringOrNull().ToInt32(-1);

            // Walks the list backwards and sets ProjectStatus only on the project whose ID matches
            // the tag, clearing all others, so at most one project is marked final when IDs are
            // unique.
            while (--count >= 0)
                projects[count].ProjectStatus = (projects[count].ProjectId == id);
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            int simulatetimes = FirstControl.Text.ToInt32(-1);
            // Accepts only 1 to 20 runs; for example "25" or text that is not a number (read as
            // -1) shows the tip and nothing is recalculated.
            if (simulatetimes < 1 || simulatetimes > 20)
            {
                FirstControl.ShowTips("模拟次数至少为1次,至多为20次，请重新输入模拟次数！");
                return;
            }

            hostChartBeforeCtl.Visibility = Visibility.Hidden;
            hostChartAfterCtl.Visibility = Visibility.Hidden;
            ThreadOP.Run(() =>
            {
                GetData(simulatetimes);
            }, () =>
            {
                Refresh();
                hostChartBeforeCtl.Visibility = Visibility.Visible;
                hostChartAfterCtl.Visibility = Visibility.Visible;
            });

        }
        private void GetData(int simulatetimes)
        {
            // Zero runs would leave nothing to chart, so the dictionaries are left as they are.
            if (simulatetimes == 0) return;

            if (simulate == null)
                simulate = new FortuneSimulate();

            simulate.DoCalc(simulatetimes);

            _ChartDataCashBefore.ClearEx();
            _SolutionNameBefore.ClearEx();

            // For three runs this gives keys 1, 2 and 3 named "第1次", "第2次" and "第3次".
            for (int i = 1; i <= simulatetimes; i++)
            {
                List<double> list;
                list = simulate.GetCashList(i);
                _ChartDataCashBefore.Add(i,list);
                _SolutionNameBefore.Add(i, string.Format("第{0}次", i));
            }

            if (projects == null)
            {
                return;
            }
            // The final plan is the first project with ProjectStatus set; if its ID is not
            // positive, the method returns before the "after" series are rebuilt.
            int id = projects.FirstOrDefault(p => p.ProjectStatus).GetProjectID();
            if (id <= 0)
                return;

            FortuneSimulate simulateAfter = null;
            if (sinulateAfter.ContainsKey(id))
            {
                simulateAfter = sinulateAfter[id];
            }
            else
            {
                simulateAfter = new FortuneSimulate(id);
                if (simulateAfter != null)
                {
                    sinulateAfter.Add(id, simulateAfter);
                 }
            }

            // Runs the same number of simulations as the "before" side so that the keys of both
            // dictionaries line up.
            simulateAfter.DoCalc(simulatetimes);
   
            _ChartDataCashAfter.Clear();
            for (int i = 1; i <= simulatetimes; i++)
            {
                List<double> list;
                list = simulateAfter.GetCashList(i);
                _ChartDataCashAfter.Add(i, list);
            }


        }
        /// <summary>
        /// 展示图形
        /// </summary>
        private void Refresh()
        {
            // SetData must run first, because RefreshChart draws whatever data and names the
            // controls hold at that point.
            SetData();
            ChartBeforeCtl.RefreshChart();
            ChartAfterCtl.RefreshChart();
        }
        private void SetData()
        { 
            int age = 0;
            // The age is the difference in calendar years only; a client born 40 calendar years
            // ago counts as 40 even before their birthday.
            age = DateTime.Today.Year - ClientData.Get().ClientInfo.ClientBirth.Year;

             ChartBeforeCtl.ClientAge = age;
            ChartBeforeCtl.ChartData = _ChartDataCashBefore;
            ChartBeforeCtl.SeriesName = _SolutionNameBefore;

            ChartAfterCtl.ClientAge = age;
            ChartAfterCtl.ChartData = _ChartDataCashAfter;
            ChartAfterCtl.SeriesName = _SolutionNameBefore;
 
        }
        /// <summary>
        /// Puts the two chart controls into their hosts; called once when the view raises Loaded.
        /// </summary>
        private void LoadChartCtl()
        {
            ChartBeforeCtl.ChartTitle = "理财规划前";
            hostChartBeforeCtl.Child = ChartBeforeCtl;

            ChartAfterCtl.ChartTitle = "理财规划后";
            hostChartAfterCtl.Child = ChartAfterCtl;

        }
        #endregion
        //加载控件
        private void ClientView_Loaded(object sender, RoutedEventArgs e)
        {
            LoadChartCtl();
        }

        private void RadioBTN_Loaded(object sender, RoutedEventArgs e)
        {
            RadioButton r = sender as RadioButton;
            if (r == null || projects == null || projects.Count < 1)
                return;

            // The row whose Tag equals the current final project's ID is checked, and every other
            // row is unchecked.
            int id = r.Tag.ToStringOrNull().ToInt32(-1);

            int currentid = projects.FirstOrDefault(item => item.ProjectStatus).GetProjectID();

            r.IsChecked = currentid == id;

        }
        /// <summary>
        /// 保存方案评语
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BTN_Save_Click(object sender, RoutedEventArgs e)
        {
            // An exception is shown in debug and logged, and the comment is left unsaved.
            try
            {
                // The comment is saved only once Load or GetData has created the simulator.
                if (simulate != null)
                {
                    simulate.SetPlanComment(tx_ClientComment.Text.Trim());
                }
            }
            catch (Exception ex)
            {
                ex.ShowDebugException();
                Logger.GetLogger().Error(ex);
                return;
            }
        }

        private void BestPlan_Loaded(object sender, RoutedEventArgs e)
        {
            Label l = sender as Label;
            if (l == null || projects == null || projects.Count < 1)
                return;

            // A Tag that is missing or not a number becomes -2 here; the label shows "√" only on
            // the row whose Tag matches the final project's ID.
            int id = l.Tag.ToStringOrNull().ToInt32(-2);

            int currentid = projects.FirstOrDefault(item => item.ProjectStatus).GetProjectID();

            l.Content = currentid == id ? "√" : string.Empty;


        }
    }
}
