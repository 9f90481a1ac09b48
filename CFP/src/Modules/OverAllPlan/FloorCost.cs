  /*
   * A dialog that holds a before and an after value as dependency properties, derives their ratio
   * and accepts input only when the after value is positive and below the before value.
   */
  using System;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Media.Animation;

  namespace CFP.Modules.OverAllPlan
  {
      public partial class FloorCost : DlgBase
      {
          /// <summary>
          /// Registered under the same names as the wrapper properties, with a default of 0, so
          /// both values start at zero.
          /// </summary>
          private static readonly DependencyProperty BeforeProperty = DependencyProperty.Register("BeforeVal", typeof(double), typeof(FloorCost), new PropertyMetadata(0d));
          private static readonly DependencyProperty AfterProperty = DependencyProperty.Register("AfterVal", typeof(double), typeof(FloorCost), new PropertyMetadata(0d));
          public FloorCost()
              : base()
          {
              this.InitializeComponent();
          }

          public double BeforeVal
          {
              get { return (double)GetValue(BeforeProperty); }
              set { SetValue(BeforeProperty, value); }
          }

          public double AfterVal
          {
              get { return (double)GetValue(AfterProperty); }
              set { SetValue(AfterProperty, value); }
          }

          public double Rate
          {
              get
              {
                  // NaN in either value, or an after value of zero, yields 0; otherwise after 80
                  // and before 100 gives 0.8.
                  if (Double.IsNaN(AfterVal) || Double.IsNaN(BeforeVal) || AfterVal == 0)
                      return 0;
                  else
                      return AfterVal / BeforeVal;
              }
          }

          protected override bool CheckUserInput(bool showTip)
          {
              // The valid range is 0 < AfterVal < BeforeVal: with before at 100, 99 passes but 0
              // or 100 fails and marks the after field when showTip is set.
              if (AfterVal <= 0 || AfterVal >= BeforeVal)
              {
                  if (showTip == true)
                      this.txtAfter.ShowTips();
                  return false;
              }

              return true;
          }
      }
  }
