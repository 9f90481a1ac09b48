/*
 * Backs a dialog for entering a house purchase loan held as a Loan XML element. Load copies the
 * given element, or builds a default one, on a BackgroundWorker and then binds it. FeeYearChanged
 * fills the loan rate from the loan term, CheckUserInput validates the fields in order, and
 * ViewPayList opens the monthly payment schedule.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using Dratezo.Business;
using CFP.Utils;
using System.ComponentModel;

namespace CFP.Modules.SpecialPlan
{
    /// <summary>
    /// PurchaseLoans.xaml 的交互逻辑
    /// </summary>
    public partial class PurchaseLoans : DlgBase
    {
        /// <summary>
        /// Client age as a year difference, set in Load and used as the lowest allowed start age.
        /// </summary>
        int _ClientAge;
        /// <summary>
        /// False while editing existing data, so the first term change, which comes from binding,
        /// keeps the stored rate. It is set back to true after that one skip.
        /// </summary>
        bool _CanChage = true;
		public PurchaseLoans()
		{
			this.InitializeComponent();
		}
		#region Render

        internal override void Load(XElement data)
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = false;
            bw.WorkerSupportsCancellation = false;
            bw.DoWork += (c, e) =>
                {
                    _CanChage = data == null;
                    // A new loan starts with the current year as BeginYear, a one-year term, and
                    // zero amounts and rate.
                    if (data == null)
                        _DataElement = XElement.Parse(string.Format(@"<Loan>
                                                                <TotalAmount>0</TotalAmount> 
                                                                <BeginYear>{0}</BeginYear> 
                                                                <LoanYears>1</LoanYears> 
                                                                <LoanAmount>0</LoanAmount> 
                                                                <LoanRate>0</LoanRate> 
                                                                <LoanPayMethod>0</LoanPayMethod>    
                                                            </Loan>", DateTime.Now.Year));
                    else
                        _DataElement = new XElement(data);

                    _ClientAge = DateTime.Now.Year - ClientData.Get().ClientInfo.ClientBirth.Year;
                };
            // RunWorkerCompleted runs back on the thread that started the worker, so the binding
            // and the busy-indicator change happen there.
            bw.RunWorkerCompleted += (c, e) =>
            {
                dContent.DataContext = _DataElement;
                BusyAnimation.Visibility = Visibility.Hidden;

                this.Cursor = Cursors.Arrow;
            };

            bw.RunWorkerAsync();
            // The wait cursor and busy animation are shown after the worker starts, and the
            // completion handler restores them.
            Cursor = Cursors.Wait;
            BusyAnimation.Visibility = Visibility.Visible;
        }

        #endregion


        protected override bool CheckUserInput(bool showTip)
        {
            int age = txtPlanStartAge.Text.ToInt32();
            // Checks stop at the first failure, and only that field shows a tip. For example, an
            // amount of 50 against a house value of 40 fails at the house value check.
            if (age < _ClientAge)
            {
                if (showTip)
                    txtPlanStartAge.ShowTips();
                return false;
            }

            double moneysum = txtMoneySum.Text.ToDouble();
            if (moneysum <= 0)
            {
                if (showTip)
                    txtMoneySum.ShowTips();
                return false;
            }

            double housevalue = txtHouseValue.Text.ToDouble();
            if (housevalue < moneysum)
            {
                if (showTip)
                    txtHouseValue.ShowTips();
                return false;
            }

            int fund_years = txtNeedYear.Text.ToInt32();
            if (fund_years < 1)
            {
                if (showTip)
                    txtNeedYear.ShowTips();
                return false;
            }

            return true;
        }

        private void FeeYearChanged(object sender, TextChangedEventArgs e)
        {
            if (this._DataElement == null)
                return;

            if (_CanChage == false)
            {
                _CanChage = true;
                return;
            }

            int years = txtNeedYear.Text.ToInt32();
            // The rate written back to the XML is looked up by the whole years of the term.
            this._DataElement.Element("LoanRate").Value = DebtGroup.GetHouseRate(years).ToString();
        }

        /// <summary>
        /// 显示具体的月还款列表
        /// </summary>
        private void ViewPayList(object sender, MouseButtonEventArgs e)
        {
            bool result = this.CheckUserInput(true);
            if (!result)
                return;

            // Example: 5 in the fee box, 30 in the amount box and 20 years give a rate of 0.05, an
            // amount of 300000 and 240 monthly installments.
            double fundRate = txtFee.Text.ToDouble() / 100.0;//贷款利率
            double SumAmount =  txtMoneySum.Text.ToDouble()*10000;//贷款数额
            int installments = txtNeedYear.Text.ToInt32() * 12;//贷款年限换成月

            PlanCommon.MonthPayList monthpaylist = new PlanCommon.MonthPayList();
            monthpaylist.BindingData(SumAmount, installments, fundRate);
            Common.ShowDialog(monthpaylist);
        }
    }
}
