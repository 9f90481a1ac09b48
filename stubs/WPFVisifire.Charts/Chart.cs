// Plain stand-in for Visifire's chart control (Visifire.Charts.Chart), a renderer that no registry
// serves: it holds the series, titles, axes and legends CFP's screens set and read, and draws nothing.
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Media;

namespace Visifire.Charts
{
    public class Chart : Control
    {
        public Chart()
        {
            Series = new ObservableCollection<DataSeries>();
            Titles = new ObservableCollection<Title>();
            Legends = new ObservableCollection<Legend>();
            AxesX = new ObservableCollection<Axis>();
            AxesY = new ObservableCollection<Axis>();
            Series.CollectionChanged += (sender, e) =>
            {
                if (e.NewItems != null)
                    foreach (DataSeries series in e.NewItems)
                        series.Chart = this;
                InvalidateVisual();
            };
        }

        public ObservableCollection<DataSeries> Series { get; set; }
        public ObservableCollection<Title> Titles { get; set; }
        public ObservableCollection<Legend> Legends { get; set; }
        public ObservableCollection<Axis> AxesX { get; set; }
        public ObservableCollection<Axis> AxesY { get; set; }

        public bool View3D { get; set; }
        public bool AnimationEnabled { get; set; }
        public string Theme { get; set; }

        /// <summary>
        /// Raised each time the chart has been rendered, after its series or a point's value change.
        /// </summary>
        public event EventHandler Rendered;

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            if (Rendered != null)
                Rendered(this, EventArgs.Empty);
        }
    }
}
