/*
 * Dialog that adds borrowing to a plan through a PlanAdjust. On construction it reads the maximum
 * loan amount from the PlanAdjust and the current liabilities and total assets, and exposes them
 * as dependency properties for the view. Editing the years box looks up the consumer loan rate for
 * that term. Saving passes the slider amount above its minimum, scaled by 10000, to
 * PlanAdjust.Loan.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CFP.Utils;

using Dratezo.PlanAlgorithm;
using Dratezo.Business;

namespace CFP.Modules.OverAllPlan
{
    /// <summary>
    /// 最保守的债务窗口
    /// </summary>
    public partial class ModestDebt : DlgBase
    {
        /// <summary>
        /// Supplied by the constructor; when it is null, InitialData closes the dialog.
        /// </summary>
        PlanAdjust _adjust;

        public ModestDebt(PlanAdjust adjust)
        {
            InitializeComponent();
            // Must be assigned before InitialData runs, because InitialData reads it.
            _adjust = adjust;
            InitialData();
        }

        /// <summary>
        /// Values the view binds to. Every default is 0 except LoansYear, which starts at 5.
        /// </summary>
        internal static readonly DependencyProperty MinLoansProperty =
            DependencyProperty.Register("MinLoans", typeof(double), typeof(ModestDebt), new PropertyMetadata(0.0));

        internal static readonly DependencyProperty MaxLoansProperty =
            DependencyProperty.Register("MaxLoans", typeof(double), typeof(ModestDebt), new PropertyMetadata(0.0));

        internal static readonly DependencyProperty LoansYearProperty =
            DependencyProperty.Register("LoansYear", typeof(int), typeof(ModestDebt), new PropertyMetadata(5));

        internal static readonly DependencyProperty LoansFeeProperty =
            DependencyProperty.Register("LoansFee", typeof(double), typeof(ModestDebt), new PropertyMetadata(0.0));

        internal static readonly DependencyProperty TNAProperty =
            DependencyProperty.Register("TNA", typeof(double), typeof(ModestDebt), new PropertyMetadata(0.0));

        /// <summary>
        /// 总资产
        /// </summary>
        internal double TNA
        {
            get { return (double)GetValue(TNAProperty); }
            set { SetValue(TNAProperty, value); }
        }

        /// <summary>
        /// 最低信贷需求
        /// </summary>
        internal double MinLoans
        {
            get { return (double)GetValue(MinLoansProperty); }
            set { SetValue(MinLoansProperty, value); }
        }

        /// <summary>
        /// 最高信贷需求
        /// </summary>
        internal double MaxLoans
        {
            get { return (double)GetValue(MaxLoansProperty); }
            set { SetValue(MaxLoansProperty, value); }
        }

        internal static readonly DependencyProperty CanLoansProperty =
            DependencyProperty.Register("CanLoans", typeof(double), typeof(ModestDebt), new PropertyMetadata(0.0));

        /// <summary>
        /// 可负债额度
        /// </summary>
        internal double CanLoans
        {
            get { return (double)GetValue(CanLoansProperty); }
            set { SetValue(CanLoansProperty, value); }
        }

        /// <summary>
        /// 贷款年限
        /// </summary>
        internal int LoansYear
        {
            get { return (int)GetValue(LoansYearProperty); }
            set { SetValue(LoansYearProperty, value); }
        }

        /// <summary>
        /// 贷款利率
        /// </summary>
        internal double LoansFee
        {
            get { return (double)GetValue(LoansFeeProperty); }
            set { SetValue(LoansFeeProperty, value); }
        }


        
        #region Event Handle

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitialData()
        {
            if (_adjust == null)
            {
                // Without a PlanAdjust nothing can be computed, so the dialog is dismissed with a
                // false result.
                this._parentDialogFrame.DialogResult = false;
                return;
            }
            
            //最低信贷需要=债务+其它债务
            MaxLoans = _adjust.GetCanLoanAmount();
            // Other debt comes from the client's liability record as a decimal and is cast to
            // double so it can be added to the total liability.
            MinLoans = AssetLiability.GetTotalLiability() + (double)ClientData.Get().ClientLiability.OtherDebt;

            //总资产
            TNA = AssetLiability.GetTotalAsset();
            // The headroom between the two values goes through To10KF2. For example, MaxLoans
            // 500000 and MinLoans 200000 give a difference of 300000 before that conversion.
            CanLoans = (MaxLoans - MinLoans).To10KF2();

        }



        /// <summary>
        /// Runs on every text change of the years box. Text that does not parse leaves year at 0,
        /// and that 0 is passed to GetConsumerRate. This handler updates only LoansFee; LoansYear
        /// is not set here.
        /// </summary>
        private void FeeYearChanged(object sender, TextChangedEventArgs e)
        {
            int year = 0;
            int.TryParse(txtNeedYear.Text.Trim(), out year);
            LoansFee = DebtGroup.GetConsumerRate(year);
            
        }

        /// <summary>
        /// 重写保存方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void SaveData(object sender, RoutedEventArgs e)
        {
            // Validation runs with tips shown; on failure nothing is borrowed and the dialog stays
            // open.
            var result = CheckUserInput(true);
            if (result)
            {
                // Only the part of the slider above its minimum is borrowed, multiplied by 10000.
                // For example, value 35 with minimum 20 gives a loan of 150000. A zero difference
                // adds no loan but still closes the dialog with a true result.
                var money = Main_Slider.Value - Main_Slider.Minimum;
                if (money > 0)
                    _adjust.Loan(money * 10000, LoansYear, LoansFee);

                this._parentDialogFrame.DialogResult = true;
            }
        }
        #endregion
    }
}
