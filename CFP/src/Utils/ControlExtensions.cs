/*
 * Helpers for WPF elements: an attached property that stores an AllowArrowNavigationDirection on
 * any element, typed DataContext lookups that return the default value instead of throwing on a
 * mismatch, and StackPanel helpers that append labels. One helper shows the client's essential
 * investment return, coloured against the InvestReturnAlert financial parameter; the other shows a
 * money amount between a caption and a unit label.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using Dratezo.Business;
using System.Windows.Media;

namespace CFP.Utils
{
    public static class FlagAttached
    {
        /// <summary>
        /// No metadata is given, so an element that never had the value set returns the enum's zero
        /// value.
        /// </summary>
        public static readonly DependencyProperty PositionProperty = DependencyProperty.RegisterAttached(
            "Position",
            typeof(AllowArrowNavigationDirection),
            typeof(FlagAttached));

        public static void SetPosition(UIElement element, AllowArrowNavigationDirection value)
        {
            element.SetValue(PositionProperty, value);
        }

        public static AllowArrowNavigationDirection GetPosition(UIElement element)
        {
            return (AllowArrowNavigationDirection)element.GetValue(PositionProperty);
        }
    }

    internal static class ControlExtensions
    {
        public static T GetDataContext<T>(this FrameworkElement framework)
        {
            // A null DataContext or one of another type yields default(T), e.g. null for a
            // reference type.
            if (framework.DataContext is T)
                return (T)framework.DataContext;
            else
                return default(T);
        }
        public static T GetDataContext<T, U>(this object obj) where U : FrameworkElement
        {
            // Objects that are not a U, such as an event sender of another type, also yield
            // default(T).
            U framework = obj as U;

            if (framework != null)
            {
                return framework.GetDataContext<T>();
            }
            return default(T);
        }
        public static void AddInvestInfo(this StackPanel pal)
        {
            var iReturn = ClientData.Get().GetEssentialReturn();
            var iRetAlert = ParamManager.GetItem<double>(Dratezo.Tools.DataDictionary.ParamType.Financial, "InvestReturnAlert");
            // A NaN return is shown as 0.00% and compared with the alert as 0.
            if (Double.IsNaN(iReturn))
            {
                iReturn = 0f;
            }

            Label lblR = new Label();
            lblR.Margin = new Thickness(5, 0, 5, 0);
            // A return equal to the alert stays green; only a strictly greater one turns red.
            lblR.Foreground = iReturn > iRetAlert ? Brushes.Red : Brushes.LightGreen;
            // 投资必要收益率:
            lblR.Content = string.Format("投资必要收益率:{0}", iReturn.ToString("P2"));
            pal.Children.Add(lblR);
        }
        public static void AddWealthInfo(this StackPanel pal, double data, string sInfo)
        {
            Label lbl1 = new Label();
            lbl1.Content = sInfo;
            Label lblAmont = new Label();
            lblAmont.Margin = new Thickness(5, 0, 5, 0);
            lblAmont.Content = Common.FormatterNumber(data, "money10k");
            // Negative amounts turn dark red; zero and positive amounts keep the default
            // foreground.
            if (data < 0)
            {
                lblAmont.Foreground = Brushes.DarkRed;
            }
            Label lbl2 = new Label();
            lbl2.Content = "万元";
            lbl2.Margin = new Thickness(0, 0, 10, 0);
            // Children are appended in order: caption, amount, unit, after whatever the panel
            // already holds.
            pal.Children.Add(lbl1);
            pal.Children.Add(lblAmont);
            pal.Children.Add(lbl2);
        }
    }
}
