/*
 * Edits a medical insurance plan that is held as a MedicalPlan XElement. Load takes the incoming
 * element, or builds a default one, and makes it the grid's DataContext. The bindings and handlers
 * then write into that same element. Changing the standard in tx_amount, or picking a new insured,
 * looks up the annual fee for that member and standard again and stores it in AnnualPay. On OK,
 * the input is checked, NeedYears is set to the pay-end age minus the insured's current age, and
 * the parent frame's DialogResult becomes true.
 */
using CFP.Utils;
using Dratezo.Business;
using Dratezo.Tools;
using Dratezo.Tools.DataDictionary;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Dratezo.PlanAlgorithm;
using System.Xml.Linq;

namespace CFP.Modules.InsurancePlan
{
    /// <summary>
    /// MedicalInsuranceDlg.xaml 的交互逻辑
    /// </summary>
    public partial class MedicalInsuranceDlg : DlgBase
    {
        public MedicalInsuranceDlg()
        {
            InitializeComponent();
            // All three member pickers are filled the same way, so their indexes line up. The code
            // below relies on this: it treats index 0 as the client and index 1 as the spouse.
            ComboBoxOP.BindComboBoxItems(typeof(FamilyMember), 2, 4, cboInsured);
            ComboBoxOP.BindComboBoxItems(typeof(FamilyMember), 2, 4, cboPolicyholder);
            ComboBoxOP.BindComboBoxItems(typeof(FamilyMember), 2, 4, cboBeneficiary);
        }
        /// <summary>
        /// 协议，用XML文件记录医疗保险数据
        /// MedicalPlan
        /// <Account>1</Account>标准：1、2、3、4
        /// <AnnualPay>16255.00</AnnualPay>保险费
        /// <NeedYears>5</NeedYears>保险期间
        /// <PayEndAge>60</PayEndAge>缴费截止年龄
        /// <Insured>1</Insured>被保险人
        /// <Policyholder>1</Policyholder>投保人
        /// <Beneficiary>2</Beneficiary>受益人
        /// </summary>
        internal override void Load(XElement data)
        {
            // If this result is null, the defaults below are used, so _DataElement is never null
            // once Load returns.
            _DataElement = CFP.Utils.VeldedexExtension.Copy(data);
            if (_DataElement == null)
            {
                // The defaults are pay-end age 60, insured and policyholder 1, and beneficiary 2.
                // AnnualPay, Account and NeedYears stay empty until the user fills them or OK
                // derives them.
                _DataElement = new XElement("MedicalPlan",
                   new XElement("AnnualPay"),
                    new XElement("Account"),
                    new XElement("NeedYears"),
                    new XElement("PayEndAge", 60),
                    new XElement("Insured", 1),
                    new XElement("Policyholder", 1),
                    new XElement("Beneficiary", 2)
                    );
            }
            // Binding the element itself means every edit in the grid lands directly in
            // _DataElement.
            this.MedicalInsuranceGrid.DataContext = _DataElement;
        }
        #region 用户自定义函数
        private void BTN_OK_Click(object sender, RoutedEventArgs e)
        {
            var b = CheckUserInput(true);
            if (b)
            {
                // NeedYears is written only here, after validation passes, because it is derived
                // from the pay-end age and the insured's age rather than entered.
                _DataElement.SetElementValue("NeedYears", GetNeedYears());
                this._parentDialogFrame.DialogResult = true;
            }
        }
        /// <summary>
        /// 默认受益人为配偶
        /// </summary>
        private void PolicyholderSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The IsLoaded guard stops the selection changes made while the dialog is being set up
            // from overwriting a stored beneficiary.
            if (this.IsLoaded)
            {
                // The beneficiary is set to the other of the first two members. Index 0 gives 1,
                // index 1 gives 0, and index 2 gives 1.
                cboBeneficiary.SelectedIndex = (cboPolicyholder.SelectedIndex + 1) % 2;
            }
        }
        private void tx_amount_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The fee is recalculated only while the user is typing. Text set by binding, while
            // the box has no focus, does not trigger a lookup.
            if (tx_amount.IsFocused)
            {
                CalculateAnnualPay();
            }
        }
       
        private void InsuredSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!this.IsLoaded)
            {
                return;
            }
            // Only a choice made from the open drop-down triggers a lookup, not a selection set by
            // binding.
            if (this.cboInsured.IsDropDownOpen)
            {
                CalculateAnnualPay();
            }
        }
        private void CalculateAnnualPay()
        {
            int account = this.tx_amount.Text.TryTrim().ToInt32();
            // Only standards 1 to 4 are looked up. Any other text leaves AnnualPay unchanged.
            if (account < 1 || account > 4)
            {
                return;
            }
            // The combo index is zero-based and the member values start one higher, so index 0
            // maps to member value 1.
            FamilyMember member = (FamilyMember)cboInsured.SelectedIndex + 1;
            this.Cursor = Cursors.Wait;
            this.BusyAnimation.Visibility = System.Windows.Visibility.Visible;
            // The lambda captures member and account as they are now, so later edits do not change
            // this lookup.
            Action act = new Action(() =>
            {
                double annualpay = ClientData.Get().InsuranceGroup.GetMedicalFee(member, account);
                if (_DataElement != null)
                {
                    _DataElement.SetElementValue("AnnualPay", annualpay);
                }
            });
            Action afterAction = new Action(() =>
            {
                this.Cursor = Cursors.Arrow;
                this.BusyAnimation.Visibility = Visibility.Hidden;
            });
            // afterAction restores the cursor and hides the busy animation that were set just
            // before.
            ThreadOP.Run(act, afterAction);
        }
        protected override bool CheckUserInput(bool showTip)
        {
            // Text that cannot be read as a number defaults to -1, so a blank or unreadable
            // pay-end age fails the check.
            int nm = tx_payendage.Text.TryTrim().ToInt32(-1);
            Boolean result = nm > 0;
            if (!result)
            {
                {
                    tx_payendage.ShowTips();
                }
                // Returning here means that when both fields are bad, only the pay-end age tip is
                // shown.
                return false;
            }

            nm = tx_annualpay.Text.TryTrim().ToInt32();
            result = nm > 0;
            if (!result)
            {
                tx_annualpay.ShowTips();
            }
            return result;
        }
        private int GetNeedYears()
        {
            int age = 0;
            if (cboInsured.SelectedIndex == 0)
            {
                // Age counts only whole calendar years, with no adjustment for the birthday, so a
                // client born 35 years ago gives 35.
                age = DateTime.Now.Year - ClientData.Get().ClientInfo.ClientBirth.Year;
            }
            else if (cboInsured.SelectedIndex == 1)
            {
                if (ClientData.Get().ClientInfo.SponseBirth != null)
                {
                    // When the spouse's birth date is unset, age stays 0 and NeedYears equals the
                    // full pay-end age. Any other insured index also keeps 0.
                    age = DateTime.Now.Year - ClientData.Get().ClientInfo.SponseBirth.Value.Year;
                }
            }
            // For example, a pay-end age of 60 and an age of 35 give 25. There is no lower bound,
            // so an insured older than the pay-end age gives a negative value.
            int result = tx_payendage.Text.TryTrim().ToInt32()-age;
            return result;
        }
        #endregion
    }
}
