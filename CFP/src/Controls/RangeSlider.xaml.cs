/*
 * A two-thumb range slider built from the LowerSlider and UpperSlider of its markup, with
 * LowerValue, UpperValue, Minimum and Maximum as dependency properties. The value-changed handlers
 * undo any move that would push one thumb past the other. SliderChanged is raised when the mouse
 * button or a key is released, not on each value change. The CLR setters clamp or re-align the
 * values; bindings and styles write the dependency properties through SetValue and skip those
 * setters.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace CFP.Controls
{
    /// <summary>
    /// 双向滚动条
    /// </summary>
    public partial class RangeSlider : UserControl
    {
        #region "field"

        /// <summary>
        /// Defaults are Minimum 0, LowerValue 0, and 80 for both UpperValue and Maximum.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty =
           DependencyProperty.Register("Minimum", typeof(double), typeof(RangeSlider), new UIPropertyMetadata(0.0));
        public static readonly DependencyProperty LowerValueProperty =
            DependencyProperty.Register("LowerValue", typeof(double), typeof(RangeSlider), new UIPropertyMetadata(0.0));
        public static readonly DependencyProperty UpperValueProperty =
          DependencyProperty.Register("UpperValue", typeof(double), typeof(RangeSlider), new UIPropertyMetadata(80.0));
        public static readonly DependencyProperty MaximumProperty =
          DependencyProperty.Register("Maximum", typeof(double), typeof(RangeSlider), new UIPropertyMetadata(80.0));
        /// <summary>
        /// 当UpperValue || LowerValue属性有变动的时候发生。
        /// </summary>
        public event EventHandler SliderChanged;

        #endregion

        #region "constructor"

        public RangeSlider()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it hooks the two sliders that
            // InitializeComponent creates.
            BindCommond();
        }

        #endregion

        #region "Methods"

        private void BindCommond()
        {
            LowerSlider.ValueChanged += new RoutedPropertyChangedEventHandler<double>(LowerSlider_ValueChanged);
            UpperSlider.ValueChanged += new RoutedPropertyChangedEventHandler<double>(UpperSlider_ValueChanged);
            

            // A preview handler, so it still runs if the slider handles the mouse-up itself, and
            // listeners get one notification per drag.
            LowerSlider.PreviewMouseLeftButtonUp += (object sender, System.Windows.Input.MouseButtonEventArgs e) =>
                {
                    if (SliderChanged != null)
                    {
                        SliderChanged(this, EventArgs.Empty);
                    }
                };

            UpperSlider.PreviewMouseLeftButtonUp += (object sender, System.Windows.Input.MouseButtonEventArgs e) =>
            {
                if (SliderChanged != null)
                {
                    SliderChanged(this, EventArgs.Empty);
                }
            };

            // A focused slider's keys (arrows, Page Up/Down, Home/End) change it on key down; the
            // change is raised when the key is released.
            KeyUp += (object sender, System.Windows.Input.KeyEventArgs e) =>
            {
                // Every key released inside the control raises the event, whether or not a value
                // moved.
                if (SliderChanged != null)
                {
                    SliderChanged(this, EventArgs.Empty);
                }
            };
        }

        private void LowerSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // A move past the upper thumb is undone. With lower 30 and upper 50, a drag to 55 is
            // set back to 30; that assignment raises ValueChanged again, but 30 ≤ 50, so it stops.
            // Equal values pass.
            if (LowerSlider.Value > UpperSlider.Value)
            {
                e.Handled = false;
                LowerSlider.Value = e.OldValue;
            }
        }

        private void UpperSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Same rule for the upper thumb: it may not fall below the lower one.
            if (UpperSlider.Value < LowerSlider.Value)
            {
                e.Handled = false;
                UpperSlider.Value = e.OldValue;
            }
        }

        #endregion

        #region "propertys"

        public double Minimum
        {
            get { return (double)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value);
            // LowerValue is moved to the new minimum whenever the two differ, not only when it is
            // below; UpperValue is raised only if below. With lower 20 and upper 50, setting
            // Minimum to 10 gives 10 and 50.
            if (this.LowerValue != value)
            {
                SetValue(LowerValueProperty, value);
            }
            if (this.UpperValue < value)
            {
                SetValue(UpperValueProperty, value);
            }
            }
        }

        /// <summary>
        /// 前端值
        /// </summary>
        public double LowerValue
        {
            get {
                return (double)GetValue(LowerValueProperty); }
            set {
                // Clamps into Minimum–Maximum: with 0–80, 95 stores 80 and -5 stores 0. It is not
                // compared with UpperValue.
                value = Math.Max(this.Minimum, value);
                value = Math.Min(this.Maximum, value);
                SetValue(LowerValueProperty, value); 
            }
        }
        /// <summary>
        /// 后端值
        /// </summary>
        public double UpperValue
        {
            get {
                return (double)GetValue(UpperValueProperty); }
            set {
                value = Math.Max(this.Minimum, value);
                value = Math.Min(this.Maximum, value);
                SetValue(UpperValueProperty, value); 
            }
        }

        public double Maximum
        {
            get { return (double)GetValue(MaximumProperty); }
            set
            {
                SetValue(MaximumProperty, value);
                // UpperValue snaps to the new maximum whenever they differ, while LowerValue is
                // pulled down only if above. With lower 20, upper 50 and Maximum 40, the result is
                // 20 and 40.
                if (this.LowerValue > value)
                {
                    SetValue(LowerValueProperty, value);
                }
                if (this.UpperValue != value)
                {
                    SetValue(UpperValueProperty, value);
                }
            }
        }

        #endregion
    }
}
