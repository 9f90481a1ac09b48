/*
 * Edits one life insurance plan held as an XElement. Load takes the given element or builds a
 * default one, binds it to LifeInsuranceGrid and fills the pay-type list; OK validates the amount
 * and pay-end age, stores NeedYears and sets the parent frame's DialogResult. Choosing an
 * insurance type reloads pay methods from ClientData's InsuranceGroup; the insured person, pay
 * type and years already paid drive GetPayEndAge, which rewrites the pay-end age box. User edits
 * of amount or pay type run CalculateAnnualPay through ThreadOP, writing AnnualPay. The
 * isInitializecomboBox flag and IsLoaded checks silence handlers during setup.
 */
using System;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;

using CFP.Utils;

using Dratezo.Entity;
using Dratezo.Business;
using Dratezo.Tools.DataDictionary;

namespace CFP.Modules.InsurancePlan
{
    public partial class LifeInsuranceDlg : DlgBase
    {
        /// <summary>
        /// Starts true so GetPayEndAge does nothing while InitializeComponent and binding raise
        /// events; only Load clears it, so before Load the pay-end age is never computed.
        /// </summary>
        bool isInitializecomboBox = true;
        public LifeInsuranceDlg()
        {
            InitializeComponent();
            InitializeComboBox();
        }

        #region InitControl

        void InitializeComboBox()
        {
            // Insured and policyholder get the same list, so their indexes agree: GetPayEndAge and
            // GetNeedYears read index 0 as the client and 1 as the spouse, and CalculateAnnualPay
            // adds one to the index to get the FamilyMember value.
            ComboBoxOP.BindComboBoxItems(typeof(Dratezo.Tools.DataDictionary.FamilyMember), 2, 4, this.cboInsured);

            ComboBoxOP.BindComboBoxItems(typeof(Dratezo.Tools.DataDictionary.FamilyMember), 2, 4, this.cboPolicyholder);

            ComboBoxOP.BindComboBoxItems(typeof(Dratezo.Tools.DataDictionary.InsuranceMember), this.cboBeneficiary);

            // InsuranceTypeChanged and CalculateAnnualPay cast the selected index straight to
            // LifeInsuranceType, so the item order must follow the enum values.
            ComboBoxOP.BindComboBoxItems(typeof(Dratezo.Tools.DataDictionary.LifeInsuranceType), 0, 6, this.cboInsuranceType);

        }

        #endregion

        #region IEditor Members
        internal override void Load(XElement data)
        {
            // A null result here means a new plan, built below; later, data == null picks the same
            // case to compute the pay-end age.
            _DataElement = data.Copy();

            if (_DataElement == null)
            {
                DateTime now = DateTime.Now;

                // Age is the difference of calendar years, so a client whose birthday is still
                // ahead this year already counts one year older.
                int ageclient = now.Year - ClientData.Get().ClientInfo.ClientBirth.Year;

                // Every field the XAML binds to is created up front, so no binding meets a missing
                // element; PayEndAge starts as the age of the client, who is Insured 1.
                _DataElement = new XElement("LifeInsurancePlan", new XElement("AnnualPay"), 
                   new XElement("NeedYears"),
                   new XElement("CashValue"),
                   new XElement("Pension"),
                   new XElement("PensionBeginYear"),
                   new XElement("PensionYears"),
                   new XElement("Amount"),
                   new XElement("Multiple"),
                   new XElement("Insured", 1),
                   new XElement("Policyholder", 1),
                   new XElement("Beneficiary", 1),
                   new XElement("LifeInsuranceType", 0),
                   new XElement("PaymentType", 0),
                   new XElement("PayEndAge", ageclient),
                   new XElement("HasPayYears",0));
            
            }

            // Setting DataContext raises the combo boxes' SelectionChanged handlers, which wait
            // for the dialog to load; the record's pay types and pension fields are shown here,
            // with its saved pay type. The flag keeps GetPayEndAge quiet until binding is done,
            // then one explicit call works it out for a new plan; a saved plan keeps its own.
            int paymenttype = _DataElement.Element("PaymentType").ToInt32();
            isInitializecomboBox = true;
            LifeInsuranceGrid.DataContext = _DataElement;
            // The null sender gets past the IsLoaded guard in InsuranceTypeChanged, which also
            // sets Multiple from the selected type's product info, so a saved plan's Multiple is
            // replaced whenever that product is found.
            InsuranceTypeChanged(null, null);
            // Must come after the call above, which clears the pay-type list and selects its first
            // item.
            cboPayType.SelectedIndex = paymenttype;
            isInitializecomboBox = false;

            if (data == null)
                GetPayEndAge();
        }


        #endregion

        void BTN_OK_Click(object sender, RoutedEventArgs e)
        {

            if (CheckUserInput() == false)
                return;

            this._DataElement.SetElementValue("NeedYears", GetNeedYears());

            _parentDialogFrame.DialogResult = true;
        }


        void InsuranceTypeChanged(object sender, SelectionChangedEventArgs e)
        {
            // Events raised before the dialog is loaded are ignored; Load's own call passes a null
            // sender and so still runs.
            if (this.IsLoaded == false && sender != null)
                return;

           int  idx =  this.cboInsuranceType.SelectedIndex;
           // Only the endowment type shows the pension fields; this runs before the negative-index
           // check so a cleared selection hides them.
           PensionPanel.Visibility = (idx == (int)LifeInsuranceType.Endowment) ? Visibility.Visible : Visibility.Collapsed;

           if (idx < 0)
               return;

            LifeInsuranceType type = (LifeInsuranceType)idx;

            InsuranceProduct info = ClientData.Get().InsuranceGroup.GetProductInfo(type);

            if (info != null)
            {
                lbDescription.Content = info.Description;

                this._DataElement.SetElementValue("Multiple", info.Multiple);
            }
          
           var items =  ClientData.Get().InsuranceGroup.GetPayMethod(type);

            // No pay methods for this type leaves the old pay-type list in place.
            if (items == null || items.Count < 1)
                return;

            cboPayType.Items.Clear();
            items.ForEach(item => 
                { cboPayType.Items.Add(new CboItem() { ItemName = item.GetDescription(), ItemValue = (int)item }); });

            if( cboPayType.Items.Count > 0 )
                cboPayType.SelectedIndex = 0;

            // Only a change made through the open drop-down recomputes the fee, so the call from
            // Load starts no background work.
            if (cboInsuranceType.IsDropDownOpen)
                CalculateAnnualPay();
        }

        bool CheckUserInput()
        {

            // Text that fails to parse becomes -1, so an empty or non-numeric amount fails like
            // zero; e.g. "abc" gives -1 and shows the tip on the amount box.
            int _amount = VeldedexExtension.ToInt32(VeldedexExtension.TryTrim(this.tx_amount.Text), -1);

            bool rst = _amount > 0;

            if (rst == false)
            {
                ToolTipExtensions.ShowTips(this.tx_amount);

                return false;

            }

            // The pay-end age is checked only when a pay type other than the first in the list is
            // chosen; PayTypeChanged treats that first item as having no years already paid.
            if (cboPayType.SelectedIndex != 0)
            {
                int payendage = VeldedexExtension.ToInt32(VeldedexExtension.TryTrim(this.tx_payendage.Text), -1);
                rst = payendage > 0;
            }

            if (rst == false)
            {
                ToolTipExtensions.ShowTips(this.tx_payendage);

                return false;
            }

            return rst;
        }


        /// <summary>
        /// Years left to pay = pay-end age - current age, as the pay-end age already counts the
        /// years paid; e.g. end age 55, age 40 gives 15. The result can be zero or negative.
        /// </summary>
        int GetNeedYears()
        {
            int ageinsured = 0;
            // Any insured index other than 0 or 1, or a spouse with no birth date, leaves the age
            // at 0, so the result is the pay-end age itself.
            if (cboInsured.SelectedIndex == 0)
            {
                ageinsured = DateTime.Now.Year - ClientData.Get().ClientInfo.ClientBirth.Year;
            }
            else if (cboInsured.SelectedIndex == 1)
            {
                if (ClientData.Get().ClientInfo.SponseBirth != null)
                    ageinsured = DateTime.Now.Year - ClientData.Get().ClientInfo.SponseBirth.Value.Year;
            }


            int payendage = VeldedexExtension.ToInt32(VeldedexExtension.TryTrim(tx_payendage.Text));


            int needyears = payendage - ageinsured;




            return needyears;

        }


        void tx_haspayyears_TextChanged(object sender, TextChangedEventArgs e)
        {
            GetPayEndAge();
        }

        private void tx_amount_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only typing in the focused box recomputes; text set by binding or code while focus
            // is elsewhere does not.
            if (tx_amount.IsFocused)
            {

                CalculateAnnualPay();

            }
        }


        private void InsuredSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.IsLoaded == false)
                return;

            GetPayEndAge();

        }



        private void PolicyholderSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.IsLoaded == false)
                return;

            // Beneficiary follows the policyholder by (index + 1) % 2: policyholder 0 gives
            // beneficiary 1, 1 gives 0, 2 gives 1.
            this.cboBeneficiary.SelectedIndex = (cboPolicyholder.SelectedIndex + 1) % 2;

        }

        private void PayTypeChanged(object sender, SelectionChangedEventArgs e)
        {

            if (this.IsLoaded == false)
                return;

            if (cboPayType.SelectedIndex == 0)
            {
                tx_haspayyears.Text = "0";
                tx_haspayyears.IsEnabled = false;
            }
            else
            {
                tx_haspayyears.IsEnabled = true;
            }


            if (cboPayType.IsDropDownOpen)
            {

                CalculateAnnualPay();
            }

            GetPayEndAge();


        }

        #region AnnualPay


        void CalculateAnnualPay()
        {


            // Every input is read here on the UI thread, before work runs, so the work lambda
            // touches only captured locals and _DataElement.
            InsurancePayMethod paymethod = InsurancePayMethod.OneTime;

            CboItem item = cboPayType.SelectedItem as CboItem;

            if (item != null)
            {
                paymethod = (InsurancePayMethod)item.ItemValue;
            }


            this.Cursor = System.Windows.Input.Cursors.Wait;

            this.BusyAnimation.Visibility = System.Windows.Visibility.Visible;




            // The amount box is in units of ten thousand: 30 becomes 300000. Input above 214748 no
            // longer fits an int after the multiply.
            int amount = VeldedexExtension.ToInt32(this.tx_amount.Text) * 10000; //万元

            LifeInsuranceType liftinsurancetype = (LifeInsuranceType)(cboInsuranceType.SelectedIndex);

            FamilyMember familymember = (FamilyMember)(cboInsured.SelectedIndex + 1);

            Action work = () =>
                {


                    var pay = ClientData.Get().InsuranceGroup.GetLifeInsurancePayFee(familymember, liftinsurancetype, paymethod, amount);


                    // The format keeps at most two decimals and drops trailing zeros: 1234.567
                    // becomes "1234.57", 5.0 becomes "5".
                    this._DataElement.SetElementValue("AnnualPay", pay.ToString("##0.##"));

                };


            Action after = () =>
                {
                    this.BusyAnimation.Visibility = System.Windows.Visibility.Hidden;
                    this.Cursor = System.Windows.Input.Cursors.Arrow;
                };


            ThreadOP.Run(work, after,false);

        }
        #endregion

        void GetPayEndAge()
        {

            if (isInitializecomboBox)
                return;

            int ageIsuredNow = 0;
            int retireage = 0;

            if (cboInsured.SelectedIndex == 0)  //客户
            {
                ageIsuredNow = DateTime.Now.Year - ClientData.Get().ClientInfo.ClientBirth.Year;

                retireage = ClientData.Get().ClientInfo.ClientRetireAge;

            }
            else if (cboInsured.SelectedIndex == 1)  // 配偶
            {
                if (ClientData.Get().ClientInfo.SponseBirth != null)
                {
                    ageIsuredNow = DateTime.Now.Year - ClientData.Get().ClientInfo.SponseBirth.Value.Year;

                    if (ClientData.Get().ClientInfo.SponseRetireAge != null)
                        retireage = ClientData.Get().ClientInfo.SponseRetireAge.Value;
                }

            }



            tx_payendage.Text = ageIsuredNow.ToString();

            if (cboPayType.SelectedItem == null)
                return;


            InsurancePayMethod paymethod = InsurancePayMethod.OneTime;

            CboItem item = cboPayType.SelectedItem as CboItem;

            if (item != null)
            {
                paymethod = (InsurancePayMethod)item.ItemValue;
            }


            int payyears = -1;


            switch (paymethod)
            {
                case InsurancePayMethod.Pay3Year:

                    payyears = 3;

                    break;
                case InsurancePayMethod.Pay5Year:

                    payyears = 5;
                    break;
                case InsurancePayMethod.Pay10Year:

                    payyears = 10;
                    break;
                case InsurancePayMethod.Pay15Year:

                    payyears = 15;
                    break;
                case InsurancePayMethod.Pay20Year:

                    payyears = 20;
                    break;
                case InsurancePayMethod.UntillRetire:

                    // Pays until retirement: retire age 60 at age 40 gives 20 years; a spouse with
                    // no retire age gives 0 minus the age, a negative term.
                    payyears = retireage - ageIsuredNow;
                    break;
                default:

                    payyears = 0;
                    break;

            }

            int hasPayYears   = VeldedexExtension.ToInt32(VeldedexExtension.TryTrim(tx_haspayyears.Text));


            // End age = current age + term - years already paid; e.g. age 40, Pay10Year and 3
            // years paid give 47.
            tx_payendage.Text = (ageIsuredNow + payyears - hasPayYears).ToString();
        }


    }
}
