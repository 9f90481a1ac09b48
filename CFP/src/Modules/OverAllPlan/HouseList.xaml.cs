/*
 * Code-behind for a dialog where the user either keeps OwnHouse checked or picks loan check boxes.
 * Load checks OwnHouse and enables only the loan boxes whose liability amount is positive. AddItem
 * and DeleteItem keep one DeleteLoan element per checked box under the Loans root in _DataElement.
 * CheckUserInput accepts the input when OwnHouse is checked or at least one such element exists.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Dratezo.Business;
using Dratezo.Entity;
using System.Xml.Linq;
using CFP.Utils;
using Microsoft.Practices.Composite.Events;

namespace CFP.Modules.OverAllPlan
{
    /// <summary>
    /// Interaction logic for HouseList.xaml
    /// </summary>
    public partial class HouseList : DlgBase
    {
        public HouseList()
            : base()
        {
            InitializeComponent();
            // _DataElement starts as an empty Loans element; checking HouseLoan1 and then
            // HouseLoan3 gives two DeleteLoan children holding those control names.
            _DataElement = new XElement("Loans");
        }

        internal void Load()
        {
            OwnHouse.IsChecked = true;
            Liability item = ClientData.Get().ClientLiability;

            // Load only enables boxes and never clears _DataElement, so a zero or negative amount
            // leaves that box's IsEnabled unchanged.
            if (item.ProvidentFund > 0)
            {
                ProvidentFund.IsEnabled = true;
            }
            if (item.HouseLoan1 > 0)
            {
                HouseLoan1.IsEnabled = true;
            }
            if (item.HouseLoan2 > 0)
            {
                HouseLoan2.IsEnabled = true;
            }
            if (item.HouseLoan3 > 0)
            {
                HouseLoan3.IsEnabled = true;
            }
            if (item.HouseLoan4 > 0)
            {
                HouseLoan4.IsEnabled = true;
            }

        }

        protected override bool CheckUserInput(bool showTip)
        {
            //必须选择
            if (OwnHouse.IsChecked.Value)
            {
                return true;
            }

            bool bln = _DataElement.HasElements;

            // An empty selection fails validation; the tip on MSelected appears only when showTip
            // is true.
            if (!bln)
            {
                if (showTip)
                {
                    this.MSelected.ShowTips();
                }
            }
            return bln;
        }


        /// <summary>
        /// 选择项加载数据
        /// 生成说明的XML
        /// </summary>
        private void AddItem(object sender, RoutedEventArgs e)
        {
            // Any sender that is not a CheckBox is ignored, and the box's Name is what gets
            // recorded.
            CheckBox chk = sender as CheckBox;
            if (chk != null)
            {
                _DataElement.Add(new XElement("DeleteLoan", chk.Name));
            }

        }
        /// <summary>
        /// 去除选项，删除数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteItem(object sender, RoutedEventArgs e)
        {
            CheckBox chk = sender as CheckBox;
            if (chk != null)
            {
                // Removes every DeleteLoan element holding this box's name, so any duplicates for
                // the same name are removed too.
                _DataElement.Elements("DeleteLoan").Where(item => item.Value == chk.Name).Remove();
            }
        }



    }
}
