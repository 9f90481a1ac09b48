/*
 * Draws an efficient-frontier chart in a WPF user control and lets the user pick a point on the
 * frontier. The frontier is drawn as an area, with the pre-plan asset point, a line from the
 * risk-free rate through the tangency point, the risk assessment point, a dashed crosshair on the
 * selected frontier row and a tolerance band between minStd and maxStd. Callers fill the public
 * fields with fractions and call Refresh, which clears the chart and redraws every series, scaling
 * each value by 100 to show it as a percent. DrawFrontier runs first because it sets YMin, YMax,
 * XMin and XMax, which the tangency line and the crosshair read afterwards. The slider and the
 * arrow-point click handlers move the crosshair by frontier row through CurrentDataPointIndex and
 * mark the frontier as modified.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using Visifire.Charts;
using Dratezo.FOF.Log;
using CFP.Utils;

namespace CFP.Modules.InvestPlan
{
    /// <summary>
    /// 有效前沿与规划前资产的收益率和波动风险
    /// </summary>
    public partial class FrontierCtl : UserControl
    {

        #region 属性
        /// <summary>
        /// Registered under the name ChartTitle with an empty default. Refresh copies it into
        /// cTitle only while cTitle is still empty, so later refreshes do not overwrite a title
        /// that is already shown.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("ChartTitle", typeof(string), typeof(FrontierCtl), new PropertyMetadata(""));

        public string ChartTitle
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }      


        /// <summary>
        /// Set to true by MovePoint and by slider moves once needModified is set. Within this class
        /// it is only cleared through the public setter.
        /// </summary>
        private bool _IsModified = false;
        /// <summary>
        /// 有效前沿是否被修改
        /// </summary>
        public bool IsModified
        {
            get { return _IsModified; }
            set { _IsModified = value; }
        }

        /// <summary>
        /// Rows hold [std, return] as fractions, so the row count is Length / 2. The axis getters
        /// take row 0 as the lowest point and the last row as the highest point, and slider values
        /// and CurrentDataPointIndex are row indices into this array.
        /// </summary>
        private double[,] _FrontierData;
        /// <summary>
        /// 有效前沿数据
        /// </summary>
        public double[,] FrontierData
        {
            get { return _FrontierData; }
            set
            {
                _FrontierData = value;
            }
        }


     
        /// <summary>
        /// 	规划前资产统计数据：x,y
        /// </summary>
        public double[,] InvestData;
        /// <summary>
        /// 最小波动风险
        /// </summary>
        public double minStd;
        /// <summary>
        /// 最大波动风险
        /// </summary>
        public double maxStd;
        /// <summary>
        /// Set to true each time the crosshair is placed on a frontier row. Nothing in this class
        /// sets it back to false.
        /// </summary>
        public bool isUpdateCurrentAssetsLocation;
        /// <summary>
        /// Recreated on every DrawBeforeInvest call, so it always refers to the point in the latest
        /// series.
        /// </summary>
        private DataPoint InvestDataPoint;
        /// <summary>
        /// 日常支出年化
        /// </summary>
        public double EssentialReturn = double.NaN;
        /// <summary>
        /// 有效前沿lastX,lastY
        /// </summary>
        public double FrontierBestX = double.NaN;
        public double FrontierBestY = double.NaN;
        /// <summary>
        /// X，Y风险测评结果
        /// </summary>
        public double RiskResult = double.NaN;
        /// <summary>
        /// The X value paired with RiskResult. While either one is NaN, DrawRisk adds no point, and
        /// the X axis getters fall back to the tangency point.
        /// </summary>
        public double RiskStd = double.NaN;
        /// <summary>
        /// 无风险收益率
        /// </summary>
        public double RiskFreeRate = double.NaN;
        /// <summary>
        /// X轴，Y轴，显示范围
        /// </summary>
        private double YMax = double.NaN;
        /// <summary>
        /// These limits stay NaN until DrawFrontier derives them from the axis limits it sets. XMin
        /// and YMin are the axis corner that the outer crosshair points are pinned to.
        /// </summary>
        private double YMin = double.NaN;
        private double XMax = double.NaN;
        private double XMin = double.NaN;
        /// <summary>
        /// 当前收益率与波动风险
        /// </summary>
        public double CurReturn = double.NaN;
        /// <summary>
        /// The starting crosshair position, as fractions. If either value is NaN, DrawMovePoint
        /// collapses all three crosshair points onto (XMin, YMin).
        /// </summary>
        public double CurStd = double.NaN;
        /// <summary>
        /// 当前所在点
        /// </summary>
        public int CurrentDataPointIndex = -1;

        /// <summary>
        /// The three points of the dashed crosshair. Point 0 sits on the bottom edge below the
        /// selected point, point 1 is the selected point, and point 2 sits on the left edge level
        /// with it. These are fields so that MovePoint and slider moves can reposition the points
        /// already in the series without rebuilding it.
        /// </summary>
        DataPoint MovePoint0 = new DataPoint();
        DataPoint MovePoint1 = new DataPoint();
        DataPoint MovePoint2 = new DataPoint();

        /// <summary>
        /// 标记是否停止移动
        /// </summary>
        private bool isStopMove = true;
        /// <summary>
        /// 第一次加载不能修改model数据
        /// </summary>
        private bool firstValuechanged = true;
        #endregion
        public FrontierCtl()
        {
            InitializeComponent();
            // Puts the legend named ChartLegend, which most series refer to, on the right side of
            // the chart.
            ChartLegend.HorizontalAlignment = HorizontalAlignment.Right;
            CurReturn = double.NaN;
            CurStd = double.NaN;
        }

        /// <summary>
        /// 刷新图表
        /// </summary>
        public void Refresh()
        {
            // Any exception from a drawing step is shown and logged here. The steps after it are
            // skipped, so the chart keeps whatever series were added before the failure.
            try
            {
                if (string.IsNullOrEmpty(cTitle.Text) && !string.IsNullOrEmpty(ChartTitle))
                {
                    cTitle.Text = this.ChartTitle;
                    cTitle.Visibility = Visibility.Visible;
                }
                // Every series is rebuilt on each refresh. The crosshair points are re-added as
                // the same DataPoint objects, with their values recomputed.
                thisChart.Series.Clear();
                if (FrontierData != null)
                {
                    // Length counts all elements, rows × 2. When FrontierData is null or empty,
                    // nothing is drawn and the slider is not reset.
                    int length = FrontierData.Length;
                    if (length > 0)
                    {
                        // Every series here shares this z-index except the tolerance band, which
                        // DrawMaxLost sets to 0 so that it stays underneath.
                        int zIndex = 10000;

                        // This must run first, because it sets the axis limits and the
                        // YMin/YMax/XMin/XMax fields that the following steps use.
                        DrawFrontier(this.FrontierData, "有效前沿", zIndex);

                        DrawBeforeInvest(InvestData, "规划前资产配置", zIndex);   //规划前在图中的描点

                        DrawFrontierBest("无风险利率", zIndex);    //切线

                        DrawRisk("测评结果", zIndex);

                        // This reads YMin and XMin as set by DrawFrontier above. If those are
                        // still NaN, the crosshair points get NaN coordinates.
                        DrawMovePoint();

                        DrawMaxLost();

                        // This runs last. It sets the slider range to the frontier rows and
                        // restores the slider to CurrentDataPointIndex when that index is in
                        // range.
                        this.InitializeSlider();
                    }
                }
            }
            catch (Exception ex)
            {
                VeldedexExtension.ShowDebugException(ex);
                Logger.GetLogger().Error(ex);
            }
        }




        /// <summary>
        /// 绘制有效前沿
        /// </summary>
        /// <param name="SeriesName"></param>
        private void DrawFrontier(double[,] lineData, string SeriesName, int zIndex)
        {

            #region 判断线性图和线性面有效前沿应画线性面
            DataSeries ds = new DataSeries();
            ds.RenderAs = RenderAs.Area;
            ds.Bevel = false;
            ds.LegendText = SeriesName;
            ds.Legend = "ChartLegend";
            ds.ZIndex = zIndex;
            // In the chart library's tooltip template, #YValue and #XValue are replaced by the
            // point's values, which are already in percent.
            ds.ToolTipText = "收益率#YValue%,标准差#XValue%";
            ds.MarkerEnabled = false;
            ds.MarkerSize = 0;
            ds.Opacity = 0.9;
            #endregion

            #region 绘图
            // Each row holds two values, [std, return], so 40 elements give 20 points.
            int numOfData = lineData.Length / 2;
            if (lineData != null && numOfData > 0)
            {
                for (int i = 0; i < numOfData; i++)
                {
                    DataPoint dataPoint = new DataPoint();
                    // Fractions are scaled to percent, so a row [0.12, 0.065] becomes the point
                    // X=12, Y=6.5.
                    dataPoint.YValue = lineData[i, 1] * 100;
                    dataPoint.XValue = lineData[i, 0] * 100;
                    dataPoint.MarkerEnabled = false;        //数据点不显示
                    dataPoint.MarkerScale = 0;

                    // Rows with a NaN value are skipped. The area can then have fewer points than
                    // FrontierData has rows, while the slider still indexes the rows.
                    if (!double.IsNaN(dataPoint.YValue) && !double.IsNaN((double)dataPoint.XValue))
                    {
                        ds.DataPoints.Add(dataPoint);        //画曲线加入的点
                    }
                }
                #region 赋值坐标轴
                // The Y range spans the risk result, the tangency return, the risk-free rate, the
                // pre-plan return and the frontier ends, so every drawn point fits.
                double min = GetYMinimum();
                if (!double.IsNaN(min))
                {
                    // The Y axis minimum is rounded down to a whole percent: -0.0234 gives -2.34,
                    // then -3, so the axis starts below the lowest point.
                    min = Math.Round(min * 100, 2);
                    AxexY.AxisMinimum = Math.Floor(min);
                    YMin = Convert.ToDouble(AxexY.AxisMinimum);

                    double max = GetYMaximum();
                    if (!double.IsNaN(max))
                    {
                        // The cast truncates toward zero, and the +1 then lifts the top past the
                        // highest value: 0.0857 gives 8.57, then 8, then 9. The maximum is set
                        // only when a minimum was found.
                        AxexY.AxisMaximum = ((int)(max * 100)) + 1;
                        YMax = (int)(max * 100) + 1;
                    }
                }
                // NaN propagates through the Get*Minimum comparisons, because every comparison
                // with NaN is false. A risk result left at NaN gives way to the tangency point, but
                // with both NaN the NaN can survive and leave XMin as NaN, and DrawMovePoint and
                // DrawArrow use that value.
                double minX = GetXMinimum() * 100;
                // The comparisons with MaxValue and MinValue screen out those values where they
                // are used to mean "no value".
                if (!double.IsNaN(minX) && minX != double.MaxValue && minX != double.MinValue)
                {
                    // The cast truncates toward zero, so a negative value needs the extra −1 to
                    // land below it: −2.3 gives −3, while 2.7 gives 2. Either way, the axis starts
                    // at a whole percent at or below the smallest X.
                    if (minX < 0)
                    {
                        AxexX.AxisMinimum = (int)minX - 1;
                    }
                    else
                    {
                        AxexX.AxisMinimum = (int)minX;
                    }
                    XMin = Convert.ToDouble(AxexX.AxisMinimum);
                }
                double maxX = GetXMaximum() * 100;
                if (!double.IsNaN(maxX) && maxX != double.MaxValue && maxX != double.MinValue)
                {
                    // Unlike the other three limits, the X maximum is not rounded; it is the
                    // largest X exactly.
                    AxexX.AxisMaximum = maxX;
                    XMax = Convert.ToDouble(AxexX.AxisMaximum);
                }
                #endregion
                    try
                {
                    if (ds != null && ds.DataPoints != null && ds.DataPoints.Count > 0)
                    {
                        // The series is added only when it has at least one point. Any failure
                        // while adding it is swallowed, so the remaining steps still run.
                        thisChart.Series.Add(ds);
                    }
                }
                catch { }
            }
            #endregion
        }



        /// <summary>
        /// 绘制规划前点
        /// </summary>
        /// <param name="SeriesName"></param>
        /// <param name="zIndex"></param>
        private void DrawBeforeInvest(double[,] lineData, string SeriesName, int zIndex)
        {

            #region 判断线性图和线性面有效前沿应画线性面
            DataSeries ds = new DataSeries();
            ds.RenderAs = RenderAs.Point;
            ds.Bevel = false;
            ds.LegendText = SeriesName;
            ds.Legend = "ChartLegend";
            ds.ZIndex = zIndex;
            ds.ToolTipText = "收益率#YValue%,标准差#XValue%";
            ds.LabelStyle = LabelStyles.Inside;
            #endregion

            #region 绘图
            if (lineData != null && lineData.Length > 0)
            {

                // A fresh point is created on each call. Only the first InvestData row is plotted.
                InvestDataPoint = new DataPoint();

                // MinValue and MaxValue in either coordinate mean "no value", and in that case the
                // point is left out of the series.
                if (lineData[0, 1] != double.MinValue && lineData[0, 1] != double.MaxValue && lineData[0, 0] != double.MinValue && lineData[0, 0] != double.MaxValue)
                {
                    InvestDataPoint.YValue = lineData[0, 1] * 100;
                    InvestDataPoint.XValue = lineData[0, 0] * 100;
                    InvestDataPoint.Color = Brushes.Red;

                    ds.DataPoints.Add(InvestDataPoint);        //画曲线加入的点
                }

                // The series is added only when the point's coordinates are numbers and it holds
                // at least one point.
                if (!double.IsNaN(InvestDataPoint.YValue) && !double.IsNaN((double)InvestDataPoint.XValue))
                {
                    try
                    {
                        if (ds != null && ds.DataPoints != null && ds.DataPoints.Count > 0)
                        {
                            thisChart.Series.Add(ds);
                        }
                    }
                    catch { }
                }


            }
            #endregion

            #region 当前波动风险收益
            // This reads the InvestData field, the same array that Refresh passes as lineData, and
            // shows it to two decimals: [0.0812, 0.045] gives "8.12%" and "4.5%".
            label_std.Content = string.Format("{0}%", Math.Round(InvestData[0, 0] * 100, 2).ToString());
            label_return.Content = string.Format("{0}%", Math.Round(InvestData[0, 1] * 100, 2).ToString());
            #endregion
        }



        /// <summary>
        /// 画必要收益率
        /// </summary>
        /// <param name="lineData"></param>
        /// <param name="SeriesName"></param>
        /// <param name="zIndex"></param>
        private void DrawEssentialReturn(double lineData, string SeriesName, int zIndex)
        {
            #region 判断线性图和线性面有效前沿应画线性面
            DataSeries ds = new DataSeries();
            ds.RenderAs = RenderAs.Spline;
            ds.Bevel = false;
            ds.LegendText = SeriesName;
            ds.Legend = "ChartLegend";
            ds.ToolTipText = "收益率#YValue%,标准差#XValue%";
            ds.ZIndex = zIndex;
            #endregion
            // EssentialReturn must be positive; NaN fails this comparison, so the default NaN
            // draws nothing.
            if (FrontierData != null && FrontierData.Length > 0 && EssentialReturn > 0)
            {
                // Draws a horizontal line at the EssentialReturn level, with one point under each
                // frontier row's std.
                for (int i = 0; i < FrontierData.Length / 2; i++)
                {
                    DataPoint dataPoint = new DataPoint();
                    dataPoint.YValue = Math.Round(EssentialReturn * 100, 2);
                    dataPoint.XValue = Math.Round(FrontierData[i, 0] * 100, 2);
                    ds.DataPoints.Add(dataPoint);
                }
                try
                {
                    if (ds != null && ds.DataPoints != null && ds.DataPoints.Count > 0)
                    {
                        thisChart.Series.Add(ds);
                    }
                }
                catch { }
            }

        }



        /// <summary>
        /// 画无波动风险并且参与量化配置部分的市场最优资产组合点
        /// </summary>
        /// <param name="SeriesName"></param>
        /// <param name="zIndex"></param>
        private void DrawFrontierBest(string SeriesName, int zIndex)
        {

            #region 判断暂无风险点
            DataSeries ds = new DataSeries();
            ds.RenderAs = RenderAs.Spline;
            ds.Bevel = false;
            ds.LegendText = SeriesName;
            ds.Legend = "ChartLegend";
            ds.ToolTipText = "收益率#YValue%,标准差#XValue%";
            ds.ZIndex = zIndex;
            ds.LineThickness = 1;
            ds.MarkerEnabled = false;
            #endregion


            #region 无风险利率图形
            // The line starts at (0, risk-free rate). When the axis minimums are known, that start
            // is moved to the left edge XMin.
            DataPoint point1 = new DataPoint();
            point1.YValue = RiskFreeRate * 100;
            point1.XValue = 0;
            double minX = GetXMinimum() * 100;
            double minY = GetYMinimum() * 100;
            if (!double.IsNaN(minX) && !double.IsNaN(minY))
            {
                if (minX < 0)
                {
                    minX = (int)minX - 1;
                }
                else
                {
                    minX = (int)minX;
                }
                // The slope (bestY − Rf) / bestX times XMin gives the rise at the left edge. With
                // Rf = 3%, best = (10%, 8%) and XMin = 2, the slope is 0.5 and the start point
                // becomes (2, 4).
                double tan = XMin * (FrontierBestY * 100 - RiskFreeRate * 100) / (FrontierBestX * 100);
                point1.YValue = tan + RiskFreeRate * 100;
                point1.XValue = XMin;
            }
            // If XMin is still NaN, the start point is not added, and the line begins at the
            // tangency point.
            if (!double.IsNaN(point1.YValue) && !double.IsNaN((double)point1.XValue))
            {
                ds.DataPoints.Add(point1);
            }


            // The tangency point is drawn with an enlarged blue marker. It is left out when either
            // FrontierBest value is NaN.
            DataPoint point2 = new DataPoint();
            point2.YValue = FrontierBestY * 100;
            point2.XValue = FrontierBestX * 100;
            point2.MarkerEnabled = true;
            point2.MarkerColor = Brushes.Blue;
            point2.MarkerScale = 4;
            if (!double.IsNaN(point2.YValue) && !double.IsNaN((double)point2.XValue))
            {
                ds.DataPoints.Add(point2);
            }

            DataPoint dataPoint = new DataPoint();
            if (!double.IsNaN(minY))
            {
                dataPoint.YValue = YMax;
                double tan = XMin * (FrontierBestY * 100 - RiskFreeRate * 100) / (FrontierBestX * 100);
                // This extends the line to the top edge YMax, solving for its X as bestX × (YMax −
                // Rf) / (bestY − Rf). With YMax = 10, Rf = 3 and best = (10, 8), X = 10 × 7 / 5 =
                // 14.
                dataPoint.XValue = FrontierBestX * 100 * (YMax - RiskFreeRate * 100) / (FrontierBestY * 100 - RiskFreeRate * 100);
                if (!double.IsNaN(dataPoint.YValue) && !double.IsNaN((double)dataPoint.XValue))
                {
                    ds.DataPoints.Add(dataPoint);
                }
            }

            // The line can hold up to three points: the left-edge start, the tangency point, and
            // the point where it meets the top edge.
            try
            {
                if (ds != null && ds.DataPoints != null && ds.DataPoints.Count > 0)
                {
                    thisChart.Series.Add(ds);
                }
            }
            catch { }
            #endregion

        }


        /// <summary>
        /// 有效前沿内部量化风险测评点
        /// </summary>
        private void DrawRisk(string SeriesName, int zIndex)
        {
            try
            {
                #region 判断用户测评风险
                // A single green point at (RiskStd, RiskResult) in percent. The outer catch
                // ensures that a failure here never stops Refresh.
                DataSeries ds = new DataSeries();
                ds.RenderAs = RenderAs.Point;
                ds.Bevel = false;
                ds.LegendText = SeriesName;
                ds.Legend = "ChartLegend";
                ds.ToolTipText = "收益率#YValue%,标准差#XValue%";
                ds.ZIndex = zIndex;
                DataPoint dataPoint = new DataPoint();
                dataPoint.YValue = RiskResult * 100;
                dataPoint.XValue = RiskStd * 100;
                dataPoint.Color = Brushes.Green;
                ds.DataPoints.Add(dataPoint);

                // The series is attached only when both coordinates are numbers, so a missing
                // assessment draws nothing.
                if (!double.IsNaN(dataPoint.YValue) && !double.IsNaN((double)dataPoint.XValue))
                {
                    try
                    {
                        if (ds != null && ds.DataPoints != null && ds.DataPoints.Count > 0)
                        {
                            thisChart.Series.Add(ds);
                        }
                    }
                    catch { }
                }
                #endregion
            }
            catch { }
        }

        /// <summary>
        /// 绘制指向客户测评点的拉伸风险线
        /// </summary>
        private void DrawMovePoint()
        {
            try
            {
                // Selection is enabled and the series has no legend entry. The three points form a
                // dashed path from the bottom edge up to the point, then across to the left edge.
                DataSeries ds = new DataSeries();
                ds.RenderAs = RenderAs.Spline;
                ds.Bevel = false;
                ds.LineThickness = 1;
                ds.LineStyle = LineStyles.Dashed;
                ds.SelectionEnabled = true;
                ds.ShowInLegend = false;
                // With a known current position, point 0 drops straight down from it to YMin.
                // Otherwise all three points sit at the corner (XMin, YMin).
                if (!double.IsNaN(CurStd) && !double.IsNaN(CurReturn))
                {
                    MovePoint0.YValue = YMin;
                    MovePoint0.XValue = CurStd * 100;
                }
                else
                {
                    MovePoint0.YValue = YMin;
                    MovePoint0.XValue = XMin;
                }
                MovePoint0.MarkerSize = 8;
                MovePoint0.MarkerType = MarkerTypes.Circle;
                ds.DataPoints.Add(MovePoint0);

                if (!double.IsNaN(CurStd) && !double.IsNaN(CurReturn))
                {
                    MovePoint1.YValue = CurReturn * 100;
                    MovePoint1.XValue = CurStd * 100;
                }
                else
                {
                    MovePoint1.YValue = YMin;
                    MovePoint1.XValue = XMin;
                }
                MovePoint1.MarkerScale = 4;
                ds.DataPoints.Add(MovePoint1);

                if (!double.IsNaN(CurStd) && !double.IsNaN(CurReturn))
                {
                    MovePoint2.YValue = CurReturn * 100;
                    MovePoint2.XValue = XMin;
                }
                else
                {
                    MovePoint2.YValue = YMin;
                    MovePoint2.XValue = XMin;
                }
                MovePoint2.MarkerEnabled = false;
                ds.DataPoints.Add(MovePoint2);
                ds.Color = Brushes.AliceBlue;
                ds.ToolTipText = "收益率#YValue%,标准差#XValue%";
                thisChart.Series.Add(ds);
                // Turns off the chart's second legend. If the chart has fewer than two legends,
                // this throws into the catch below, after the series has already been added.
                thisChart.Legends[1].Enabled = false;

                #region 当前X，Y坐标
                // The labels change only when a current position is known; otherwise they keep
                // their previous text.
                if (!double.IsNaN(CurStd) && !double.IsNaN(CurReturn))
                {
                    label_return2.Content = string.Format("{0}%", Math.Round(CurReturn * 100, 2));
                    label_std2.Content = string.Format("{0}%", Math.Round(CurStd * 100, 2));
                }
                #endregion
            }
            catch
            { }
        }


        /// <summary>
        /// 绘制用户测评风险容忍度
        /// </summary>
        private void DrawMaxLost()
        {
            #region 用户测评风险区间
            try
            {
                DataSeries ds = new DataSeries();
                ds.RenderAs = RenderAs.Area;
                ds.Bevel = false;
                ds.Color = Brushes.Green;
                ds.LegendText = "风险容忍区";
                ds.Legend = "ChartLegend";
                ds.ToolTipText = "收益率#YValue%,标准差#XValue%";
                // Z-index 0 puts the band below the frontier and the other series, which use
                // 10000.
                ds.ZIndex = 0;
                ds.Opacity = 0.9;
                // MinValue and MaxValue mean "no range", and the method then returns without
                // drawing. NaN values are not screened here.
                if (minStd == double.MaxValue || minStd == double.MinValue || maxStd == double.MinValue || maxStd == double.MaxValue)
                {
                    return;
                }
                // Two points at the top Y value, one at minStd and one at maxStd. Rendered as an
                // area, they shade the column between the two stds. This uses the raw maximum, not
                // the rounded YMax.
                double tmpYAxisMax = GetYMaximum() * 100;


                DataPoint dataPoint = new DataPoint();
                dataPoint.YValue = tmpYAxisMax;
                dataPoint.XValue = minStd * 100;
                ds.DataPoints.Add(dataPoint);

                dataPoint = new DataPoint();
                dataPoint.YValue = tmpYAxisMax;
                dataPoint.XValue = maxStd * 100;
                ds.DataPoints.Add(dataPoint);
                try
                {
                    if (ds != null && ds.DataPoints != null && ds.DataPoints.Count > 0)
                    {
                        thisChart.Series.Add(ds);
                    }
                }
                catch { }
            }
            catch { }
            #endregion
        }

        /// <summary>
        /// 绘制滑动条
        /// </summary>
        private void DrawArrow()
        {
            // Adds two orange circles one percent above the bottom edge, at XMin and XMax.
            // Pressing the mouse on one steps the crosshair one row left or right.
            isStopMove = true;
            DataSeries ds = new DataSeries();
            ds.RenderAs = RenderAs.Point;
            ds.Bevel = false;
            ds.ShowInLegend = false;
            DataPoint dataPointLeft = new DataPoint();
            dataPointLeft.YValue = YMin + 1;
            dataPointLeft.XValue = XMin;
            dataPointLeft.MarkerSize = 15;
            dataPointLeft.MarkerType = MarkerTypes.Circle;
            dataPointLeft.Color = Brushes.Orange;
            dataPointLeft.MarkerBorderColor = Brushes.Orange;
            dataPointLeft.MouseLeftButtonDown += DataPointMouseLeftButtonDownLeft;
            dataPointLeft.MouseLeftButtonUp += DataPointMouseLeftButtonUp;
            dataPointLeft.ToolTipText = "点击向左移动";
            ds.DataPoints.Add(dataPointLeft);

            DataPoint dataPointRight = new DataPoint();
            dataPointRight.YValue = YMin + 1;
            dataPointRight.XValue = XMax;
            dataPointRight.MarkerSize = 15;
            dataPointRight.MarkerType = MarkerTypes.Circle;
            dataPointRight.Color = Brushes.Orange;
            dataPointRight.MarkerBorderColor = Brushes.Orange;
            dataPointRight.MouseLeftButtonDown += DataPointMouseLeftButtonDownRight;
            dataPointRight.MouseLeftButtonUp += DataPointMouseLeftButtonUp;
            dataPointRight.ToolTipText = "点击向右移动";
            ds.DataPoints.Add(dataPointRight);

            try
            {
                if (ds != null && ds.DataPoints != null && ds.DataPoints.Count > 0)
                {
                    thisChart.Series.Add(ds);
                }
            }
            catch { }


            // Places the crosshair on CurrentDataPointIndex. A value of -1 leaves it where it is,
            // because negative indices are ignored.
            InitMovedPoint(CurrentDataPointIndex);

        }

        /// <summary>
        /// 鼠标弹起控制点停止移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void DataPointMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Only mouse-down and mouse-up write this flag.
            isStopMove = true;


        }


        public void DataPointMouseLeftButtonDownLeft(object sender, MouseButtonEventArgs e)
        {
            if (sender == null)
            {
                return;
            }
            DataPoint dataPoint = (DataPoint)sender;
            isStopMove = false;
            if (dataPoint != null && FrontierData != null)
            {
                int length = FrontierData.Length / 2;
                // Each press moves one row to the left and stops at row 0. No repeat happens while
                // the button is held.
                if (CurrentDataPointIndex > 0)
                {
                    CurrentDataPointIndex--;
                    MovePoint(CurrentDataPointIndex);
                }
            }
        }

        /// <summary>
        /// 控制点向右移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void DataPointMouseLeftButtonDownRight(object sender, MouseButtonEventArgs e)
        {

            if (sender == null)
            {
                return;
            }
            DataPoint dataPoint = (DataPoint)sender;
            isStopMove = false;
            if (dataPoint != null && FrontierData != null)
            {
                int length = FrontierData.Length / 2;
                // Each press moves one row to the right and stops at the last row, Length / 2 − 1.
                if (CurrentDataPointIndex < length - 1)
                {
                    CurrentDataPointIndex++;
                    MovePoint(CurrentDataPointIndex);
                }
            }
        }

        /// <summary>
        /// Moves the existing crosshair points onto the given frontier row and updates the labels.
        /// Unlike InitMovedPoint, it always marks the frontier as modified.
        /// </summary>
        public void MovePoint(int index)
        {
            if (FrontierData != null)
            {
                int numberoOfFrontier = FrontierData.Length / 2;
                // Negative indices are ignored, so the crosshair stays where it was.
                if (index >= 0 && index <= numberoOfFrontier)
                {
                    MovePoint1.YValue = FrontierData[index, 1] * 100;
                    MovePoint1.XValue = FrontierData[index, 0] * 100;

                    MovePoint0.YValue = YMin;
                    MovePoint0.XValue = FrontierData[index, 0] * 100;

                    MovePoint2.YValue = FrontierData[index, 1] * 100;
                    MovePoint2.XValue = XMin;
                    CurrentDataPointIndex = index;
                    isUpdateCurrentAssetsLocation = true;
                    #region 当前X，Y坐标
                    // Each label is updated only when its own value is a number, so one label can
                    // change while the other keeps older text.
                    if (!double.IsNaN(FrontierData[index, 1]))
                    {
                        label_return2.Content = string.Format("{0}%", Math.Round(FrontierData[index, 1] * 100, 2));
                    }
                    if (!double.IsNaN(FrontierData[index, 0]))
                    {
                        label_std2.Content = string.Format("{0}%", Math.Round(FrontierData[index, 0] * 100, 2));
                    }
                    #endregion
                    // needModified is set just before it is tested, so every call that gets this
                    // far sets _IsModified.
                    needModified = true;
                    if (needModified)
                    {
                        _IsModified = true;
                    }
                }
            }
        }
        /// <summary>
        /// Places the crosshair the same way MovePoint does, but does not set _IsModified. Because
        /// it sets needModified, the next slider change will mark the frontier as modified.
        /// </summary>
        public void InitMovedPoint(int index)
        {
            if (FrontierData != null)
            {
                int numberoOfFrontier = FrontierData.Length / 2;
                if (index >= 0 && index <= numberoOfFrontier)
                {
                    MovePoint1.YValue = FrontierData[index, 1] * 100;
                    MovePoint1.XValue = FrontierData[index, 0] * 100;

                    MovePoint0.YValue = YMin;
                    MovePoint0.XValue = FrontierData[index, 0] * 100;

                    MovePoint2.YValue = FrontierData[index, 1] * 100;
                    MovePoint2.XValue = XMin;
                    CurrentDataPointIndex = index;
                    isUpdateCurrentAssetsLocation = true;
                    #region 当前X，Y坐标
                    if (!double.IsNaN(FrontierData[index, 1]))
                    {
                        label_return2.Content = string.Format("{0}%", Math.Round(FrontierData[index, 1] * 100, 2));
                    }
                    if (!double.IsNaN(FrontierData[index, 0]))
                    {
                        label_std2.Content = string.Format("{0}%", Math.Round(FrontierData[index, 0] * 100, 2));
                    }
                    #endregion
                    needModified = true;
                }
            }
        }




        /// <summary>
        /// 获取坐标轴Y轴最小值
        /// </summary>
        /// <returns></returns>
        private double GetYMinimum()
        {
            double yMinimum = double.NaN;
            // The minimum starts from the lesser of the risk result and the tangency return (the
            // tangency return alone while there is no risk result). Each later value only lowers
            // it; the first frontier row is taken as the lowest return.
            if (RiskResult > FrontierBestY || double.IsNaN(RiskResult))
            {
                yMinimum = FrontierBestY;
            }
            else
            {
                yMinimum = RiskResult;
            }
            // Including the risk-free rate keeps the start of the tangency line within the Y
            // range.
            if (yMinimum > RiskFreeRate)
            {
                yMinimum = RiskFreeRate;
            }
            // Length > 1 requires the first row to hold both of its values. Index [0, 1] is the
            // pre-plan return.
            if (InvestData != null && InvestData.Length > 1 && yMinimum > InvestData[0, 1])
            {
                yMinimum = InvestData[0, 1];
            }

            if (FrontierData != null && FrontierData.Length > 1)
            {
                if (yMinimum > FrontierData[0, 1])
                {
                    yMinimum = FrontierData[0, 1];
                }
            }
            return yMinimum;
        }


        /// <summary>
        /// 获取坐标轴Y轴最大值
        /// </summary>
        /// <returns></returns>
        private double GetYMaximum()
        {
            double yMaximum = double.NaN;
            // Mirrors GetYMinimum: it starts from the larger of the risk result and the tangency
            // return, and each later value can only raise it.
            if (RiskResult < FrontierBestY || double.IsNaN(RiskResult))
            {
                yMaximum = FrontierBestY;
            }
            else
            {
                yMaximum = RiskResult;
            }
            if (yMaximum < RiskFreeRate)
            {
                yMaximum = RiskFreeRate;
            }
            if (InvestData != null && InvestData.Length > 1 && yMaximum < InvestData[0, 1])
            {
                yMaximum = InvestData[0, 1];
            }

            #region 控制前沿最大Y值
            // The last frontier row is taken as the highest return.
            int length = FrontierData.Length / 2;
            if (FrontierData != null && length > 0)
            {
                if (yMaximum < FrontierData[length - 1, 1])
                {
                    yMaximum = FrontierData[length - 1, 1];
                }
            }
            #endregion
            return yMaximum;
        }


        /// <summary>
        /// X坐标的最小值
        /// </summary>
        /// <returns></returns>
        private double GetXMinimum()
        {
            double xMin = double.NaN;
            // The risk-free rate does not affect the X range; the tangency line's start is placed
            // at XMin instead.
            if (RiskStd > FrontierBestX || double.IsNaN(RiskStd))
            {
                xMin = FrontierBestX;
            }
            else
            {
                xMin = RiskStd;
            }
            // Index [0, 0] is the pre-plan std, and it can only lower the minimum.
            if (InvestData != null && InvestData.Length > 1 && xMin > InvestData[0, 0])
            {
                xMin = InvestData[0, 0];
            }
            if (FrontierData != null && FrontierData.Length > 1 && xMin > FrontierData[0, 0])
            {
                xMin = FrontierData[0, 0];
            }
            return xMin;
        }

        /// <summary>
        ///  获取坐标轴X轴最大值
        /// </summary>
        /// <returns></returns>
        private double GetXMaximum()
        {
            double xMax = double.NaN;
            // It starts from the larger of RiskStd and the tangency std; a NaN RiskStd gives way
            // to the tangency std.
            if (RiskStd < FrontierBestX || double.IsNaN(RiskStd))
            {
                xMax = FrontierBestX;
            }
            else
            {
                xMax = RiskStd;
            }
            if (InvestData != null && InvestData.Length > 1 && xMax < InvestData[0, 0])
            {
                xMax = InvestData[0, 0];
            }

            #region 控制前沿最大X值
            // The last frontier row is taken as the largest std.
            int length = FrontierData.Length / 2;
            if (FrontierData != null && length > 0)
            {
                if (xMax < FrontierData[length - 1, 0])
                {
                    xMax = FrontierData[length - 1, 0];
                }
            }
            #endregion
            return xMax;
        }



        /// <summary>
        /// Cleared by InitializeSlider and set by any crosshair placement. A slider change sets
        /// _IsModified only if needModified was already set before that change.
        /// </summary>
        private bool needModified = false;
        private void slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // While InitializeSlider is resetting the range and the value to 0, this flag is true,
            // so those changes do not move the crosshair.
            if (firstValuechanged)
            {
                return;
            }
            // This check runs before the move. The first slider change after initialization, which
            // restores CurrentDataPointIndex, only sets needModified; the user's next move is what
            // sets _IsModified.
            if (needModified)
            {
                _IsModified = true;
            }
            // The value is truncated to a row index, so 3.7 selects row 3.
            int index = (int)slider.Value;
            if (FrontierData != null)
            {
                int numberoOfFrontier = FrontierData.Length / 2;
                if (index >= 0 && index <= numberoOfFrontier)
                {
                    MovePoint1.YValue = FrontierData[index, 1] * 100;
                    MovePoint1.XValue = FrontierData[index, 0] * 100;

                    MovePoint0.YValue = YMin;
                    MovePoint0.XValue = FrontierData[index, 0] * 100;

                    MovePoint2.YValue = FrontierData[index, 1] * 100;
                    MovePoint2.XValue = XMin;
                    CurrentDataPointIndex = index;
                    isUpdateCurrentAssetsLocation = true;
                    #region 当前X，Y坐标
                    if (!double.IsNaN(FrontierData[index, 1]))
                    {
                        label_return2.Content = string.Format("{0}%", Math.Round(FrontierData[index, 1] * 100, 2));
                    }
                    if (!double.IsNaN(FrontierData[index, 0]))
                    {
                        label_std2.Content = string.Format("{0}%", Math.Round(FrontierData[index, 0] * 100, 2));
                    }
                    #endregion
                    needModified = true;
                }
            }
        }


        /// <summary>
        /// 初始化滑块当前Value,range
        /// </summary>
        private void InitializeSlider()
        {
            // These flags are reset first, so the slider value changes below are not counted as
            // user edits.
            firstValuechanged = true;
            needModified = false;
            if (FrontierData != null)
            {
                // numberOfStd is the element count, not the row count.
                int numberOfStd = FrontierData.Length;
                if (numberOfStd > 1)
                {
                    slider.Minimum = 0;
                    // With 40 elements there are 20 rows, so the range is 0–19. firstValuechanged
                    // is cleared only after the range and the value 0 have been set.
                    slider.Maximum = numberOfStd / 2 - 1;
                    slider.Value = 0;
                    firstValuechanged = false;
                }
                // The default of -1 is out of range, so the slider stays at row 0. An in-range
                // index is restored, and that change does pass through slider_ValueChanged.
                if (CurrentDataPointIndex <= slider.Maximum && CurrentDataPointIndex >= slider.Minimum)
                {
                    slider.Value = CurrentDataPointIndex;
                }
            }
        }


        /// <summary>
        /// 获得规划前当前点位置
        /// </summary>
        /// <returns></returns>
        private int GetIndex()
        {
            // Returns -1 when there is no pre-plan row or the frontier has fewer than two rows.
            int index = -1;
            if (InvestData != null && InvestData.Length > 1)
            {
                double x = InvestData[0, 0];
                if (FrontierData != null)
                {
                    int length = FrontierData.Length / 2;
                    if (length > 1)       //至少应有最大最小值
                    {
                        // Holds the distance between the pre-plan std and each frontier row's std.
                        double[] distances = new double[length];
                        for (int i = 0; i < length; i++)
                        {
                            double xi = FrontierData[i, 0];
                            double distance = Math.Abs(x - xi);
                            distances[i] = distance;
                        }
                        double minDistance = distances[0];
                        index = 0;
                        // index starts at 0 and increases by one each time a distance exceeds the
                        // running value, which then takes that distance.
                        for (int j = 0; j < length; j++)
                        {
                            if (minDistance < distances[j])
                            {
                                minDistance = distances[j];
                                index++;
                            }
                        }
                    }
                }
            }
            return index;
        }
    }
}
