/*
 * Draws one or more age-based series, or a single pie, on a Visifire chart from the ChartData and
 * SeriesName dictionaries, which share integer keys. Callers fill those dictionaries and the
 * display properties, then call Refresh, which clears the chart and passes each matching series to
 * RenderChartData. The overload with an age range draws only points whose age falls inside that
 * range. Each list position stands for one year, so position i is plotted at the client's current
 * age plus i. A pie takes its slices from ChartData entry 0 and its slice labels from SeriesName,
 * keyed by slice position.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Dratezo.FOF.Log;
using Visifire.Charts;
using CFP.Utils;
using System.Text;

namespace CFP.Modules.PlanCommon
{
    public partial class FutureCashChartCtl : UserControl
    {
        /// <summary>
        /// Registered as ChartTitle; Refresh copies it into the title text block only while that
        /// block is still empty.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("ChartTitle", typeof(string), typeof(FutureCashChartCtl), new PropertyMetadata(""));

        public string ChartTitle
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// Applied to the chart's View3D each time a non-pie series is rendered.
        /// </summary>
        private bool _show3D;
        public Boolean Show3D
        {
            get { return _show3D; }
            set { _show3D = value; }
        }

        /// <summary>
        /// Pie sends Refresh down the pie path; any other value draws line and area series, with
        /// the type chosen per series key.
        /// </summary>
        private RenderAs _RenderType = RenderAs.Line;
        internal RenderAs RenderType
        {
            get { return _RenderType; }
            set { _RenderType = value; }
        }

        /// <summary>
        /// When set, area series are drawn at 0.6 opacity.
        /// </summary>
        private bool _SetOpacity;
        public bool SetOpacity
        {
            get { return _SetOpacity; }
            set { _SetOpacity = value; }
        }

        /// <summary>
        /// Series data keyed by series index; each list holds one value per year starting at the
        /// client's current age. Setting it to null makes both Refresh methods clear the chart and
        /// stop.
        /// </summary>
        private Dictionary<int, List<double>> _ChartData = new Dictionary<int, List<double>>();
        public Dictionary<int, List<double>> ChartData
        {
            get { return _ChartData; }
            set { _ChartData = value; }
        }


        /// <summary>
        /// Legend names keyed like ChartData; only keys present in both dictionaries are drawn. For
        /// a pie the keys are slice positions instead.
        /// </summary>
        Dictionary<int, string> _SeriesName = new Dictionary<int, string>();
        public Dictionary<int, string> SeriesName
        {
            get { return _SeriesName; }
            set { _SeriesName = value; }
        }

        public FutureCashChartCtl()
        {
            InitializeComponent();
        }

        internal void Refresh()
        {
            // The title is set only once; a later change to ChartTitle does not replace text
            // already shown.
            if (string.IsNullOrEmpty(cTitle.Text) && !string.IsNullOrEmpty(this.ChartTitle))
            {
                cTitle.Text = this.ChartTitle;
                cTitle.Visibility = System.Windows.Visibility.Visible;
            }

            // Existing series are removed first so repeated refreshes don't stack duplicate
            // series.
            this.thisChart.Series.Clear();
            if (_ChartData == null)
            {
                return;
            }
            try
            {
                if (this._RenderType != RenderAs.Pie)
                {
                    if (SeriesName != null && SeriesName.Count > 0)
                    {
                        int count = 0;
                        // Series are drawn in the dictionary's enumeration order, and count rises
                        // only for drawn series, so ZIndex grows by 100 per drawn series. For
                        // example, names for keys 0, 1 and 2 with data only for 0 and 2 draw key 0
                        // as an area at ZIndex 0 and key 2 as a line at ZIndex 100.
                        foreach (KeyValuePair<int, string> item in SeriesName)
                        {
                            int index = item.Key;
                            string seName = item.Value;
                            if (_ChartData.ContainsKey(index))
                            {
                                List<double> lineData = _ChartData[index];
                                // Keys above zero become lines; key 0 and any negative key become
                                // areas.
                                RenderAs rs = index > 0 ? RenderAs.Line : RenderAs.Area;
                                RenderChartData(lineData, seName, 100 * count, rs);
                                count++;
                            }
                        }
                    }
                }
                else if (_RenderType == RenderAs.Pie && _ChartData != null)
                {
                    if (_ChartData.ContainsKey(0))
                    {
                        List<double> lineData = _ChartData[0];
                        RenderChartData(lineData, "", 0, _RenderType);
                    }
                    else
                    {
                        // Without entry 0 the pie is rendered with no data, which still applies
                        // the pie size and legend layout but adds no series.
                        RenderChartData(null, "", 0, _RenderType);
                    }
                }
            }
            catch(Exception ex)
            {
                // Errors are shown through ShowDebugException and logged; series added before the
                // failure stay on the chart.
                ex.ShowDebugException();
                Logger.GetLogger().Error(ex);
            }
        }

        private void RenderChartData(List<double> lineData, string SeriesName, int zIndex,RenderAs rType)
        {             
            DataSeries ds = new DataSeries();
            // Types not handled separately, including Line, fall through to a plain line with
            // markers off and thickness 2.5.
            switch (rType)
            { 
                case RenderAs.Pie:
                    ds.RenderAs = RenderAs.Pie;
                    break;
                case RenderAs.Area:
                    ds.RenderAs = RenderAs.Area;

                    break;
                case RenderAs.StackedArea:
                    ds.RenderAs = RenderAs.StackedArea;
                    break;
                case RenderAs.Column:
                    ds.RenderAs = RenderAs.Column;
                    break;
                case RenderAs.Bar:
                    ds.RenderAs = RenderAs.Bar;
                    break;
                case RenderAs.Point:
                    ds.RenderAs = RenderAs.Point;
                    break;
                case RenderAs.StackedArea100:
                    ds.RenderAs = RenderAs.StackedArea100;
                    break;
                case RenderAs.Line:
                case RenderAs.Doughnut:
                case RenderAs.StackedColumn100:
                case RenderAs.StackedBar:
                case RenderAs.StackedBar100:
                case RenderAs.Bubble:
                default:
                    ds.RenderAs = RenderAs.Line;
                    ds.MarkerEnabled = false;
                    ds.LineThickness = 2.5;
                    break;
            }
            ds.Bevel = false;

            if (rType != RenderAs.Pie)
            {
                // Age is a difference of calendar years only, so where the birthday falls within
                // the year is ignored.
                int clientAge = DateTime.Today.Year - Dratezo.Business.ClientData.Get().ClientInfo.ClientBirth.Year;
                ds.LegendText = SeriesName;
                ds.ZIndex = zIndex;
                if (lineData != null && lineData.Count > 0)
                {
                    for (int i = 0; i < lineData.Count; i++)
                    {
                        int cAge = clientAge + i;
                        DataPoint dp = new DataPoint();
                        dp.YValue = lineData[i].To10KF2();
                        dp.XValue = cAge;
                        dp.AxisXLabel = cAge.ToString();
                        // Points whose converted value is NaN, double.MinValue or double.MaxValue
                        // are left out, leaving a gap at that age.
                        if (!double.IsNaN(dp.YValue) && dp.YValue != double.MinValue && dp.YValue != double.MaxValue)
                        {
                            ds.DataPoints.Add(dp);
                        }
                    }
                }

                this.thisChart.View3D = this.Show3D;
                // Visifire replaces #AxisXLabel and #YValue with each point's age label and value.
                ds.ToolTipText = SeriesName + ",#AxisXLabel岁：#YValue万元";
                if (rType == RenderAs.Area && SetOpacity)
                {
                    ds.Opacity = 0.6;
                }
                // A series with no valid points is not added, so it gets no legend entry either.
                if (ds != null && ds.DataPoints != null && ds.DataPoints.Count > 0)
                {
                    this.thisChart.Series.Add(ds);
                }
            }
            else
            {
                // Pie charts get a fixed 250 by 250 size, and their first legend, if any, is
                // centred below the plot in black 10-point text.
                this.thisChart.Width = 250;
                this.thisChart.Height = 250;
                if (this.thisChart.Legends.Count > 0)
                {
                    this.thisChart.Legends[0].HorizontalAlignment = HorizontalAlignment.Center;
                    this.thisChart.Legends[0].VerticalAlignment = VerticalAlignment.Bottom;
                    this.thisChart.Legends[0].DockInsidePlotArea = false;
                    this.thisChart.Legends[0].FontColor = System.Windows.Media.Brushes.Black;
                    this.thisChart.Legends[0].FontSize = 10;
                }
                ds.ShowInLegend = true;
                ds.LabelEnabled = false;

                if (lineData != null && lineData.Count > 0)
                {
                    // The sum of all slices gives each slice's percentage share for its legend
                    // text.
                    double totalData = 0.0d;
                    for (int m = 0; m < lineData.Count; m++)
                    {
                        totalData += lineData[m];
                    }
                    for (int i = 0; i < lineData.Count; i++)
                    {
                        DataPoint dp = new DataPoint();
                        // The slice value is the raw value times 100, rounded through ToF2, while
                        // the legend shows its share of the total.
                        dp.YValue = (lineData[i]*100).ToF2();
                        // Only slices with a name in SeriesName receive an axis label and legend
                        // text.
                        if (_SeriesName.ContainsKey(i))
                        {
                            dp.AxisXLabel = _SeriesName[i];
                            if (totalData != 0)
                            {
                                // The percentage is right-aligned in a seven-character field: its
                                // characters are written into the placeholder from the right end,
                                // and each leftover placeholder becomes two spaces. For values 3
                                // and 1, the first share is 75.00%, six characters, giving x75.00%
                                // and then two spaces before 75.00%. Text longer than seven
                                // characters is not copied, so the field becomes fourteen spaces.
                                int rightLeng =7;
                                StringBuilder sb = new StringBuilder("xxxxxxx", rightLeng);
                                char[] chars = (string.Format("{0}%", ((lineData[i] * 100 / totalData)).ToString("N2"))).ToCharArray();
                                if (chars.Length <= rightLeng)
                                {
                                    int position = rightLeng - 1;
                                    for (int j = chars.Length - 1; j >= 0; j--)
                                    {
                                        sb.Replace('x', chars[j], position, 1);
                                        position--;
                                    }
                                }
                                string numStr = sb.ToString();
                                numStr = numStr.Replace("x", "  ");

                                dp.LegendText = dp.AxisXLabel + ":" + numStr;
                            } 
                            else
                            {
                                // With a zero total no share can be computed, so every labelled
                                // slice shows 0%.
                                dp.LegendText = dp.AxisXLabel + ":0%";
                            }
                        }

                        // The first four slices get fixed colours; later slices keep the chart's
                        // default colouring.
                        switch (i)
                        { 
                            case 0:
                                dp.Color=new SolidColorBrush(Color.FromRgb(0xdb,0x44,0x3f));
                                break;
                            case 1:
                                dp.Color = System.Windows.Media.Brushes.Green;
                                break;
                            case 2:
                                dp.Color = new SolidColorBrush(Color.FromRgb(0x43,0x86,0xd8));
                                break;
                            case 3:
                                dp.Color = new SolidColorBrush(Color.FromRgb(0xff, 0x9a, 0x2e));
                                break;
                             default :
 
                                break;
                        }
                        
                        ds.DataPoints.Add(dp);
                    }
                }
                // Lets the user select a slice on the chart.
                ds.SelectionEnabled = true;
                try
                {
                    if (ds != null && ds.DataPoints != null && ds.DataPoints.Count > 0)
                    {
                        this.thisChart.Series.Add(ds);
                    }
                }
                catch
                {
                    
                }
            }
        }

        /// <summary>
        /// Same flow as Refresh for line and area series, but only ages from startAge to endAge
        /// inclusive are drawn; a pie chart is cleared and left empty.
        /// </summary>
        internal void Refresh(int startAge, int endAge)
        {
            if (string.IsNullOrEmpty(cTitle.Text) && !string.IsNullOrEmpty(this.ChartTitle))
            {
                cTitle.Text = this.ChartTitle;
                cTitle.Visibility = System.Windows.Visibility.Visible;
            }

            this.thisChart.Series.Clear();
            if (_ChartData == null)
            {
                return;
            }
            if (_RenderType == RenderAs.Pie)
            {
                return;
            }
            if (SeriesName != null && SeriesName.Count > 0)
            {
                int count = 0;
                foreach (KeyValuePair<int, string> item in SeriesName)
                {
                    int index = item.Key;
                    string seName = item.Value;
                    if (_ChartData.ContainsKey(index))
                    {
                        List<double> lineData = _ChartData[index];
                        RenderAs rs = index > 0 ? RenderAs.Line : RenderAs.Area;
                        RenderChartData(lineData, seName, 100 * count, rs,startAge,endAge);
                        count++;
                    }
                }
            }
            
        }

        private void RenderChartData(List<double> lineData, string SeriesName, int zIndex, RenderAs rType,int startAge,int endAge)
        {
            // Null or empty data adds nothing, so no empty series appears.
            if (lineData == null || lineData.Count < 1)
            {
                return;
            }
            DataSeries ds = new DataSeries();
            ds.LegendText = SeriesName;
            ds.ZIndex = zIndex;
            // The requested type is used as given, without the marker and thickness settings of
            // the other overload.
            ds.RenderAs = rType;
            ds.Bevel = false;
            this.thisChart.View3D = this.Show3D;
            ds.ToolTipText = SeriesName + ",#AxisXLabel岁：#YValue万元";
            if (rType == RenderAs.Area && SetOpacity)
            {
                ds.Opacity = 0.6;
            }
            int clientAge = DateTime.Today.Year - Dratezo.Business.ClientData.Get().ClientInfo.ClientBirth.Year;
            for (int i = 0; i < lineData.Count; i++)
            {
                int cAge = clientAge + i;
                // Both bounds are inclusive; for a client aged 40, startAge 45 and endAge 50 keep
                // list positions 5 through 10.
                if (cAge >= startAge && cAge <= endAge)
                {
                    double value = lineData[i].To10KF2();
                    // Any finite value passes these bounds, so only NaN and infinities are
                    // dropped; points here get no axis label, unlike the other overload.
                    if (!double.IsNaN(value) && value <= double.MaxValue && value >= double.MinValue)
                    {
                        DataPoint dp = new DataPoint();
                        dp.YValue = value;
                        dp.XValue = cAge;
                        ds.DataPoints.Add(dp);
                    }
                }
            }
            if (ds.DataPoints != null && ds.DataPoints.Count > 0)
            {
                this.thisChart.Series.Add(ds);
            }
        }
    }
}
