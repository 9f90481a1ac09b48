/*
 * A dialog that lets the user choose which of a client's assets (house, car, valuables, other) to
 * sell in a plan adjustment, keeping the choice in a SellAsset XML element used as the content's
 * DataContext. On opening it reads the client's age and asset values into dependency properties,
 * then either builds a new SellAsset element from them or takes the one
 * PlanAdjust.GetSellAssetPlan returns and resets its sell amounts if the stored asset snapshot no
 * longer matches. Check box handlers write each asset's sell amount into the Sell section; selling
 * the house goes through a loan dialog when the client has housing loans. SaveData validates the
 * age box, stores the scaled sell total and hands the element back to PlanAdjust.SellAsset.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Xml.XPath;

using CFP.Utils;

using Dratezo.Business;
using Dratezo.Entity;
using Dratezo.Tools;

namespace CFP.Modules.OverAllPlan
{
    /// <summary>
    /// AssetsRealization.xaml 的交互逻辑
    /// </summary>
    public partial class AssetsRealization : DlgBase
    {
        /// <summary>
        /// Supplied by the caller; it provides any earlier SellAsset element and receives the
        /// edited one on save.
        /// </summary>
        PlanAdjust _adjust;

        /// <summary>
        /// The age and asset values are held as dependency properties of this dialog, with private
        /// CLR wrappers for use in code.
        /// </summary>
        internal static readonly DependencyProperty AgeProperty = DependencyProperty.Register("AgeVal",
                                                                                typeof(int),
                                                                                typeof(AssetsRealization),
                                                                                new PropertyMetadata(0));
        /// <summary>
        /// Lower bound for the age entered in txtAge, checked in CheckUserInput.
        /// </summary>
        private int AgeVal { get { return (int)GetValue(AgeProperty); } set { SetValue(AgeProperty, value); } }

        internal static readonly DependencyProperty HouseValProperty = DependencyProperty.Register("HouseVal",
                                                                                typeof(decimal),
                                                                                typeof(AssetsRealization),
                                                                                new PropertyMetadata(new decimal(0)));
        private decimal HouseVal { get { return (decimal)GetValue(HouseValProperty); } set { SetValue(HouseValProperty, value); } }

        internal static readonly DependencyProperty CarValProperty = DependencyProperty.Register("CarVal",
                                                                                typeof(decimal),
                                                                                typeof(AssetsRealization),
                                                                                new PropertyMetadata(new decimal(0)));
        private decimal CarVal { get { return (decimal)GetValue(CarValProperty); } set { SetValue(CarValProperty, value); } }

        internal static readonly DependencyProperty ValuableValProperty = DependencyProperty.Register("ValuableVal",
                                                                                typeof(decimal),
                                                                                typeof(AssetsRealization),
                                                                                new PropertyMetadata(new decimal(0)));
        private decimal ValuableVal { get { return (decimal)GetValue(ValuableValProperty); } set { SetValue(ValuableValProperty, value); } }

        internal static readonly DependencyProperty OtherValProperty = DependencyProperty.Register("OtherVal",
                                                                                typeof(decimal),
                                                                                typeof(AssetsRealization),
                                                                                new PropertyMetadata(new decimal(0)));
        private decimal OtherVal { get { return (decimal)GetValue(OtherValProperty); } set { SetValue(OtherValProperty, value); } }

        public AssetsRealization(PlanAdjust adjust)
        {
            _adjust = adjust;

            InitializeComponent();

            InitData();
        }

        private void InitData()
        {
            if (_adjust == null)
            {
                // Without an adjustment there is nothing to edit, so the dialog result is set to
                // false and setup stops.
                _parentDialogFrame.DialogResult = false;
                return;
            }

            // Counts calendar years only: a client born in any month of year Y is treated as
            // current year minus Y.
            AgeVal = DateTime.Now.Year - ClientData.Get().ClientInfo.ClientBirth.Year;

            Asset assets = ClientData.Get().ClientAsset;
            // The house value combines House and HouseInvest, so both are sold together; House 100
            // plus HouseInvest 50 gives HouseVal 150.
            HouseVal = assets.House + assets.HouseInvest;
            CarVal = assets.Car;
            ValuableVal = assets.ValuableCollection;
            OtherVal = assets.Other;
            decimal total = HouseVal + CarVal + ValuableVal + OtherVal;

            // A null result means the sale was never edited, so a template is built with the
            // current year as SellYear, all Sell amounts 0, a snapshot of current asset values and
            // their sum as TotalAmount; House 150, Car 20, Valuables 5, Other 0 give 175.
            _DataElement = _adjust.GetSellAssetPlan();
            if (_DataElement == null)
            {// no edit before
                _DataElement = XElement.Parse(string.Format(@"<SellAsset>
                                                                <SellYear>{0}</SellYear>
                                                                <Sell>
                                                                    <Car>0</Car>
                                                                    <House>0</House>
                                                                    <Valuables>0</Valuables>
                                                                    <Other>0</Other>
                                                                </Sell>
                                                                <Asset>
                                                                    <Car>{1}</Car>
                                                                    <House>{2}</House>
                                                                    <Valuables>{3}</Valuables>
                                                                    <Other>{4}</Other>
                                                                </Asset>
                                                                <SellAssetAmount>0</SellAssetAmount>
                                                                <TotalAmount>{5}</TotalAmount>
                                                            </SellAsset>", DateTime.Now.Year,
                                                                          CarVal,
                                                                          HouseVal,
                                                                          ValuableVal,
                                                                          OtherVal,
                                                                          total));
            }
            else
            {
                // An earlier element may hold a snapshot of asset values that has since changed.
                CheckAsset();
            }
            dContent.DataContext = _DataElement;
            InitControl();
        }

        /// <summary>
        /// Compares the stored Asset snapshot with current values in the order House, Car,
        /// Valuables, Other, using 0 when an element is missing. The first mismatch calls
        /// UpdateAsset and stops, since UpdateAsset rewrites all four values anyway.
        /// </summary>
        private void CheckAsset()
        {
            decimal val = 0;

            // House
            val = Dratezo.Tools.Utils.ReadXElement(_DataElement.XPathSelectElement("//Asset/House"), 0m);
            if (val != HouseVal)
            {
                UpdateAsset();
                return;
            }

            // Car
            val = Dratezo.Tools.Utils.ReadXElement(_DataElement.XPathSelectElement("//Asset/Car"), 0m);
            if (val != CarVal)
            {
                UpdateAsset();
                return;
            }

            // Valuables
            val = Dratezo.Tools.Utils.ReadXElement(_DataElement.XPathSelectElement("//Asset/Valuables"), 0m);
            if (val != ValuableVal)
            {
                UpdateAsset();
                return;
            }

            // Other
            val = Dratezo.Tools.Utils.ReadXElement(_DataElement.XPathSelectElement("//Asset/Other"), 0m);
            if (val != OtherVal)
            {
                UpdateAsset();
                return;
            }
        }

        /// <summary>
        /// Zeroes all four Sell amounts, rewrites the Asset snapshot from current values and shows
        /// WarningInfo so the user sees the earlier choice was reset. DeleteLoan, SellAssetAmount
        /// and TotalAmount are left as they are.
        /// </summary>
        private void UpdateAsset()
        {
            if (_DataElement == null)
                return;
            _DataElement.Element("Sell").SetElementValue("Car", 0);
            _DataElement.Element("Sell").SetElementValue("House", 0);
            _DataElement.Element("Sell").SetElementValue("Valuables", 0);
            _DataElement.Element("Sell").SetElementValue("Other", 0);
            _DataElement.Element("Asset").SetElementValue("Car", CarVal);
            _DataElement.Element("Asset").SetElementValue("House", HouseVal);
            _DataElement.Element("Asset").SetElementValue("Valuables", ValuableVal);
            _DataElement.Element("Asset").SetElementValue("Other", OtherVal);
            WarningInfo.Visibility = Visibility.Visible;
        }

        private void InitControl()
        {
            // Checked state comes from the Sell amounts: a positive amount checks the box, while 0
            // or a missing element (read as -1) leaves it unchecked.
            if (_DataElement == null || !_DataElement.HasElements)
                return;

            ChkHouse.IsChecked = _DataElement.XPathSelectElement("//Sell/House").ToDouble(-1) > 0;
            ChkCar.IsChecked = _DataElement.XPathSelectElement("//Sell/Car").ToDouble(-1) > 0;
            ChkValuables.IsChecked = _DataElement.XPathSelectElement("//Sell/Valuables").ToDouble(-1) > 0;
            ChkOther.IsChecked = _DataElement.XPathSelectElement("//Sell/Other").ToDouble(-1) > 0;
        }

        protected override bool CheckUserInput(bool showTip)
        {
            bool ok = true;
            int age = 0;
            // The entry must parse as an integer not below AgeVal: with AgeVal 40, "40" passes
            // while "39" and "abc" fail; showTip only decides whether the tip is shown.
            ok = int.TryParse(txtAge.Text, out age) && age >= AgeVal;
            if (!ok)
            {
                if (showTip)
                    txtAge.ShowTips();
            }
            return ok;
        }

        protected override void SaveData(object sender, RoutedEventArgs e)
        {
            bool isChecked = CheckUserInput(true);
            if (!isChecked)
                return;

            // The SellTotal text is multiplied by 10000 before storing, so "12.5" is saved as
            // 125000.
            double sell = SellTotal.Text.ToDouble();
            _DataElement.Element("SellAssetAmount").SetValue((sell * 10000));
            // The edited element goes back to the adjustment, and the dialog closes with a true
            // result.
            _adjust.SellAsset(_DataElement);
            _parentDialogFrame.DialogResult = true;
        }

        private void UnSellItem(object sender, RoutedEventArgs e)
        {
            CheckBox ck = sender as CheckBox;
            if (ck == null)
                return;

            switch (ck.Name)
            {
                // Unchecking the house also removes the DeleteLoan elements that SellHouse may
                // have added.
                case "ChkHouse"://房产
                    {
                        _DataElement.XPathSelectElement("//Sell/House").SetValue("0.00");
                        _DataElement.Elements("DeleteLoan").Remove();
                    }
                    break;
                // Unchecked amounts are written as the text "0.00", which InitControl later reads
                // as not sold.
                case "ChkCar":// 车辆
                    {
                        _DataElement.XPathSelectElement("//Sell/Car").SetValue("0.00");
                    }
                    break;
                case "ChkValuables":// 珠宝
                    {
                        _DataElement.XPathSelectElement("//Sell/Valuables").SetValue("0.00");
                    }
                    break;
                case "ChkOther":// 其他
                    {
                        _DataElement.XPathSelectElement("//Sell/Other").SetValue("0.00");
                    }
                    break;
            }
        }

        private void SellItem(object sender, RoutedEventArgs e)
        {
            CheckBox ck = sender as CheckBox;
            if (ck == null)
                return;
            switch (ck.Name)
            {
                case "ChkHouse"://房产
                    {
                        // Stops the house case before the dialog has loaded, for example when
                        // InitControl sets ChkHouse from saved data, so the loan dialog is not
                        // opened during construction.
                        if (!this.IsLoaded)
                            return;

                        if (ck.IsChecked.Value)
                        {
                            // If SellHouse returns false because the loan dialog was not
                            // confirmed, the box goes back to unchecked.
                            ck.IsChecked = SellHouse();
                        }
                    }
                    break;
                case "ChkCar":// 车辆
                    // Car, valuables and other are always sold at their full current value; there
                    // is no partial amount.
                    _DataElement.XPathSelectElement("//Sell/Car").SetValue(CarVal);
                    break;
                case "ChkValuables":// 珠宝
                    _DataElement.XPathSelectElement("//Sell/Valuables").SetValue(ValuableVal);
                    break;
                case "ChkOther":// 其他
                    _DataElement.XPathSelectElement("//Sell/Other").SetValue(OtherVal);
                    break;
            }
        }

        /// <summary>
        /// With no housing loan the full HouseVal is marked as sold at once. Otherwise a HouseList
        /// dialog decides, and the house is marked sold only when it returns true.
        /// </summary>
        private bool SellHouse()
        {
            bool isLoan = HasLoan();
            if (!isLoan)
            {
                _DataElement.XPathSelectElement("//Sell/House").SetValue(HouseVal);
                return true;
            }

            HouseList hl = new HouseList();
            hl.Load();
            bool? isOK = Common.ShowDialog(hl);
            if (isOK.Value)
            {
                // Old DeleteLoan elements are removed before the dialog's ones are added, so
                // selling again does not pile up duplicates.
                _DataElement.Elements("DeleteLoan").Remove();
                _DataElement.Add(hl.DataElement.Elements("DeleteLoan"));
                _DataElement.XPathSelectElement("//Sell/House").SetValue(HouseVal);
            }
            return isOK.Value;
        }

        private bool HasLoan()
        {
            Liability li = ClientData.Get().ClientLiability;
            // Sums the provident fund loan and house loans 1 to 10; any positive total counts as
            // having a loan, so HouseLoan3 = 30 alone returns true.
            decimal loan = li.ProvidentFund + li.HouseLoan1 + li.HouseLoan2 + li.HouseLoan3 + li.HouseLoan4 +
                             li.HouseLoan5 + li.HouseLoan6 + li.HouseLoan7 + li.HouseLoan8 + li.HouseLoan9 + li.HouseLoan10;
            return loan > 0;
        }
    }
}
