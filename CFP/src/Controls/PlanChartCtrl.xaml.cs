/*
 * Colours six named chart elements from a bit mask: assigning PlanGroupFlag stores it and repaints
 * at once, light blue where a bit is set, light grey where clear.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CFP.Controls
{
    /// <summary>
    /// PlanChartCtrl.xaml 的交互逻辑
    /// </summary>
    public partial class PlanChartCtrl : UserControl
    {
        private int _planGroupFlag;

        public int PlanGroupFlag { set { _planGroupFlag = value; RefreshChart(); } }

        public PlanChartCtrl()
        {
            InitializeComponent();
        }

        private void RefreshChart()
        {
            PlanSeries.LabelFontColor = Brushes.White;
            SolidColorBrush nonPlan = new SolidColorBrush(Colors.LightGray);
            SolidColorBrush planed = new SolidColorBrush(Colors.LightBlue);

            // Bits in order: 1 Education, 2 Retire, 4 Insurance, 8 Invest, 16 Tax, 32 Debt; a mask
            // of 5 highlights Education and Insurance.
            Education.Color = ((_planGroupFlag & 1) == 0) ? nonPlan : planed;
            Retire.Color = ((_planGroupFlag & 2) == 0) ? nonPlan : planed;
            Insurance.Color = ((_planGroupFlag & 4) == 0) ? nonPlan : planed;
            Invest.Color = ((_planGroupFlag & 8) == 0) ? nonPlan : planed;
            Tax.Color = ((_planGroupFlag & 16) == 0) ? nonPlan : planed;
            Debt.Color = ((_planGroupFlag & 32) == 0) ? nonPlan : planed;
        }
    }
}
