// Plain stand-in for Visifire's chart parts (Visifire.Charts.Axis, Title, Legend), parts of a renderer
// that no registry serves: they hold the ranges, texts and legend settings CFP sets and reads.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Visifire.Charts
{
    public class Axis : FrameworkElement
    {
        public double? AxisMinimum { get; set; }
        public double? AxisMaximum { get; set; }
    }

    public class Title : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class Legend : Control
    {
        public Legend()
        {
            Enabled = true;
        }

        public bool Enabled { get; set; }
        public Brush FontColor { get; set; }
        public bool LightingEnabled { get; set; }
        public bool DockInsidePlotArea { get; set; }
    }
}
