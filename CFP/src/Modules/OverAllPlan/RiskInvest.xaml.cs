/*
 * Dialog for reviewing and adjusting a four-way asset allocation of stock, bond, cash and other
 * shares. The Val properties keep the allocation read from InvestGroup at load time, while the
 * Adjust properties start as a copy and hold the editable values. All eight are dependency
 * properties so the XAML can bind to them. The risk adjustment and the final save both go through
 * the PlanAdjust passed to the constructor, and both require the four Adjust shares to sum to 1
 * within 0.000001.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Dratezo.Business;
using CFP.Utils;

namespace CFP.Modules.OverAllPlan
{
    public partial class RiskInvest : DlgBase
    {
        private PlanAdjust _adjust;
        /// <summary>
        /// The PlanAdjust must be stored before InitialData runs, because InitialData applies the
        /// risk adjustment through it.
        /// </summary>
        public RiskInvest(PlanAdjust adjust)
        {
            _adjust = adjust;
            InitializeComponent();
            InitialData();
        }

        /// <summary>
        /// Each share is registered with a default of 0.0, and the private wrappers only go through
        /// GetValue and SetValue, so bindings and code see the same value.
        /// </summary>
        internal static readonly DependencyProperty StockValProperty = DependencyProperty.Register("StockVal", typeof(double), typeof(RiskInvest), new PropertyMetadata(0.0));

        private double StockVal
        {
            get { return (double)GetValue(StockValProperty); }
            set { SetValue(StockValProperty, value); }
        }

        internal static readonly DependencyProperty BondValProperty = DependencyProperty.Register("BondVal", typeof(double), typeof(RiskInvest), new PropertyMetadata(0.0));


        private double BondVal
        {
            get { return (double)GetValue(BondValProperty); }
            set { SetValue(BondValProperty, value); }
        }

        internal static readonly DependencyProperty CashValProperty = DependencyProperty.Register("CashVal", typeof(double), typeof(RiskInvest), new PropertyMetadata(0.0));


        private double CashVal
        {
            get { return (double)GetValue(CashValProperty); }
            set { SetValue(CashValProperty, value); }
        }
        internal static readonly DependencyProperty OtherValProperty = DependencyProperty.Register("OtherVal", typeof(double), typeof(RiskInvest), new PropertyMetadata(0.0));


        private double OtherVal
        {
            get { return (double)GetValue(OtherValProperty); }
            set { SetValue(OtherValProperty, value); }
        }

        internal static readonly DependencyProperty StockAdjustProperty = DependencyProperty.Register("StockAdjust", typeof(double), typeof(RiskInvest), new PropertyMetadata(0.0));


        private double StockAdjust
        {
            get { return (double)GetValue(StockAdjustProperty); }
            set { SetValue(StockAdjustProperty, value); }
        }

        internal static readonly DependencyProperty BondAdjustProperty = DependencyProperty.Register("BondAdjust", typeof(double), typeof(RiskInvest), new PropertyMetadata(0.0));


        private double BondAdjust
        {
            get { return (double)GetValue(BondAdjustProperty); }
            set { SetValue(BondAdjustProperty, value); }
        }
        internal static readonly DependencyProperty CashAdjustProperty = DependencyProperty.Register("CashAdjust", typeof(double), typeof(RiskInvest), new PropertyMetadata(0.0));


        private double CashAdjust
        {
            get { return (double)GetValue(CashAdjustProperty); }
            set { SetValue(CashAdjustProperty, value); }
        }

        internal static readonly DependencyProperty OtherAdjustProperty = DependencyProperty.Register("OtherAdjust", typeof(double), typeof(RiskInvest), new PropertyMetadata(0.0));


        private double OtherAdjust
        {
            get { return (double)GetValue(OtherAdjustProperty); }
            set { SetValue(OtherAdjustProperty, value); }
        }

        private void InitialData()
        {
            double stock = 0;
            double bond = 0;
            double cash = 0;
            double other = 0;
            InvestGroup.GetAssetAllocation(ref stock, ref bond, ref cash, ref other);
            // Chained assignment gives the original and the editable share the same loaded value;
            // the risk adjustment then changes only the editable shares.
            StockVal = StockAdjust = stock;
            BondVal = BondAdjust = bond;
            CashVal = CashAdjust = cash;
            OtherVal = OtherAdjust = other;
            AddRiskInvest();
        }

        private void AddRiskInvest(object sender, RoutedEventArgs e)
        {
            double total = StockAdjust + BondAdjust + CashAdjust + OtherAdjust;
            // Shares are fractions, so their sum is compared with 1 using a 0.000001 tolerance for
            // floating-point error. For example, 0.5+0.3+0.15+0.05 passes, while 0.5+0.3+0.15
            // (0.95) only shows the error message and changes nothing.
            if (Math.Abs(total - 1) < 0.000001)
            {
                AddRiskInvest();
            }
            else
            {
                Common.MessageBoxShow("输入比率不等于100!请检查输入");
            }
        }

        protected override void SaveData(object sender, RoutedEventArgs e)
        {
            double total = StockAdjust + BondAdjust + CashAdjust + OtherAdjust;
            if (Math.Abs(total - 1) >= 0.000001)
            {
                Common.MessageBoxShow("输入比率不等于100!请检查输入");
            }
            else
            {
                // Only a valid allocation is written back to the PlanAdjust and sets the parent
                // frame's dialog result to true; an invalid one only shows the message.
                _adjust.SetAssetAllocation(StockAdjust, BondAdjust, CashAdjust, OtherAdjust);
                _parentDialogFrame.DialogResult = true;
            }
        }

        protected void AddRiskInvest()
        {
            // Properties cannot be passed by ref, so the shares are copied to locals, adjusted by
            // the PlanAdjust, and then written back.
            double tempStock = StockAdjust;
            double tempBond = BondAdjust;
            double tempCash = CashAdjust;
            double tempOther = OtherAdjust;
            _adjust.AddRiskInvest(ref tempStock, ref tempBond, ref tempCash, ref tempOther);
            StockAdjust = tempStock;
            BondAdjust = tempBond;
            CashAdjust = tempCash;
            OtherAdjust = tempOther;
        }
    }
}
