/*
 * A dialog that lets the user pick a saving rate for a PlanAdjust and previews its effect on
 * monthly spending. InitialData copies the current and planned rates and the monthly home,
 * entertainment and bring-up spending into dependency properties, then fills the preview texts.
 * Each slider change recomputes those texts, and SaveData writes the slider value back.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Dratezo.Business;
using CFP.Utils;

namespace CFP.Modules.OverAllPlan
{
    public partial class BudgetCenter : DlgBase
    {
        /// <summary>
        /// Some registered names differ from their field names; BringupProperty, for example, is
        /// registered as "BringupVal". The defaults of 100 and 0 hold until InitialData runs.
        /// </summary>
        internal static readonly DependencyProperty NoPlanProperty =
            DependencyProperty.Register("NoPlanPercent", typeof(double), typeof(BudgetCenter),
            new PropertyMetadata(100.0d));

        internal static readonly DependencyProperty PlanProperty =
            DependencyProperty.Register("PlanPercent", typeof(double), typeof(BudgetCenter),
            new PropertyMetadata(100.0d));

        internal static readonly DependencyProperty HomeValProperty =
            DependencyProperty.Register("HomeVal", typeof(double), typeof(BudgetCenter),
            new PropertyMetadata(0.0d));

        internal static readonly DependencyProperty EntertainmentProperty =
            DependencyProperty.Register("Entertainment", typeof(double), typeof(BudgetCenter),
            new PropertyMetadata(0.0d));

        internal static readonly DependencyProperty BringupProperty =
            DependencyProperty.Register("BringupVal", typeof(double), typeof(BudgetCenter),
            new PropertyMetadata(0.0d));

        private PlanAdjust _adjust;

        public BudgetCenter(PlanAdjust adjust)
        {
            InitializeComponent();

            _adjust = adjust;
            InitialData();
        }

        internal double NoPlanPercent
        {
            get { return (double)GetValue(NoPlanProperty); }
            set { SetValue(NoPlanProperty, value); }
        }

        internal double PlanPercent
        {
            get { return (double)GetValue(PlanProperty); }
            set { SetValue(PlanProperty, value); }
        }

        internal double HomeVal
        {
            get { return (double)GetValue(HomeValProperty); }
            set { SetValue(HomeValProperty, value); }
        }

        internal double Entertainment
        {
            get { return (double)GetValue(EntertainmentProperty); }
            set { SetValue(EntertainmentProperty, value); }
        }

        internal double BringupVal
        {
            get { return (double)GetValue(BringupProperty); }
            set { SetValue(BringupProperty, value); }
        }

        private void InitialData()
        {
            if (_adjust == null)
            {
                // With no PlanAdjust nothing is loaded, so the properties keep their registered
                // defaults.
                _parentDialogFrame.DialogResult = false;
                return;
            }

            // Scales by 100 and truncates to two decimals: 0.12345 gives 1234.5, floored to 1234,
            // then 12.34.
            NoPlanPercent = Math.Floor(_adjust.GetInOutSavingRate()*10000)/100;
            // Used exactly as returned, without the scaling applied to NoPlanPercent.
            PlanPercent = _adjust.GetCurrentSavingRate();

            // Each total is divided by 12, so a total of 24000 shows as 2000.
            HomeVal = IncomeOutcome.GetHomeTotal()/12;
            Entertainment = IncomeOutcome.GetEntertainmentTotal()/12;
            BringupVal = IncomeOutcome.GetBringupTotal()/12;
            // Called directly to fill the preview texts. The handler never reads its arguments, so
            // nulls are passed.
            SavingRateChanged(null, null);
        }

        /// <summary>
        /// The monthly spending that the saving rate on the slider leaves of the income, split as
        /// the spending is now (the outcome PlanAdjust plans until retirement).
        /// </summary>
        private void SavingRateChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Returns until the control has finished initializing, so the text blocks are not
            // written before then.
            if (!IsInitialized)
                return;
            double outcome = IncomeOutcome.GetTotalOutcome();
            // share scales current spending to the income left after saving. Income 10000, slider
            // 20 and total outcome 6000 give 10000*0.8/6000 ≈ 1.333, so home spending of 1500
            // previews as 2000. A total outcome of zero gives share 0 and every preview 0.
            double share = outcome == 0 ? 0 : IncomeOutcome.GetTotalIncome() * (1 - Main_Slider.Value / 100) / outcome;
            // N0 formats with no decimals and with group separators.
            txtHome_After.Text = string.Format("规划后: {0:N0}", HomeVal * share);
            txtBringup_After.Text = string.Format("规划后: {0:N0}", BringupVal * share);
            txtEntertainment_After.Text = string.Format("规划后: {0:N0}", Entertainment * share);
        }

        protected override void SaveData(object sender, RoutedEventArgs e)
        {
            // The slider's value is the saving rate in percent. The result is set true only after
            // the rate is stored.
            _adjust.SetSavingRate(Main_Slider.Value);

            _parentDialogFrame.DialogResult = true;
        }
    }
}
