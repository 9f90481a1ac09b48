/*
 * Lists the current client's plans, loads a selected plan and deletes selected ones, with column
 * sorting through PlanListViewComparer. Load fetches the plans in one step and, after it, rebinds
 * the list with the sorter detached and reattached. It also tracks the id of the first plan whose
 * ProjectStatus is true, and when that id changes after the first load, ClientData reloads its
 * final project. Deleting reloads the list, which runs the same check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CFP.Infrastructure;
using CFP.Commands;
using CFP.Utils;
using Dratezo.Business;
using Dratezo.Entity;
using VeldeDex.UI.Controls;
using System.Windows.Data;

namespace CFP.Modules.SolutionManage
{
    /// <summary>
    /// MainPage.xaml 的交互逻辑
    /// </summary>
    public partial class MainPage : ClientView
    {
        /// <summary>
        /// Filled by Load's fetch step and read by its follow-up step, which binds it to the list.
        /// </summary>
        List<Project> projects;
        /// <summary>
        /// Null until the first load; after that, a different final plan id triggers
        /// ClientData.Get().LoadFinalProject().
        /// </summary>
        private int? _FinalProjectId = null;
        private ListViewSorter2 _listViewSorter;

        public MainPage()
        {
            InitializeComponent();          
            BindCommand();
            // Sorting is set up after InitializeComponent because it needs the list's GridView
            // columns.
            AddSortBinding();
        }

        public override ViewNames ViewName
        {
            get { return ViewNames.SolutionManage; }
        }

        protected override void BindCommand()
        {
            CommandBinding clientCommandBind = new CommandBinding(PlanCommands.LoadSolution);
            clientCommandBind.Executed += new ExecutedRoutedEventHandler(LoadSolutionHandle);
            this.CommandBindings.Add(clientCommandBind);

            CommandBinding deleteCommandBind = new CommandBinding(PlanCommands.Delete);
            deleteCommandBind.Executed += new ExecutedRoutedEventHandler(DeleteProjectHander);
            this.CommandBindings.Add(deleteCommandBind);
        }

        public override void  Load()
        {
            System.Action runWork = delegate
            {
                // With no current client, projects keeps its previous value and the list shows it
                // again.
                if (GlobalDataInstance.Instance.CurrentClientID != Guid.Empty)
                {
                    projects = ProjectManager.GetProjectList(GlobalDataInstance.Instance.CurrentClientID);
                    CurrentClientID = GlobalDataInstance.Instance.CurrentClientID;

                    //创建无规划数据（现金流支出数据）
                    if (projects != null && projects.Count == 0)
                    {
                        ProjectManager.LoadNoProjectData();
                    }
                }

            };

            System.Action afterWork = delegate
            {

                // The sorter is detached and the current view's CustomSort cleared before the new
                // list is bound, then a new comparer is attached to the rebound list.
                _listViewSorter.SetCustomSorter(SolutionListView, null);

                ListCollectionView lcv = (ListCollectionView)CollectionViewSource.GetDefaultView(SolutionListView.ItemsSource);
                if (lcv != null)
                {
                    lcv.CustomSort = null;
                }

                this.SolutionListView.DataContext = projects;

                _listViewSorter.SetCustomSorter(SolutionListView, new PlanListViewComparer());

                if (projects == null)
                    return;

                // The first plan with ProjectStatus true is taken as the final plan.
                int projId = projects.FirstOrDefault(p => p.ProjectStatus).GetProjectID();

                // The first load only records the id; a later load that finds another id makes
                // ClientData reload its final project.
                if (_FinalProjectId == null)
                {
                    _FinalProjectId = projId;
                }
                else
                {
                    if (_FinalProjectId.Value != projId)
                    {
                        _FinalProjectId = projId;
                        ClientData.Get().LoadFinalProject();
                    }
                }

            };

            ThreadOP.Run(runWork, afterWork);
        }

        /// <summary>
        /// 加载方案
        /// </summary>
        void LoadSolutionHandle(object sender, ExecutedRoutedEventArgs e)
        {
            if (SolutionListView.SelectedItems.Count > 1)
            {
                CFP.Utils.Common.MessageBoxShow(null,@"只能选择一个方案！");
                return;
            }

            // Without a selected plan, the loading step does nothing; no follow-up work is passed.
            Project selectProject = SolutionListView.SelectedItem as Project;

            System.Action runWork = delegate
            {
                if (selectProject != null)
                {
                    ProjectManager.LoadProject(selectProject.ProjectId);
                }

            };

            ThreadOP.Run(runWork, null);

        }

        /// <summary>
        /// 删除方案
        /// </summary>
        private void DeleteProjectHander(object sender, ExecutedRoutedEventArgs e)
        {
            if (SolutionListView.SelectedItems.Count < 1)
                return;

            bool isConfrim = CFP.Utils.Common.ShowMessageDialog(null, "确定要删除所选的方案吗?");
            if (!isConfrim)
                return;

            // Each selected plan is deleted by its ProjectId, then Load rebinds the list and
            // rechecks the final plan.
            for (int i = 0; i < SolutionListView.SelectedItems.Count; i++)
            {
                Project selectProject = SolutionListView.SelectedItems[i] as Project;

                ProjectManager.DeleteProject(selectProject.ProjectId);

            }

            this.Load();
            
        }

        private void AddSortBinding()
        {
            _listViewSorter = new ListViewSorter2();
            _listViewSorter.RegisterSortableGridView(SolutionListView);

            GridView view = SolutionListView.View as GridView;
            // Sorting starts at the third column; the binding paths carry the type prefix the
            // comparer parses, so "String_ProjectName" compares ProjectName as text and
            // "Date_CreateDate" compares CreateDate as a date.
            int i = 2;

            _listViewSorter.SetSortBindingMember(view.Columns[i++], new Binding("String_ProjectName"));
            _listViewSorter.SetSortBindingMember(view.Columns[i++], new Binding("Date_CreateDate"));           
            

            _listViewSorter.SetCustomSorter(SolutionListView, new PlanListViewComparer());
        }

       
    }
}
