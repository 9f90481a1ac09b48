/*
 * A dialog for editing a car insurance plan stored as an XElement. Load copies the given element,
 * or builds a default one, and makes it the grid's data context. It then ticks the five coverage
 * check boxes from the comma-separated Project value. Changing a box, or picking from an open
 * combo box, sums a fee per ticked coverage through ClientData and writes the total to AnnualPay.
 * OK saves the ticked boxes' tags back to Project and closes only when the annual pay is positive.
 * The isComplete flag stops recalculation while Load is still setting controls.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using CFP.Utils;
using Dratezo.Business;
using Dratezo.PlanAlgorithm;
using Dratezo.Tools.DataDictionary;
using System.Xml.Linq;

namespace CFP.Modules.InsurancePlan
{
    /// <summary>
    /// CarInsuranceDlg.xaml 的交互逻辑
    /// </summary>
    public partial class CarInsuranceDlg : DlgBase
    {
        public CarInsuranceDlg()
        {
            // Each combo box is filled from an enum type, so a selected index can later be cast
            // straight back to that enum.
            InitializeComponent();

            //绑定投保人
            ComboBoxOP.BindComboBoxItems(typeof(FamilyMember), 2, 4, cboPolicyholder);
            //绑定汽车类别
            ComboBoxOP.BindComboBoxItems(typeof(Dratezo.PlanAlgorithm.CarClass), cboCarType);
            //绑定选择赔偿金额
            ComboBoxOP.BindComboBoxItems(typeof(Dratezo.PlanAlgorithm.InsuranceLimit), this.cboCompensationAmount);
            //绑定汽车产地
            ComboBoxOP.BindComboBoxItems(typeof(CarProducingPlace), cmb_Product);
            //绑定汽车车龄范围
            ComboBoxOP.BindComboBoxItems(typeof(CarAgeType), cmb_CarAgge);
        }

        internal override void Load(XElement data)
        {
            // Stays false until InitRbAndCmb has ticked the boxes, so the Checked events this
            // raises do not start a fee calculation.
            isComplete = false;
            _DataElement = data.Copy();
            if (_DataElement == null)
            {
                // Used when the copy yields null. CompensationAmount -1 is the same value OK
                // stores when CB_5 is off, and it matches a combo box with nothing selected.
                _DataElement = new XElement("CarInsurancePlan",
                                               new XElement("AnnualPay"),
                                               new XElement("Project"),
                                               new XElement("CarAge", 0),
                                               new XElement("ProductAddress", 0),
                                               new XElement("CarType", 0),
                                               new XElement("Policyholder", 1),
                                               new XElement("CompensationAmount", -1));
            }
            CarInsuranceGrid.DataContext = _DataElement;

            InitRbAndCmb();
            isComplete = true;
        }

        private void BTN_OK_Click(object sender, RoutedEventArgs e)
        {
            // Fails when no coverage box is ticked, and then the dialog stays open with nothing
            // changed.
            if (!SetProject()) return;

            if (CheckUserInput(true))
            {
                if (!CB_5.IsChecked.Value)
                {
                    // With CB_5 unticked, the stored limit is reset to -1 whatever the combo box
                    // last held.
                    _DataElement.SetElementValue("CompensationAmount", -1);
                }
                _parentDialogFrame.DialogResult = true;
            }
        }

        protected override bool CheckUserInput(bool showTip)
        {
            // Input passes only when the text parses to a number above zero; zero, negative or
            // unparsable text shows the tip instead.
            var ret = tx_annualpay.Text.ToDouble(-1) > 0;
            if (!ret) tx_annualpay.ShowTips();
            return ret;
        }

        private bool SetProject()
        {
            if (_DataElement == null) return false;

            var sb = new StringBuilder();
            // Appends each ticked box's Tag followed by a comma, so with tags "0" and "2" ticked
            // the builder holds "0,2,".
            if (CB_1.IsChecked.Value) sb.AppendFormat("{0},", CB_1.Tag);
            if (CB_2.IsChecked.Value) sb.AppendFormat("{0},", CB_2.Tag);
            if (CB_3.IsChecked.Value) sb.AppendFormat("{0},", CB_3.Tag);
            if (CB_4.IsChecked.Value) sb.AppendFormat("{0},", CB_4.Tag);
            if (CB_5.IsChecked.Value) sb.AppendFormat("{0},", CB_5.Tag);

            var count = sb.Length;
            if (count < 1) return false;
            // Drops the trailing comma, turning "0,2," into "0,2". The count check above keeps
            // this from running on an empty builder.
            string str = sb.ToString().Remove(count - 1);
            _DataElement.SetElementValue("Project", str);
            return true;
        }


        private void InitRbAndCmb()
        {
            if (_DataElement == null) return;

            string strProject = _DataElement.Element("Project").ValueOrEmpty();
            if (string.IsNullOrEmpty(strProject)) return;

            // Tokens "0" to "4" map to CB_1 to CB_5; any other token is skipped, and repeated
            // tokens only tick the same box again.
            var arr = strProject.Split(',');
            int count = 0;
            if (arr == null || (count = arr.Length) < 1) return;

            for (int i = 0; i < count; i++)
            {
                switch (arr[i])
                {
                    case "0": CB_1.IsChecked = true; break;
                    case "1": CB_2.IsChecked = true; break;
                    case "2": CB_3.IsChecked = true; break;
                    case "3": CB_4.IsChecked = true; break;
                    case "4": CB_5.IsChecked = true; break;
                    default: break;
                }
            }

            // With CB_5 on, the limit combo keeps the stored index, or is set to its first entry
            // when none is stored.
            if (CB_5.IsChecked.Value)
            {
                if (cboCompensationAmount.SelectedIndex == -1)
                {
                    cboCompensationAmount.SelectedIndex = 0;
                }
                cboCompensationAmount.IsEnabled = true;
            }
            else
            {
                // Clearing the selection here means a later CalculateAnnualPay casts index -1 to
                // InsuranceLimit.
                cboCompensationAmount.SelectedIndex = -1;
                cboCompensationAmount.IsEnabled = false;
            }

        }

        /// <summary>
        /// Set by Load and checked by CB_1_Checked; only changes made after loading trigger
        /// CalculateAnnualPay.
        /// </summary>
        bool isComplete = false;

        /// <summary>
        /// 计算相关费用
        /// </summary>
        private void CalculateAnnualPay()
        {
            // Control state is read here, before the action is given to ThreadOP.Run, so the
            // action itself uses only these captured values.
            var carType = (Dratezo.PlanAlgorithm.CarClass)cboCarType.SelectedIndex;
            var carproductPlace = (CarProducingPlace)cmb_Product.SelectedIndex;
            var carAge = (CarAgeType)cmb_CarAgge.SelectedIndex;
            var limit = (InsuranceLimit)cboCompensationAmount.SelectedIndex;
            var cb1IsChecked = CB_1.IsChecked.Value;
            var cb2IsChecked = (CB_2.IsChecked.Value);
            var cb3IsChecked = (CB_3.IsChecked.Value);
            var cb4IsChecked = (CB_4.IsChecked.Value);
            var cb5IsChecked = (CB_5.IsChecked.Value);

            Cursor = System.Windows.Input.Cursors.Wait;
            BusyAnimation.Visibility = Visibility.Visible;

            Action action = delegate()
            {
                // Starts from zero, so with no box ticked AnnualPay is written as "0".
                double annualPay = 0;

                // Every ticked coverage adds its own fee for the same car type, origin, age and
                // limit, and unticked ones add nothing.
                if (cb1IsChecked)
                    annualPay += ClientData.Get().InsuranceGroup.GetCarInsuranceFee(
                                                                       CarInsuranceTypeList.VehicleDamage, carType,
                                                                       carproductPlace, carAge, limit);
                if (cb2IsChecked)
                    annualPay += ClientData.Get().InsuranceGroup.GetCarInsuranceFee(
                                                                       CarInsuranceTypeList.ThirdPartyLiability,
                                                                       carType, carproductPlace, carAge, limit);
                if (cb3IsChecked)
                    annualPay += ClientData.Get().InsuranceGroup.GetCarInsuranceFee(
                                                                       CarInsuranceTypeList.DriverAndPassengerSeat,
                                                                       carType, carproductPlace, carAge, limit);
                if (cb4IsChecked)
                    annualPay += ClientData.Get().InsuranceGroup.GetCarInsuranceFee(
                                                                       CarInsuranceTypeList.Scratch, carType,
                                                                       carproductPlace, carAge, limit);
                if (cb5IsChecked)
                    annualPay += ClientData.Get().InsuranceGroup.GetCarInsuranceFee(
                                                                       CarInsuranceTypeList.AllWheelDrive, carType,
                                                                       carproductPlace, carAge, limit);

                if (_DataElement != null)
                    _DataElement.SetElementValue("AnnualPay", annualPay.ToString("##0.##"));
            };

            // Runs as the completion step passed to ThreadOP.Run and clears the wait cursor and
            // busy animation set above.
            Action finish = delegate()
            {
                BusyAnimation.Visibility = Visibility.Hidden;
                Cursor = System.Windows.Input.Cursors.Arrow;
            };

            ThreadOP.Run(action, finish, false);
        }

        #region Events

        /// <summary>
        /// All coverage boxes share this handler. CB_5 also turns the limit combo box on or off,
        /// because only that coverage uses a chosen limit.
        /// </summary>
        private void CB_1_Checked(object sender, RoutedEventArgs e)
        {
            var cb = sender as System.Windows.Controls.CheckBox;
            if (cb == null) return;

            if (cb.Name == "CB_5")
            {
                if (cb.IsChecked.Value)
                {
                    if (cboCompensationAmount.SelectedIndex == -1)
                    {
                        cboCompensationAmount.SelectedIndex = 0;
                    }
                    cboCompensationAmount.IsEnabled = true;
                }
                else
                {
                    cboCompensationAmount.SelectedIndex = -1;
                    cboCompensationAmount.IsEnabled = false;
                }
            }

            // IsLoaded also blocks recalculation for events raised before the dialog is shown.
            if (isComplete && IsLoaded)
            {
                CalculateAnnualPay();
            }
        }

        private void CarInsuranceSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            var cb = sender as System.Windows.Controls.ComboBox;
            if (cb == null) return;

            // Recalculates only while the drop-down is open, which is when the user is choosing.
            // Selections set in code, such as those made in InitRbAndCmb, do not trigger a
            // calculation.
            if (cb.IsDropDownOpen)
            {
                CalculateAnnualPay();
            }
        }
        #endregion
    }
}
