/*
 * Edits a consumer loan held as a Loan XML element that is bound to the dialog content, creating
 * default values when no data is given. The loan rate follows the loan term: each change of the
 * term text looks up a consumer rate from DebtGroup. The exception is the first change after
 * existing data is loaded, which is skipped so a stored rate is kept on open. CheckUserInput
 * requires a start age not below the client's age, a positive amount and a term of at least one
 * year.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CFP.Utils;
using System.Xml.Linq;
using Dratezo.Business;
using Dratezo.FOF.Log;
using FutureWealthCtl;

namespace CFP.Modules.SpecialPlan
{
    public partial class ConsumerLoans : DlgBase
    {
        /// <summary>
        /// True while term changes should recalculate the rate; Load sets it false for existing
        /// data, and FeeYearChanged sets it back after skipping one change.
        /// </summary>
        private bool _CanChage = true;
        private int _ClientAge;

        public ConsumerLoans()
        {
            this.InitializeComponent();
        }

        internal override void Load(XElement data)
        {
            _CanChage = (data == null);
            if (data == null)
            {
                this._DataElement = XElement.Parse(string.Format(@"<Loan>
                                                                <TotalAmount>0</TotalAmount>
                                                                <BeginYear>{0}</BeginYear>
                                                                <LoanYears>1</LoanYears>
                                                                <LoanAmount>0</LoanAmount>
                                                                <LoanRate>0</LoanRate>
                                                                <LoanPayMethod>0</LoanPayMethod>
                                                            </Loan>", DateTime.Now.Year));
            }
            else
            {
                // Works on a copy of the passed element, so edits stay in this dialog's copy.
                this._DataElement = new XElement(data);
            }

            // A calendar-year difference, so a client born in any month of the year 40 years back
            // counts as 40.
            this._ClientAge = DateTime.Now.Year - ClientData.Get().ClientInfo.ClientBirth.Year;

            this.dContent.DataContext = _DataElement;
            
        }

        protected override bool CheckUserInput(bool showTip)
        {
            // Tips appear only when showTip is set; the check fails either way, and the first
            // failing box ends it.
            int startAge = txtPlanStartAge.Text.ToInt32();
            if (startAge < _ClientAge)
            {
                if (showTip)
                {
                    this.txtPlanStartAge.ShowTips();
                }
                return false;
            }
            double sum = this.txtMoneySum.Text.ToDouble();
            if (sum <= 0)
            {
                if (showTip)
                {
                    this.txtMoneySum.ShowTips();
                }
                return false;
            }
            int needYear = this.txtNeedYear.Text.ToInt32();
            if (needYear < 1)
            {
                if (showTip)
                {
                    this.txtNeedYear.ShowTips();
                }
                return false;
            }
            return true;
        }

        private void FeeYearChanged(object sender, TextChangedEventArgs e)
        {
            // Text changes can arrive before Load has created the element.
            if (_DataElement == null)
            {
                return;
            }
            if (!_CanChage)
            {
                _CanChage = true;
                return;
            }
            int needYear = txtNeedYear.Text.ToInt32();
            // A new rate is looked up for every term change, overwriting any rate in the element.
            _DataElement.Element("LoanRate").Value = DebtGroup.GetConsumerRate(needYear).ToString();
        }
    }
}
