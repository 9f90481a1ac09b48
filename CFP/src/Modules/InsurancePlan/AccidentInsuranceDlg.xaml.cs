/*
 * Edits an "AccidentPlan" XML element in a dialog. Load either uses the supplied data or builds a
 * default plan, and makes it the grid's DataContext. Picking a new insured person resets Amount to
 * a per-person default and recalculates the annual fee. The fee lookup goes through ThreadOP.Run,
 * with a busy animation shown until it completes. Saving checks three text boxes, then stores
 * NeedYears, derived from PayEndAge and the insured's age.
 */
using System;
using System.Windows;
using System.Xml.XPath;
using System.Xml.Linq;
using Dratezo.Business;
using System.Windows.Controls;
using Dratezo.Tools;
using Dratezo.Tools.DataDictionary;
using CFP.Utils;

namespace CFP.Modules.InsurancePlan
{
    /// <summary>
    /// Interaction logic for AccidentInsuranceDlg.xaml
    /// </summary>
    public partial class AccidentInsuranceDlg : DlgBase
    {
        /// <summary>
        /// Both default amounts start at 0. UsersChanged reads them each time the insured changes:
        /// the first for Client, the second for any other role.
        /// </summary>
        public double _CDefaultAmmount = 0;
        public double _SDefaultAmmount = 0;
        public AccidentInsuranceDlg()
        {
            InitializeComponent();
            ComboBoxOP.BindComboBoxItems(typeof(FamilyMember), 2, 4, this.cboInsured);
            ComboBoxOP.BindComboBoxItems(typeof(FamilyMember), 2, 4, this.cboPolicyholder);
            ComboBoxOP.BindComboBoxItems(typeof(FamilyMember), 2, 4, this.cboBeneficiary);
            cboInsured.SelectedIndex = 0;
            cboPolicyholder.SelectedIndex = 0;
            cboBeneficiary.SelectedIndex = 1;
        }

        /// <summary>
        /// 加载数据 
        /// </summary>
        /// <param name="data">XML元素</param>
        internal override void Load(XElement data)
        {
            // When Copy yields null, a default plan is built: PayEndAge 60, Client as insured and
            // policyholder, Sponse as beneficiary.
            _DataElement = data.Copy();
            bool initialData = (_DataElement == null);
            if (initialData)
            {
                _DataElement = new XElement("AccidentPlan",
                        new XElement("AnnualPay"),
                        new XElement("Amount"),
                        new XElement("NeedYears"),
                        new XElement("PayEndAge", 60),
                        new XElement("Insured", (int)FamilyMember.Client),
                        new XElement("Policyholder", (int)FamilyMember.Client),
                        new XElement("Beneficiary", (int)FamilyMember.Sponse));
            }
            AccidentInsuranceGrid.DataContext = _DataElement;
            // Only a new plan gets a default amount and a fee calculation; a loaded plan keeps its
            // stored Amount and AnnualPay.
            if (initialData)
            {
                UsersChanged();
            }
        }


        protected override void SaveData(object sender, RoutedEventArgs e)
        {
            bool result = CheckUserInput(true);
            if (!result)
                return;
            // NeedYears is derived only here, from the stored Insured and PayEndAge elements.
            _DataElement.SetElementValue("NeedYears", GetNeedYears());
            _parentDialogFrame.DialogResult = true;
        }

        private void PolicyholderSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.IsLoaded)
            {
                // Flips the beneficiary between the first two entries: index 0 gives 1, 1 gives 0,
                // 2 gives 1. The IsLoaded guard keeps constructor-time selections from firing it.
                this.cboBeneficiary.SelectedIndex = (this.cboPolicyholder.SelectedIndex + 1) % 2;
            }
        }

        private void tx_amount_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only typing in the focused box triggers a recalculation; text set while the box is
            // unfocused does not.
            if (this.IsLoaded && tx_amount.IsFocused)
            {
                CalculateAnnualPay();
            }
        }

        /// <summary>
        /// 检查输入合法性
        /// </summary>
        /// <returns></returns>
        protected override bool CheckUserInput(bool showTip)
        {
            bool result = (String.IsNullOrEmpty(tx_amount.Text.TryTrim()) == false && tx_amount.Text.TryTrim().ToDouble(-1) > 0);
            if (!result)
            {
                this.tx_amount.ShowTips();
                return false;
            }
            //双重检查
            result = (String.IsNullOrEmpty(tx_annualpay.Text.TryTrim()) == false && tx_annualpay.Text.TryTrim().ToDouble(-1) > 0);
            if (!result)
            {
                this.tx_annualpay.ShowTips();
                return false;
            }
            //保障期限
            result = (String.IsNullOrEmpty(tx_payendage.Text.TryTrim()) == false && tx_payendage.Text.TryTrim().ToDouble(-1) > 0);

            if (!result)
            {
                this.tx_payendage.ShowTips();
                return false;
            }
            return true;
        }

        /// <summary>
        /// 计算保险年限
        /// </summary>
        /// <returns>保险年限</returns>
        private int GetNeedYears()
        {
            int role = _DataElement.Element("Insured").ToInt32();
            int age = 0;
            if (role == (int)FamilyMember.Client)
            {
                // Age is a difference of years only, ignoring month and day. A spouse with no
                // birth date, or any other role, counts as age 0.
                age = DateTime.Now.Year - ClientData.Get().ClientInfo.ClientBirth.Year;
            }
            else if (role == (int)FamilyMember.Sponse)
            {
                var sponseBirth = ClientData.Get().ClientInfo.SponseBirth;
                if (sponseBirth != null)
                {
                    age = DateTime.Now.Year - ClientData.Get().ClientInfo.SponseBirth.Value.Year;
                }
            }
            // For example, PayEndAge 60 with an insured aged 35 gives 25; the result is negative
            // once age exceeds PayEndAge.
            int years = _DataElement.Element("PayEndAge").ToInt32() - age;
            return years;
        }

        private void InsuredSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.IsLoaded)
            {
                UsersChanged();
            }
        }

        /// <summary>
        /// 指定人改变
        /// </summary>
        private void UsersChanged()
        {
            // With nothing selected, role is -1, which takes the non-client default.
            int role = this.cboInsured.SelectedValue.ToStringOrNull().ToInt32(-1);
            if (_DataElement != null)
            {
                double amount = role == (int)FamilyMember.Client ? _CDefaultAmmount : _SDefaultAmmount;
                _DataElement.SetElementValue("Amount", amount);
            }
            CalculateAnnualPay();
        }

        /// <summary>
        /// 计算年交费用
        /// </summary>
        private void CalculateAnnualPay()
        {
            // The text is in units of ten thousand, so "12.5" becomes 125000; the int cast drops
            // any fraction.
            int amount = (int)(this.tx_amount.Text.TryTrim().ToDouble() * 10000);
            base.Cursor = System.Windows.Input.Cursors.Wait;
            this.BusyAnimation.Visibility = System.Windows.Visibility.Visible;
            Action action = () =>
            {
                double annualPay = ClientData.Get().InsuranceGroup.GetAccidentFee(amount);
                // Keeps at most two decimals: 1234.567 is stored as "1234.57".
                this._DataElement.SetElementValue("AnnualPay", annualPay.ToString("##0.##"));
            };
            Action complete = () =>
            {
                this.BusyAnimation.Visibility = System.Windows.Visibility.Hidden;
                base.Cursor = System.Windows.Input.Cursors.Arrow;
            };

            ThreadOP.Run(action, complete, false);
        }
    }
}
