/*
 * Shows one age's before-and-after figures as rows of an XML table, with the age chosen by a
 * slider. The caller fills the yearly totals, net values and per-age debt dictionaries, then calls
 * Refresh. Refresh sets the slider's range from the client's current age and the series length,
 * then binds the rows once. Moving the slider afterwards rebuilds the rows for the new age. DecVal
 * picks whether the row labels use the plan or the overall-plan wording.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml.Linq;
using Dratezo.Entity.Sqlite;
using Dratezo.PlanAlgorithm;
using Dratezo.Tools.DataDictionary;
using Dratezo.Tools;
using CFP.Utils;
using Dratezo.FOF.Log;
using Dratezo.Business;

namespace CFP.Modules.PlanCommon
{
    /// <summary>
    /// DataListCtl.xaml 的交互逻辑
    /// </summary>
    public partial class DataListCtl : UserControl
    {
        /// <summary>
        /// Chooses which pair of type labels AddListData writes; it defaults to Plan through the
        /// registered metadata.
        /// </summary>
        public ListCtlDec DecVal
        {
            get
            {
                return (ListCtlDec)GetValue(DecProperty);
            }
            set
            {
                SetValue(DecProperty, value);
            }
        }

        /// <summary>
        /// Yearly series indexed by years after the client's current age, so index 0 is this year.
        /// Its length also sets the slider's range.
        /// </summary>
        public List<double> TotalBefore {
            get { return _TotalBefore; }
            set { _TotalBefore = value; }
        }

        public List<double> TotalAfter {
            get { return _TotalAfter; }
            set { _TotalAfter = value; }
        }

        public List<double> NavBefore {
            get { return _NavBefore; }
            set { _NavBefore = value; }
        }

        public List<double> NavAfter {
            get { return _NavAfter; }
            set { _NavAfter = value; }
        }

        /// <summary>
        /// Debt items keyed by age, which matches the slider value rather than a series index.
        /// </summary>
        public Dictionary<int, List<DebtItem>> AllDebtItemBefore {
            get { return _AllDebtItemBefore; }
            set { _AllDebtItemBefore = value; }
        }

        public Dictionary<int, List<DebtItem>> AllDebtItemAfter {
            get { return _AllDebtItemAfter; }
            set { _AllDebtItemAfter = value; }
        }

        public static readonly DependencyProperty DecProperty = DependencyProperty.Register("DecVal", typeof(ListCtlDec), typeof(DataListCtl), new PropertyMetadata(ListCtlDec.Plan));

        private List<double> _TotalBefore;
        private List<double> _TotalAfter;
        private List<double> _NavBefore;
        private List<double> _NavAfter;
        private Dictionary<int, List<DebtItem>> _AllDebtItemBefore = new Dictionary<int, List<DebtItem>>();
        private Dictionary<int, List<DebtItem>> _AllDebtItemAfter = new Dictionary<int, List<DebtItem>>();

        /// <summary>
        /// Root of the rows bound to DataList; it is cleared and refilled on each rebinding.
        /// </summary>
        XElement DataXml = new XElement("Data");
        /// <summary>
        /// True while Refresh sets up the slider, so slider_ValueChanged does not rebuild the rows
        /// during setup.
        /// </summary>
        bool bFirstInit = true;
        public DataListCtl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The slider range runs from the current age to the last series entry, e.g. age 40 with 30
        /// entries gives 40 to 69. Age is the difference of calendar years only and ignores the
        /// birth month. With no TotalBefore the slider is left unchanged.
        /// </summary>
        private void InitSlider() {
            if (_TotalBefore != null && _TotalBefore.Count > 0) {
                int startAge = DateTime.Now.Year-ClientData.Get().ClientInfo.ClientBirth.Year;
                // Minimum is assigned first, then Value takes the same age, placing the thumb at
                // the start.
                this.slider.Value=this.slider.Minimum = startAge;
                if (_TotalBefore.Count > 1) {
                    this.slider.Maximum = startAge + _TotalBefore.Count - 1;
                } else {
                    // A single entry still gets a one-year range; at the upper end the index is
                    // past the data, so no rows are added.
                    this.slider.Maximum = startAge + 1;
                }
            }
        }

        private void BindingDataSource() {
            // Clearing first makes rebinding the same DataXml instance refresh the list, since
            // setting an unchanged DataContext raises no change.
            this.DataList.DataContext = null;
            if (DataXml == null) {
                return;
            }

            int key = (int)slider.Value;
            // Converts the slider's age to a series index, e.g. slider 45 with current age 40
            // gives index 5.
            int index = key - (DateTime.Now.Year - ClientData.Get().ClientInfo.ClientBirth.Year);

            // Expects the Nav and After lists to be assigned whenever TotalBefore is, since they
            // are read without null checks.
            if (_TotalBefore != null) {
                DataXml.RemoveAll();

                // The five slots are balance, car, consumer loan, mortgage and total debts, filled
                // by GetDebts.
                double[] before = new double[] { 0, 0, 0, 0, 0 };
                double[] after = new double[] { 0, 0, 0, 0, 0 };

                GetDebts(key, AllDebtItemBefore, ref before);
                GetDebts(key, AllDebtItemAfter, ref after);

                // A row is added only where both of its series reach this index, so a short series
                // simply drops its row.
                if (_TotalBefore.Count > index && _NavBefore.Count > index) {
                    AddListData(key, _TotalBefore[index], _NavBefore[index], before, true);
                }

                if (_TotalAfter.Count > index && _NavAfter.Count > index) {
                    AddListData(key, _TotalAfter[index], _NavAfter[index], after, false);
                }
            }

            this.DataList.DataContext = DataXml;
        }

        /// <summary>
        /// 添加一行列表数据
        /// </summary>
        private void AddListData(double Age, double Tna, double Nav, double[] data, bool isBefore) {
            if (data.Length < 5) {
                return;
            }
            string typestr = null;
            try {
                // TryFindResource returns null for a missing key, so ToString throws and the catch
                // supplies the built-in fallback labels.
                if (DecVal==ListCtlDec.Plan) {
                    typestr = isBefore ? Application.Current.TryFindResource("Chart_3").ToString() : Application.Current.TryFindResource("Chart_4").ToString();
                } else {
                    typestr = isBefore ? Application.Current.TryFindResource("OverAllPlan_Chart1").ToString() : Application.Current.TryFindResource("OverAllPlan_Chart2").ToString();
                }
            } catch {
                if (DecVal == ListCtlDec.Plan) {
                    typestr = isBefore ? "规划前" : "规划后";
                } else {
                    typestr = isBefore ? "统筹前" : "统筹后";
                }
            }
            // Slot 4 becomes the Debts column, and slots 0 to 3 become the per-category columns.
            this.DataXml.Add(
                new XElement("row",
                    new XElement("Age", Age),
                    new XElement("Type", typestr),
                    new XElement("Tna", Tna),
                    new XElement("Debts", data[4]),
                    new XElement("Nav", Nav),
                    new XElement("Balance", data[0]),
                    new XElement("Car", data[1]),
                    new XElement("Consumer", data[2]),
                    new XElement("Mortgage", data[3])
                )
             );
        }

        /// <summary>
        /// Adds the debt amounts for the given age into the first four slots by category, with
        /// Fixed_purchase and Fixed_Balance both landing in the balance slot and other items
        /// ignored. A missing age or a null list leaves data untouched.
        /// </summary>
        private void GetDebts(int key, Dictionary<int, List<DebtItem>> debts, ref double[] data) {
            if (debts == null || !debts.ContainsKey(key)) {
                return;
            }
            List<DebtItem> item = debts[key];

            if (item == null) { return; }

            foreach (DebtItem debt in item) {
                switch (debt.item) {
                    case CashItem.Fixed_purchase:
                    case CashItem.Fixed_Balance:
                        data[0] += debt.Amount;
                        break;
                    case CashItem.Buy_CarPlan:
                        data[1] += debt.Amount;
                        break;
                    case CashItem.Debt_ConsumeLoan:
                        data[2] += debt.Amount;
                        break;
                    case CashItem.Buy_HousePlan:
                        data[3] += debt.Amount;
                        break;
                    default:
                        break;
                }
            }

            // The total is taken before clamping and includes slot 4, which is still 0 in a fresh
            // array. For example, balance 100 and car -30 give a total of 70, and car is then
            // shown as 0.
            data[4] = data.Sum();

            // Negative amounts are shown as zero in every column.
            if (data[0] < 0) {
                data[0] = 0;
            }
            if (data[1] < 0) {
                data[1] = 0;
            }
            if (data[2] < 0) {
                data[2] = 0;
            }
            if (data[3] < 0) {
                data[3] = 0;
            }
            if (data[4] < 0) {
                data[4] = 0;
            }
        }

        /// <summary>
        /// Call after setting the data properties; errors are passed to ShowDebugException and
        /// logged, not rethrown.
        /// </summary>
        public void Refresh() {
            try {
                // Setting the slider's range and value fires ValueChanged, and this flag keeps
                // that from rebinding before the single explicit bind below.
                this.bFirstInit = true;
                this.InitSlider();
                this.BindingDataSource();
                this.bFirstInit = false;
            } catch (Exception ex) {
                ex.ShowDebugException();
                Logger.GetLogger().Error(ex);
            }
        }

        private void slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            // Skips changes made during Refresh; moves by the user rebuild the rows for the new
            // age.
            if (bFirstInit) { return; }
            this.BindingDataSource();
        }
    }
}
