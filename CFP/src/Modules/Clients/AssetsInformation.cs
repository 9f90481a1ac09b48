/*
 * Shows a client's balance sheet. An Asset and a Liability entity are loaded for the current
 * client, bound to the asset and liability grids, and written back through AssetsOP when the save
 * command runs. Each edit in a bound text box raises change handlers that re-add the box contents
 * into total assets, total liabilities, net assets and the net-asset ratio, and redraw two pie
 * charts. An edit to a loan's years box looks up a default rate in the parameter XML and writes it
 * into the Liability. A serialized snapshot of both entities decides whether anything changed, and
 * cloned copies taken at load and after each save let Cancel roll the form back.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using Dratezo.Entity;
using CFP.Utils;
using System.Xml.Linq;
using CFP.Data;
using Dratezo.Tools;
using DataDictionary = Dratezo.Tools.DataDictionary;
using Dratezo.FOF.Log;
using System.Windows.Markup;

namespace CFP.Modules.Clients
{
    /// <summary>
    /// 客户资产负债表
    /// </summary>
    public partial class AssetsInformation : ClientView, IComponentConnector, IStyleConnector
    {
        /// <summary>
        /// Parameter tree built at the end of Load's loading work: a Param root holding the
        /// ConsumerRates element of the Financial parameters, followed by the Normal parameters.
        /// TextBox_YearsChanged searches it by element name, so it stays null until that loading
        /// work has run for a selected client.
        /// </summary>
        private XElement DefaultParam;
        /// <summary>
        /// Working asset entity that AssetsGrid is bound to, so edits in that grid land in this
        /// object, and Save persists it. It is null until Load has run with a selected client, and
        /// IsModified treats that state as unmodified.
        /// </summary>
        private Asset _asset;
        /// <summary>
        /// Working liability entity that LiabilityGrid is bound to. Besides the binding,
        /// TextBox_YearsChanged writes default rates straight into its rate properties.
        /// </summary>
        private Liability _liability;

        /// <summary>
        /// Reset copies filled by CopyDataSource after loading and after each successful save.
        /// Cancel clones these again instead of binding them, so they keep the last loaded or saved
        /// values however many times Cancel runs.
        /// </summary>
        private Asset _OriginalAsset;
        /// <summary>
        /// Liability counterpart of _OriginalAsset; the two are always refreshed together by
        /// CopyDataSource.
        /// </summary>
        private Liability _OriginalLiability;

        // 定期存款合计
        private Double _deposit;
        // 更新标志，防止死循环
        bool isUpdate = false;
        /// <summary>
        /// Set only while TextBox_TextChanged writes the summed detail deposits into
        /// tbDepositGYear. This stops Assets_Changed from splitting that total back over the four
        /// detail boxes, while isUpdate guards the opposite direction.
        /// </summary>
        bool isUpdate2 = false;

        public override CFP.Infrastructure.ViewNames ViewName
        {
            get
            {
                return Infrastructure.ViewNames.AssetsInformation;
            }
        }

        /// <summary>
        /// Compares the two entities serialized now with _oldObjectString, the snapshot taken in
        /// Load and after each save. Because it compares text rather than tracking edits, a value
        /// that is changed and then typed back counts as unmodified.
        /// </summary>
        public override bool IsModified
        {
            get
            {
                if (_asset == null) { return false; }

                return (_oldObjectString != (Common.ConvertObjectToString(_asset) + Common.ConvertObjectToString(_liability)));
            }
        }

        /// <summary>
        /// True in normal operation. Load and Cancel set it to false while they rebind the grids
        /// and recompute totals, and every TextChanged handler here (totals, deposit split and rate
        /// lookup) returns early while it is false.
        /// </summary>
        private bool _firstLoad = true;

        public AssetsInformation()
        {
            // InitializeComponent runs before BindCommand, so the named controls exist before any
            // command binding or handler refers to them.
            this.InitializeComponent();
            this.BindCommand();
        }

        /// <summary>
        /// Stores TB_Cash as the base class's _firstControlName before calling the base binding. It
        /// then routes ClientCommands.SaveClientCommand to SaveAssetsHandle, which CmdCanExecute
        /// enables only while a client is selected.
        /// </summary>
        protected override void BindCommand()
        {
            _firstControlName = "TB_Cash";

            base.BindCommand();
            CommandBinding cbinding2 = new CommandBinding(CFP.Commands.ClientCommands.SaveClientCommand);
            cbinding2.Executed += new ExecutedRoutedEventHandler(this.SaveAssetsHandle);
            cbinding2.CanExecute += new CanExecuteRoutedEventHandler(this.CmdCanExecute);
            this.CommandBindings.Add(cbinding2);
        }

        /// <summary>
        /// Runs two actions through ThreadOP.Run. The first reads the client's asset and liability
        /// records, substitutes new empty entities where none exist, takes the reset copies and the
        /// change snapshot, and builds DefaultParam. The second binds the grids and fills in the
        /// computed totals; only the second action touches controls.
        /// </summary>
        public override void Load()
        {
            ThreadOP.Run(() =>
            {
                // With no client selected the loading work stops here, so _asset, _liability, the
                // snapshot, the copies and DefaultParam keep whatever they held before.
                if (GlobalDataInstance.Instance.CurrentClientID == Guid.Empty) { return; }

                _asset = Dratezo.Business.ClientData.Get().ClientAsset;
                if (_asset == null)
                {
                    _asset = new Dratezo.Entity.Asset();
                }
                _liability = Dratezo.Business.ClientData.Get().ClientLiability;
                if (_liability == null)
                {
                    _liability = new Dratezo.Entity.Liability();
                }
                // The copies are taken after the empty-entity substitution, so Cancel on a client
                // with no saved records returns to empty entities rather than to null.
                CopyDataSource();

                CurrentClientID = GlobalDataInstance.Instance.CurrentClientID;

                // The snapshot is the two serialized strings joined together. A serialization
                // failure is swallowed, leaving the previous snapshot in place.
                try
                {
                    // 资产及负债都等于NULL的话，不会触发Changed 事件
                    // 重置时，资产负债的值不能改变
                    if (_asset != null && _liability != null)
                        _oldObjectString = Common.ConvertObjectToString(_asset) + Common.ConvertObjectToString(_liability);
                }
                catch
                {
                }

                // Default loan rates come from this parameter XML, the consumer-loan rates (edited
                // on the parameter screen) from the Financial one, found first. TextBox_YearsChanged
                // reads it, so the rate lookups only work once Load has finished.
                DefaultParam = new XElement("Param", Dratezo.Business.ParamManager.Get(DataDictionary.ParamType.Financial).Element("ConsumerRates"),
                    Dratezo.Business.ParamManager.Get(DataDictionary.ParamType.Normal));
            }, () =>
            {
                // With _firstLoad false, the TextChanged events raised as the bound boxes take
                // their new values are ignored. Without this, TextBox_YearsChanged would overwrite
                // the loaded rates with default rates and the deposit handlers would rewrite each
                // other's boxes; the totals are computed once below instead.
                this._firstLoad = false;
                this.AssetsGrid.DataContext = _asset;
                this.LiabilityGrid.DataContext = _liability;

                // Assets come first: GetTotalAssets reads TotalLiability.Text for net assets, and
                // that text is stale until GetTotalLiability runs next and recomputes net assets
                // and the ratio from the fresh asset total.
                GetTotalAssets();
                GetTotalLiability();

                this._firstLoad = true;

                // 金融资产
                TotalFinancialAsset.Text = Common.FormatterNumber(AssetsOP.GetFinancialAsset(), "money");
            });
        }

        /// <summary>
        /// 工具栏保存、菜单保存触发此处事件，直接调用Save方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SaveAssetsHandle(object sender, RoutedEventArgs e)
        {
            this.Save(null);
        }

        /// <summary>
        /// 数据保存之前，进行贷款数据检查
        /// </summary>
        /// <returns></returns>
        private bool CheckData()
        {
            // The grid checks run first, and each one stops at its first failing loan after
            // showing its own message, so one save attempt shows at most one message. Text that is
            // not a number makes decimal.Parse throw; the exception reaches Save's catch, which
            // returns false without any message.
            if (!CheckHouseLoad(HouseGrid.Children)) { return false; }
            if (!CheckHouseLoad(HouseGrid2.Children)) { return false; }
            if (!CheckConsumerLoan(ConsumerLoanGrid.Children)) { return false; }
            if (!CheckConsumerLoan(ConsumerLoanGrid2.Children)) { return false; }

            // The same rule holds for each single loan below: an amount above zero needs both its
            // remaining years and its rate above zero. An empty or zero amount skips the check, so
            // blank years and rate are then allowed. Example: amount 200000 with years 10 and an
            // empty rate fails; an empty amount passes whatever the other two boxes hold.
            if (!string.IsNullOrEmpty(TB_ProvidentFund.Text) && decimal.Parse(TB_ProvidentFund.Text) > 0)
            {
                if (string.IsNullOrEmpty(TB_ProvidentFund_Y.Text) || string.IsNullOrEmpty(TB_ProvidentFund_R.Text) || decimal.Parse(TB_ProvidentFund_Y.Text) <= 0 || decimal.Parse(TB_ProvidentFund_R.Text) <= 0)
                {
                    Common.MessageBoxShow("请检查 公积金住房贷款 输入，如果贷款额度大于0，则剩余年数及贷款利率必须大于0", MessageBoxImage.Error);
                    return false;
                }
            }

            if (!string.IsNullOrEmpty(TB_CreditCardLoan.Text) && decimal.Parse(TB_CreditCardLoan.Text) > 0)
            {
                if (string.IsNullOrEmpty(TB_CreditCardLoan_Y.Text) || string.IsNullOrEmpty(TB_CreditCardLoan_R.Text) || decimal.Parse(TB_CreditCardLoan_Y.Text) <= 0 || decimal.Parse(TB_CreditCardLoan_R.Text) <= 0)
                {
                    Common.MessageBoxShow("请检查 信用卡贷款 输入，如果贷款额度大于0，则剩余年数及贷款利率必须大于0", MessageBoxImage.Error);
                    return false;
                }
            }

            if (!string.IsNullOrEmpty(TB_OtherLoan.Text) && decimal.Parse(TB_OtherLoan.Text) > 0)
            {
                if (string.IsNullOrEmpty(TB_OtherLoan_Y.Text) || string.IsNullOrEmpty(TB_OtherLoan_R.Text) || decimal.Parse(TB_OtherLoan_Y.Text) <= 0 || decimal.Parse(TB_OtherLoan_R.Text) <= 0)
                {
                    Common.MessageBoxShow("请检查 其它（民间）贷款 输入，如果贷款额度大于0，则剩余年数及贷款利率必须大于0", MessageBoxImage.Error);
                    return false;
                }
            }

            // The other-debt companions are named with Years and Rate suffixes instead of _Y and
            // _R, so this loan is checked by explicit names rather than by the pattern scan used
            // for the grids.
            if (!string.IsNullOrEmpty(TB_OtherDebt.Text) && decimal.Parse(TB_OtherDebt.Text) > 0)
            {
                if (string.IsNullOrEmpty(TB_OtherDebtYears.Text) || string.IsNullOrEmpty(TB_OtherDebtRate.Text) || decimal.Parse(TB_OtherDebtYears.Text) <= 0 || decimal.Parse(TB_OtherDebtRate.Text) <= 0)
                {
                    Common.MessageBoxShow("请检查 其它债务（应付款） 输入，如果贷款额度大于0，则剩余年数及贷款利率必须大于0", MessageBoxImage.Error);
                    return false;
                }
            }

            return true;
        }

        // 房屋贷款类型检查
        private bool CheckHouseLoad(UIElementCollection obj)
        {
            // Scans only the direct children of the given grid. Each TextBox whose name contains
            // TB_House but neither _Y nor _R is treated as an amount box. When its value is above
            // zero, the same children are scanned again for the boxes named exactly like it plus
            // _Y and plus _R. A companion box that is absent is not reported; only one that is
            // present and empty or not above zero fails.
            foreach (UIElement element in obj)
            {
                // This compares the exact runtime type name, so a control derived from TextBox is
                // skipped.
                if (element.GetType().Name == "TextBox")
                {
                    TextBox tb = element as TextBox;
                    if (tb != null)
                    {
                        string name = tb.Name.ToString();
                        // Example: TB_House3 qualifies as an amount box, while TB_House3_Y and
                        // TB_House3_R are excluded by the suffix tests and are looked up below as
                        // its companions.
                        if (name.IndexOf("TB_House") >= 0 && name.IndexOf("_Y") < 0 && name.IndexOf("_R") < 0)
                        {
                            if (!string.IsNullOrEmpty(tb.Text) && decimal.Parse(tb.Text) > 0)
                            {
                                foreach (UIElement childElem in obj)
                                {
                                    if (childElem.GetType().Name == "TextBox")
                                    {
                                        TextBox childTb = childElem as TextBox;

                                        if (childTb != null)
                                        {
                                            string childName = childTb.Name.ToString();

                                            if ((childName == name + "_Y") || (childName == name + "_R"))
                                            {
                                                if (string.IsNullOrEmpty(childTb.Text) || decimal.Parse(childTb.Text) <= 0)
                                                {
                                                    // TB_House is eight characters long, so for
                                                    // TB_House3 this yields 3, the loan number that goes
                                                    // into the message.
                                                    string tbName = name.Substring(8);
                                                    Common.MessageBoxShow(string.Format("请检查 商业住房贷款{0} 的输入，如果贷款额度大于0，则剩余年数及贷款利率必须大于0", tbName), MessageBoxImage.Error);
                                                    return false;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return true;
        }

        // 耐用消费类贷款检查
        private bool CheckConsumerLoan(UIElementCollection obj)
        {
            // Same two-pass scan as CheckHouseLoad, applied to amount boxes whose names contain
            // TB_ConsumerLoan and to their _Y and _R companions.
            foreach (UIElement element in obj)
            {
                if (element.GetType().Name == "TextBox")
                {
                    TextBox tb = element as TextBox;
                    if (tb != null)
                    {
                        string name = tb.Name.ToString();
                        if (name.IndexOf("TB_ConsumerLoan") >= 0 && name.IndexOf("_Y") < 0 && name.IndexOf("_R") < 0)
                        {
                            if (!string.IsNullOrEmpty(tb.Text) && decimal.Parse(tb.Text) > 0)
                            {
                                foreach (UIElement childElem in obj)
                                {
                                    if (childElem.GetType().Name == "TextBox")
                                    {
                                        TextBox childTb = childElem as TextBox;

                                        if (childTb != null)
                                        {
                                            string childName = childTb.Name.ToString();

                                            if ((childName == name + "_Y") || (childName == name + "_R"))
                                            {
                                                if (string.IsNullOrEmpty(childTb.Text) || decimal.Parse(childTb.Text) <= 0)
                                                {
                                                    // TB_ConsumerLoan is fifteen characters long, so
                                                    // TB_ConsumerLoan7 yields 7 for the message.
                                                    string tbName = name.Substring(15);
                                                    Common.MessageBoxShow(string.Format("请检查 耐用消费品贷款{0} 的输入，如果贷款额度大于0，则剩余年数及贷款利率必须大于0", tbName), MessageBoxImage.Error);
                                                    return false;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Saving is only reached when the serialized asset and liability differ from the snapshot
        /// taken at load or at the last save. It returns false when no client is selected or a loan
        /// check fails or throws. Otherwise it returns true, including when nothing changed, and the write
        /// itself runs through ThreadOP.
        /// </summary>
        public override bool Save(Action threadCompletedHandle)
        {
            // Moving focus away from the box being edited lets its binding push the typed value
            // into the entity when that binding updates on lost focus, the WPF default for
            // TextBox.Text, so IsModified sees the latest input. It also lets TextBox_LostFocus
            // reformat that box.
            this.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            try
            {
                // When the data is unchanged, the method returns true without touching storage,
                // and threadCompletedHandle is not handed to ThreadOP.
                if (this.IsModified)
                {
                    if (GlobalDataInstance.Instance.CurrentClientID == Guid.Empty) { return false; }

                    if (!CheckData()) { return false; }

                    ThreadOP.Run(() =>
                                        {
                                            // An empty asset ClientId marks records that have not
                                            // been stored yet. Both entities then receive the
                                            // current client's id and are inserted together.
                                            if (this._asset.ClientId == Guid.Empty)
                                            {
                                                this._asset.ClientId = GlobalDataInstance.Instance.CurrentClientID;
                                                this._liability.ClientId = GlobalDataInstance.Instance.CurrentClientID;
                                                AssetsOP.SaveAssetLiability(this._asset, this._liability);
                                            }
                                            else
                                            {
                                                // The asset already exists, but the liability may
                                                // still be new, for example an empty entity
                                                // substituted during Load. In that case it gets its
                                                // id and both are passed to SaveAssetLiability;
                                                // otherwise each entity is updated separately.
                                                AssetsOP.UpdateAsset(this._asset);
                                                if (_liability.ClientId == Guid.Empty)
                                                {
                                                    this._liability.ClientId = GlobalDataInstance.Instance.CurrentClientID;
                                                    AssetsOP.SaveAssetLiability(this._asset, this._liability);
                                                }
                                                else
                                                {
                                                    AssetsOP.UpdateLiability(this._liability);
                                                }
                                            }
                                            // After the write, this raises the shared
                                            // ClientListChanged flag. It then resets the snapshot
                                            // and the reset copies to the saved state, so
                                            // IsModified reports false and a later Cancel returns
                                            // to this save rather than to the first load.
                                            GlobalDataInstance.Instance.DataFlags.ClientListChanged = true;
                                            this._oldObjectString = Common.ConvertObjectToString(this._asset) + Common.ConvertObjectToString(this._liability);

                                            CopyDataSource();
                                        }, threadCompletedHandle);
                }
            }
            catch
            { return false; }
            return true;
        }

        // 保存副本，重置客户功能时使用
        private void CopyDataSource()
        {
            // The copies come from GlobalDataInstance.Clone. The liability is cloned first, so if
            // that call throws, neither copy is replaced; if only the asset clone throws, the
            // liability copy is new and the asset copy is the earlier one.
            try
            {
                _OriginalLiability = GlobalDataInstance.Clone<Liability>(_liability);
                _OriginalAsset = GlobalDataInstance.Clone<Asset>(_asset);
            }
            catch
            {
            }
        }

        private void CmdCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The save command stays disabled until a client is selected.
            e.CanExecute = (GlobalDataInstance.Instance.CurrentClientID != Guid.Empty);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Shows or hides the second block of consumer-loan rows, and the button caption
            // follows the state. While hidden, that block is still checked by CheckData and still
            // summed into the liability total.
            if (this.ConsumerLoanGrid2.Visibility == System.Windows.Visibility.Collapsed)
            {
                this.ConsumerLoanGrid2.Visibility = System.Windows.Visibility.Visible;
                this.BTN_MoreOrHide.Content = "隐藏";
            }
            else
            {
                this.ConsumerLoanGrid2.Visibility = System.Windows.Visibility.Collapsed;
                this.BTN_MoreOrHide.Content = "更多";
            }
        }

        private void BTN_MoreOrHideHouse_Click(object sender, RoutedEventArgs e)
        {
            // Same toggle for the second block of house-loan rows; hidden rows still count in
            // checks and totals.
            if (this.HouseGrid2.Visibility == System.Windows.Visibility.Collapsed)
            {
                this.HouseGrid2.Visibility = System.Windows.Visibility.Visible;
                this.BTN_MoreOrHideHouse.Content = "隐藏";
            }
            else
            {
                this.HouseGrid2.Visibility = System.Windows.Visibility.Collapsed;
                this.BTN_MoreOrHideHouse.Content = "更多";
            }
        }

        /// <summary>
        /// 定期存款明细
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            // Same toggle for the four fixed-deposit detail boxes t1 to t4; hiding them keeps
            // their values and their share of tbDepositGYear.
            if (this.DepositGrid.Visibility == System.Windows.Visibility.Collapsed)
            {
                this.DepositGrid.Visibility = System.Windows.Visibility.Visible;
                this.BTN_Detail.Content = "隐藏";
            }
            else
            {
                this.DepositGrid.Visibility = System.Windows.Visibility.Collapsed;
                this.BTN_Detail.Content = "明细";
            }
        }

        /// <summary>
        /// 定期存款明细输入，决定所有一年以上定期存款
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Runs only in normal operation, and not while Assets_Changed is spreading a typed
                // total over the detail boxes. Empty boxes count as zero, and a box whose text
                // does not convert throws into the empty catch, leaving DepositG1Year and
                // tbDepositGYear as they were.
                if (_firstLoad && !isUpdate)
                {
                    _deposit = 0.0;

                    if (!string.IsNullOrEmpty(t1.Text))
                        _deposit += Convert.ToDouble(t1.Text);

                    if (!string.IsNullOrEmpty(t2.Text))
                        _deposit += Convert.ToDouble(t2.Text);

                    if (!string.IsNullOrEmpty(t3.Text))
                        _deposit += Convert.ToDouble(t3.Text);

                    if (!string.IsNullOrEmpty(t4.Text))
                        _deposit += Convert.ToDouble(t4.Text);

                    // Example: details 100, 200, 0 and empty give 300, which becomes DepositG1Year
                    // and the text of tbDepositGYear. Setting isUpdate2 stops Assets_Changed from
                    // then rewriting the details as 75 each.
                    isUpdate2 = true;
                    _asset.DepositG1Year = Convert.ToDecimal(_deposit);
                    tbDepositGYear.Text = _deposit.ToString();
                    isUpdate2 = false;
                }
            }
            catch { }
        }

        private void Assets_Changed(object sender, TextChangedEventArgs e)
        {
            // Any bound asset box recalculates all asset totals on change. tbDepositGYear also
            // drives the detail boxes: a typed total is divided evenly, so 1000 becomes 250 in
            // each of t1 to t4, while an empty text leaves the details alone.
            if (_firstLoad)
            {
                GetTotalAssets();

                TextBox t = (TextBox)sender;
                if (t.Name == "tbDepositGYear" && !string.IsNullOrEmpty(t.Text) && !isUpdate2)
                {
                    // isUpdate keeps each of the four writes from running TextBox_TextChanged,
                    // which would sum the detail boxes while they are only part-filled.
                    // Text that does not parse leaves the detail boxes as they are.
                    double depositTotal;
                    if (double.TryParse(t.Text, out depositTotal))
                    {
                        isUpdate = true;
                        t1.Text = t2.Text = t3.Text = t4.Text = (depositTotal / 4).ToString();
                        isUpdate = false;
                    }
                }
            }
        }

        private void Liability_Changed(object sender, TextChangedEventArgs e)
        {
            // Liability boxes refresh only the liability total, net assets, the ratio and the
            // liability pie.
            if (_firstLoad)
            {
                GetTotalLiability();
            }
        }

        /// <summary>
        /// 计算总负债
        /// </summary>
        private void GetTotalLiability()
        {
            // Adds up the text of all ten house-loan amounts, all ten consumer-loan amounts and
            // the four single loans, reading the controls rather than _liability and counting
            // empty boxes as zero. Any text that fails to parse ends the method in the empty catch
            // before anything is displayed, so the shown totals keep their previous values.
            try
            {
                decimal total = 0;
                // 房屋贷款
                if (!string.IsNullOrEmpty(TB_House1.Text))
                    total += decimal.Parse(TB_House1.Text);
                if (!string.IsNullOrEmpty(TB_House2.Text))
                    total += decimal.Parse(TB_House2.Text);
                if (!string.IsNullOrEmpty(TB_House3.Text))
                    total += decimal.Parse(TB_House3.Text);
                if (!string.IsNullOrEmpty(TB_House4.Text))
                    total += decimal.Parse(TB_House4.Text);
                if (!string.IsNullOrEmpty(TB_House5.Text))
                    total += decimal.Parse(TB_House5.Text);
                if (!string.IsNullOrEmpty(TB_House6.Text))
                    total += decimal.Parse(TB_House6.Text);
                if (!string.IsNullOrEmpty(TB_House7.Text))
                    total += decimal.Parse(TB_House7.Text);
                if (!string.IsNullOrEmpty(TB_House8.Text))
                    total += decimal.Parse(TB_House8.Text);
                if (!string.IsNullOrEmpty(TB_House9.Text))
                    total += decimal.Parse(TB_House9.Text);
                if (!string.IsNullOrEmpty(TB_House10.Text))
                    total += decimal.Parse(TB_House10.Text);
                // 耐用消费品贷款
                if (!string.IsNullOrEmpty(TB_ConsumerLoan1.Text))
                    total += decimal.Parse(TB_ConsumerLoan1.Text);
                if (!string.IsNullOrEmpty(TB_ConsumerLoan2.Text))
                    total += decimal.Parse(TB_ConsumerLoan2.Text);
                if (!string.IsNullOrEmpty(TB_ConsumerLoan3.Text))
                    total += decimal.Parse(TB_ConsumerLoan3.Text);
                if (!string.IsNullOrEmpty(TB_ConsumerLoan4.Text))
                    total += decimal.Parse(TB_ConsumerLoan4.Text);
                if (!string.IsNullOrEmpty(TB_ConsumerLoan5.Text))
                    total += decimal.Parse(TB_ConsumerLoan5.Text);
                if (!string.IsNullOrEmpty(TB_ConsumerLoan6.Text))
                    total += decimal.Parse(TB_ConsumerLoan6.Text);
                if (!string.IsNullOrEmpty(TB_ConsumerLoan7.Text))
                    total += decimal.Parse(TB_ConsumerLoan7.Text);
                if (!string.IsNullOrEmpty(TB_ConsumerLoan8.Text))
                    total += decimal.Parse(TB_ConsumerLoan8.Text);
                if (!string.IsNullOrEmpty(TB_ConsumerLoan9.Text))
                    total += decimal.Parse(TB_ConsumerLoan9.Text);
                if (!string.IsNullOrEmpty(TB_ConsumerLoan10.Text))
                    total += decimal.Parse(TB_ConsumerLoan10.Text);

                if (!string.IsNullOrEmpty(TB_ProvidentFund.Text))
                    total += decimal.Parse(TB_ProvidentFund.Text);
                if (!string.IsNullOrEmpty(TB_CreditCardLoan.Text))
                    total += decimal.Parse(TB_CreditCardLoan.Text);
                if (!string.IsNullOrEmpty(TB_OtherLoan.Text))
                    total += decimal.Parse(TB_OtherLoan.Text);
                if (!string.IsNullOrEmpty(TB_OtherDebt.Text))
                    total += decimal.Parse(TB_OtherDebt.Text);

                TotalLiability.Text = Common.FormatterNumber(Convert.ToDouble(total), "money");

                // 净资产
                if (!string.IsNullOrEmpty(this.TotalAssets.Text))
                {
                    // Net assets are recomputed from the displayed asset total, parsed back from
                    // its formatted text. Example: total assets 1000 and liabilities 250 give net
                    // assets 750 and a ratio of 750 / 1000 × 100 = 75.00%.
                    double result = Convert.ToDouble(this.TotalAssets.Text) - Convert.ToDouble(total);
                    this.NetAsset.Text = Common.FormatterNumber(result, "money");
                    // 净资产率
                    if (!string.IsNullOrEmpty(this.NetAsset.Text))
                    {
                        // A zero asset total shows 0.00% instead of dividing, because decimal
                        // division by zero would throw.
                        if (Convert.ToDecimal(this.TotalAssets.Text) != 0)
                        {
                            this.NetAssetPer.Text = string.Format("{0:N2}%", (Convert.ToDecimal(this.NetAsset.Text) / Convert.ToDecimal(this.TotalAssets.Text)) * 100);
                        }
                        else
                        {
                            this.NetAssetPer.Text = "0.00%";
                        }

                    }
                    else
                    {
                        this.NetAssetPer.Text = "0.00%";
                    }
                }

                // The liability pie reads TotalAssets and TotalLiability back from their text, so
                // it is redrawn only after both have been set.
                UpdateLibiliryPie();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sums the asset boxes in five groups while keeping one running total. Each allValue slot
        /// is the running total minus the slots before it, which gives that group's own sum for the
        /// asset pie.
        /// </summary>
        private void GetTotalAssets()
        {
            try
            {
                decimal total = 0;
                double[] allValue = new double[5];
                if (!string.IsNullOrEmpty(TB_Cash.Text))
                    total += decimal.Parse(TB_Cash.Text);
                if (!string.IsNullOrEmpty(TB_Cash1Year.Text))
                    total += decimal.Parse(TB_Cash1Year.Text);
                if (!string.IsNullOrEmpty(TB_MoneyFund.Text))
                    total += decimal.Parse(TB_MoneyFund.Text);
                if (!string.IsNullOrEmpty(TB_Cash1YearForeign.Text))
                    total += decimal.Parse(TB_Cash1YearForeign.Text);
                // Example: if the four group-0 boxes hold 100 and 50, total is 150 and allValue[0]
                // = 150; if the next four boxes add 800, total becomes 950 and allValue[1] = 950 −
                // 150 = 800.
                allValue[0] = Convert.ToDouble(total);

                if (!string.IsNullOrEmpty(TB_House.Text))
                    total += decimal.Parse(TB_House.Text);
                if (!string.IsNullOrEmpty(TB_Car.Text))
                    total += decimal.Parse(TB_Car.Text);
                if (!string.IsNullOrEmpty(TB_ValuableCollection.Text))
                    total += decimal.Parse(TB_ValuableCollection.Text);
                if (!string.IsNullOrEmpty(TB_Other.Text))
                    total += decimal.Parse(TB_Other.Text);
                allValue[1] = Convert.ToDouble(total) - allValue[0];

                // tbDepositGYear opens the third group. Its text is either typed directly or
                // written by TextBox_TextChanged from the four detail boxes, and the detail boxes
                // themselves are not added here.
                if (!string.IsNullOrEmpty(tbDepositGYear.Text))
                    total += decimal.Parse(tbDepositGYear.Text);
                if (!string.IsNullOrEmpty(TB_BondFund.Text))
                    total += decimal.Parse(TB_BondFund.Text);
                if (!string.IsNullOrEmpty(TB_BalanceFund.Text))
                    total += decimal.Parse(TB_BalanceFund.Text);
                if (!string.IsNullOrEmpty(TB_EquityFund.Text))
                    total += decimal.Parse(TB_EquityFund.Text);
                if (!string.IsNullOrEmpty(TB_Stock.Text))
                    total += decimal.Parse(TB_Stock.Text);
                if (!string.IsNullOrEmpty(TB_Future.Text))
                    total += decimal.Parse(TB_Future.Text);
                if (!string.IsNullOrEmpty(TB_Gold.Text))
                    total += decimal.Parse(TB_Gold.Text);
                if (!string.IsNullOrEmpty(TB_Bond.Text))
                    total += decimal.Parse(TB_Bond.Text);
                allValue[2] = Convert.ToDouble(total) - allValue[0] - allValue[1];

                if (!string.IsNullOrEmpty(TB_InsuranceCash.Text))
                    total += decimal.Parse(TB_InsuranceCash.Text);
                if (!string.IsNullOrEmpty(TB_SocialSecurity.Text))
                    total += decimal.Parse(TB_SocialSecurity.Text);
                if (!string.IsNullOrEmpty(TB_HouseInvest.Text))
                    total += decimal.Parse(TB_HouseInvest.Text);
                if (!string.IsNullOrEmpty(TB_Company.Text))
                    total += decimal.Parse(TB_Company.Text);
                allValue[3] = Convert.ToDouble(total) - allValue[0] - allValue[1] - allValue[2];

                if (!string.IsNullOrEmpty(TB_OtherClaims.Text))
                    total += decimal.Parse(TB_OtherClaims.Text);
                allValue[4] = Convert.ToDouble(total) - allValue[0] - allValue[1] - allValue[2] - allValue[3];

                TotalAssets.Text = Common.FormatterNumber(Convert.ToDouble(total), "money");
                // TotalFinancialAsset is taken from AssetsOP.GetFinancialAsset, not from the boxes
                // summed above.
                TotalFinancialAsset.Text = Common.FormatterNumber(AssetsOP.GetFinancialAsset(), "money");
                // 净资产
                if (!string.IsNullOrEmpty(this.TotalAssets.Text))
                {
                    // Net assets use the liability total last shown. While TotalLiability is still
                    // empty, the previous NetAsset text is kept and only the ratio is refreshed
                    // from it.
                    if (!string.IsNullOrEmpty(this.TotalLiability.Text))
                    {
                        this.NetAsset.Text = Common.FormatterNumber(Convert.ToDouble(total - Convert.ToDecimal(TotalLiability.Text)), "money");
                    }
                    // 净资产率
                    if (!string.IsNullOrEmpty(this.NetAsset.Text))
                    {
                        if (Convert.ToDecimal(this.TotalAssets.Text) != 0)
                        {
                            this.NetAssetPer.Text = string.Format("{0:N2}%", (Convert.ToDecimal(this.NetAsset.Text) / Convert.ToDecimal(this.TotalAssets.Text)) * 100);
                        }
                        else
                        {
                            this.NetAssetPer.Text = "0.00%";
                        }
                    }
                }

                // Both pies are redrawn here; the liability pie combines the new asset total with
                // the last liability total shown.
                UpdateAssetsPie(allValue);
                UpdateLibiliryPie();
            }
            catch (Exception)
            {
            }
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Reformats a box's text with the money format once the box loses focus. Text that
            // does not parse as a number is left exactly as typed.
            TextBox t = sender as TextBox;
            double temp = double.NaN;

            if (double.TryParse(t.Text, out temp))
                t.Text = Common.FormatterNumber(temp, "money");
        }

        private void UpdateAssetsPie(Double[] YValue)
        {
            try
            {
                // A zero sum is replaced by 100, so every share prints as 0.00 instead of NaN from
                // 0 / 0.
                double sumYValue = YValue[0] + YValue[1] + YValue[2] + YValue[3] + YValue[4];
                if (sumYValue == 0) { sumYValue = 100; }

                // Each legend is the data point's axis label plus its share of the sum. Example:
                // group values 200, 600, 200, 0 and 0 give 20.00%, 60.00%, 20.00%, 0.00% and
                // 0.00%. The chart must have at least five data points in its first series, or the
                // indexing throws into the empty catch.
                AssetsPie.Series[0].DataPoints[0].LegendText = AssetsPie.Series[0].DataPoints[0].AxisXLabel + string.Format(":{0}%", (YValue[0] / sumYValue * 100).ToString("f2"));
                AssetsPie.Series[0].DataPoints[1].LegendText = AssetsPie.Series[0].DataPoints[1].AxisXLabel + string.Format(":{0}%", (YValue[1] / sumYValue * 100).ToString("f2"));
                AssetsPie.Series[0].DataPoints[2].LegendText = AssetsPie.Series[0].DataPoints[2].AxisXLabel + string.Format(":{0}%", (YValue[2] / sumYValue * 100).ToString("f2"));
                AssetsPie.Series[0].DataPoints[3].LegendText = AssetsPie.Series[0].DataPoints[3].AxisXLabel + string.Format(":{0}%", (YValue[3] / sumYValue * 100).ToString("f2"));
                AssetsPie.Series[0].DataPoints[4].LegendText = AssetsPie.Series[0].DataPoints[4].AxisXLabel + string.Format(":{0}%", (YValue[4] / sumYValue * 100).ToString("f2"));

                // The chart stays hidden while the five values are assigned and is shown again
                // once all of them are in place.
                AssetsPie.Visibility = Visibility.Hidden;

                AssetsPie.Series[0].DataPoints[0].YValue = YValue[0];
                AssetsPie.Series[0].DataPoints[1].YValue = YValue[1];
                AssetsPie.Series[0].DataPoints[2].YValue = YValue[2];
                AssetsPie.Series[0].DataPoints[3].YValue = YValue[3];
                AssetsPie.Series[0].DataPoints[4].YValue = YValue[4];

                AssetsPie.Visibility = Visibility.Visible;
            }
            catch
            { }
        }

        private void UpdateLibiliryPie()
        {
            try
            {
                // Two-slice pie: slice 0 is total assets minus total liabilities and slice 1 is
                // total liabilities, both as shares of total assets. An empty asset total counts
                // as 0 and an empty liability total as 100, and a zero asset total is replaced by
                // 100 as the divisor. Example: assets 500 and liabilities 200 give 60.00% and
                // 40.00%.
                double totalAssets = string.IsNullOrEmpty(TotalAssets.Text) ? 0 : Convert.ToDouble(TotalAssets.Text);

                double totalLiability = string.IsNullOrEmpty(TotalLiability.Text) ? 100 : Convert.ToDouble(TotalLiability.Text);

                double sumYValue = totalAssets;
                if (sumYValue == 0) { sumYValue = 100; }

                LiabilityPie.Series[0].DataPoints[0].LegendText = LiabilityPie.Series[0].DataPoints[0].AxisXLabel + string.Format(":{0}%", ((totalAssets - totalLiability) / sumYValue * 100).ToString("f2"));
                LiabilityPie.Series[0].DataPoints[1].LegendText = LiabilityPie.Series[0].DataPoints[1].AxisXLabel + string.Format(":{0}%", (totalLiability / sumYValue * 100).ToString("f2"));

                LiabilityPie.Visibility = Visibility.Hidden;

                LiabilityPie.Series[0].DataPoints[0].YValue = totalAssets - totalLiability;
                LiabilityPie.Series[0].DataPoints[1].YValue = totalLiability;

                LiabilityPie.Visibility = Visibility.Visible;
            }
            catch
            { }
        }

        public override void ResetFocus()
        {
            // Focus goes to the view itself rather than to any particular box.
            this.Focus();
        }

        /// <summary>
        /// Replaces the working objects with fresh clones of the reset copies, so the copies stay
        /// untouched for another cancel. The grids are bound to the new objects and totals recomputed.
        /// </summary>
        public override void Cancel()
        {
            try
            {
                _asset = GlobalDataInstance.Clone<Asset>(this._OriginalAsset);
                _liability = GlobalDataInstance.Clone<Liability>(this._OriginalLiability);

                // As in Load, clearing _firstLoad keeps the rebinding from running the change
                // handlers. Otherwise they would replace the restored rates with default rates and
                // rewrite the deposit detail boxes.
                this._firstLoad = false;
                this.AssetsGrid.DataContext = _asset;
                this.LiabilityGrid.DataContext = _liability;
                GetTotalAssets();
                GetTotalLiability();
                this._firstLoad = true;
            }
            catch
            {
            }
        }

        /// <summary>
        /// 剩余年数改变时，按文本框绑定的路径（如ProvidentFundYears）从参数中取对应的默认贷款利率
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_YearsChanged(object sender, TextChangedEventArgs e)
        {
            // Ignored while the grids are being rebound. The binding path of the changed box, not
            // the box name, chooses which rate to set, and each branch takes the first matching
            // parameter element in document order. Year brackets: under 4 reads MinYears 1, 4 to 5
            // reads MinYears 4, and anything else reads MinYears 6, so 4.5 uses MinYears 4 and 5.5
            // uses MinYears 6.
            if (!_firstLoad) { return; }
            if (sender == null) { return; }

            try
            {
                TextBox tb = sender as TextBox;

                // A box with no binding on its Text property leaves every rate unchanged.
                Binding bind = BindingOperations.GetBinding(tb, TextBox.TextProperty);
                if (bind != null)
                {
                    string tagName = bind.Path.Path;

                    switch (tagName)
                    {
                        case "ProvidentFundYears":
                            // 公积金住房贷款（<6；>=6）
                            if (_liability != null && _liability.ProvidentFundYears < 6)
                            {
                                var r = from item in DefaultParam.Descendants("ProvidentFundRate")
                                        where item.Element("MinYears").Value == "1"
                                        select item;
                                // If no element matches, the rate is left unchanged. A Rate value
                                // that does not parse throws and is reported by the catch at the
                                // end.
                                foreach (var result in r) { _liability.ProvidentFundRate = decimal.Parse(result.Element("Rate").Value); break; }
                            }
                            else
                            {
                                var r = from item in DefaultParam.Descendants("ProvidentFundRate")
                                        where item.Element("MinYears").Value == "6"
                                        select item;
                                foreach (var result in r) { _liability.ProvidentFundRate = decimal.Parse(result.Element("Rate").Value); break; }
                            }
                            break;
                        case "HouseLoan1Years":
                            // 商业住房贷款（<4；4~5；>5）
                            if (_liability != null && _liability.HouseLoan1Years < 4)
                            {
                                // Here HouseFundRate is searched across the whole tree, so the
                                // first element with MinYears 1 is used whatever Type attribute
                                // its parent carries.
                                var r = from item in DefaultParam.Descendants("HouseFundRate")
                                        where item.Element("MinYears").Value == "1"
                                        select item;
                                foreach (var result in r)
                                { _liability.HouseLoan1Rate = decimal.Parse(result.Element("Rate").Value); break; }
                            }
                            else if (_liability != null && _liability.HouseLoan1Years >= 4 && _liability.HouseLoan1Years <= 5)
                            {
                                var r = from item in DefaultParam.Descendants("HouseFundRate")
                                        where item.Element("MinYears").Value == "4"
                                        select item;
                                foreach (var result in r)
                                { _liability.HouseLoan1Rate = decimal.Parse(result.Element("Rate").Value); break; }
                            }
                            else
                            {
                                var r = from item in DefaultParam.Descendants("HouseFundRate")
                                        where item.Element("MinYears").Value == "6"
                                        select item;
                                foreach (var result in r)
                                { _liability.HouseLoan1Rate = decimal.Parse(result.Element("Rate").Value); break; }
                            }
                            break;
                        case "HouseLoan2Years":
                        case "HouseLoan3Years":
                        case "HouseLoan4Years":
                        case "HouseLoan5Years":
                        case "HouseLoan6Years":
                        case "HouseLoan7Years":
                        case "HouseLoan8Years":
                        case "HouseLoan9Years":
                        case "HouseLoan10Years":
                            // For house loans 2 to 10, an empty years box leaves the rate alone.
                            // Otherwise the years are parsed from the box text, and the rate comes
                            // only from HouseFundRates elements whose Type attribute is Second.
                            // Text that is not a number makes decimal.Parse throw, which ends in
                            // the catch below.
                            if (string.IsNullOrEmpty(tb.Text)) { tb.Text = ""; break; }
                            // 商业住房贷款（<4；4~5；>5）
                            decimal _yearsHouse = decimal.Parse(tb.Text);
                            if (tb.Text != null && _yearsHouse < 4)
                            {
                                // Example: typing 3 in the box bound to HouseLoan5Years reads the
                                // MinYears 1 entry of the Second table and writes it to
                                // HouseLoan5Rate.
                                var node = from item in DefaultParam.Descendants("HouseFundRates")
                                           where item.Attribute("Type").Value == "Second"
                                           select item;
                                var r = from item in node.Descendants("HouseFundRate")
                                        where item.Element("MinYears").Value == "1"
                                        select item;
                                string value = "";
                                foreach (var result in r)
                                { value = result.Element("Rate").Value; break; }

                                // The inner switch maps the binding path back to the matching rate
                                // property. An empty or missing Rate text leaves that property
                                // unchanged.
                                if (!string.IsNullOrEmpty(value))
                                {
                                    switch (tagName)
                                    {
                                        case "HouseLoan2Years":
                                            _liability.HouseLoan2Rate = decimal.Parse(value); break;
                                        case "HouseLoan3Years":
                                            _liability.HouseLoan3Rate = decimal.Parse(value); break;
                                        case "HouseLoan4Years":
                                            _liability.HouseLoan4Rate = decimal.Parse(value); break;
                                        case "HouseLoan5Years":
                                            _liability.HouseLoan5Rate = decimal.Parse(value); break;
                                        case "HouseLoan6Years":
                                            _liability.HouseLoan6Rate = decimal.Parse(value); break;
                                        case "HouseLoan7Years":
                                            _liability.HouseLoan7Rate = decimal.Parse(value); break;
                                        case "HouseLoan8Years":
                                            _liability.HouseLoan8Rate = decimal.Parse(value); break;
                                        case "HouseLoan9Years":
                                            _liability.HouseLoan9Rate = decimal.Parse(value); break;
                                        case "HouseLoan10Years":
                                            _liability.HouseLoan10Rate = decimal.Parse(value); break;
                                        default:
                                            break;
                                    }
                                }
                            }
                            else if (_liability != null && _yearsHouse >= 4 && _yearsHouse <= 5)
                            {
                                // Years from 4 to 5 inclusive use the MinYears 4 entry of the
                                // Second table; 5.5 is above this range and falls to the MinYears
                                // 6 branch.
                                var node = from item in DefaultParam.Descendants("HouseFundRates")
                                           where item.Attribute("Type").Value == "Second"
                                           select item;
                                var r = from item in node.Descendants("HouseFundRate")
                                        where item.Element("MinYears").Value == "4"
                                        select item;
                                string value = "";
                                foreach (var result in r)
                                { value = result.Element("Rate").Value; break; }

                                if (!string.IsNullOrEmpty(value))
                                {
                                    switch (tagName)
                                    {
                                        case "HouseLoan2Years":
                                            _liability.HouseLoan2Rate = decimal.Parse(value); break;
                                        case "HouseLoan3Years":
                                            _liability.HouseLoan3Rate = decimal.Parse(value); break;
                                        case "HouseLoan4Years":
                                            _liability.HouseLoan4Rate = decimal.Parse(value); break;
                                        case "HouseLoan5Years":
                                            _liability.HouseLoan5Rate = decimal.Parse(value); break;
                                        case "HouseLoan6Years":
                                            _liability.HouseLoan6Rate = decimal.Parse(value); break;
                                        case "HouseLoan7Years":
                                            _liability.HouseLoan7Rate = decimal.Parse(value); break;
                                        case "HouseLoan8Years":
                                            _liability.HouseLoan8Rate = decimal.Parse(value); break;
                                        case "HouseLoan9Years":
                                            _liability.HouseLoan9Rate = decimal.Parse(value); break;
                                        case "HouseLoan10Years":
                                            _liability.HouseLoan10Rate = decimal.Parse(value); break;
                                        default:
                                            break;
                                    }
                                }
                            }
                            else
                            {
                                var node = from item in DefaultParam.Descendants("HouseFundRates")
                                           where item.Attribute("Type").Value == "Second"
                                           select item;
                                var r = from item in node.Descendants("HouseFundRate")
                                        where item.Element("MinYears").Value == "6"
                                        select item;
                                string value = "";
                                foreach (var result in r)
                                { value = result.Element("Rate").Value; break; }

                                if (!string.IsNullOrEmpty(value))
                                {
                                    switch (tagName)
                                    {
                                        case "HouseLoan2Years":
                                            _liability.HouseLoan2Rate = decimal.Parse(value); break;
                                        case "HouseLoan3Years":
                                            _liability.HouseLoan3Rate = decimal.Parse(value); break;
                                        case "HouseLoan4Years":
                                            _liability.HouseLoan4Rate = decimal.Parse(value); break;
                                        case "HouseLoan5Years":
                                            _liability.HouseLoan5Rate = decimal.Parse(value); break;
                                        case "HouseLoan6Years":
                                            _liability.HouseLoan6Rate = decimal.Parse(value); break;
                                        case "HouseLoan7Years":
                                            _liability.HouseLoan7Rate = decimal.Parse(value); break;
                                        case "HouseLoan8Years":
                                            _liability.HouseLoan8Rate = decimal.Parse(value); break;
                                        case "HouseLoan9Years":
                                            _liability.HouseLoan9Rate = decimal.Parse(value); break;
                                        case "HouseLoan10Years":
                                            _liability.HouseLoan10Rate = decimal.Parse(value); break;
                                        default:
                                            break;
                                    }
                                }
                            }
                            break;
                        case "ConsumerLoan1Years":
                        case "ConsumerLoan2Years":
                        case "ConsumerLoan3Years":
                        case "ConsumerLoan4Years":
                        case "ConsumerLoan5Years":
                        case "ConsumerLoan6Years":
                        case "ConsumerLoan7Years":
                        case "ConsumerLoan8Years":
                        case "ConsumerLoan9Years":
                        case "ConsumerLoan10Years":
                        case "CreditCardLoanYears":
                        case "OtherLoanYears":
                        case "OtherDebtYears":
                            // Consumer loans 1 to 10, the credit-card loan, other loans and other
                            // debt all draw from the ConsumerRate entries. They follow the same
                            // empty-text rule and the same three year brackets as house loans 2 to
                            // 10.
                            if (string.IsNullOrEmpty(tb.Text)) { tb.Text = ""; break; }
                            // 耐用消费类贷款（<4；4~5；>5）
                            decimal _yearsComsu = decimal.Parse(tb.Text);
                            if (tb.Text != null && _yearsComsu < 4)
                            {
                                // Example: 2 years in the box bound to OtherLoanYears reads the
                                // first ConsumerRate entry with MinYears 1 and writes it to
                                // OtherLoanRate.
                                var r = from item in DefaultParam.Descendants("ConsumerRate")
                                        where item.Element("MinYears").Value == "1"
                                        select item;
                                string value = "";
                                foreach (var result in r)
                                { value = result.Element("Rate").Value; break; }

                                if (!string.IsNullOrEmpty(value))
                                {
                                    switch (tagName)
                                    {
                                        case "ConsumerLoan1Years":
                                            _liability.ConsumerLoan1Rate = decimal.Parse(value); break;
                                        case "ConsumerLoan2Years":
                                            _liability.ConsumerLoan2Rate = decimal.Parse(value); break;
                                        case "ConsumerLoan3Years":
                                            _liability.ConsumerLoan3Rate = decimal.Parse(value); break;
                                        case "ConsumerLoan4Years":
                                            _liability.ConsumerLoan4Rate = decimal.Parse(value); break;
                                        case "ConsumerLoan5Years":
                                            _liability.ConsumerLoan5Rate = decimal.Parse(value); break;
                                        case "ConsumerLoan6Years":
                                            _liability.ConsumerLoan6Rate = decimal.Parse(value); break;
                                        case "ConsumerLoan7Years":
                                            _liability.ConsumerLoan7Rate = decimal.Parse(value); break;
                                        case "ConsumerLoan8Years":
                                            _liability.ConsumerLoan8Rate = decimal.Parse(value); break;
                                        case "ConsumerLoan9Years":
                                            _liability.ConsumerLoan9Rate = decimal.Parse(value); break;
                                        case "ConsumerLoan10Years":
                                            _liability.ConsumerLoan10Rate = decimal.Parse(value); break;
                                        case "CreditCardLoanYears":
                                            _liability.CreditCardLoanRate = decimal.Parse(value); break;
                                        case "OtherLoanYears":
                                            _liability.OtherLoanRate = decimal.Parse(value); break;
                                        case "OtherDebtYears":
                                            _liability.OtherDebtRate = decimal.Parse(value); break;
                                        default:
                                            break;
                                    }
                                }
                            }
                            else if (_liability != null && _yearsComsu >= 4 && _yearsComsu <= 5)
                            {
                                var r = from item in DefaultParam.Descendants("ConsumerRate")
                                        where item.Element("MinYears").Value == "4"
                                        select item;
                                string value = "";
                                foreach (var result in r)
                                { value = result.Element("Rate").Value; break; }

                                if (!string.IsNullOrEmpty(value))
                                {
                                    switch (tagName)
                                    {
                                        case "ConsumerLoan1Years":
                                            _liability.ConsumerLoan1Rate = decimal.Parse(value); break;
                                        case "ConsumerLoan2Years":
                                            _liability.ConsumerLoan2Rate = decimal.Parse(value); break;
                                        case "ConsumerLoan3Years":
                                            _liability.ConsumerLoan3Rate = decimal.Parse(value); break;
                                        case "ConsumerLoan4Years":
                                            _liability.ConsumerLoan4Rate = decimal.Parse(value); break;
                                        case "ConsumerLoan5Years":
                                            _liability.ConsumerLoan5Rate = decimal.Parse(value); break;
                                        case "ConsumerLoan6Years":
                                            _liability.ConsumerLoan6Rate = decimal.Parse(value); break;
                                        case "ConsumerLoan7Years":
                                            _liability.ConsumerLoan7Rate = decimal.Parse(value); break;
                                        case "ConsumerLoan8Years":
                                            _liability.ConsumerLoan8Rate = decimal.Parse(value); break;
                                        case "ConsumerLoan9Years":
                                            _liability.ConsumerLoan9Rate = decimal.Parse(value); break;
                                        case "ConsumerLoan10Years":
                                            _liability.ConsumerLoan10Rate = decimal.Parse(value); break;
                                        case "CreditCardLoanYears":
                                            _liability.CreditCardLoanRate = decimal.Parse(value); break;
                                        case "OtherLoanYears":
                                            _liability.OtherLoanRate = decimal.Parse(value); break;
                                        case "OtherDebtYears":
                                            _liability.OtherDebtRate = decimal.Parse(value); break;
                                        default:
                                            break;
                                    }
                                }
                            }
                            else
                            {
                                // Example: 7 years in the box bound to CreditCardLoanYears is
                                // neither under 4 nor between 4 and 5, so it reads the MinYears 6
                                // entry and writes CreditCardLoanRate.
                                var r = from item in DefaultParam.Descendants("ConsumerRate")
                                        where item.Element("MinYears").Value == "6"
                                        select item;
                                string value = "";
                                foreach (var result in r)
                                { value = result.Element("Rate").Value; break; }

                                if (!string.IsNullOrEmpty(value))
                                {
                                    switch (tagName)
                                    {
                                        case "ConsumerLoan1Years":
                                            _liability.ConsumerLoan1Rate = decimal.Parse(value); break;
                                        case "ConsumerLoan2Years":
                                            _liability.ConsumerLoan2Rate = decimal.Parse(value); break;
                                        case "ConsumerLoan3Years":
                                            _liability.ConsumerLoan3Rate = decimal.Parse(value); break;
                                        case "ConsumerLoan4Years":
                                            _liability.ConsumerLoan4Rate = decimal.Parse(value); break;
                                        case "ConsumerLoan5Years":
                                            _liability.ConsumerLoan5Rate = decimal.Parse(value); break;
                                        case "ConsumerLoan6Years":
                                            _liability.ConsumerLoan6Rate = decimal.Parse(value); break;
                                        case "ConsumerLoan7Years":
                                            _liability.ConsumerLoan7Rate = decimal.Parse(value); break;
                                        case "ConsumerLoan8Years":
                                            _liability.ConsumerLoan8Rate = decimal.Parse(value); break;
                                        case "ConsumerLoan9Years":
                                            _liability.ConsumerLoan9Rate = decimal.Parse(value); break;
                                        case "ConsumerLoan10Years":
                                            _liability.ConsumerLoan10Rate = decimal.Parse(value); break;
                                        case "CreditCardLoanYears":
                                            _liability.CreditCardLoanRate = decimal.Parse(value); break;
                                        case "OtherLoanYears":
                                            _liability.OtherLoanRate = decimal.Parse(value); break;
                                        case "OtherDebtYears":
                                            _liability.OtherDebtRate = decimal.Parse(value); break;
                                        default:
                                            break;
                                    }
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as years or rate text that does not parse or a missing element
                // whose Value is read, is shown through the debug helper and logged. The rate
                // being set keeps its previous value, because each assignment is the last step of
                // its branch.
                Utils.VeldedexExtension.ShowDebugException(ex);
                Logger.GetLogger().Error(ex);
            }
        }

    }
}
