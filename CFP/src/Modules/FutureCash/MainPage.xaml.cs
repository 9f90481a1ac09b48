/*
 * Drives a view that compares future cash flow and net assets across a client's plans. Load
 * fetches the project list and chart data through ThreadOP.Run, then binds the list and draws both
 * charts and the table. Radio buttons pick the single final plan, and check boxes add or drop
 * plans to compare; each change calls RefreshChart, which rebuilds all data through GetData before
 * SetData hands it to the controls. Data sits in three dictionaries keyed by project ID, with key
 * 0 for the final plan, and _SelectedProjects supplies series names under the same keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using CFP.Modules.PlanCommon;
using Microsoft.Practices.Composite.Events;
using Dratezo.Business;
using System.Xml.Linq;
using CFP.Utils;
using CFP.Controls;
using Dratezo.Entity;
using Dratezo.FOF.Log;
using System.Threading;

namespace CFP.Modules.FutureCash
{
	/// <summary>
	/// MainPage.xaml 的交互逻辑
	/// </summary>
    public partial class MainPage : ClientView
	{
        /// <summary>
        /// Loaded by Load for the current client. Most handlers return early while it is null, and
        /// the project with ProjectStatus true is treated as the final plan.
        /// </summary>
        private System.Collections.Generic.List<Project> projects;
        private ProjectManager target;
        private Dratezo.Business.FutureCash futurecash;

        // 图表需要绑定的数据
        private Dictionary<int, List<double>> _ChartDataNAVList;
        /// <summary>
        /// Like the NAV dictionary, keyed by project ID with 0 for the final plan. The TNA data
        /// goes only to the table, not to a chart.
        /// </summary>
        private Dictionary<int, List<double>> _ChartDataTNAList;
        private Dictionary<int, List<double>> _ChartDataFutureCash;

        /// <summary>
        /// Identifies one chart series: the ID matches the data dictionary keys and the name
        /// becomes the series label.
        /// </summary>
        internal class ProjectItem
        {
            public int ProjectID { get; set; }

            public string ProjectName { get; set; }
        }
        /// <summary>
        /// Series shown in charts and table, in order. IDs stay unique because CheckBox_Checked
        /// adds only unseen IDs, which keeps Dictionary.Add in GetData and ToDictionary in SetData
        /// free of duplicate keys.
        /// </summary>
        private List<ProjectItem> _SelectedProjects = new List<ProjectItem>();

        public MainPage()
		{
			this.InitializeComponent();

            BindCommand();
        }

        public override CFP.Infrastructure.ViewNames ViewName
        {
            get { return CFP.Infrastructure.ViewNames.FutureCash; }
        }

        /// <summary>
        /// 导出到excel
        /// </summary>
        public override void ExportToExcel()
        {
            Common.ExportToExcel("Reports", "FutureCash");
        }
        /// <summary>export to pdf
        /// </summary>
        public override void ExportToPDF()
        {
            Common.BulidSuggestReport();
        }
        /// <summary>
        /// Bind Command
        /// </summary>
        protected override void BindCommand()
        {
            this._firstControlName = "SolutionListView";

            CommandBinding cmdSaveProject = new CommandBinding(CFP.Commands.ClientCommands.SaveClientCommand);
            cmdSaveProject.Executed += new ExecutedRoutedEventHandler(this.SaveProjectHandle);
            this.CommandBindings.Add(cmdSaveProject);

            CommandBinding cmdExportToExcel = new CommandBinding(CFP.Commands.ClientCommands.ExportExcel);
            cmdExportToExcel.Executed += (c, e) => ExportToExcel();
            this.CommandBindings.Add(cmdExportToExcel);

            CommandBinding cmdExportToReport = new CommandBinding(CFP.Commands.ClientCommands.ExportReport);
            cmdExportToReport.Executed += (c, e) => ExportToPDF();
            this.CommandBindings.Add(cmdExportToReport);
            
            CommandBinding cmdClicking = new CommandBinding(CFP.Commands.PlanCommands.RefreshCommand);
            // The refresh command reuses the slider handler, so it only redraws the charts over
            // the current range and reloads no data.
            cmdClicking.Executed += (c, e) => RangeSlided(Ranger, EventArgs.Empty);
            this.CommandBindings.Add(cmdClicking);
        }

        private void SaveProjectHandle(object sender, ExecutedRoutedEventArgs e)
        {
            if (projects == null)
                return;

            // The project flagged ProjectStatus is the one the radio buttons marked final, and
            // SetFinalProject stores that choice by ID. Nothing is saved if no project is flagged.
            Project p = projects.Find(_p => _p.ProjectStatus);
            if (p != null)
            {
                Dratezo.Business.FutureCash.SetFinalProject(p.ProjectId);
            }
        }
		
        public override void Load()
        {

            if (GlobalDataInstance.Instance.CurrentClientID == Guid.Empty)
                return;

            // The slider range is reset only when the client changes, so reloading for the same
            // client keeps the user's chosen window.
            if (CurrentClientID != GlobalDataInstance.Instance.CurrentClientID)
            {
                //初始化滑动条范围，滑动条的范围：从当前年龄到80加延长寿命年数
                int age = DateTime.Today.Year - ClientData.Get().ClientInfo.ClientBirth.Year;
                // Age is a year difference only. A client whose birth year lies 40 years back gets
                // Minimum 40 and UpperValue 50, and with AddLifeYears 5 the Maximum is 85.
                Ranger.Minimum = age;
                Ranger.Maximum = 80 + ClientData.Get().ClientInfo.AddLifeYears;
                Ranger.UpperValue = age + 10;

                CurrentClientID = GlobalDataInstance.Instance.CurrentClientID;
            }

            // loadData fetches and run binds and draws. run reads projects, which loadData
            // assigns, so it relies on ThreadOP.Run finishing loadData first.
            Action loadData = () =>
            {
                futurecash = new Dratezo.Business.FutureCash();
                target = new ProjectManager();
                projects = Dratezo.Business.FutureCash.GetProjectList(GlobalDataInstance.Instance.CurrentClientID);

                GetData();
            };

            Action run = () =>
            {
                SolutionListView.DataContext = projects;
                Project cProject = projects.Find(item => item.ProjectStatus);
                // IndexOf gives -1 when no project is flagged final, which leaves the list with no
                // selection.
                SolutionListView.SelectedIndex = projects.IndexOf(cProject);

                Refresh();
            };

            ThreadOP.Run(loadData, run);
        }

        /// <summary>
        /// False while RadioBTN_Loaded sets IsChecked, so the Checked event raised by that
        /// assignment does not trigger a data reload.
        /// </summary>
        private bool isEableShow;
        private void RadioBTN_Loaded(object sender, RoutedEventArgs e)
        {
            if (projects == null)
                return;
            RadioButton item = sender as RadioButton;
            if (item == null)
                return;
            Project p = item.DataContext as Project;
            if (p == null)
                return;
            isEableShow = false;
            // Setting IsChecked to true raises Checked at once, hence the flag around this line.
            item.IsChecked = p.ProjectStatus;
            isEableShow = true;
        }

        /// <summary>
        /// 最终选取方案
        /// </summary>
        private void RadioBTN_Checked(object sender, RoutedEventArgs e)
        {
            if (projects == null)
                return;

            // Clears the previous final plan before flagging the new one, so the first flagged
            // project found loses its mark.
            Project p=projects.Find(final => { return (final.ProjectStatus == true); });
            if (p != null)
                p.ProjectStatus = false;

            RadioButton item = sender as RadioButton;
            if (item == null)
                return;
            Project project = item.DataContext as Project;
            if (project == null)
                return;
            project.ProjectStatus = true;

            // Only a user choice reloads the chart data; the initial check made while loading is
            // skipped.
            if (isEableShow)
                RefreshChart();
        }


        /// <summary>
        /// 添加可以对比数据的方案
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            if (_SelectedProjects == null)
                _SelectedProjects = new List<ProjectItem>();

            CheckBox item = sender as CheckBox;
            if (item == null)
                return;
            Project p = item.DataContext as Project;
            if (p == null)
                return;

            // Adding only unseen IDs means a repeated check event neither adds a second series nor
            // reloads.
            ProjectItem pItem = _SelectedProjects.Find(_item => _item.ProjectID == p.ProjectId);
            if (pItem == null)
            {
                _SelectedProjects.Add(new ProjectItem() { ProjectID = p.ProjectId, ProjectName = p.ProjectName });
                RefreshChart();
            }
        }

        /// <summary>
        /// 移除对比数据的方案
        /// </summary>
        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            if (_SelectedProjects == null)
                return;
            CheckBox item = sender as CheckBox;
            if (item == null)
                return;
            Project p = item.DataContext as Project;
            if (p == null)
                return;

            ProjectItem pItem = _SelectedProjects.Find(_item => _item.ProjectID == p.ProjectId);
            // Only an ID that was in the list triggers a reload.
            if (pItem != null)
            {
                _SelectedProjects.Remove(pItem);
                RefreshChart();
            }
        }

        private void GetData()
        {
            if (futurecash == null || _SelectedProjects == null)
                return;

            try
            {
                _ChartDataNAVList = new Dictionary<int, List<double>>();
                _ChartDataFutureCash = new Dictionary<int, List<double>>();
                _ChartDataTNAList = new Dictionary<int, List<double>>();

                // 设置每个项目的项目名
                _SelectedProjects.ForEach(item => 
                {
                    // A compared project that is also the final plan is labelled with the chart_4
                    // resource text; the others keep their project name.
                    Project proj = projects.Find(pro => pro.ProjectId == item.ProjectID);
                    if (proj != null)
                    {
                        item.ProjectName = proj.ProjectStatus ? TryFindResource("chart_4").ToString() : proj.ProjectName;
                    }
                });

                // 获取最终方案的数据
                List<double> fcflist = futurecash.GetFinancialCashList();
                List<double> navlist = futurecash.GetNAVList();
                List<double> tnalist = futurecash.GetTNAList();

                // Key 0 holds the final plan's lists from the parameterless getters. The
                // dictionaries are new on each call, so this Add cannot clash.
                _ChartDataNAVList.Add(0, navlist);
                _ChartDataFutureCash.Add(0, fcflist);
                _ChartDataTNAList.Add(0, tnalist);

                // The ID 0 entry is inserted only when absent and at the front, so the final plan
                // comes first among the series names.
                if (_SelectedProjects.Find(pitem => pitem.ProjectID == 0) == null)
                    _SelectedProjects.Insert(0, new ProjectItem() { ProjectID = 0, ProjectName = TryFindResource("chart_3").ToString() });

                // 获取要对比的数据
                int[] projectIDs = _SelectedProjects.Where(pItem => pItem.ProjectID > 0).Select(pItem => pItem.ProjectID).ToArray();

                // Only IDs above 0 are compared. SetCompareProject receives them before the per-ID
                // getters below read their lists.
                futurecash.SetCompareProject(projectIDs);

                // 与最终方案进行对比
                List<int> ints = projectIDs.ToList();//更改List对象时不能遍历
                // Each compared ID adds one entry to every dictionary under its own key, matching
                // the names SetData builds from _SelectedProjects.
                ints.ForEach(projectID =>
                {
                    // 获取要对比的数据
                    List<double> clist = futurecash.GetFinancialCashList(projectID);
                    _ChartDataFutureCash.Add(projectID, clist);
                    List<double> nlist = futurecash.GetNAVList(projectID);
                    _ChartDataNAVList.Add(projectID, nlist);
                    List<double> tlist = futurecash.GetTNAList(projectID);
                    _ChartDataTNAList.Add(projectID, tlist);
                });
            }
            catch (Exception ec)
            {
                // On failure the error is shown and logged, and the dictionaries keep whatever was
                // added before the exception.
                VeldedexExtension.ShowDebugException(ec);
                Logger.GetLogger().Error(ec);
            }
        }

        /// <summary>
        /// Unlike Refresh, this reloads all data through GetData before SetData and the redraw. It
        /// runs whenever the final plan or the compared set changes.
        /// </summary>
        private void RefreshChart()
        {
            Action run = () =>
                {
                    this.SetData();

                    // Slider values are truncated to whole ages for the charts' window.
                    int lower = (int)Ranger.LowerValue;
                    int upper = (int)Ranger.UpperValue;

                    ChartFutureCash.Refresh(lower, upper);
                    ChartNetAssets.Refresh(lower, upper);
                    FutureCashDataList.Refresh();
                };
            ThreadOP.Run(GetData, run);
        }

        private void SetData()
        {
            // Series names keyed by project ID share the keys of the data dictionaries, so each
            // list is matched to its label.
            Dictionary<int, string> names = _SelectedProjects.ToDictionary(pitem => pitem.ProjectID, pitem => pitem.ProjectName);

            ChartFutureCash.ChartData = _ChartDataFutureCash;
            ChartFutureCash.SeriesName = names;
            ChartNetAssets.ChartData = _ChartDataNAVList;
            ChartNetAssets.SeriesName = names;

            FutureCashDataList.TNA = _ChartDataTNAList;
            FutureCashDataList.NAV = _ChartDataNAVList;
            FutureCashDataList.futurecash = futurecash;
            FutureCashDataList.SolutionName = names;
        }

        /// <summary>
        /// Same redraw as RefreshChart without reloading data; Load calls it after its own fetch.
        /// </summary>
        private void Refresh()
        {
            this.SetData();

            int lower = (int)Ranger.LowerValue;
            int upper = (int)Ranger.UpperValue;

            ChartFutureCash.Refresh(lower, upper);
            ChartNetAssets.Refresh(lower, upper);
            FutureCashDataList.Refresh();
        } 

        private void RangeSlided(object sender, EventArgs e)
        {
            // Waits 100 ms, then redraws only the two charts. The table is not refreshed here.
            Action start = () => Thread.Sleep(100);
            Action done = () =>
            {
                int lower = (int)Ranger.LowerValue;
                int upper = (int)Ranger.UpperValue;
                ChartFutureCash.Refresh(lower, upper);
                ChartNetAssets.Refresh(lower, upper);
            };
            ThreadOP.Run(start, done);
        }
	}
}
