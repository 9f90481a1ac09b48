/*
 * Shows, for one age picked on a slider, a table row per plan with that year's wealth target,
 * year-end assets and debt breakdown, and a footer with the selected plan's final asset value. TNA
 * and NAV map a plan id to a yearly series whose position 0 is the client's current age, and
 * SolutionName decides which plans get rows. Refresh first sets the slider range from the TNA
 * series, then rebuilds the XML rows for the slider's age. Later slider moves rebuild the rows,
 * and selecting a row reads its PlanId back to fill the footer from NAV.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Linq;
using Dratezo.FOF;
using Dratezo.PlanAlgorithm;
using Dratezo.Tools;
using CFP.Utils;
using Dratezo.Business;
using System.Windows;
using System.Windows.Media;
using CashItem = Dratezo.Tools.DataDictionary.CashItem;

namespace CFP.Modules.PlanCommon
{
    /// <summary>
    /// FutureCashDataListCtl.xaml 的交互逻辑
    /// </summary>
    public partial class FutureCashDataListCtl : UserControl
    {
        /// <summary>
        /// Yearly wealth target per plan id; entry i is the value at the client's current age plus
        /// i, so every list must reach the slider's maximum age.
        /// </summary>
        private Dictionary<int, List<double>> _TNA = new Dictionary<int, List<double>>();
        public Dictionary<int, List<double>> TNA
        {
            get { return _TNA; }
            set { _TNA = value; }
        }

        /// <summary>
        /// Year-end asset series per plan id, indexed like TNA; ShowAssetInfo uses its last entry
        /// as the final value.
        /// </summary>
        private Dictionary<int, List<double>> _NAV = new Dictionary<int, List<double>>();
        public Dictionary<int, List<double>> NAV
        {
            get { return _NAV; }
            set { _NAV = value; }
        }

        /// <summary>
        /// Plan id to display name; each entry yields one row in AddListData, and id 0 takes the
        /// debt lookup without a plan id.
        /// </summary>
        private Dictionary<int, string> _SolutionName = new Dictionary<int, string>();
        public Dictionary<int, string> SolutionName
        {
            get { return _SolutionName; }
            set { _SolutionName = value; }
        }

        /// <summary>
        /// Source of debt items per age; when null, every debt column in the rows stays 0.
        /// </summary>
        public Dratezo.Business.FutureCash futurecash;
        /// <summary>
        /// Root element the list is bound to; AddListData appends one "row" child per plan.
        /// </summary>
        XElement DataXml = new XElement("Data");

        public FutureCashDataListCtl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// While true, slider_ValueChanged skips rebinding, so changing Minimum and Maximum here
        /// doesn't rebuild the list midway; if TNA is empty it stays true and slider moves are
        /// ignored.
        /// </summary>
        private bool bFirstInit = true;
        private void InitSlider()
        {
            DateTime cur = DateTime.Now;
            // Age comes from calendar years only: a birth year 40 years back gives a minimum of
            // 40, whatever the birthday.
            int ageMin = cur.Year - ClientData.Get().ClientInfo.ClientBirth.Year;
            this.slider.Minimum = (double)ageMin;

            if (_TNA == null || _TNA.Count < 1) return;
            bFirstInit = true;
            int tmpKey = _TNA.First().Key;
            // The first plan's series length sets the range: 31 values with a minimum of 40 give a
            // maximum of 70.
            int ageMax = _TNA[tmpKey].Count - 1;

            this.slider.Maximum = (double)(ageMin + ageMax);
            bFirstInit = false;
        }

        private void BindingDataSource()
        {
            // Unbinding before clearing and refilling DataXml, then assigning it again, makes the
            // list read the rebuilt rows from the same element.
            DataList.DataContext = null;
            if (DataXml == null)
                DataXml = new XElement("Data");
            if (_TNA != null)
            {
                //清空原有数据
                DataXml.RemoveAll();

                // The slider value is truncated, so 45.9 shows age 45.
                AddListData((int)(this.slider.Value));
            }
            DataList.DataContext = DataXml;
        }

        private void AddListData(int Age)
        {
            if (_SolutionName == null || _SolutionName.Count < 0) return;

            // Turns the age into a series position: slider age 45 with a current age of 40 gives
            // index 5, the sixth value of each series.
            int index = Age - (DateTime.Now.Year - ClientData.Get().ClientInfo.ClientBirth.Year);

            //遍历所有规划
            foreach (KeyValuePair<int, string> item in _SolutionName)
            {
                int pKey = item.Key;
                string pName = item.Value;

                double tna = 0;
                double nav = 0;
                double[] pdebts = new double[5];

                if (_TNA != null && _TNA.ContainsKey(pKey))
                {
                    List<double> ltna = _TNA[pKey];
                    tna = Dratezo.Tools.Utils.Format10KShow(ltna[index], true);
                }
                if (_NAV != null && _NAV.ContainsKey(pKey))
                {
                    List<double> lnav = _NAV[pKey];
                    nav = Dratezo.Tools.Utils.Format10KShow(lnav[index], true);
                }

                //债务列表
                if (this.futurecash != null)
                {
                    List<DebtItem> dItems = null;
                    // Plan id 0 asks for debts by age alone; any other id also passes the plan id.
                    if (pKey == 0)
                    {
                        dItems = futurecash.GetDebts(Age);
                    }
                    else
                    {
                        dItems = futurecash.GetDebts(pKey, Age);
                    }

                    // pdebts is allocated fresh for each plan, so amounts from one row never add
                    // into the next.
                    GetDebts(Age, dItems, ref pdebts);
                }

                // DataList_SelectionChanged reads PlanId back from the selected row to find the
                // plan's NAV series.
                DataXml.Add(
                        new XElement("row",
                            new XElement("PlanId", pKey),
                            new XElement("Age", Age), //年龄
                            new XElement("Type", pName), //方案类型
                            new XElement("Tna", tna), //财富目标 万元
                            new XElement("Debts", Dratezo.Tools.Utils.Format10KShow(pdebts[4], false)), //债务

                            new XElement("Nav", nav), //年终资产 万元
                            new XElement("Balance", Dratezo.Tools.Utils.Format10KShow(pdebts[0], true)), //家庭结余
                            new XElement("Car", Dratezo.Tools.Utils.Format10KShow(pdebts[1], true)), //购车计划
                            new XElement("Consumer", Dratezo.Tools.Utils.Format10KShow(pdebts[2], true)), //消费借款
                            new XElement("Mortgage", Dratezo.Tools.Utils.Format10KShow(pdebts[3], true)) //购房计划
                            ));
            }

        }

        /// <summary>
        /// Adds each item's Amount into a slot by category (0 balance and fixed purchase, 1 car, 2
        /// consumer loan, 3 house) and ignores other categories; items of 2 balance and 3 car give
        /// {2, 3, 0, 0, 5}.
        /// </summary>
        private void GetDebts(int key, List<DebtItem> dItems, ref double[] dVals)
        {
            if (dItems == null)
                return;

            foreach (DebtItem d in dItems)
            {
                switch (d.item)
                {
                    case CashItem.Fixed_purchase:
                    case CashItem.Fixed_Balance:
                        dVals[0] += d.Amount;
                        break;
                    case CashItem.Buy_CarPlan:
                        dVals[1] += d.Amount;
                        break;
                    case CashItem.Debt_ConsumeLoan:
                        dVals[2] += d.Amount;
                        break;
                    case CashItem.Buy_HousePlan:
                        dVals[3] += d.Amount;
                        break;
                }
            }
            // Slot 4 is still 0 from the fresh array, so summing all five slots gives the total of
            // slots 0 to 3.
            dVals[4] = dVals.Sum();

        }

        /// <summary>
        /// 显示列表
        /// </summary>
        public void Refresh()
        {
            // Any failure while setting up the slider or rows is shown through the debug helper
            // and logged instead of propagating to the caller.
            try
            {
                //初始化Slider
                InitSlider();

                BindingDataSource();
            }
            catch (Exception ex)
            {
                VeldedexExtension.ShowDebugException(ex);
                Dratezo.FOF.Log.Logger.GetLogger().Error(ex);
            }
           
        }

        #region 显示底部数据

        /// <summary>
        /// index is a plan id, not a year; the panel is cleared first, so a plan without NAV data
        /// leaves it empty.
        /// </summary>
        private void ShowAssetInfo(int index)
        {
            AssentInfo.Children.Clear();
            if (_NAV == null || _NAV.Count < 1 || !_NAV.ContainsKey(index))
                return;

            // The last entry is the value in the final year; an empty series gives 0.
            double val = _NAV[index].LastOrDefault();
            AddInfo(val);
        }

        private void AddInfo(double data)
        {
            Label lab = new Label();
            lab.Content = "财富终值";

            Label v = new Label();
            v.Margin = new Thickness(5, 0, 5, 0);
            v.Content = CFP.Utils.Common.FormatterNumber(data, "money10k");
            // Negative final values are shown in dark red.
            if (data < 0)                
                v.Foreground = Brushes.DarkRed;

            Label chinese = new Label();
            chinese.Content = "万元";
            chinese.Margin = new Thickness(0, 0, 10, 0);

            AssentInfo.Children.Add(lab);
            AssentInfo.Children.Add(v);
            AssentInfo.Children.Add(chinese);
        }

        #endregion

        #region 事件处理

        private void slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (bFirstInit == true)
                return;

            BindingDataSource();
        }

        private void DataList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            XElement row = DataList.SelectedItem as XElement;

            if (row != null)
            {
                // PlanId written in AddListData selects which plan's series the footer shows.
                int index = row.Element("PlanId").ToInt32();
                ShowAssetInfo(index);
            }

        }

        #endregion
    }


}
