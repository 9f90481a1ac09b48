namespace CFP.Modules.PlanView
{
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Markup;
    using System.Windows.Media.Media3D;

    public partial class MainPage : CFP.Modules.ClientView, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {


        #region 辅助对象字段
        private System.Collections.Generic.List<Dratezo.Business.BusinessPlan> InsuranceList = new System.Collections.Generic.List<Dratezo.Business.BusinessPlan>();
        private System.Collections.Generic.List<Dratezo.Business.BusinessPlan> RetireList = new System.Collections.Generic.List<Dratezo.Business.BusinessPlan>();
        private System.Collections.Generic.List<Dratezo.Business.BusinessPlan> TaxList = new System.Collections.Generic.List<Dratezo.Business.BusinessPlan>();
        private System.Collections.Generic.List<Dratezo.Business.BusinessPlan> DebtList = new System.Collections.Generic.List<Dratezo.Business.BusinessPlan>();
        private System.Collections.Generic.List<Dratezo.Business.BusinessPlan> EducationList = new System.Collections.Generic.List<Dratezo.Business.BusinessPlan>();
        private System.Collections.Generic.List<Dratezo.Business.BusinessPlan> InvestList = new System.Collections.Generic.List<Dratezo.Business.BusinessPlan>();
        private System.Collections.Generic.List<Dratezo.Business.BusinessPlan> SpecialList = new System.Collections.Generic.List<Dratezo.Business.BusinessPlan>();

        private System.Collections.Generic.List<Dratezo.Tools.DataDictionary.PlanPriority> InsurancepriorityList = new System.Collections.Generic.List<Dratezo.Tools.DataDictionary.PlanPriority>();
        private System.Collections.Generic.List<Dratezo.Tools.DataDictionary.PlanPriority> RetirepriorityList = new System.Collections.Generic.List<Dratezo.Tools.DataDictionary.PlanPriority>();
        private System.Collections.Generic.List<Dratezo.Tools.DataDictionary.PlanPriority> TaxpriorityList = new System.Collections.Generic.List<Dratezo.Tools.DataDictionary.PlanPriority>();
        private System.Collections.Generic.List<Dratezo.Tools.DataDictionary.PlanPriority> DebtpriorityList = new System.Collections.Generic.List<Dratezo.Tools.DataDictionary.PlanPriority>();
        private System.Collections.Generic.List<Dratezo.Tools.DataDictionary.PlanPriority> EducationpriorityList = new System.Collections.Generic.List<Dratezo.Tools.DataDictionary.PlanPriority>();
        private System.Collections.Generic.List<Dratezo.Tools.DataDictionary.PlanPriority> InvestpriorityList = new System.Collections.Generic.List<Dratezo.Tools.DataDictionary.PlanPriority>();
        private System.Collections.Generic.List<Dratezo.Tools.DataDictionary.PlanPriority> SpecialpriorityList = new System.Collections.Generic.List<Dratezo.Tools.DataDictionary.PlanPriority>();
        #endregion

        VeldeDex.UI.Controls.PlanListViewSorter _listViewSorter;
        #region 构造函数
        public MainPage()
        {
            InitializeComponent();
            BindCommand();

            AddSortBinding();
        }
        #endregion
        #region ClientView成员
        public override CFP.Infrastructure.ViewNames ViewName
        {
            get
            {
                return CFP.Infrastructure.ViewNames.PlanView;
            }
        }
        #region 属性成员
        bool _isModified = false;
        public override bool IsModified
        {
            get { return _isModified; }
        }
        #endregion
        #endregion
        #region 绑定commond
        protected override void BindCommand()
        {
            base.BindCommand();
            System.Windows.Input.CommandBinding _bindingCommand = new System.Windows.Input.CommandBinding(CFP.Commands.PlanCommands.Priority);
            _bindingCommand.Executed += new System.Windows.Input.ExecutedRoutedEventHandler(BTN_PriorityClick);
            this.CommandBindings.Add(_bindingCommand);

            _bindingCommand = new System.Windows.Input.CommandBinding(CFP.Commands.ClientCommands.SaveClientCommand);
            _bindingCommand.Executed += new System.Windows.Input.ExecutedRoutedEventHandler(SavePriorityHandle);
            this.CommandBindings.Add(_bindingCommand);

            _bindingCommand = new System.Windows.Input.CommandBinding(CFP.Commands.ClientCommands.ExportReport);
            _bindingCommand.Executed += (object sender, System.Windows.Input.ExecutedRoutedEventArgs e) => { ExportToPDF(); };
            this.CommandBindings.Add(_bindingCommand);
            _bindingCommand = new System.Windows.Input.CommandBinding(CFP.Commands.PlanCommands.Delete);
            _bindingCommand.Executed += new System.Windows.Input.ExecutedRoutedEventHandler(Btn_DeleteClick);
            this.CommandBindings.Add(_bindingCommand);
        }

        public override void ExportToPDF()
        {
            CFP.Utils.Common.BulidSuggestReport();
        }
        #endregion
        #region 加载 保存 Cancel方法
        public override void Load()
        {
            _isModified = false;
            Action LoadingAction = () =>
                {
                    InsuranceList = Dratezo.Business.GroupSnapshot.GetPlanList(Dratezo.Tools.DataDictionary.PlanGroup.保险类);
                    RetireList = Dratezo.Business.GroupSnapshot.GetPlanList(Dratezo.Tools.DataDictionary.PlanGroup.退休类);
                    TaxList = Dratezo.Business.GroupSnapshot.GetPlanList(Dratezo.Tools.DataDictionary.PlanGroup.税务类);
                    DebtList = Dratezo.Business.GroupSnapshot.GetPlanList(Dratezo.Tools.DataDictionary.PlanGroup.债务类);
                    EducationList = Dratezo.Business.GroupSnapshot.GetPlanList(Dratezo.Tools.DataDictionary.PlanGroup.教育金类);
                    InvestList = Dratezo.Business.GroupSnapshot.GetPlanList(Dratezo.Tools.DataDictionary.PlanGroup.投资类);
                    SpecialList = Dratezo.Business.GroupSnapshot.GetPlanList(Dratezo.Tools.DataDictionary.PlanGroup.特殊资金类);

                    CopyProperty();
                };
            Action LoadCompletedAction = () =>
            {
                _listViewSorter.SetCustomSorter(PlanListView, null);
                System.Windows.Data.ListCollectionView defaultView = (System.Windows.Data.ListCollectionView)System.Windows.Data.CollectionViewSource.GetDefaultView(PlanListView.ItemsSource);
                if (defaultView != null)
                {
                    defaultView.CustomSort = null;
                }

                var PlanList = new System.Collections.Generic.List<Dratezo.Business.BusinessPlan>();
                PlanList.AddRange(EducationList);
                PlanList.AddRange(InsuranceList);
                PlanList.AddRange(RetireList);
                PlanList.AddRange(TaxList);
                PlanList.AddRange(DebtList);
                PlanList.AddRange(InvestList);
                PlanList.AddRange(SpecialList);

                PlanListView.DataContext = PlanList;
                PlanListView.SelectedIndex = -1;
                _listViewSorter.SetCustomSorter(PlanListView, new CFP.Utils.PlanViewListViewComparer());
                SetChart();
            };
            CFP.Utils.ThreadOP.Run(LoadingAction, LoadCompletedAction);
        }

        private void CopyProperty()
        {
            InsurancepriorityList.Clear();
            if (InsuranceList != null)
            {
                foreach (var p in InsuranceList)
                {
                    InsurancepriorityList.Add((Dratezo.Tools.DataDictionary.PlanPriority)(int)p.Priority);
                }
            }

            RetirepriorityList.Clear();
            if (RetireList != null)
            {
                foreach (var p in RetireList)
                {
                    RetirepriorityList.Add((Dratezo.Tools.DataDictionary.PlanPriority)(int)p.Priority);
                }
            }

            TaxpriorityList.Clear();
            if (TaxList != null)
            {
                foreach (var p in TaxList)
                {
                    TaxpriorityList.Add((Dratezo.Tools.DataDictionary.PlanPriority)(int)p.Priority);
                }
            }

            DebtpriorityList.Clear();
            if (DebtList != null)
            {
                foreach (var p in DebtList)
                {
                    DebtpriorityList.Add((Dratezo.Tools.DataDictionary.PlanPriority)(int)p.Priority);
                }
            }

            EducationpriorityList.Clear();
            if (EducationList != null)
            {
                foreach (var p in EducationList)
                {
                    EducationpriorityList.Add((Dratezo.Tools.DataDictionary.PlanPriority)(int)p.Priority);
                }
            }


            InvestpriorityList.Clear();
            if (InvestList != null)
            {
                foreach (var p in InvestList)
                {
                    InvestpriorityList.Add((Dratezo.Tools.DataDictionary.PlanPriority)(int)p.Priority);
                }
            }

            SpecialpriorityList.Clear();
            foreach (var p in SpecialList)
            {
                SpecialpriorityList.Add((Dratezo.Tools.DataDictionary.PlanPriority)(int)p.Priority);
            }
        }

        public override void Cancel()
        {
            try
            {
                if (InsurancepriorityList != null
                    && InsuranceList != null 
                    && InsurancepriorityList.Count == InsuranceList.Count)
                {
                    for (int i = 0; i < InsurancepriorityList.Count; i++)
                    {
                        Dratezo.Business.GroupSnapshot.SetPlanPriority(InsuranceList[i], InsurancepriorityList[i]);
                    }
                }

                if (RetirepriorityList != null
                    && RetireList != null
                    && RetirepriorityList.Count == RetireList.Count)
                {
                    for (int i = 0; i < RetirepriorityList.Count; i++)
                    {
                        Dratezo.Business.GroupSnapshot.SetPlanPriority(RetireList[i], RetirepriorityList[i]);
                    }
                }
                if (TaxpriorityList != null
                    && TaxList != null
                    && TaxpriorityList.Count == TaxList.Count)
                {
                    for (int i = 0; i < TaxpriorityList.Count; i++)
                    {
                        Dratezo.Business.GroupSnapshot.SetPlanPriority(TaxList[i], TaxpriorityList[i]);
                    }
                }
                if (DebtpriorityList != null
                    && DebtList != null
                    && DebtpriorityList.Count == DebtList.Count)
                {
                    for (int i = 0; i < DebtpriorityList.Count; i++)
                    {
                        Dratezo.Business.GroupSnapshot.SetPlanPriority(DebtList[i], DebtpriorityList[i]);
                    }
                }
                if (EducationpriorityList != null
                    && EducationList != null
                    && EducationpriorityList.Count == EducationList.Count)
                {
                    for (int i = 0; i < EducationpriorityList.Count; i++)
                    {
                        Dratezo.Business.GroupSnapshot.SetPlanPriority(EducationList[i], EducationpriorityList[i]);
                    }
                }

                if (InvestpriorityList != null
                    && InvestList != null
                    && InvestpriorityList.Count == InvestList.Count)
                {
                    for (int i = 0; i < InvestpriorityList.Count; i++)
                    {
                        Dratezo.Business.GroupSnapshot.SetPlanPriority(InvestList[i], InvestpriorityList[i]);
                    }
                }
                for (int i = 0; i < SpecialpriorityList.Count; i++)
                {
                    Dratezo.Business.GroupSnapshot.SetPlanPriority(SpecialList[i], SpecialpriorityList[i]);
                }
            }
            catch (Exception ex)
            {
                CFP.Utils.VeldedexExtension.ShowDebugException(ex);
                Dratezo.FOF.Log.Logger.GetLogger().Error(ex);
            }
        }

        void SavePriorityHandle(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            Save(null);
        }

        public override bool Save(Action threadCompletedHandle)
        {

            var dlg = new CFP.Dialog.PlanNameDlg();
            if (CFP.Utils.Common.ShowDialog(dlg))
            {
                if (!string.IsNullOrEmpty(dlg.PlanName))
                {

                    Action SavingAction = () =>
                    {
                        Dratezo.Business.GroupSnapshot.SaveProject(dlg.PlanName);
                        _isModified = false;
                    };
                    CFP.Utils.ThreadOP.Run(SavingAction,threadCompletedHandle);
                }
                else
                {
                    CFP.Utils.Common.ShowMessageDialog(null, "请输入方案名称！");
                    return false;
                }
                return true;
            }
            return false;
        }

        #endregion
        #region 方法
        private void DeletePlan(System.Windows.Controls.ListView ListView)
        {
            int count = ListView.SelectedItems.Count;
            if (count < 1)
            {
                CFP.Utils.Common.MessageBoxShow("请选择要删除的规划！");
                return;
            }

            System.Collections.Generic.List<Dratezo.Business.BusinessPlan> lstPlan = new System.Collections.Generic.List<Dratezo.Business.BusinessPlan>();
            if (CFP.Utils.Common.ShowMessageDialog(null, "确定要删除所选的规划吗？"))
            {
                for (int i = 0; i < count; i++)
                {
                    Dratezo.Business.BusinessPlan plan = ListView.SelectedItems[i] as Dratezo.Business.BusinessPlan;
                    if (plan != null && lstPlan != null)
                    {
                        lstPlan.Add(plan);
                    }
                    Dratezo.Business.GroupSnapshot.DeletePlan(lstPlan);
                }
                Dratezo.Business.GroupSnapshot.SaveProject("规划概览"+DateTime.Now.ToString("yyyyMMddHHmmss"));
                _isModified = false;
                Load();
            }
        }

        private void SetChart()
        {
            EduPlanPoint.Color = System.Windows.Media.Brushes.LightBlue;
            RetPlanPoint.Color = System.Windows.Media.Brushes.LightBlue;
            TaxPlanPoint.Color = System.Windows.Media.Brushes.LightBlue;
            DbtPlanPoint.Color = System.Windows.Media.Brushes.LightBlue;
            InuPlanPoint.Color = System.Windows.Media.Brushes.LightBlue;
            InvPlanPoint.Color = System.Windows.Media.Brushes.LightBlue;
            PlanSeries.ToolTipText = "#AxisXLabel";
            PlanSeries.LabelFontColor = System.Windows.Media.Brushes.White;
            string message = "未规划";
            if (EducationList == null || EducationList.Count < 1)
            {
                EduPlanPoint.Color = System.Windows.Media.Brushes.LightGray;
                EduPlanPoint.ToolTipText = message;
            }
            if (RetireList == null || RetireList.Count < 1)
            {
                RetPlanPoint.Color = System.Windows.Media.Brushes.LightGray;
                RetPlanPoint.ToolTipText = message;
            }
            if (TaxList == null || TaxList.Count < 1)
            {
                TaxPlanPoint.Color = System.Windows.Media.Brushes.LightGray;
                TaxPlanPoint.ToolTipText = message;
            }
            if (DebtList == null || DebtList.Count < 1)
            {
                DbtPlanPoint.Color = System.Windows.Media.Brushes.LightGray;
                DbtPlanPoint.ToolTipText = message;
            }
            if (InsuranceList == null || InsuranceList.Count < 1)
            {
                InuPlanPoint.Color = System.Windows.Media.Brushes.LightGray;
                InuPlanPoint.ToolTipText = message;
            }
            if (InvestList == null || InvestList.Count < 1)
            {
                InvPlanPoint.Color = System.Windows.Media.Brushes.LightGray;
                InvPlanPoint.ToolTipText = message;
            }
        }

        private void SetData()
        {

        }

        private void Refresh()
        {

        }


        private void BTN_PriorityClick(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                System.Collections.Generic.List<Dratezo.Business.BusinessPlan> selPlanList = GetSelectedPlanList();
                if (selPlanList == null || selPlanList.Count < 1)
                    return;

                Dratezo.Tools.DataDictionary.PlanGroup pg = (Dratezo.Tools.DataDictionary.PlanGroup)selPlanList[0].PlanGroupId;
                string planTitle = CFP.Utils.VeldedexExtension.GetDescription(pg);
                PropertyDlg dlg = new PropertyDlg();
                dlg.Tag = string.Format("{0}{1}", planTitle, dlg.Tag);
                dlg.PlanList = new System.Collections.Generic.List<Dratezo.Business.BusinessPlan>(selPlanList);
                if (CFP.Utils.Common.ShowDialog(dlg))
                {
                    if (dlg.PlanList != null)
                    {
                        _isModified = dlg.isModified;
                        selPlanList = new System.Collections.Generic.List<Dratezo.Business.BusinessPlan>(dlg.PlanList);
                    }
                }
            }
            catch (Exception ex)
            {
                CFP.Utils.VeldedexExtension.ShowDebugException(ex);
                Dratezo.FOF.Log.Logger.GetLogger().Error(ex);
            }
        }

        private void Btn_DeleteClick(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            DeletePlan(PlanListView);
            CFP.Infrastructure.CFPCommands.OnSelectedClientChangedCommand.Execute(0);
        }

        private System.Collections.Generic.List<Dratezo.Business.BusinessPlan> GetSelectedPlanList()
        {            System.Collections.Generic.List<Dratezo.Business.BusinessPlan> sltList = new System.Collections.Generic.List<Dratezo.Business.BusinessPlan>();
            Dratezo.Tools.DataDictionary.PlanGroup PG = Dratezo.Tools.DataDictionary.PlanGroup.教育金类;
            int count = PlanListView.SelectedItems.Count;
            if (count < 1)
            {
                CFP.Utils.Common.MessageBoxShow("请选择方案！");
                return sltList;
            }
            else if (count > 1)
            {
                CFP.Utils.Common.MessageBoxShow("只能选择一个方案！");
                return sltList;
            }

            Dratezo.Business.BusinessPlan plan = (Dratezo.Business.BusinessPlan)PlanListView.SelectedItem;
            if (plan != null)
            {
                PG = (Dratezo.Tools.DataDictionary.PlanGroup)plan.PlanGroupId;
            }
            switch (PG)
            {
                case Dratezo.Tools.DataDictionary.PlanGroup.教育金类:
                    sltList = EducationList;
                    break;
                case Dratezo.Tools.DataDictionary.PlanGroup.保险类:
                    sltList = InsuranceList;
                    break;
                case Dratezo.Tools.DataDictionary.PlanGroup.退休类:
                    sltList = RetireList;
                    break;
                case Dratezo.Tools.DataDictionary.PlanGroup.税务类:
                    sltList = TaxList;
                    break;
                case Dratezo.Tools.DataDictionary.PlanGroup.债务类:
                    sltList = DebtList;
                    break;
                case Dratezo.Tools.DataDictionary.PlanGroup.投资类:
                    sltList = InvestList;
                    break;
                case Dratezo.Tools.DataDictionary.PlanGroup.特殊资金类:
                    sltList = SpecialList;
                    break;
                default:
                    sltList = null;
                    break;
            }
            return sltList;
        }

        protected void HandleDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                Dratezo.Business.BusinessPlan plan = (Dratezo.Business.BusinessPlan)PlanListView.SelectedItem;
                if (plan != null)
                {
                    Dratezo.Tools.DataDictionary.PlanGroup PG = (Dratezo.Tools.DataDictionary.PlanGroup)plan.PlanGroupId;
                    switch (PG)
                    {
                        case Dratezo.Tools.DataDictionary.PlanGroup.债务类:
                            CFP.Infrastructure.CFPCommands.OnViewChangedCommand.Execute(CFP.Infrastructure.ViewNames.OthersPlan);
                            break;
                        case Dratezo.Tools.DataDictionary.PlanGroup.教育金类:
                            CFP.Infrastructure.CFPCommands.OnViewChangedCommand.Execute(CFP.Infrastructure.ViewNames.EducationPlan);
                            break;
                        case Dratezo.Tools.DataDictionary.PlanGroup.保险类:
                            CFP.Infrastructure.CFPCommands.OnViewChangedCommand.Execute(CFP.Infrastructure.ViewNames.InsurancePlan);
                            break;
                        case Dratezo.Tools.DataDictionary.PlanGroup.投资类:
                            CFP.Infrastructure.CFPCommands.OnViewChangedCommand.Execute(CFP.Infrastructure.ViewNames.InvesmentPlan);
                            break;
                        case Dratezo.Tools.DataDictionary.PlanGroup.退休类:
                            CFP.Infrastructure.CFPCommands.OnViewChangedCommand.Execute(CFP.Infrastructure.ViewNames.RetirementPlan);
                            break;
                        case Dratezo.Tools.DataDictionary.PlanGroup.税务类:
                            CFP.Infrastructure.CFPCommands.OnViewChangedCommand.Execute(CFP.Infrastructure.ViewNames.TaxPlan);
                            break;
                        case Dratezo.Tools.DataDictionary.PlanGroup.特殊资金类:
                            CFP.Infrastructure.CFPCommands.OnViewChangedCommand.Execute(CFP.Infrastructure.ViewNames.OthersPlan);
                            break;
                        default:
                            break;
                    }
                }
            }
            catch
            {
            }
        }
        #endregion
        private void AddSortBinding()
        {
            _listViewSorter = new VeldeDex.UI.Controls.PlanListViewSorter();

            _listViewSorter.RegisterSortableGridView(PlanListView);

            var gridView = (PlanListView.View as GridView);

            _listViewSorter.SetSortBindingMember(gridView.Columns[1], new Binding("String_PlanTypeId"));
            _listViewSorter.SetSortBindingMember(gridView.Columns[2], new Binding("String_FamilyMember"));
            _listViewSorter.SetSortBindingMember(gridView.Columns[3], new Binding("String_Priority"));
            _listViewSorter.SetSortBindingMember(gridView.Columns[4], new Binding("String_StartYear"));
            _listViewSorter.SetSortBindingMember(gridView.Columns[5], new Binding("String_SpendYears"));
            _listViewSorter.SetSortBindingMember(gridView.Columns[6], new Binding("String_TotalMoney"));
            _listViewSorter.SetSortBindingMember(gridView.Columns[7], new Binding("Date_CreateDate"));
            _listViewSorter.SetSortBindingMember(gridView.Columns[8], new Binding("String_PlanGroupId"));


            _listViewSorter.SetCustomSorter(PlanListView, new CFP.Utils.PlanViewListViewComparer());
        }
    }
}
