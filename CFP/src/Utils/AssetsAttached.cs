/*
 * Defines attached properties that hold a risk-matrix cell's asset mix as display text and its
 * inclusive risk capacity and risk attitude bounds. Each property has the static Get/Set pair that
 * XAML looks for by the registered name. RiskMatrixCtrl writes these properties while reading its
 * XML file, and SetScore reads the bounds back to find the matching cell.
 */
using System.Windows;
using Dratezo.Business;

namespace CFP.Utils
{
    public static class AssetsAttached
    {
        /// <summary>
        /// String-valued: RiskMatrixCtrl stores text such as "35.00%". No metadata is given, so an
        /// unset value reads as null.
        /// </summary>
        public static readonly DependencyProperty StockProperty =
            DependencyProperty.RegisterAttached("Stock", typeof(string), typeof(AssetsAttached));
        public static readonly DependencyProperty BondProperty =
            DependencyProperty.RegisterAttached("Bond", typeof(string), typeof(AssetsAttached));
        public static readonly DependencyProperty CashProperty =
            DependencyProperty.RegisterAttached("Cash", typeof(string), typeof(AssetsAttached));
        public static readonly DependencyProperty OtherProperty =
            DependencyProperty.RegisterAttached("Other", typeof(string), typeof(AssetsAttached));

        /// <summary>
        /// Int-valued with no metadata, so an unset bound reads as 0, and the casts to int in the
        /// getters and in SetScore unbox without failing.
        /// </summary>
        public static readonly DependencyProperty RiskCapacityMinProperty =
            DependencyProperty.RegisterAttached("RiskCapacityMin", typeof(int), typeof(AssetsAttached));
        public static readonly DependencyProperty RiskCapacityMaxProperty =
            DependencyProperty.RegisterAttached("RiskCapacityMax", typeof(int), typeof(AssetsAttached));
        public static readonly DependencyProperty RiskAttitudeMinProperty =
            DependencyProperty.RegisterAttached("RiskAttitudeMin", typeof(int), typeof(AssetsAttached));
        public static readonly DependencyProperty RiskAttitudeMaxProperty =
            DependencyProperty.RegisterAttached("RiskAttitudeMax", typeof(int), typeof(AssetsAttached));

        /// <summary>
        /// For XAML to use an attached property, its Set and Get methods must be named after the
        /// registered name, here "Stock".
        /// </summary>
        public static void SetStock(UIElement element, string value)
        {
            element.SetValue(StockProperty, value);
        }
        public static string GetStock(UIElement element)
        {
            return (string)element.GetValue(StockProperty);
        }

        public static void SetBond(UIElement element, string value)
        {
            element.SetValue(BondProperty, value);
        }
        public static string GetBond(UIElement element)
        {
            return (string)element.GetValue(BondProperty);
        }

        public static void SetCash(UIElement element, string value)
        {
            element.SetValue(CashProperty, value);
        }
        public static string GetCash(UIElement element)
        {
            return (string)element.GetValue(CashProperty);
        }

        public static void SetOther(UIElement element, string value)
        {
            element.SetValue(OtherProperty, value);
        }
        public static string GetOther(UIElement element)
        {
            return (string)element.GetValue(OtherProperty);
        }

        /// <summary>
        /// The four bound accessors take and return int to match the registered type, so these
        /// bounds compare directly with the scores passed to SetScore.
        /// </summary>
        public static void SetRiskCapacityMin(UIElement element, int value)
        {
            element.SetValue(RiskCapacityMinProperty, value);
        }
        public static int GetRiskCapacityMin(UIElement element)
        {
            return (int)element.GetValue(RiskCapacityMinProperty);
        }

        public static void SetRiskCapacityMax(UIElement element, int value)
        {
            element.SetValue(RiskCapacityMaxProperty, value);
        }
        public static int GetRiskCapacityMax(UIElement element)
        {
            return (int)element.GetValue(RiskCapacityMaxProperty);
        }

        public static void SetRiskAttitudeMin(UIElement element, int value)
        {
            element.SetValue(RiskAttitudeMinProperty, value);
        }
        public static int GetRiskAttitudeMin(UIElement element)
        {
            return (int)element.GetValue(RiskAttitudeMinProperty);
        }

        public static void SetRiskAttitudeMax(UIElement element, int value)
        {
            element.SetValue(RiskAttitudeMaxProperty, value);
        }
        /// <summary>
        /// Returns 0 for an element whose RiskAttitudeMax was never set.
        /// </summary>
        public static int GetRiskAttitudeMax(UIElement element)
        {
            return (int)element.GetValue(RiskAttitudeMaxProperty);
        }
    }
}
