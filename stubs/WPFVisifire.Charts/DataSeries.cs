// Plain stand-in for Visifire's series and points (Visifire.Charts.DataSeries, DataPoint), parts of a
// renderer that no registry serves: they hold the values and looks CFP sets and reads.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;

namespace Visifire.Charts
{
    public class DataSeries : FrameworkElement
    {
        public DataSeries()
        {
            DataPoints = new ObservableCollection<DataPoint>();
            DataPoints.CollectionChanged += (sender, e) =>
            {
                if (e.NewItems != null)
                    foreach (DataPoint point in e.NewItems)
                        point.Series = this;
            };
        }

        internal Chart Chart { get; set; }

        public ObservableCollection<DataPoint> DataPoints { get; set; }

        public RenderAs RenderAs { get; set; }
        public string LegendText { get; set; }
        /// <summary>
        /// Name of the legend the series is listed in.
        /// </summary>
        public string Legend { get; set; }
        public bool ShowInLegend { get; set; }
        public Brush Color { get; set; }
        public bool Bevel { get; set; }
        public bool LabelEnabled { get; set; }
        public double LabelFontSize { get; set; }
        public Brush LabelFontColor { get; set; }
        public LabelStyles LabelStyle { get; set; }
        public LineStyles LineStyle { get; set; }
        public double LineThickness { get; set; }
        public bool MarkerEnabled { get; set; }
        public double MarkerSize { get; set; }
        public MarkerTypes MarkerType { get; set; }
        public bool SelectionEnabled { get; set; }
        /// <summary>
        /// Tool tip of the series' points; #XValue, #YValue and #AxisXLabel stand for the point's values.
        /// </summary>
        public string ToolTipText { get; set; }
        public int ZIndex { get; set; }
    }

    public class DataPoint : FrameworkElement
    {
        public DataPoint()
        {
            YValue = double.NaN;
        }

        internal DataSeries Series { get; set; }
        private double _yValue;
        /// <summary>
        /// A new value renders the point's chart again, as the renderer redraws on a data change.
        /// </summary>
        public double YValue
        {
            get { return _yValue; }
            set
            {
                _yValue = value;
                if (Series != null && Series.Chart != null)
                    Series.Chart.InvalidateVisual();
            }
        }
        public object XValue { get; set; }
        public string AxisXLabel { get; set; }
        public string LegendText { get; set; }
        public Brush Color { get; set; }
        public Brush MarkerColor { get; set; }
        public Brush MarkerBorderColor { get; set; }
        public bool MarkerEnabled { get; set; }
        public double MarkerScale { get; set; }
        public double MarkerSize { get; set; }
        public MarkerTypes MarkerType { get; set; }
        public string ToolTipText { get; set; }
    }

    public enum RenderAs
    {
        Column, Bar, Pie, Doughnut, Line, Spline, Area, StackedArea, StackedArea100, StackedColumn,
        StackedColumn100, StackedBar, StackedBar100, StepArea, Point, Bubble
    }

    public enum LineStyles
    {
        Solid, Dashed
    }

    public enum MarkerTypes
    {
        Circle
    }

    public enum LabelStyles
    {
        Inside
    }
}
