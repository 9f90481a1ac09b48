/*
 * A WPF control that compares a client's financial projections in two states and charts them side
 * by side. Load runs ClientData.DoCalc twice on a BackgroundWorker, first with the selected
 * PlanGroup and then with null. After each run it copies the NAV, TNA, debt, income, outcome and
 * cash lists into the matching Before or After fields. When the worker finishes, RefreshChart
 * passes those fields to two age-range charts, the ChartList table and the wealth summary, using
 * the Ranger slider as the visible age window. The two click handlers copy the same series into a
 * larger chart in a modal dialog, and moving the slider redraws only the two charts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;
using System.Windows.Media.Animation;
using CFP.Utils;
using Dratezo.Business;
using System.Threading;
using Dratezo.PlanAlgorithm;
using VeldeDex.UI.Controls;
using Dratezo.Tools.DataDictionary;
using Dratezo.FOF.Log;

namespace CFP.Modules.PlanCommon
{
    /// <summary>
    /// AssetContrastCtl.xaml 的交互逻辑
    /// </summary>
    public partial class AssetContrastCtl : UserControl
    {
        /// <summary>
        /// Each Before/After pair is written on the worker thread inside Load. Before is read right
        /// after DoCalc(_chartType) and After right after DoCalc(null). The fields stay null until
        /// a worker run reaches them, and RefreshChart and the dialogs pass them on as they are,
        /// null included.
        /// </summary>
        private List<double> TnaBefore = null;
        private List<double> TnaAfter = null;

        private List<double> NavBefore = null;
        private List<double> NavAfter = null;

        private List<double> IncomeBefore = null;
        private List<double> IncomeAfter = null;

        private List<double> OutcomeBefore = null;
        private List<double> OutcomeAfter = null;

        private List<double> CashBefore = null;
        private List<double> CashAfter = null;

        /// <summary>
        /// The initial value has no case of its own in Load's switch, so it reaches the default
        /// branch and the education group.
        /// </summary>
        private PlanGroup _chartType = PlanGroup.教育金类;
        /// <summary>
        /// These hold the per-key debt items from the group's GetAllDebt, and RefreshChart hands
        /// them to ChartList unchanged.
        /// </summary>
        private Dictionary<int, List<DebtItem>> AllDebtItemBefore = new Dictionary<int, List<DebtItem>>();
        private Dictionary<int, List<DebtItem>> AllDebtItemAfter = new Dictionary<int, List<DebtItem>>();

        public AssetContrastCtl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Remembers which client the slider range was last set up for, so Load resets the range
        /// only when the current client changes and otherwise keeps the user's selection.
        /// </summary>
        Guid CurrentID { get; set; }

        /// <summary>
        /// This setting is read by Load to choose the group and the DoCalc argument, so it must be
        /// set before Load is called to take effect.
        /// </summary>
        public PlanGroup ChartType
        {
            get { return _chartType; }
            set { _chartType = value; }
        }

        internal void Load()
        {
            if (CurrentID != GlobalDataInstance.Instance.CurrentClientID)
            {
                // Only calendar years are subtracted, so a client whose birthday is still to come
                // this year is counted one year older than their exact age.
                int currentAge = DateTime.Today.Year - ClientData.Get().ClientInfo.ClientBirth.Year;
                Ranger.Minimum = currentAge;
                // The top of the range is 80 plus the client's extra life years, for example 80 +
                // 5 = 85.
                Ranger.Maximum = 80 + ClientData.Get().ClientInfo.AddLifeYears;
                // The upper handle starts ten years past the current age. The lower handle is not
                // set here, so it keeps whatever value the slider already holds.
                Ranger.UpperValue = currentAge + 10;

                CurrentID = GlobalDataInstance.Instance.CurrentClientID;
            }

            BusinessPlanGroup cur_group = null;
            // Any plan group without its own case, including 教育金类 (the default), uses
            // the education group. If the client has no saved group, an empty new group is used so
            // the getters still have an object to read from.
            switch (_chartType)
            {
                case PlanGroup.退休类:
                    cur_group = ClientData.Get().RetireGroup ?? new RetireGroup();
                    break;
                case PlanGroup.保险类:
                    cur_group = ClientData.Get().InsuranceGroup ?? new InsuranceGroup();
                    break;
                case PlanGroup.投资类:
                    cur_group = ClientData.Get().InvestGroup ?? new InvestGroup();
                    break;
                case PlanGroup.债务类:
                    cur_group = ClientData.Get().DebtGroup ?? new DebtGroup();
                    break;
                case PlanGroup.税务类:
                    cur_group = ClientData.Get().TaxGroup ?? new TaxGroup();
                    break;
                default:
                    cur_group = ClientData.Get().EducationGroup ?? new EducationGroup();
                    break;
            }


            // The two calculations run off the UI thread so the window stays responsive. Progress
            // and cancellation are off, so a running load cannot be stopped.
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = false;
            worker.WorkerSupportsCancellation = false;
            worker.DoWork += new DoWorkEventHandler((s, args) =>
                {
                    try
                    {
                        // A failing DoCalc is logged, and the getters below still run, reading
                        // whatever state the group and ClientData hold at that point.
                        try
                        {
                            ClientData.DoCalc(_chartType);
                        }
                        catch (Exception ex) { Dratezo.FOF.Log.Logger.GetLogger().Error(ex); }

                        // The getters are called directly after their DoCalc call, so each group
                        // of values is taken before the next calculation runs.
                        this.NavBefore = cur_group.GetNAVList();
                        this.TnaBefore = cur_group.GetTNAList();
                        this.AllDebtItemBefore = cur_group.GetAllDebt();


                        this.IncomeBefore = ClientData.GetIncomeList();
                        this.OutcomeBefore = ClientData.GetOutcomeList();
                        this.CashBefore = ClientData.GetFinancialCashList();

                        try
                        {
                            ClientData.DoCalc(null);
                        }
                        catch (Exception ex) { Dratezo.FOF.Log.Logger.GetLogger().Error(ex); }

                        this.NavAfter = cur_group.GetNAVList();
                        this.TnaAfter = cur_group.GetTNAList();
                        this.AllDebtItemAfter = cur_group.GetAllDebt();

                        this.IncomeAfter = ClientData.GetIncomeList();
                        this.OutcomeAfter = ClientData.GetOutcomeList();
                        this.CashAfter = ClientData.GetFinancialCashList();


                    }
                    catch (Exception ex) { Dratezo.FOF.Log.Logger.GetLogger().Error(ex); }
                });

            // In WPF, RunWorkerCompleted is raised on the thread that started the worker. This
            // lets RefreshChart touch the controls and read the fields after DoWork has finished.
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((s, args) =>
                {
                    RefreshChart();
                    BusyAnimation.Visibility = System.Windows.Visibility.Hidden;
                    this.Cursor = System.Windows.Input.Cursors.Arrow;
                });

            // Setting the wait cursor and showing the animation after starting the worker is still
            // safe, because the completion handler cannot run on the UI thread until Load returns.
            worker.RunWorkerAsync();
            this.Cursor = System.Windows.Input.Cursors.Wait;
            BusyAnimation.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Both charts are filled with six series under keys 0–5. Even keys hold the Before value
        /// and odd keys the After value, matching the SeriesName keys.
        /// </summary>
        private void RefreshChart()
        {
            ShowAssetInfo();

            try
            {
                // The main charts use this fixed label prefix, while the dialog handlers build
                // their labels from _chartType.GetDescription().
                string planName = "规划";

                int startAge = (int)Ranger.LowerValue;
                int endAge = (int)Ranger.UpperValue;

                // Both collections are cleared first so that repeated refreshes can add keys 0–5
                // again.
                ChartFutureCash.AssetsData.Clear();
                ChartFutureCash.SeriesName.Clear();
                ChartFutureCash.AssetsData.Add(0, IncomeBefore);

                ChartFutureCash.AssetsData.Add(1, IncomeAfter);

                ChartFutureCash.AssetsData.Add(2, OutcomeBefore);


                ChartFutureCash.AssetsData.Add(3, OutcomeAfter);

                ChartFutureCash.AssetsData.Add(4, CashBefore);

                ChartFutureCash.AssetsData.Add(5, CashAfter);

                ChartFutureCash.Background = Brushes.Transparent;
                ChartFutureCash.isUpdate = true;

                //配置栏目名称
                ChartFutureCash.SeriesName.Add(0, planName + "前年收入");
                ChartFutureCash.SeriesName.Add(1, planName + "后年收入");
                ChartFutureCash.SeriesName.Add(2, planName + "前年支出");
                ChartFutureCash.SeriesName.Add(3, planName + "后年支出");
                ChartFutureCash.SeriesName.Add(4, planName + "前现金流");
                ChartFutureCash.SeriesName.Add(5, planName + "后现金流");

                // The chart receives the slider's current handles, truncated to whole ages.
                ChartFutureCash.Refresh(startAge, endAge);



                ChartTotalAssets.AssetsData.Clear();
                ChartTotalAssets.SeriesName.Clear();
                ChartTotalAssets.AssetsData.Add(0, TnaBefore);

                ChartTotalAssets.AssetsData.Add(1, TnaAfter);

                // The debt series is -(TNA − NAV), which equals NAV − TNA. For example, TNA 500
                // and NAV 300 give −200, so debt is drawn below zero.
                List<double> bLoanTotal = new List<double>(); ;
                List<double> aLoanTotal = new List<double>();

                try
                {
                    // A series is computed only when both lists exist and have the same length.
                    // Otherwise it is left empty, and the chart still receives an empty list for
                    // that key.
                    if (TnaBefore != null && NavBefore != null && TnaBefore.Count == NavBefore.Count)
                    {
                        for (int i = 0; i < TnaBefore.Count; i++)
                        {
                            bLoanTotal.Add((TnaBefore[i] - NavBefore[i]) * -1.0);
                        }
                    }
                    if (TnaAfter != null && NavAfter != null && TnaAfter.Count == NavAfter.Count)
                    {
                        for (int i = 0; i < TnaAfter.Count; i++)
                        {
                            aLoanTotal.Add((TnaAfter[i] - NavAfter[i]) * -1.0);
                        }
                    }
                }
                catch { }

                ChartTotalAssets.AssetsData.Add(2, bLoanTotal);
                ChartTotalAssets.AssetsData.Add(3, aLoanTotal);
                ChartTotalAssets.AssetsData.Add(4, NavBefore);
                ChartTotalAssets.AssetsData.Add(5, NavAfter);


                ChartTotalAssets.Background = Brushes.Transparent;
                ChartTotalAssets.isUpdate = true;

                ChartTotalAssets.SeriesName.Add(0, planName + "前总资产");
                ChartTotalAssets.SeriesName.Add(1, planName + "后总资产");
                ChartTotalAssets.SeriesName.Add(2, planName + "前总负债");
                ChartTotalAssets.SeriesName.Add(3, planName + "后总负债");
                ChartTotalAssets.SeriesName.Add(4, planName + "前净资产");
                ChartTotalAssets.SeriesName.Add(5, planName + "后净资产");

                ChartTotalAssets.Refresh(startAge, endAge);

                // ChartList receives the raw fields, which can be null if the worker failed before
                // assigning them.
                ChartList.TotalBefore = TnaBefore;
                ChartList.TotalAfter = TnaAfter;
                ChartList.NavBefore = NavBefore;
                ChartList.NavAfter = NavAfter;
                ChartList.AllDebtItemBefore = AllDebtItemBefore;
                ChartList.AllDebtItemAfter = AllDebtItemAfter;
                ChartList.Refresh();
            }
            catch (Exception e) { Logger.GetLogger().Error(e); }

        }



        /// <summary>
        /// Builds a new BigChartCtl with the same six cash series as ChartFutureCash. Unlike
        /// RefreshChart, it does not pass the slider's age range. Any exception is swallowed, so no
        /// dialog opens.
        /// </summary>
        private void BTN_ChartFutureCash_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                BigChartCtl ctl = new BigChartCtl();
                ctl.Title = "现金流对比图";

                string planName = _chartType.GetDescription();


                ctl.thisChart.AssetsData.Clear();
                ctl.thisChart.SeriesName.Clear();
                ctl.thisChart.AssetsData.Add(0, IncomeBefore);
                ctl.thisChart.AssetsData.Add(1, IncomeAfter);
                ctl.thisChart.AssetsData.Add(2, OutcomeBefore);
                ctl.thisChart.AssetsData.Add(3, OutcomeAfter);
                ctl.thisChart.AssetsData.Add(4, CashBefore);
                ctl.thisChart.AssetsData.Add(5, CashAfter);
                ctl.thisChart.Background = Brushes.Transparent;
                ctl.thisChart.isUpdate = true;

                ctl.thisChart.SeriesName.Add(0, planName + "前年收入");
                ctl.thisChart.SeriesName.Add(1, planName + "后年收入");
                ctl.thisChart.SeriesName.Add(2, planName + "前年支出");
                ctl.thisChart.SeriesName.Add(3, planName + "后年支出");
                ctl.thisChart.SeriesName.Add(4, planName + "前现金流");
                ctl.thisChart.SeriesName.Add(5, planName + "后现金流");

                ctl.Tag = "现金流对比图";

                DialogFrame dialog = new DialogFrame(ctl);
                ResourceDictionaryExtension.AddDialogFrame(dialog.Resources, VeldedexTheme.ExpressionDark);
                dialog.ShowInTaskbar = false;
                ModelDialog.Show(dialog);
            }
            catch { }
        }

        /// <summary>
        /// Mirrors RefreshChart's asset chart in a modal dialog, with labels taken from the plan
        /// group's description.
        /// </summary>
        private void BTN_ChartTotalAssets_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                BigChartCtl ctl = new BigChartCtl();
                ctl.Title = "资产对比图";

                string planName = _chartType.GetDescription();


                ctl.thisChart.AssetsData.Clear();
                ctl.thisChart.SeriesName.Clear();
                ctl.thisChart.AssetsData.Add(0, TnaBefore);
                ctl.thisChart.AssetsData.Add(1, TnaAfter);
                List<double> bLoanTotal = new List<double>(); ;
                List<double> aLoanTotal = new List<double>();

                try
                {
                    if (TnaBefore != null && NavBefore != null && TnaBefore.Count == NavBefore.Count)
                    {
                        for (int i = 0; i < TnaBefore.Count; i++)
                        {
                            // NAV − TNA gives the same values as −(TNA − NAV) in RefreshChart, so
                            // the dialog and the main chart plot identical debt series.
                            bLoanTotal.Add(NavBefore[i] - TnaBefore[i]);
                        }
                    }
                    if (TnaAfter != null && NavAfter != null && TnaAfter.Count == NavAfter.Count)
                    {
                        for (int i = 0; i < TnaAfter.Count; i++)
                        {
                            aLoanTotal.Add(NavAfter[i] - TnaAfter[i]);
                        }
                    }
                }
                catch { }

                ctl.thisChart.AssetsData.Add(2, bLoanTotal);
                ctl.thisChart.AssetsData.Add(3, aLoanTotal);
                ctl.thisChart.AssetsData.Add(4, NavBefore);
                ctl.thisChart.AssetsData.Add(5, NavAfter);
                ctl.thisChart.Background = Brushes.Transparent;
                ctl.thisChart.isUpdate = true;

                ctl.thisChart.SeriesName.Add(0, planName + "前总资产");
                ctl.thisChart.SeriesName.Add(1, planName + "后总资产");
                ctl.thisChart.SeriesName.Add(2, planName + "前总负债");
                ctl.thisChart.SeriesName.Add(3, planName + "后总负债");
                ctl.thisChart.SeriesName.Add(4, planName + "前净资产");
                ctl.thisChart.SeriesName.Add(5, planName + "后净资产");

                ctl.Tag = "资产对比图";

                DialogFrame dialog = new DialogFrame(ctl);
                ResourceDictionaryExtension.AddDialogFrame(dialog.Resources, VeldedexTheme.ExpressionDark);
                dialog.ShowInTaskbar = false;
                ModelDialog.Show(dialog);
            }
            catch { }
        }

        /// <summary>
        /// Rebuilds the wealth summary panel, showing the last TNA value of each state as its end
        /// value.
        /// </summary>
        private void ShowAssetInfo()
        {
            AssentInfo.Children.Clear();
            AssentInfo.AddInvestInfo();

            if (TnaBefore != null)
                AssentInfo.AddWealthInfo(TnaBefore.LastOrDefault(), "规划前财富终值");

            if (TnaAfter != null)
                AssentInfo.AddWealthInfo(TnaAfter.LastOrDefault(), "规划后财富终值");
        }

        private void RangeSlided(object sender, EventArgs e)
        {
            // The first action only sleeps for 100 ms before afterAction runs.
            Action action = new Action(() =>
                {
                    System.Threading.Thread.Sleep(100);
                    //缓冲时间  停住滑块一段时间
                });

            Action afterAction = new Action(() =>
                {

                    // The slider handles are read when afterAction runs, not when the event fires,
                    // so the redraw uses the latest position. Only the two charts are redrawn;
                    // ChartList and the asset summary keep their last values.
                    int startAge = (int)Ranger.LowerValue;
                    int endAge = (int)Ranger.UpperValue;

                    ChartFutureCash.Refresh(startAge, endAge);
                    ChartTotalAssets.Refresh(startAge, endAge);

                });

            ThreadOP.Run(action, afterAction);
        }
    }
}
