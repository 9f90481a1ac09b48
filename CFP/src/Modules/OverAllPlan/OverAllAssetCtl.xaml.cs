/*
 * User control that compares a financial plan before and after adjustment. Load resets the age
 * slider when the client changes, runs ClientData.DoCalc, and then fetches income, outcome, TNA,
 * NAV and debt data for both states on a BackgroundWorker. When the work finishes, RefreshChart
 * fills the cash-flow chart, the assets chart and the asset list from those fields, and
 * ShowAssetInfo shows the last TNA value of each state. The same fields feed the two full-screen
 * chart dialogs. Moving the slider only redraws the two charts over the new age range.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using VeldeDex.UI.Controls;
using CFP.Modules.PlanCommon;
using CFP.Utils;
using Dratezo.Business;
using Dratezo.PlanAlgorithm;
using Dratezo.FOF.Log;

namespace CFP.Modules.OverAllPlan
{
    /// <summary>
    /// OverAllAssetCtl.xaml 的交互逻辑
    /// </summary>
    public partial class OverAllAssetCtl : UserControl
    {
        /// <summary>
        /// Client whose ages set the slider range. Load compares it with the current client, so the
        /// range and upper handle are reset only when the client changes. A reload for the same
        /// client keeps the user's selection.
        /// </summary>
        private Guid CurrentID { get; set; }
        /// <summary>
        /// Per-year series for the before state (fetched with true) and the after state (fetched
        /// with false). They stay null until the first background load, and several readers below
        /// check for null.
        /// </summary>
        private List<double> TnaBefore = null;
        private List<double> TnaAfter = null;
        private List<double> NavBefore = null;
        private List<double> NavAfter = null;
        private List<double> IncomeBefore = null;
        private List<double> IncomeAfter = null;
        private List<double> OutcomeBefore = null;
        private List<double> OutcomeAfter = null;
        /// <summary>
        /// Debt items for each state, keyed by an int. The background load replaces each dictionary
        /// as a whole, and the dictionaries are handed to ChartList as they are.
        /// </summary>
        private Dictionary<int, List<DebtItem>> AllDebtItemBefore = new Dictionary<int, List<DebtItem>>();
        private Dictionary<int, List<DebtItem>> AllDebtItemAfter = new Dictionary<int, List<DebtItem>>();

        public OverAllAssetCtl()
        {
            InitializeComponent();
        }
        internal void Load(Dratezo.Business.PlanAdjust pAdjust)
        {
            if (CurrentID != GlobalDataInstance.Instance.CurrentClientID)
            {
                // The slider runs from the client's age this year to 80 plus AddLifeYears, and the
                // upper handle is set ten years above the minimum. For example, age 44 with
                // AddLifeYears 5 gives a range of 44 to 85 and an upper value of 54.
                int minage = DateTime.Today.Year - ClientData.Get().ClientInfo.ClientBirth.Year;
                Ranger.Minimum = minage;
                Ranger.Maximum = 80+ClientData.Get().ClientInfo.AddLifeYears;
                Ranger.UpperValue = minage + 10;
                CurrentID = GlobalDataInstance.Instance.CurrentClientID;
            }
            // DoCalc runs on the UI thread and finishes before the worker starts, so the series
            // fetched below are read after it.
            ClientData.DoCalc();
            // The old after-state lists are emptied before the reload. If the worker then fails
            // before reassigning them, the charts get empty after-state series, while the
            // before-state fields keep their old data.
            if (NavAfter != null)
            {
                NavAfter.Clear();
            }
            if (TnaAfter != null)
            {
                TnaAfter.Clear();
            }
            if (IncomeAfter != null)
            {
                IncomeAfter.Clear();
            }
            if (OutcomeAfter != null)
            {
                OutcomeAfter.Clear();
            }
            
            // The busy animation and the wait cursor stay on until RunWorkerCompleted turns them
            // off.
            BusyAnimation.Visibility =System.Windows.Visibility.Visible;
            Cursor = Cursors.Wait;
            BackgroundWorker wk = new BackgroundWorker();
            wk.WorkerReportsProgress = false;
            wk.WorkerSupportsCancellation = false;

            // Runs on a pool thread and only assigns fields. Any exception is swallowed, so fields
            // assigned before the failure hold new data and the rest keep their previous contents.
            wk.DoWork += (s, args) =>
            {
                try
                {
                    NavBefore = pAdjust.GetNAVList(true);
                    TnaBefore = pAdjust.GetTNAList(true);
                    AllDebtItemBefore = pAdjust.GetAllDebt(true);
                    IncomeBefore = pAdjust.GetIncomeList(true);
                    OutcomeBefore = pAdjust.GetOutcomeList(true);
                    NavAfter = pAdjust.GetNAVList(false);
                    TnaAfter = pAdjust.GetTNAList(false);
                    AllDebtItemAfter = pAdjust.GetAllDebt(false);
                    IncomeAfter = pAdjust.GetIncomeList(false);
                    OutcomeAfter = pAdjust.GetOutcomeList(false);
                }
                catch (Exception)
                {
                }
            };
            // Because the worker was started from the UI thread, this handler runs back on that
            // thread and can touch the charts. It runs whether or not DoWork threw.
            wk.RunWorkerCompleted += (s, args) =>
            {
                RefreshChart();
                BusyAnimation.Visibility =System.Windows.Visibility.Hidden;
                Cursor = Cursors.Arrow;
            };
            // RunWorkerAsync returns at once, so Load finishes before the data arrives. A second
            // Load in that time starts another worker that writes the same fields.
            wk.RunWorkerAsync();
        }
        /// <summary>
        /// Must run on the UI thread after the fields are loaded. It truncates both slider handle
        /// values to ints for the charts' range. ShowAssetInfo is called outside the try, so
        /// exceptions there are not caught here; exceptions inside the try are shown in debug form
        /// and logged.
        /// </summary>
        private void RefreshChart()
        {
            ShowAssetInfo();//显示统筹前后的财富终值和年均投资回报率

            try
            {
                int Min = (int)Ranger.LowerValue;
                int Max = (int)Ranger.UpperValue;
                // Both charts are cleared first, so each refresh holds only the six series and six
                // names added below.
                ChartFutureCash.AssetsData.Clear(); 
                ChartFutureCash.SeriesName.Clear();
                ChartTotalAssets.AssetsData.Clear();  
                ChartTotalAssets.SeriesName.Clear();

                #region 现金流
                //加载现金流数据
                ChartFutureCash.AssetsData.Add(0, IncomeBefore);
                ChartFutureCash.AssetsData.Add(1, IncomeAfter);
                ChartFutureCash.AssetsData.Add(2, OutcomeBefore);
                ChartFutureCash.AssetsData.Add(3, OutcomeAfter);
                // Cash flow is the element-wise sum of income and outcome for each year. When
                // either list is null or their lengths differ, the series stays empty instead of
                // being partly filled.
                List<double> cashflow1 = new List<double>();
                List<double> cashflow2 = new List<double>();
                if (IncomeBefore != null && OutcomeBefore != null && IncomeBefore.Count == OutcomeBefore.Count)
                {
                    for (int i = 0; i < IncomeBefore.Count; i++)
                    {
                        cashflow1.Add(IncomeBefore[i] + OutcomeBefore[i]);
                    }
                }
                if (IncomeAfter != null && OutcomeAfter != null && IncomeAfter.Count == OutcomeAfter.Count)
                {
                    for (int i = 0; i < IncomeAfter.Count; i++)
                    {
                        cashflow2.Add(IncomeAfter[i] + OutcomeAfter[i]);
                    }
                }
                ChartFutureCash.AssetsData.Add(4, cashflow1);
                ChartFutureCash.AssetsData.Add(5, cashflow2);
                ChartFutureCash.Background = Brushes.Transparent;
                ChartFutureCash.isUpdate = true;
                ChartFutureCash.SeriesName.Add(0, "统筹前年收入");
                ChartFutureCash.SeriesName.Add(1, "统筹后年收入");
                ChartFutureCash.SeriesName.Add(2, "统筹前年支出");
                ChartFutureCash.SeriesName.Add(3, "统筹后年支出");
                ChartFutureCash.SeriesName.Add(4, "统筹前现金流");
                ChartFutureCash.SeriesName.Add(5, "统筹后现金流");
                ChartFutureCash.Refresh(Min, Max);
                #endregion 现金流

                #region 总资产负债
                //加载总资产数据
                ChartTotalAssets.AssetsData.Add(0, TnaBefore);
                ChartTotalAssets.AssetsData.Add(1, TnaAfter);
                // The series labelled as total liabilities is NAV minus TNA for each year; for
                // example, NAV 300 and TNA 500 give -200. Null or mismatched lists again leave it
                // empty.
                List<double> NavminusTna1 = new List<double>();
                List<double> NavminusTna2 = new List<double>();
                try
                {
                    if (TnaBefore != null && NavBefore != null && TnaBefore.Count == NavBefore.Count)
                    {
                        for (int i = 0; i < TnaBefore.Count; i++)
                        {
                            NavminusTna1.Add(NavBefore[i] - TnaBefore[i]);
                        }
                    }
                    if (TnaAfter != null && NavAfter != null && TnaAfter.Count == NavAfter.Count)
                    {
                        for (int i = 0; i < TnaAfter.Count; i++)
                        {
                            NavminusTna2.Add(NavAfter[i] - TnaAfter[i]);
                        }
                    }
                }
                catch { }
                ChartTotalAssets.AssetsData.Add(2, NavminusTna1);
                ChartTotalAssets.AssetsData.Add(3, NavminusTna2);
                ChartTotalAssets.AssetsData.Add(4, NavBefore);
                ChartTotalAssets.AssetsData.Add(5, NavAfter);
                ChartTotalAssets.Background = Brushes.Transparent;
                ChartTotalAssets.isUpdate = true;
                ChartTotalAssets.SeriesName.Add(0, "统筹前总资产");
                ChartTotalAssets.SeriesName.Add(1, "统筹后总资产");
                ChartTotalAssets.SeriesName.Add(2, "统筹前总负债");
                ChartTotalAssets.SeriesName.Add(3, "统筹后总负债");
                ChartTotalAssets.SeriesName.Add(4, "统筹前净资产");
                ChartTotalAssets.SeriesName.Add(5, "统筹后净资产");
                ChartTotalAssets.Refresh(Min, Max);
                #endregion 总资产负债

                #region 资产列表
                // The list view gets the same fields as the charts, plus both debt dictionaries.
                // Its Refresh takes no age range, so the slider does not affect it.
                ChartList.TotalBefore = TnaBefore;
                ChartList.TotalAfter = TnaAfter;
                ChartList.NavBefore = NavBefore;
                ChartList.NavAfter = NavAfter;
                ChartList.AllDebtItemBefore = AllDebtItemBefore;
                ChartList.AllDebtItemAfter = AllDebtItemAfter;                
                ChartList.Refresh();
                #endregion 资产列表
            }
            catch (Exception e)
            {
                VeldedexExtension.ShowDebugException(e);
                Logger.GetLogger().Error(e);
            }
        }
        /// <summary>
        /// Rebuilds the summary panel from scratch: AddInvestInfo first, then one final-wealth
        /// entry per state taken from the last TNA value. An empty list gives 0 through
        /// LastOrDefault, and a null list adds no entry.
        /// </summary>
        private void ShowAssetInfo()
        {
            AssentInfo.Children.Clear();
            AssentInfo.AddInvestInfo();
            if (TnaBefore != null)
            {
                AssentInfo.AddWealthInfo(TnaBefore.LastOrDefault(), "统筹前财富终值");
            }
            if (TnaAfter != null)
            {
                AssentInfo.AddWealthInfo(TnaAfter.LastOrDefault(), "统筹后财富终值");
            }
        }

   
        #region 全屏现金流
        /// <summary>
        /// Builds a larger copy of the cash-flow chart from the current fields, with the same six
        /// series and labels as RefreshChart. It shows the copy in a DialogFrame with the dark
        /// theme, kept off the taskbar. Any exception is ignored, so a failure just shows nothing.
        /// </summary>
        private void BTN_ChartFutureCash_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                BigChartCtl dialog = new BigChartCtl();
                dialog.Title = "现金流对比图";
                dialog.thisChart.AssetsData.Clear();
                dialog.thisChart.SeriesName.Clear();
                dialog.thisChart.AssetsData.Add(0, IncomeBefore);
                dialog.thisChart.AssetsData.Add(1, IncomeAfter);
                dialog.thisChart.AssetsData.Add(2, OutcomeBefore);
                dialog.thisChart.AssetsData.Add(3, OutcomeAfter);
                // Same element-wise sums and length checks as in RefreshChart.
                List<double> cashflow1 = new List<double>();
                List<double> cashflow2 = new List<double>();
                if (IncomeBefore != null && OutcomeBefore != null && IncomeBefore.Count == OutcomeBefore.Count)
                {
                    for (int i = 0; i < IncomeBefore.Count; i++)
                    {
                        cashflow1.Add(IncomeBefore[i] + OutcomeBefore[i]);
                    }
                }
                if (IncomeAfter != null && OutcomeAfter != null && IncomeAfter.Count == OutcomeAfter.Count)
                {
                    for (int i = 0; i < IncomeAfter.Count; i++)
                    {
                        cashflow2.Add(IncomeAfter[i] + OutcomeAfter[i]);
                    }
                }
                dialog.thisChart.AssetsData.Add(4, cashflow1);
                dialog.thisChart.AssetsData.Add(5, cashflow2);
                dialog.thisChart.Background = Brushes.Transparent;
                dialog.thisChart.isUpdate = true;
                dialog.thisChart.SeriesName.Add(0, "统筹前年收入");
                dialog.thisChart.SeriesName.Add(1, "统筹后年收入");
                dialog.thisChart.SeriesName.Add(2, "统筹前年支出");
                dialog.thisChart.SeriesName.Add(3, "统筹后年支出");
                dialog.thisChart.SeriesName.Add(4, "统筹前现金流");
                dialog.thisChart.SeriesName.Add(5, "统筹后现金流");
                DialogFrame cDialog = new DialogFrame(dialog);
                cDialog.Resources.AddDialogFrame(VeldedexTheme.ExpressionDark);
                cDialog.ShowInTaskbar = false;
                ModelDialog.Show(cDialog, null);
            }
            catch { }
        }
        #endregion 全屏现金流
        #region 全屏总资产负债
        /// <summary>
        /// Same steps as the cash-flow dialog, but with the asset series, including NAV minus TNA
        /// under the liabilities label.
        /// </summary>
        private void BTN_ChartTotalAssets_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                BigChartCtl dialog = new BigChartCtl();
                dialog.Title = "资产对比图";
                dialog.thisChart.AssetsData.Clear();
                dialog.thisChart.SeriesName.Clear();
                dialog.thisChart.AssetsData.Add(0, TnaBefore);
                dialog.thisChart.AssetsData.Add(1, TnaAfter);
                List<double> NavminusTna1 = new List<double>();
                List<double> NavminusTna2 = new List<double>();
                try
                {
                    if (TnaBefore != null && NavBefore != null && TnaBefore.Count == NavBefore.Count)
                    {
                        for (int i = 0; i < TnaBefore.Count; i++)
                        {
                            NavminusTna1.Add(NavBefore[i] - TnaBefore[i]);
                        }
                    }
                    if (TnaAfter != null && NavAfter != null && TnaAfter.Count == NavAfter.Count)
                    {
                        for (int i = 0; i < TnaAfter.Count; i++)
                        {
                            NavminusTna2.Add(NavAfter[i] - TnaAfter[i]);
                        }
                    }
                }
                catch { }
                dialog.thisChart.AssetsData.Add(2, NavminusTna1);
                dialog.thisChart.AssetsData.Add(3, NavminusTna2);
                dialog.thisChart.AssetsData.Add(4, NavBefore);
                dialog.thisChart.AssetsData.Add(5, NavAfter);
                dialog.thisChart.Background = Brushes.Transparent;
                dialog.thisChart.isUpdate = true;
                dialog.thisChart.SeriesName.Add(0, "统筹前总资产");
                dialog.thisChart.SeriesName.Add(1, "统筹后总资产");
                dialog.thisChart.SeriesName.Add(2, "统筹前总负债");
                dialog.thisChart.SeriesName.Add(3, "统筹后总负债");
                dialog.thisChart.SeriesName.Add(4, "统筹前净资产");
                dialog.thisChart.SeriesName.Add(5, "统筹后净资产");
                DialogFrame cDialog = new DialogFrame(dialog);
                cDialog.Resources.AddDialogFrame( VeldedexTheme.ExpressionDark);
                cDialog.ShowInTaskbar = false;
                ModelDialog.Show(cDialog, null);
            }
            catch { }
        }
        #endregion 全屏总资产负债
        /// <summary>
        /// Handles slider movement. p1 waits 100 ms, and p2 reads both handles and refreshes the
        /// two charts. ThreadOP.Run decides which thread each runs on and in what order.
        /// </summary>
        private void RangeSlided(object sender, EventArgs e)
        {
            Action p1 = new Action(()=>
            {
                System.Threading.Thread.Sleep(100);
            });
            Action p2 = new Action(()=>
            {
                // The range is read when p2 runs, so it reflects the handles at that moment rather
                // than when the event fired.
                int Min = (int)Ranger.LowerValue;
                int Max = (int)Ranger.UpperValue;
                ChartFutureCash.Refresh(Min, Max);
                ChartTotalAssets.Refresh(Min, Max);
            });
            ThreadOP.Run(p1, p2); 
        }
    }
}
