/*
 * Feeds money amounts into the chart laid out in the companion XAML, dividing each by 10000 before
 * plotting. SetInsuraceVal fills three single-point series and a fourth with their mean,
 * SetCurrent fills a fifth, and SetTitle shows or hides the heading.
 */
using System.Windows;
using System.Windows.Controls;
using Visifire.Charts;

namespace CFP.Controls
{
    /// <summary>
    /// Interaction logic for InsuraceChart.xaml
    /// </summary>
    public partial class InsuraceChart : UserControl
    {
        public InsuraceChart()
        {
            InitializeComponent();
        }

        public void SetTitle(string title)
        {
            // A null or empty title collapses the heading, so it takes no layout space.
            if (!string.IsNullOrEmpty(title))
            {
                cTitle.Text = title;
                cTitle.Visibility = Visibility.Visible;
            }
            else
            {
                cTitle.Visibility = Visibility.Collapsed;
            }
        }

        internal void SetInsuraceVal(double dForIncome, double dForFamily, double dSimple)
        {
            // All values are scaled the same way, e.g. 250000 is plotted as 25.
            dForIncome = dForIncome / 10000;
            dForFamily = dForFamily / 10000;
            dSimple = dSimple / 10000;

            // The mean uses the scaled values, e.g. 25, 30 and 20 give 25.
            double avg = (dForIncome + dForFamily + dSimple) / 3;

            // Each series needs at least one data point already defined in the XAML, or this
            // indexing throws.
            seriesForIncome.DataPoints[0].YValue = dForIncome;
            seriesForFamily.DataPoints[0].YValue = dForFamily;
            seriesSimple.DataPoints[0].YValue = dSimple;
            seriesAvg.DataPoints[0].YValue = avg;

            // Clears the Y axes and asks for a redraw, so the chart is drawn again with the new
            // values.
            mainChart.AxesY.Clear();
            mainChart.InvalidateVisual();
        }

        internal void SetCurrent(double dCurrent)
        {
            dCurrent = dCurrent / 10000;

            seriesCurrent.DataPoints[0].YValue = dCurrent;

            mainChart.AxesY.Clear();
            mainChart.InvalidateVisual();
        }
    }
}
