/*
 * Draws year-by-year line charts with Visifire, labelling each point with the client's age, taken
 * as the current year minus the birth year plus the point's index, and its value run through
 * VeldedexExtension.To10KF2. Callers fill ChartData1 and ChartData2 or AssetsData and SeriesName,
 * set isUpdate, then call Refresh. With isUpdate false, Refresh adds one before-plan and one
 * after-plan line; with it true, DrawLineChart clears the chart and draws one styled series per
 * AssetsData key. Refresh(startAge, endAge) draws the same styled series limited to an age window.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CFP.Utils;
using Dratezo.Business;
using Dratezo.FOF.Log;
using Visifire.Charts;

namespace CFP.Modules.PlanCommon
{
    /// <summary>
    /// PlanChartCtl.xaml 的交互逻辑
    /// </summary>
    public partial class PlanChartCtl : UserControl
    {
        /// <summary>
        /// Registered under the names ChartTitle, Data1Title and Data2Title, which the CLR wrappers
        /// below read and write; TitleProperty is the field behind ChartTitle.
        /// </summary>
        internal static readonly DependencyProperty TitleProperty = DependencyProperty.Register("ChartTitle", typeof(string), typeof(PlanChartCtl), new PropertyMetadata(""));
        internal static readonly DependencyProperty Data1Property = DependencyProperty.Register("Data1Title", typeof(string), typeof(PlanChartCtl), new PropertyMetadata(""));
        internal static readonly DependencyProperty Data2Property = DependencyProperty.Register("Data2Title", typeof(string), typeof(PlanChartCtl), new PropertyMetadata(""));

        bool _isUpdate = false;
        public string Data1Title
        {
            get { return (string)GetValue(PlanChartCtl.Data1Property); }
            set { SetValue(PlanChartCtl.Data1Property, value); }
        }

        public string Data2Title
        {
            get { return (string)GetValue(PlanChartCtl.Data2Property); }
            set { SetValue(PlanChartCtl.Data2Property, value); }
        }

        public string ChartTitle
        {
            get { return (string)GetValue(PlanChartCtl.TitleProperty); }
            set { SetValue(PlanChartCtl.TitleProperty, value); }
        }

        /// <summary>
        /// Selects the drawing path in Refresh(): false draws ChartData1 and ChartData2 as two
        /// lines, true draws AssetsData as styled series.
        /// </summary>
        public bool isUpdate
        {
            get { return _isUpdate; }
            set { _isUpdate = value; }
        }
    
        private List<double> _ChartData1 = new List<double>();
        public List<double> ChartData1
        {
            get { return _ChartData1; }
            set { _ChartData1 = value; }
        }

        private List<double> _ChartData2 = new List<double>();
        public List<double> ChartData2
        {
            get { return _ChartData2; }
            set { _ChartData2 = value; }
        }

        /// <summary>
        /// Keyed by series index; only keys 0 to Count - 1 are looked at, so with keys 0 and 5 and
        /// a count of 2 only series 0 is drawn. Indexes 0 to 5 each get a fixed color and legend.
        /// </summary>
        private Dictionary<int, List<double>> _AssetsData = new Dictionary<int, List<double>>();
        public Dictionary<int, List<double>> AssetsData
        {
            get { return _AssetsData; }
            set { _AssetsData = value; }
        }

        /// <summary>
        /// Legend text per series index; a series without an entry gets no legend text from here.
        /// </summary>
        private Dictionary<int, string> _SeriesName = new Dictionary<int, string>();
        public Dictionary<int, string> SeriesName
        {
            get { return _SeriesName; }
            set { _SeriesName = value; }
        }

        /// <summary>
        /// Honoured by both styled drawing paths; RenderLineChart never shows markers.
        /// </summary>
        bool _ShowMarker = false;
        public bool ShowMarker
        {
            get { return _ShowMarker; }
            set { _ShowMarker = value; }
        }
       

        public PlanChartCtl()
        {
            InitializeComponent();
        }

		internal void Refresh()
		{
			// Exceptions from either path are shown in debug and logged rather than passed to the
			// caller.
			try
			{
				// The title is copied only while cTitle is still empty, so text already in cTitle
				// is never overwritten.
				if (!string.IsNullOrEmpty(this.ChartTitle) && string.IsNullOrEmpty(this.cTitle.Text))
				{
					this.cTitle.Text = this.ChartTitle;
				}
				if (!this._isUpdate)
				{
					this.RenderLineChart(this._ChartData1, "规划前");
					this.RenderLineChart(this._ChartData2, "规划后");
				}
				else
				{
					this.DrawLineChart(this._AssetsData);
				}
			}
			catch (System.Exception exception)
			{
				exception.ShowDebugException();
				Logger.GetLogger().Error(exception);
			}
		}


		/// <summary>
		/// Draws AssetsData like DrawLineChart but keeps only points whose age lies between
		/// startAge and endAge, both inclusive, and drops series left with no points.
		/// </summary>
		internal void Refresh(int startAge, int endAge)
		{
			if (!string.IsNullOrEmpty(this.ChartTitle) && string.IsNullOrEmpty(this.cTitle.Text))
			{
				this.cTitle.Text = this.ChartTitle;
			}
			// Two legends split the series: even indexes 0, 2 and 4 go to the first, odd indexes
			// 1, 3 and 5 to the second.
			Legend legend = new Legend();
			Legend legend2 = new Legend();
			legend.LightingEnabled = false;
			legend2.LightingEnabled = false;
			legend.Padding = new Thickness(0, 0, 0, 0);
			legend2.Padding = new Thickness(0);
			legend.FontColor = Brushes.Black;
			legend2.FontColor = Brushes.Black;
			legend.FontSize = 10;
			legend2.FontSize = 10;
			this.thisChart.Legends.Clear();
			this.thisChart.Legends.Add(legend);
			this.thisChart.Legends.Add(legend2);
			this.thisChart.Series.Clear();
			int seriesCount = 0;
			// Legends and series are cleared before this check, so a null or empty AssetsData
			// leaves an empty chart.
			if (this._AssetsData == null || (seriesCount = this._AssetsData.Count) < 1)
			{
				return;
			}
			System.DateTime today = System.DateTime.Today;
			int year = today.Year;
			// Age is a plain year difference, so it does not depend on whether the birthday has
			// passed this year.
			int currentAge = year - Dratezo.Business.ClientData.Get().ClientInfo.ClientBirth.Year;
			for (int i = 0; i < seriesCount; i++)
			{
				if (this._AssetsData.ContainsKey(i))
				{
					System.Collections.Generic.List<double> list = this._AssetsData[i];
					int pointCount = 0;
					// A null or empty list skips only this entry; series with higher indexes are
					// still drawn.
					if (list == null || (pointCount = list.Count) < 1)
					{
						continue;
					}
					DataSeries dataSeries = new DataSeries();
					dataSeries.RenderAs = RenderAs.Line;
					dataSeries.LineThickness = 2.0;
					dataSeries.MarkerType = MarkerTypes.Circle;
					dataSeries.MarkerEnabled = this._ShowMarker;
					dataSeries.Bevel = false;
					if (this.SeriesName.ContainsKey(i))
					{
						dataSeries.LegendText = this.SeriesName[i];
					}
					dataSeries.LineThickness = 1.5;
					switch (i)
					{
					case 0:
						dataSeries.Legend = legend.Name;
						dataSeries.Color = Brushes.Green;
						dataSeries.LineStyle = LineStyles.Solid;
						break;
					case 1:
						dataSeries.Color = new SolidColorBrush(Color.FromRgb(126, 158, 59));
						dataSeries.Legend = legend2.Name;
						dataSeries.LineStyle = LineStyles.Solid;
						break;
					// Series 2 and 4 are drawn as step areas behind the lines with ZIndex -10, and
					// their legend text is padded with spaces; the tooltip trims that padding.
					case 2:
						dataSeries.Color = new SolidColorBrush(Color.FromRgb(218, 68, 64));
						dataSeries.Legend = legend.Name;
						dataSeries.RenderAs = RenderAs.StepArea;
						dataSeries.MarkerEnabled = false;
						dataSeries.LegendText = "      " + dataSeries.LegendText + " ";
						dataSeries.ZIndex = -10;
						break;
					case 3:
						dataSeries.Color = new SolidColorBrush(Color.FromRgb(163, 51, 48));
						dataSeries.Legend = legend2.Name;
						dataSeries.LineStyle = LineStyles.Solid;
						break;
					case 4:
						dataSeries.RenderAs = RenderAs.StepArea;
						dataSeries.MarkerEnabled = false;
						dataSeries.Color = new SolidColorBrush(Color.FromRgb(67, 133, 215));
						dataSeries.LegendText = "      " + dataSeries.LegendText + " ";
						dataSeries.ZIndex = -10;
						dataSeries.Legend = legend.Name;
						break;
					case 5:
						dataSeries.Color = new SolidColorBrush(Color.FromRgb(50, 100, 160));
						dataSeries.Legend = legend2.Name;
						dataSeries.LineStyle = LineStyles.Solid;
						break;
					}
					// Visifire fills #AxisXLabel with the age and #YValue with the converted
					// value, so the tooltip shows the series name, the age followed by 岁 and the
					// value followed by 万元.
					dataSeries.ToolTipText = dataSeries.LegendText.Trim() + ",#AxisXLabel岁：#YValue万元";
					for (int j = 0; j < pointCount; j++)
					{
						// Point j belongs to age currentAge + j: with currentAge 40, startAge 45
						// and endAge 60, indexes 5 to 20 are kept, 16 points.
						int age = currentAge + j;
						if (age >= startAge && age <= endAge)
						{
							DataPoint dataPoint = new DataPoint();
							dataPoint.YValue = VeldedexExtension.To10KF2(list[j]);
							dataPoint.AxisXLabel = age.ToString();
							dataSeries.DataPoints.Add(dataPoint);
						}
					}
					// A series whose points all fall outside the window is not added.
					if (dataSeries.DataPoints.Count > 0)
					{
						this.thisChart.Series.Add(dataSeries);
					}
				}
			}
		}

		/// <summary>
		/// Plots every point from the current age on, with no age window, and uses the same colors
		/// and legend split as Refresh(startAge, endAge).
		/// </summary>
		private void DrawLineChart(System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<double>> ChartData)
		{
			Legend legend = new Legend();
			Legend legend2 = new Legend();
			legend.LightingEnabled = false;
			legend2.LightingEnabled = false;
			legend.Padding = new Thickness(0, 0, 0, 0);
			legend2.Padding = new Thickness(0);
			legend.FontColor = Brushes.Black;
			legend2.FontColor = Brushes.Black;
			legend.FontSize = 10;
			legend2.FontSize = 10;
			this.thisChart.Legends.Clear();
			this.thisChart.Legends.Add(legend);
			this.thisChart.Legends.Add(legend2);
			this.thisChart.Series.Clear();
			if (ChartData == null)
			{
				return;
			}
			System.DateTime today = System.DateTime.Today;
			int year = today.Year;
			int currentAge = year - Dratezo.Business.ClientData.Get().ClientInfo.ClientBirth.Year;
			try
			{
				// Loops over indexes 0 to Count - 1 and skips indexes that are not keys, so keys
				// at or above Count are never drawn.
				for (int i = 0; i < ChartData.Count; i++)
				{
					DataSeries dataSeries = new DataSeries();
					dataSeries.RenderAs = RenderAs.Line;
					dataSeries.LineThickness = 2.0;
					if (this.ShowMarker)
					{
						dataSeries.MarkerType = MarkerTypes.Circle;
						dataSeries.MarkerEnabled = true;
					}
					else
					{
						dataSeries.MarkerEnabled = false;
					}
					dataSeries.Bevel = false;
					if (ChartData.ContainsKey(i))
					{
						System.Collections.Generic.List<double> list = ChartData[i];
						for (int j = 0; j < list.Count; j++)
						{
							DataPoint dataPoint = new DataPoint();
							dataPoint.YValue = VeldedexExtension.To10KF2(list[j]);
							dataPoint.AxisXLabel = (currentAge + j).ToString();
							dataSeries.DataPoints.Add(dataPoint);
						}
						if (this.SeriesName.ContainsKey(i))
						{
							dataSeries.LegendText = this.SeriesName[i];
						}
						dataSeries.LineThickness = 1.5;
						switch (i)
						{
						case 0:
							dataSeries.Legend = legend.Name;
							dataSeries.Color = Brushes.Green;
							dataSeries.LineStyle = LineStyles.Solid;
							break;
						case 1:
							dataSeries.Color = new SolidColorBrush(Color.FromRgb(126, 158, 59));
							dataSeries.Legend = legend2.Name;
							dataSeries.LineStyle = LineStyles.Solid;
							break;
						case 2:
							dataSeries.Color = new SolidColorBrush(Color.FromRgb(218, 68, 64));
							dataSeries.Legend = legend.Name;
							dataSeries.RenderAs = RenderAs.StepArea;
							dataSeries.MarkerEnabled = false;
							dataSeries.LegendText = "      " + dataSeries.LegendText + " ";
							dataSeries.ZIndex = -10;
							break;
						case 3:
							dataSeries.Color = new SolidColorBrush(Color.FromRgb(163, 51, 48));
							dataSeries.Legend = legend2.Name;
							dataSeries.LineStyle = LineStyles.Solid;
							break;
						case 4:
							dataSeries.RenderAs = RenderAs.StepArea;
							dataSeries.MarkerEnabled = false;
							dataSeries.Color = new SolidColorBrush(Color.FromRgb(67, 133, 215));
							dataSeries.LegendText = "      " + dataSeries.LegendText + " ";
							dataSeries.ZIndex = -10;
							dataSeries.Legend = legend.Name;
							break;
						case 5:
							dataSeries.Color = new SolidColorBrush(Color.FromRgb(50, 100, 160));
							dataSeries.Legend = legend2.Name;
							dataSeries.LineStyle = LineStyles.Solid;
							break;
						}
						dataSeries.ToolTipText = dataSeries.LegendText.Trim() + ",#AxisXLabel岁：#YValue万元";
						if (dataSeries.DataPoints != null && dataSeries.DataPoints.Count > 0)
						{
							this.thisChart.Series.Add(dataSeries);
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				ex.ShowDebugException();
				Logger.GetLogger().Error(ex);
			}
		}

		/// <summary>
		/// Adds one line to thisChart without clearing the series already there; Refresh calls it
		/// once for the before-plan and once for the after-plan data.
		/// </summary>
		private void RenderLineChart(System.Collections.Generic.List<double> lineData, string seriesName)
		{
			try
			{
				DataSeries dataSeries = new DataSeries();
				dataSeries.LegendText = seriesName;
				dataSeries.RenderAs = RenderAs.Line;
				dataSeries.LineThickness = 2.5;
				dataSeries.MarkerEnabled = false;
				dataSeries.DataPoints.Clear();
				System.DateTime today = System.DateTime.Today;
				int year = today.Year;
				int currentAge = year - Dratezo.Business.ClientData.Get().ClientInfo.ClientBirth.Year;
				if (lineData != null && lineData.Count > 0)
				{
					for (int i = 0; i < lineData.Count; i++)
					{
						DataPoint dataPoint = new DataPoint();
						dataPoint.YValue = VeldedexExtension.To10KF2(lineData[i]);
						dataPoint.AxisXLabel = (currentAge + i).ToString();
						dataSeries.DataPoints.Add(dataPoint);
					}
				}
				else
				{
					// Null or empty data still yields one point, value 0 at label 0, so the series
					// and its legend entry appear.
					DataPoint dataPoint = new DataPoint();
					dataPoint.YValue = 0.0;
					dataPoint.AxisXLabel = "0";
					dataSeries.DataPoints.Add(dataPoint);
				}
				try
				{
					if (dataSeries != null && dataSeries.DataPoints != null && dataSeries.DataPoints.Count > 0)
					{
						this.thisChart.Series.Add(dataSeries);
					}
					return;
				}
				catch
				{
					return;
				}
			}
			catch (System.Exception)
			{
			}
		}
    }
}
