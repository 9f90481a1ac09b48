using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CFP.Controls
{
    /// <summary>
    /// One diagnosis indicator as a straight bar: the bar fills up to the indicator's value on its
    /// scale, with the value written beside it. BarType says which indicator it is; the liquidity
    /// indicator (Eval7) counts months of spending, the others are ratios shown in percent.
    /// </summary>
    public class EvaluateCtrl : UserControl
    {
        private const double BarWidth = 160;
        private readonly Border _fill = new Border { Height = 12, HorizontalAlignment = HorizontalAlignment.Left, Background = Brushes.SteelBlue };
        private readonly TextBlock _text = new TextBlock { Margin = new Thickness(6, 0, 6, 0), VerticalAlignment = VerticalAlignment.Center };
        private double _value;

        public EvaluateCtrl()
        {
            var bar = new Border { Width = BarWidth, Height = 12, BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1), Child = _fill };
            var panel = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(4) };
            panel.Children.Add(bar);
            panel.Children.Add(_text);
            Content = panel;
            Refresh();
        }

        public EvalBarType BarType { get; set; }

        public double IndicatorValue
        {
            set { _value = value; Refresh(); }
        }

        private void Refresh()
        {
            if (double.IsNaN(_value) || double.IsInfinity(_value) || _value == double.MaxValue)
            {
                _fill.Width = 0;
                _text.Text = "-";
                return;
            }
            bool months = BarType == EvalBarType.Eval7;
            double full = months ? 12 : 1;
            _fill.Width = BarWidth * Math.Max(0, Math.Min(1, _value / full));
            _text.Text = months ? _value.ToString("0.0") : _value.ToString("0.0%");
        }
    }
}
