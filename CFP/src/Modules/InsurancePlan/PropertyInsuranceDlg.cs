/*
 * Loads the client's house, valuables and other assets, totals them and binds a PropertyPlan XML
 * element to the dialog's grid, building a default element when none is available. When the total
 * text changes after loading, the value is scaled up by 10000. The annual fee is then fetched from
 * the client's insurance group and written into the AnnualPay element, and the busy animation and
 * cursor are reset. CheckUserInput requires a positive total and a positive annual pay before the
 * dialog accepts the input.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CFP.Utils;
using Dratezo.Business;
using FutureWealthCtl;
using Dratezo.Tools.DataDictionary;
using System.Xml.Linq;

namespace CFP.Modules.InsurancePlan
{
    public partial class PropertyInsuranceDlg : DlgBase
    {
        /// <summary>
        /// Dependency property behind HouseVal, defaulting to zero; Load sets it and the two value
        /// properties below from the client's asset record.
        /// </summary>
        internal static readonly DependencyProperty HouseValProperty =
        DependencyProperty.Register("HouseVal", typeof(decimal), typeof(PropertyInsuranceDlg), new PropertyMetadata(new decimal(0)));

        private decimal HouseVal
        {
            get { return (decimal)GetValue(HouseValProperty); }
            set { SetValue(HouseValProperty, value); }
        }

        internal static readonly DependencyProperty ValuableValProperty =
       DependencyProperty.Register("ValuableVal", typeof(decimal), typeof(PropertyInsuranceDlg), new PropertyMetadata(new decimal(0)));

        private decimal ValuableVal
        {
            get { return (decimal)GetValue(ValuableValProperty); }
            set { SetValue(ValuableValProperty, value); }
        }

        internal static readonly DependencyProperty OtherValProperty =
       DependencyProperty.Register("OtherVal", typeof(decimal), typeof(PropertyInsuranceDlg), new PropertyMetadata(new decimal(0)));

        private decimal OtherVal
        {
            get { return (decimal)GetValue(OtherValProperty); }
            set { SetValue(OtherValProperty, value); }
        }


        /// <summary>
        /// Registered under the name MaxInput rather than the field's name, so bindings must use
        /// MaxInput.
        /// </summary>
        internal static readonly DependencyProperty MaxProperty =
              DependencyProperty.Register("MaxInput", typeof(decimal), typeof(PropertyInsuranceDlg), new PropertyMetadata(new decimal(0)));

        private decimal MaxInput
        {
            get { return (decimal)GetValue(MaxProperty); }
            set { SetValue(MaxProperty, value); }
        }

        public PropertyInsuranceDlg()
        {
            InitializeComponent();
            // Fills combobox2 through ComboBoxOP from the FamilyMember type before any data is
            // loaded.
            ComboBoxOP.BindComboBoxItems(typeof(FamilyMember), 2, 4, combobox2);
        }

        internal override void Load(XElement data)
        {
            Dratezo.Entity.Asset asset = ClientData.Get().ClientAsset;
            HouseVal = asset.House;
            ValuableVal = asset.ValuableCollection;
            OtherVal = asset.Other;
            var total = HouseVal + ValuableVal + OtherVal;
            // The asset sum is divided by 10000 for MaxInput; for example 1,200,000 + 300,000 + 0
            // gives a total of 1,500,000 and MaxInput 150.
            MaxInput = total / 10000;
            this._DataElement = data.Copy();
            if (this._DataElement == null)
            {
                // Default plan: empty AnnualPay, Policyholder 1, and Total holding the undivided
                // asset sum.
                this._DataElement = new XElement("PropertyPlan",
                      new XElement("AnnualPay"),
                      new XElement("Policyholder", 1),
                      new XElement("Total", total)
                      );
            }
            // The grid binds to this element, so edits in the dialog change _DataElement directly.
            PropertyInsuranceGrid.DataContext = this._DataElement;
        }

        protected override bool CheckUserInput(bool showTip)
        {
            // The sum is written back here as well as on leaving the box, so OK by Enter saves what was typed.
            this.txt_Total.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            bool bResult = this.txt_Total.Text.ToDouble(-1) > 0;
            if (!bResult)
            {
                this.txt_Total.ShowTips();
                return false;
            }

            // Annual pay is checked only after the total passes; the first failing box shows its
            // tip and ends the check.
            bResult = this.tx_annualpay.Text.ToDouble(-1) > 0;
            if (!bResult)
            {
                this.tx_annualpay.ShowTips();
                return false;
            }

            return true;
        }

        private void TotalChanged(object sender, TextChangedEventArgs e)
        {
            // Ignores text changes raised while the dialog is still being set up, before it has
            // loaded.
            if (!this.IsLoaded)
                return;
            // The box holds amounts in units of 10000, so a text of 150 is looked up as 1,500,000.
            var result = txt_Total.Text.ToDouble() * 10000;
            Action getFromLib = () =>
            {
                double value = ClientData.Get().InsuranceGroup.GetPropertyInsuranceFee(result);
                // Format ##0.## drops trailing zeros, so a fee of 80 is stored as 80 and 1234.5 as
                // 1234.5.
                _DataElement.SetElementValue("AnnualPay", value.ToString("##0.##"));
            };

            Action updateUI = delegate
            {
                this.BusyAnimation.Visibility = Visibility.Hidden;
                this.Cursor = Cursors.Arrow;
            };

            // The fee lookup and the UI reset are handed to ThreadOP.Run together; updateUI hides
            // the busy animation and restores the arrow cursor.
            ThreadOP.Run(getFromLib, updateUI, false);
        }
    }
}
