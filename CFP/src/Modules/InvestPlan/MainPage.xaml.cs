/*
 * Drives the investment planning page: it loads the client's investment group, shows the current
 * allocation as a pie chart, shows an efficient frontier chart, and shows a second pie chart for
 * the allocation at the frontier point the user picks. Load runs GetData to fill the page's
 * private fields and then Refresh, which pushes those fields into the chart controls through
 * SetData. When the frontier chart renders after a new pick, ChartAfterRender rebuilds the planned
 * allocation from the weight row at that point. SetPlanData turns the selection into the plan XML,
 * which Save stores under the shared saveName and the refresh command reuses.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Visifire.Charts;

using CFP.Infrastructure;
using CFP.Commands;
using Dratezo.Business;
using Dratezo.Entity;
using System.Xml.Linq;
using CFP.Utils;
using Dratezo.Tools.DataDictionary;
using Dratezo.Tools;
using CFP.Modules.PlanCommon;
using Dratezo.FOF.Log;
namespace CFP.Modules.InvestPlan
{
    public partial class MainPage : ClientView
    {
        /// <summary>
        /// minStd and maxStd start at zero; GetData only changes them when a risk evaluation result
        /// exists.
        /// </summary>
        public MainPage()
        {
            InitializeComponent();
            minStd = 0;
            maxStd = 0;
            BindCommand();
            // BindCommand and LoadChartCtl both use controls and fields created by the field
            // initializers, which run before this constructor body.
            LoadChartCtl();
        }

        #region  View定义

        public override Infrastructure.ViewNames ViewName
        {
            get { return Infrastructure.ViewNames.InvesmentPlan; }
        }
        #endregion
        #region  事件定义

        protected override void BindCommand()
        {            
            base.BindCommand();
            // The static saveName is passed by reference, so the name SaveAction leaves in it is
            // the one every later Save on any instance uses.
            CommandBinding saveCmd = new CommandBinding(ClientCommands.SaveClientCommand); saveCmd.Executed += (c, e) => { Common.SaveAction(Save, "投资规划", ref saveName); };
            this.CommandBindings.Add(saveCmd);

            CommandBinding refreshCmd = new CommandBinding(PlanCommands.RefreshCommand); refreshCmd.Executed += RefreshHandle;
            this.CommandBindings.Add(refreshCmd);

            CommandBinding GeneratePlanReport = new CommandBinding(PlanCommands.GeneratePlanReport);
            GeneratePlanReport.Executed += (s, e) => { ExportToPDF(); };
            this.CommandBindings.Add(GeneratePlanReport);

        }

        public override void ExportToPDF()
        {
            Common.BulidSuggestReport();
        }

        public override void Load()
        {

            // GetData fills the fields that Refresh reads, so this action has to finish before the
            // ui action pushes values into the controls.
            Action run = () =>
            {
                if (this.CurrentClientID != GlobalDataInstance.Instance.CurrentClientID)
                {
                    this.CurrentClientID = GlobalDataInstance.Instance.CurrentClientID;
                }

                GetData();
            };

            Action ui = () =>
            {
                Refresh();
                this.CashflowChart.Load();
            };
            ThreadOP.Run(run, ui);
        }
        #region 数据初始化、获取和设置


        /// <summary>
        /// Resets every value to null, NaN or zero so that a failed fetch leaves nothing from the
        /// previous client on screen.
        /// </summary>
        private void ClearData()
        {
            ChartData.Clear();
            ChartDataAfter.Clear();
            SeriseName.Clear();

            FrontierData = null;

            AssetInvestReturn = double.NaN;
            AssetInvestStd = double.NaN;

            EssentialReturn = double.NaN;

            FrontierBestX = double.NaN;
            FrontierBestY = double.NaN;

            RiskReturn = double.NaN;
            RiskStd = double.NaN;
            RiskFreeRate = double.NaN;

            weight = null;

            PlanData = null;
            minStd = 0;
            maxStd = 0;
        }

        //规划数据
        private void GetData()
        {
            // Clearing first means that if any call below throws, the page shows empty or NaN
            // values rather than the previous client's data.
            ClearData();

            try
            {
                // Creating an empty group here keeps every later ClientData.Get().InvestGroup call
                // from hitting a null group.
                if (ClientData.Get().InvestGroup == null)
                {
                    ClientData.Get().InvestGroup = new InvestGroup();
                }
                // PlanData stays null when no saved plan exists; GetAssetsData then shows an
                // all-zero planned allocation, and SetPlanData builds a new element on save.
                if (ClientData.Get().InvestGroup.HasPlan(FamilyMember.Client, PlanType.InvestPlan))
                {
                    PlanData = ClientData.Get().InvestGroup.GetInvestPlan();
                }


                //投资资产的比重
                double stock = 0, bond = 0, cash = 0, other = 0;


                // Recalculation is called before any of the frontier, weight and risk getters
                // below are read.
                ClientData.Get().InvestGroup.ReCalcFrontier();

                FrontierData = ClientData.Get().InvestGroup.GetFrontier();

                AssetInvestReturn = ClientData.Get().InvestGroup.GetAssetInvestReturn();
                AssetInvestStd = ClientData.Get().InvestGroup.GetAssetInvestStd();

                FrontierBestX = ClientData.Get().InvestGroup.GetFrontierBestX();
                FrontierBestY = ClientData.Get().InvestGroup.GetFrontierBestY();

                // weight and PlanData must both be set before GetAssetsData, which searches weight
                // for a row matching the saved plan's shares.
                weight = ClientData.Get().InvestGroup.GetWeight();
                // Static call that fills the four shares through its ref arguments; they stay 0 if
                // it leaves them unchanged.
                InvestGroup.GetAssetAllocation(ref stock, ref bond, ref cash, ref other);
                GetAssetsData(stock, bond, cash, other);

                RiskReturn = ClientData.Get().InvestGroup.GetRiskReturn();
                RiskStd = ClientData.Get().InvestGroup.GetRiskStd();
                RiskFreeRate = ClientData.Get().InvestGroup.GetRiskFreeRate();

                RiskResult rr = null;
                QuestionResult qr = null;
                // rr stays null when no result is returned, and then minStd and maxStd keep their
                // zero values from ClearData.
                RiskEvaluation.GetResult(1, ref qr, ref rr);
                if (rr != null)
                {
                    // The loss limit is turned into a negative fraction: a MaxLostRate of 20 gives
                    // a minReturn of -0.2.
                    double minReturn = (double)rr.MaxLostRate * -0.01;
                    ClientData.Get().InvestGroup.GetLossRateRange(minReturn, ref minStd, ref maxStd);//计算前沿损失限额
                }
            }
            catch (Exception ex)
            {
                ex.ShowDebugException();
                Logger.GetLogger().Error(ex);
            }

        }

        //设置数据到界面UI
        private void SetData()
        {

            // ChartData and SeriseName are handed over by reference, so later Clear or Add calls
            // on these dictionaries change what the control holds.
            this.ChartBeforeCtl.ChartData = ChartData;
            this.ChartBeforeCtl.SeriesName = SeriseName;

            this.frontierCtl.FrontierData = FrontierData;
            // A single point in the same column order as FrontierData rows: standard deviation
            // first, return second.
            this.frontierCtl.InvestData = new double[1, 2] { { AssetInvestStd, AssetInvestReturn } };
            this.frontierCtl.FrontierBestX = FrontierBestX;
            this.frontierCtl.FrontierBestY = FrontierBestY;

            this.frontierCtl.RiskResult = RiskReturn;
            this.frontierCtl.RiskStd = RiskStd;
            this.frontierCtl.RiskFreeRate = RiskFreeRate;

            // The saved return and deviation are applied only when the plan holds those elements;
            // otherwise the control keeps whatever values it already had.
            if (PlanData != null && PlanData.Element("CurReturn") != null && PlanData.Element("CurReturn").Value != null)
            {
                this.frontierCtl.CurReturn = double.Parse(PlanData.Element("CurReturn").Value);
            }

            if (PlanData != null && PlanData.Element("CurStd") != null && PlanData.Element("CurStd").Value != null)
            {
                this.frontierCtl.CurStd = double.Parse(PlanData.Element("CurStd").Value);
            }

            this.frontierCtl.minStd = minStd;
            this.frontierCtl.maxStd = maxStd;



        }



        /// <summary>
        /// Unsaved changes are tracked only by the frontier control; the page has no flag of its
        /// own.
        /// </summary>
        public override bool IsModified
        {
            get
            {
                if(frontierCtl!=null)
                    return frontierCtl.IsModified;
                return false;
            }
        }

        #endregion
        #region 规划保存

        /// <summary>
        /// Static and set once per process, so each page instance shares the same timestamped name
        /// until SaveAction changes it.
        /// </summary>
        public static string saveName = "投资规划" + DateTime.Now.ToString("yyyyMMddHHmmss");
        public override bool Save(Action threadCompletedHandle)
        {
            bool isOk = false;

            // isOk becomes true only if SetPlanData and SaveProject both return without throwing,
            // which decides which message the ui action shows.
            Action run = () =>
            {
                SetPlanData();
                ClientData.Get().InvestGroup.SaveProject(saveName);


                if (frontierCtl != null)
                    frontierCtl.IsModified = false;

                isOk = true;
            };

            Action ui = () =>
            {
                if (isOk)
                {
                    Common.MessageBoxShow("投资规划保存成功!", MessageBoxImage.Information);
                }
                else
                {
                    Common.MessageBoxShow("投资规划保存失败!", MessageBoxImage.Error);

                }
                // Raising the client-changed command after the message lets the page reload,
                // whether the save worked or not.
                CFPCommands.OnSelectedClientChangedCommand.Execute(ViewNames.InvesmentPlan);
            };


            ThreadOP.Run(run, ui);

            // The callback runs once ThreadOP.Run has returned, and the method reports true no
            // matter what isOk later becomes.
            if (threadCompletedHandle != null)
            {
                threadCompletedHandle();
            }
            return true;
        }

        private void SetPlanData()
        {
            //根据散点的选择，更新PlanEl
            double curStd = 0;
            double curReturn = 0;

            if (this.frontierCtl != null)
            {
                // The index of the point the user picked on the frontier; column 0 of that
                // FrontierData row is read as the deviation and column 1 as the return.
                int tmpindex = frontierCtl.CurrentDataPointIndex;

                if (FrontierData != null)
                {
                    if (tmpindex >= 0 && tmpindex * 2 <= FrontierData.Length && FrontierData.Length > 0)
                    {
                        curReturn = FrontierData[tmpindex, 1];
                        curStd = FrontierData[tmpindex, 0];
                    }
                }
            }
            // A fresh plan has all six elements set to zero, so the SetElementValue calls below
            // always update existing elements.
            if (PlanData == null)
            {
                PlanData = new XElement("InvestPlan",
                            new XElement("Stock", 0),
                            new XElement("Bond", 0),
                            new XElement("Cash", 0),
                            new XElement("Other", 0),
                            new XElement("CurReturn", 0),
                            new XElement("CurStd", 0)
               );
            }

            // The plan is rewritten only when the planned allocation holds exactly four shares;
            // otherwise PlanData is passed on unchanged, with curReturn and curStd ignored.
            if (ChartDataAfter != null && ChartDataAfter.ContainsKey(0))
            {
                List<double> tmpdata = ChartDataAfter[0];
                if (tmpdata.Count == 4)
                {
                    PlanData.SetElementValue("Stock", tmpdata[0]);
                    PlanData.SetElementValue("Bond", tmpdata[1]);
                    PlanData.SetElementValue("Cash", tmpdata[2]);
                    PlanData.SetElementValue("Other", tmpdata[3]);
                    PlanData.SetElementValue("CurReturn", curReturn);
                    PlanData.SetElementValue("CurStd", curStd);
                }
            }

            ClientData.Get().InvestGroup.SetInvestPlan(PlanData);
        }

        #endregion
        #endregion

        #region 命令响应函数

        private void RefreshHandle(object sender, ExecutedRoutedEventArgs e)
        {
            // The current selection is written into the investment group before the cash-flow
            // chart reloads, so the chart reflects the unsaved plan.
            SetPlanData();
            this.CashflowChart.Load();
        }

        #endregion

        #region 界面绘图内容
        /// <summary>
        /// Created once with the page and placed into their grids by LoadChartCtl; they are never
        /// replaced after that.
        /// </summary>
        private FrontierCtl frontierCtl = new FrontierCtl();
        private FutureCashChartCtl ChartBeforeCtl = new FutureCashChartCtl();
        private FutureCashChartCtl ChartAfterCtl = new FutureCashChartCtl();

        /// <summary>
        /// 初始化界面图形
        /// </summary>
        private void LoadChartCtl()
        {
            #region 界面个子区域内容初始化
            this.ChartBeforeCtl.ChartTitle = "规划前资产配置";
            this.ChartBeforeCtl.RenderType = Visifire.Charts.RenderAs.Pie;
            this.GridChartBefore.Children.Clear();
            this.GridChartBefore.Children.Add(ChartBeforeCtl);
            this.ChartBeforeCtl.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;



            this.ChartAfterCtl.ChartTitle = "当前资产配置";
            this.ChartAfterCtl.RenderType = Visifire.Charts.RenderAs.Pie;
            this.GridChartAfter.Children.Clear();
            this.GridChartAfter.Children.Add(ChartAfterCtl);
            this.ChartAfterCtl.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;



            this.GridFrontierChart.Children.Clear();
            this.GridFrontierChart.Children.Add(frontierCtl);
            // Every render of the frontier chart calls ChartAfterRender, which acts only when the
            // control has set isUpdateCurrentAssetsLocation.
            this.frontierCtl.thisChart.Rendered += ChartAfterRender;//绑定后面的事件
            #endregion
        }

        /// <summary>
        /// 界面内容的获取、设置与显示
        /// 同时刷新FrontierCtl中界面显示
        /// </summary>
        private void Refresh()
        {
            // SetData must come first, because the pie chart refresh below draws the dictionaries
            // it assigns.
            this.SetData();
            this.ChartBeforeCtl.Refresh();

            RefreshAssetsLocation();

            // The modified flag is cleared before the control refreshes, so freshly loaded data
            // does not count as an unsaved change.
            this.frontierCtl.IsModified = false;
            this.frontierCtl.Refresh();
        }

        private void ChartAfterRender(object sender, EventArgs e)
        {
            try
            {
                if (this.frontierCtl != null)
                {
                    // The frontier control sets this flag when a new point is picked; without the
                    // check, every redraw would rebuild the planned allocation.
                    if (frontierCtl.isUpdateCurrentAssetsLocation == false)
                    {
                        return;
                    }

                    int index = frontierCtl.CurrentDataPointIndex;
                    if (index != -1 && weight != null)
                    {
                        int length = weight.Length;
                        if (index <= length)
                        {
                            double stock = weight[index][0];
                            double bond = weight[index][1];
                            double cash = weight[index][2];
                            // Only three weights are stored per point and the fourth share is
                            // whatever remains: 0.5 stock, 0.3 bond and 0.1 cash leave 0.1 other.
                            double other = 1 - stock - bond - cash;
                            List<double> tmp = new List<double>();
                            tmp.Add(stock);
                            tmp.Add(bond);
                            tmp.Add(cash);
                            tmp.Add(other);
                            // The planned allocation always holds a single series under key 0,
                            // which SetPlanData later reads back.
                            ChartDataAfter.Clear();
                            ChartDataAfter.Add(0, tmp);

                            //更新工具条上的数据
                            RefreshAssetsLocation();

                            // The flag is cleared only after a successful update, so a skipped or
                            // failed update is tried again on the next render.
                            frontierCtl.isUpdateCurrentAssetsLocation = false;//修改完毕，关门！
                        }
                    }


                }
            }
            catch (Exception ex)
            {
                ex.ShowDebugException();
                Logger.GetLogger().Error(ex);
            }


        }


        private void RefreshAssetsLocation()
        {
            // The after chart reuses the same series names as the before chart, so the four shares
            // keep the same labels and order.
            this.ChartAfterCtl.ChartData = ChartDataAfter;
            this.ChartAfterCtl.SeriesName = SeriseName;
            this.ChartAfterCtl.Refresh();
        }
        #endregion
        #region 内部函数


        /// <summary>
        /// Key 0 holds the current allocation as four shares in the order stock, bond, cash, other.
        /// </summary>
        private Dictionary<int, List<double>> ChartData = new Dictionary<int, List<double>>();

        /// <summary>
        /// Key 0 holds the planned allocation in the same order; it is rebuilt from the saved plan
        /// or from the picked frontier point.
        /// </summary>
        private Dictionary<int, List<double>> ChartDataAfter = new Dictionary<int, List<double>>();

        private Dictionary<int, string> SeriseName = new Dictionary<int, string>();

        double[,] FrontierData = null;

        double AssetInvestReturn = double.NaN;
        double AssetInvestStd = double.NaN;

        double EssentialReturn = double.NaN;

        double FrontierBestX = double.NaN;
        double FrontierBestY = double.NaN;


        double RiskReturn = double.NaN;
        double RiskStd = double.NaN;
        double RiskFreeRate = double.NaN;

        /// <summary>
        /// One row per frontier point with at least three entries: stock, bond and cash shares.
        /// </summary>
        double[][] weight = null;

        XElement PlanData = null;
        double minStd;
        double maxStd;


        /// <summary>
        /// 初始化资产的当前配置以及规划后的配置
        /// </summary>
        /// <param name="stock"></param>
        /// <param name="bond"></param>
        /// <param name="cash"></param>
        /// <param name="other"></param>
        private void GetAssetsData(double stock, double bond, double cash, double other)
        {
            //规划前数据
            List<double> list = new List<double>();
            // The order stock, bond, cash, other must match the series names 0 to 3 added below.
            list.Add(stock);
            list.Add(bond);
            list.Add(cash);
            list.Add(other);

            if (ChartData != null)
            {
                ChartData.Clear();
                ChartData.Add(0, list);

                SeriseName.Clear();
                SeriseName.Add(0, "股票");
                SeriseName.Add(1, "债券");
                SeriseName.Add(2, "现金");
                SeriseName.Add(3, "其他");
            }

            //规划后数据
            if (ChartDataAfter != null)
            {
                ChartDataAfter.Clear();
                list = new List<double>();
                double stock1 = 0;
                double bond1 = 0;
                double cash1 = 0;
                double other1 = 0;
                // Any share whose element is missing from the saved plan stays at zero.
                if (PlanData != null)
                {
                    if (PlanData.Element("Stock") != null && PlanData.Element("Stock").Value != null)
                    {
                        stock1 = double.Parse(PlanData.Element("Stock").Value);
                    }
                    if (PlanData.Element("Bond") != null && PlanData.Element("Bond").Value != null)
                    {
                        bond1 = double.Parse(PlanData.Element("Bond").Value);
                    }
                    if (PlanData.Element("Cash") != null && PlanData.Element("Cash").Value != null)
                    {
                        cash1 = double.Parse(PlanData.Element("Cash").Value);
                    }
                    if (PlanData.Element("Other") != null && PlanData.Element("Other").Value != null)
                    {
                        other1 = double.Parse(PlanData.Element("Other").Value);
                    }
                }
                list.Add(stock1);
                list.Add(bond1);
                list.Add(cash1);
                list.Add(other1);

                if (weight != null)
                {
                    // Resetting to -1 first means no frontier point is selected unless a row
                    // matches the saved shares.
                    this.frontierCtl.CurrentDataPointIndex = -1;
                    int length = weight.Length;
                    if (length > 0)
                    {
                        for (int i = 0; i < length; ++i)
                        {
                            // Exact double equality is used, and the loop does not stop early, so
                            // when several rows match, the last one becomes the selected point.
                            if (weight[i][0] == stock1
                                && weight[i][1] == bond1
                                && weight[i][2] == cash1)
                            {
                                frontierCtl.CurrentDataPointIndex = i;
                            }
                        }
                    }
                }


                ChartDataAfter.Add(0, list);
            }

        }

        #endregion
    }
}
