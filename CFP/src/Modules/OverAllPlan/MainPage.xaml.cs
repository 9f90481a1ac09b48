/*
 * Hosts the overall-plan page: it holds one PlanAdjust, lets the user open adjustment dialogs
 * against it, and redraws ChartCtl from it. Load builds a fresh PlanAdjust and reads the asset
 * allocation through ThreadOP.Run, then loads the chart and clears the modified flags. Each dialog
 * that returns true sets a modified flag and calls RefreshChartLocalData, which writes pending
 * delay-consumer settings into the adjustable consumer plans and reloads the chart without saving.
 * Save runs the same settings step, saves the project under saveName and clears the flags, then
 * reloads the chart and calls the caller's completion callback. Cancel undoes the adjustments and
 * recalculates client data.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Dratezo.Tools;
using CFP.Infrastructure;
using CFP.Utils;
using CFP.Commands;
using Dratezo.Business;
using Dratezo.Tools.DataDictionary;

namespace CFP.Modules.OverAllPlan
{
    /// <summary>
    /// MainPage.xaml 的交互逻辑
    /// </summary>
    public partial class MainPage : CustomCtl,IClientView
    {
        #region 字段
        /// <summary>
        /// Filled by InitData with the four values InvestGroup.GetAssetAllocation returns through
        /// ref arguments.
        /// </summary>
        double[] _RiskPer = new double[4];
        /// <summary>
        /// Ages chosen in the DelayConsumer dialog for buying a house and a car; null means no
        /// change is pending for that plan. SaveSetting turns an age into a plan begin year by
        /// adding the client's birth year, so an age of 35 for a client born in year B gives B +
        /// 35. ResetCach clears both on every load.
        /// </summary>
        private int? HouseAge = null;
        private int? CarAge = null;
        /// <summary>
        /// Created anew by InitData on each Load; every dialog, the chart, Cancel and SaveData work
        /// on this one instance, so it stays null until the first load has run.
        /// </summary>
        PlanAdjust adjust;
        /// <summary>
        /// Set only by EditDelayConsumer; it is the one flag that makes SaveSetting write anything,
        /// while the other flags only feed IsModified.
        /// </summary>
        bool _isModifiedDelayConsumer = false;
        bool _isModified = false;
        bool _isModifiedRiskInvest = false;
        /// <summary>
        /// Add is used when the risk-invest dialog is opened from its edit handler, Choice when the
        /// user ticks the checkbox; the two differ only in how the checkbox is updated afterwards.
        /// </summary>
        enum EditType
        {
            Add,
            Choice
        }
        /// <summary>
        /// Static, so every page instance shares it, and it is initialized once with a timestamp
        /// suffix. It is passed by ref to Common.SaveAction, which can replace it, and SaveData
        /// hands the current value to SaveProject.
        /// </summary>
        public static string saveName = "规划统筹" + DateTime.Now.ToString("yyyyMMddHHmmss");
        #endregion
        public MainPage()
        {
            InitializeComponent();
            BindCommand();
        }


        #region 事件绑定
        /// <summary>
        /// Save and Refresh share CmdCanExecute, so both are always enabled; Save goes through
        /// Common.SaveAction with this page's Save method and the shared save name.
        /// </summary>
        void BindCommand()
        {
            var cmdBind = new CommandBinding(ClientCommands.SaveClientCommand);
            cmdBind.Executed += (s1, e1) =>
            {
                    Common.SaveAction(Save, "规划统筹",ref saveName);
            };
            cmdBind.CanExecute += CmdCanExecute;
            this.CommandBindings.Add(cmdBind);

            var cmdBind1 = new CommandBinding(PlanCommands.RefreshCommand);
            cmdBind1.Executed += (s1, e1) => RefreshChartLocalData();
            cmdBind1.CanExecute += CmdCanExecute;
            this.CommandBindings.Add(cmdBind1);

            var cmdBind2 = new CommandBinding(PlanCommands.GeneratePlanReport);
            cmdBind2.Executed += (s1, e1) => ExportToPDF();
            this.CommandBindings.Add(cmdBind2);
        }

        private void CmdCanExecute(object sender, CanExecuteRoutedEventArgs e)
        { e.CanExecute = true; }

        #endregion

        #region IClientView
        public ViewNames ViewName
        {
            get { return ViewNames.OverAllPlan; }
        }
        public bool IsModified
        {
            // The risk-invest flag is part of this check, and ResetFlag clears it with the others
            // after a save or load.
            get { return (_isModifiedDelayConsumer || _isModifiedRiskInvest || _isModified); }
        }
        public Guid CurrentClientID
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true without waiting on the result of SaveData; completion is signalled only
        /// through threadCompletedHandle, which end invokes after reloading the chart.
        /// </summary>
        public bool Save(Action threadCompletedHandle)
        {
            Action saveAction = () => SaveData();
            Action end = () =>
            {
                // A failed chart reload is shown and logged but does not stop the completion
                // callback from running.
                try { LoadChartCtl(); }
                catch (Exception ex)
                {
                    ex.ShowDebugException();
                    Dratezo.FOF.Log.Logger.GetLogger().Error(ex);
                }
                if (threadCompletedHandle != null)
                    threadCompletedHandle();
            };
            ThreadOP.Run(saveAction, end);
            return true;
        }
        /// <summary>
        /// Load has to run before any dialog or save, since it creates the PlanAdjust they all use.
        /// </summary>
        public void Load()
        {
            Action load = () => InitData();
            Action end = () =>
            {
                LoadChartCtl();
                // Flags are cleared after the chart loads so a freshly loaded page reports
                // IsModified as false.
                ResetFlag();
            };
            ThreadOP.Run(load, end);
        }
        public void ExportToPDF()
        {
            Common.BulidSuggestReport();
        }
        public void ExportToExcel()
        {

        }
        public void ResetFocus()
        {

        }
        public void Cancel()
        {
            Action cancel = () =>
                            {
                                // Only when adjust exists are the adjustments undone, and
                                // ClientData.DoCalc then recalculates the client data from the
                                // restored values.
                                if (adjust != null)
                                {
                                    adjust.UndoAdjust();
                                    ClientData.DoCalc();
                                }
                                System.Threading.Thread.Sleep(5000);
                            };
            ThreadOP.Run(cancel, null);
        }
        #endregion


        #region 方法区


        /// <summary>
        /// 重置缓存数据
        /// </summary>
        private void ResetCach()
        {
            CarAge = null; HouseAge = null;
        }
        /// <summary>
        /// 重置保存标识
        /// </summary>
        private void ResetFlag()
        {
            _isModifiedDelayConsumer = false;
            _isModifiedRiskInvest = false;
            _isModified = false;
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        void InitData()
        {
            ResetCach();
            adjust = new PlanAdjust();
            InvestGroup.GetAssetAllocation(ref _RiskPer[0], ref _RiskPer[1], ref _RiskPer[2], ref _RiskPer[3]);
           
        }
        /// <summary>
        /// 加载数据
        /// </summary>
        void LoadChartCtl()
        {
            ChartCtl.Load(adjust);
        }

        /// <summary>
        /// 保存设置（只有付之数据能编辑）
        /// </summary>
        void SaveSetting()
        {
            // Begin years are written only when the delay-consumer dialog was confirmed since the
            // last save or load; the method returns early if there is no PlanAdjust or no list of
            // adjustable consumer plans.
            if (adjust == null)
                return;
    
            if (_isModifiedDelayConsumer)
            {//影响支出的更改
                var cplans = adjust.GetCanAdjustConsumerPlans();
                if (cplans == null)
                    return;
                BusinessPlan plan;
                if (CarAge.HasValue)
                 {
                     // Find returns null when the plan type is absent, and SetItemValue would then
                     // throw. The car and house plans follow CarAge and HouseAge as they are written.
                     plan = cplans.Find(item => item.PlanTypeId == (int)PlanType.Car);
                     plan.SetItemValue("//BeginYear", CarAge.Value + ClientData.Get().ClientInfo.ClientBirth.Year);
                 }
                if (HouseAge.HasValue)
                {
                    plan = cplans.Find(item => item.PlanTypeId == (int)PlanType.House);
                    plan.SetItemValue("//BeginYear", HouseAge.Value + ClientData.Get().ClientInfo.ClientBirth.Year);
                }
            }
        }


        /// <summary>
        ///  真正的保存
        /// </summary>
        void SaveData()
        {
            // SaveSetting must run before SaveProject so the car and house begin years are already
            // in the plans when they are saved.
            SaveSetting();
            adjust.SaveProject(saveName);
            ResetFlag();
        }
        /// <summary>
        /// 刷新图表数据
        /// 用于本地调整结果的刷新,不涉及数据保存
        /// </summary>
        void RefreshChartLocalData()
        {
            // Uses the same SaveSetting step as a real save, so pending ages land in adjust's
            // plans, then reloads the chart; SaveProject is not called and the flags stay set.
            ThreadOP.Run(SaveSetting,LoadChartCtl);
        }
        #endregion
        #region UI事件处理----按键相关
        /// <summary>
        ///  推迟退休
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void EditDelayRetire(object sender, RoutedEventArgs e)
        {
            // Each dialog handler follows one pattern: open the dialog on adjust, and on
            // confirmation mark the page modified and refresh the chart. The checkbox takes the
            // dialog result, so cancelling unchecks it even if it was checked before.
            DelayRetire dialogCtl = new DelayRetire(adjust);
            bool dialogresult = Common.ShowDialog(dialogCtl);
            if (dialogresult)
            {
                if (!_isModified)
                    _isModified = true;
                RefreshChartLocalData();
            }
            ck_DelayRetire.IsChecked = dialogresult;
        }
        /// <summary>
        /// 推迟消费
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void EditDelayConsumer(object sender, RoutedEventArgs e)
        {
            DelayConsumer dialogCtl = new DelayConsumer(adjust);
            // Preloads the ages chosen last time so reopening the dialog shows them; ages are
            // copied back only when the dialog is confirmed.
            dialogCtl.Load(HouseAge, CarAge);
            bool dialogresult = Common.ShowDialog(dialogCtl);
            if (dialogresult)
            {
                HouseAge = dialogCtl.HouseAge;
                CarAge = dialogCtl.CarAge;
                _isModifiedDelayConsumer = true;
                RefreshChartLocalData();
            }
            ck_DelayConsumer.IsChecked = dialogresult;
        }

        /// <summary>
        /// 减负计划
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void EditModestDebt(object sender, RoutedEventArgs e)
        {
            ModestDebt dialogCtl = new ModestDebt(adjust);
            bool bl = Common.ShowDialog(dialogCtl);
            if (bl)
            {
                if (!_isModified)
                    _isModified = true;
                RefreshChartLocalData();
            }
            ck_ModestDebt.IsChecked = bl;
        }

        /// <summary>
        /// 资产变现
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void EditAssetsRealization(object sender, RoutedEventArgs e)
        {
            AssetsRealization dialogCtl = new AssetsRealization(adjust);
            bool bl = Common.ShowDialog(dialogCtl);
            if (bl)
            {
                if (!_isModified)
                    _isModified = true;
                RefreshChartLocalData();
            }
            ck_AssetsRealization.IsChecked = bl;
        }

        /// <summary>
        /// 预算管理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void EditBudget(object sender, RoutedEventArgs e)
        {
            BudgetCenter dialogCtl = new BudgetCenter(adjust);
            bool bl = Common.ShowDialog(dialogCtl);
            if (bl)
            {
                if (!_isModified)
                    _isModified = true;
                RefreshChartLocalData();
            }
            ck_Budget.IsChecked = bl;
        }

        /// <summary>
        /// 量入为出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void EditPayOut(object sender, RoutedEventArgs e)
        {
            OutByIn dialogCtl = new OutByIn(adjust);
            bool bl = Common.ShowDialog(dialogCtl);
            if (bl)
            {
                if (!_isModified)
                    _isModified = true;
                RefreshChartLocalData();
            }
            ck_PayOut.IsChecked = bl;
        }

            void EditRiskInvest(object sender, RoutedEventArgs e)
            {
                EditRiskInvest(EditType.Add);
            }

            private void ck_RiskInvest_Click(object sender, RoutedEventArgs e)
            {
                CheckBox ck = sender as CheckBox;
                if (ck == null)
                    return;
                // Only a tick opens the dialog; unticking the box runs nothing here and leaves
                // adjust as it is.
                if (ck.IsChecked.Value)
                    EditRiskInvest(EditType.Choice);
              
            }

            /// <summary>
            /// In Add mode a checked box stays checked when the dialog is cancelled, and an
            /// unchecked box takes the result; in Choice mode the box was just ticked, so
            /// cancelling unticks it.
            /// </summary>
            void EditRiskInvest(EditType type)
            {
                RiskInvest dialogCtl = new RiskInvest(adjust);
                bool bl = Common.ShowDialog(dialogCtl);
                if (bl)
                {
                    _isModifiedRiskInvest = true;
                    RefreshChartLocalData();
                }
                if (type == EditType.Add)
                {
                    if (!ck_RiskInvest.IsChecked.Value)
                       ck_RiskInvest.IsChecked = bl;
                }
                else
                {
                    ck_RiskInvest.IsChecked = bl;
                }
            }
        #endregion
    }
}
