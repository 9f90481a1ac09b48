using System;
using System.Windows;
using CFP.Utils;
using Dratezo.Business;

namespace CFP.Modules.OverAllPlan
{
    /// <summary>
    /// 量入为出: the share of income the client saves each year until retirement, offered at what
    /// this year's income leaves after this year's outcome.
    /// </summary>
    public partial class OutByIn : DlgBase
    {
        private readonly PlanAdjust _adjust;

        public OutByIn(PlanAdjust adjust)
        {
            InitializeComponent();
            _adjust = adjust;
            double inOut = Math.Floor(adjust.GetInOutSavingRate() * 10000) / 100;
            txtInOutRate.Text = inOut.ToString("0.##");
            txtSavingRate.Text = inOut.ToString("0.##");
        }

        protected override bool CheckUserInput(bool showTip)
        {
            double rate = txtSavingRate.Text.ToDouble(double.NaN);
            bool ok = rate >= 0 && rate <= 100;
            if (!ok && showTip)
                txtSavingRate.ShowTips();
            return ok;
        }

        protected override void SaveData(object sender, RoutedEventArgs e)
        {
            if (!CheckUserInput(true))
                return;
            _adjust.SetSavingRate(txtSavingRate.Text.ToDouble());
            _parentDialogFrame.DialogResult = true;
        }
    }
}
