/*
 * Dialog that edits a car loan record held as an XElement and bound to dContent. Load either
 * builds a default Loan element for the current year or copies the element it is given, and works
 * out the client's age from the birth year. CheckUserInput checks the typed start age, amount, car
 * value and years in that order, stopping at the first failure and optionally showing a tip on
 * that box. Editing the years box writes a consumer rate from DebtGroup into LoanRate, except that
 * the first edit after loading an existing record is skipped.
 */
using System;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using Dratezo.Business;
using CFP.Utils;

namespace CFP.Modules.SpecialPlan
{
    public partial class AutomobileLoans : DlgBase
    {
        /// <summary>
        /// Age by calendar year only: a client born 40 years before the current year gets 40,
        /// whatever the month of birth.
        /// </summary>
        int _ClientAge;
        int _StartAge;
        int _NeedYear;
        /// <summary>
        /// Index 0 holds the car value and index 1 the amount entered; nothing in this class sets
        /// index 2.
        /// </summary>
        double[] dVal = new double[3];
        /// <summary>
        /// False after loading an existing record, so the first years-box change keeps the saved
        /// LoanRate instead of overwriting it; FeeYearChanged sets it back to true.
        /// </summary>
        bool _CanChage = true;
        public AutomobileLoans()
        {
            InitializeComponent();
        }
        internal override void Load(XElement data)
        {
            _CanChage = data == null;
            if (data == null)
            {
                _DataElement = XElement.Parse(string.Format(
                                                            @"<Loan>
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
                // Works on a copy, so the caller's element stays unchanged while the dialog edits.
                _DataElement = new XElement(data);
            } 
            
            _ClientAge = DateTime.Now.Year - ClientData.Get().ClientInfo.ClientBirth.Year;
            dContent.DataContext = _DataElement;
        }

        protected override bool CheckUserInput(bool showTip)
        {
            //检查起始年龄是否合法
            int.TryParse(txtPlanStartAge.Text, out _StartAge);
            // Text that does not parse becomes 0, which fails this check for any client whose age
            // is above 0.
            if (_StartAge < _ClientAge)
            {
                if (showTip)
                {
                    txtPlanStartAge.ShowTips();
                }
                return false;
            }
            //检查投入金额
            double.TryParse(txtMoneySum.Text, out dVal[1]);
            // Zero, negative or unparsable amounts are rejected.
            if (dVal[1] <= 0)
            {
                if (showTip)
                {
                    txtMoneySum.ShowTips();
                }
                return false;
            }
            //检查汽车价值
            double.TryParse(txtCarValue.Text, out dVal[0]);
            // The car value must be at least the amount entered, e.g. a value of 100000 with an
            // amount of 120000 fails here.
            if (dVal[0] < dVal[1])
            {
                if (showTip)
                {
                    txtCarValue.ShowTips();
                }
                return false;
            }
            //检查时长
            int.TryParse(txtNeedYear.Text, out _NeedYear);
            // The term must be at least one year; empty text parses to 0 and fails.
            if (_NeedYear < 1)
            {
                if (showTip)
                {
                    txtNeedYear.ShowTips();
                }
                return false;
            }
            return true;
        }

        private void FeeYearChanged(object sender, TextChangedEventArgs e)
        {
            // Text changes that arrive before Load has set _DataElement are ignored.
            if (_DataElement == null)
                return;
            if (!_CanChage)
            {
                _CanChage = true;
                return;
            }

            
            int.TryParse(txtNeedYear.Text, out _NeedYear);

            // The rate depends only on the number of years; unparsable text passes 0 to
            // GetConsumerRate.
            _DataElement.Element("LoanRate").Value = DebtGroup.GetConsumerRate(_NeedYear).ToString();
        }
    }
}
