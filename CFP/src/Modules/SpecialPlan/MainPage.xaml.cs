/*
 * Edits a client's debt plan: house, car and consumer loan lists, mortgages against the client's
 * house and car value, and prepayments of existing housing loans. Load runs InitData, which reads
 * each plan from ClientData's DebtGroup into an XElement tree and adds or removes placeholder
 * entries, and then RenderCtl, which binds those trees to the controls. The add and edit dialogs
 * and deletions change the trees directly. Save, Refresh and Cancel push them back through
 * SetDebtData and rerun ClientData.DoCalc. CopyData(false) keeps a backup of every tree after
 * loading and saving; IsModified compares against these backups and Cancel restores them.
 */
namespace CFP.Modules.SpecialPlan
{
    using CFP.Commands;
    using CFP.Infrastructure;
    using CFP.Modules.PlanCommon;
    using CFP.Utils;
    using Dratezo.Business;
    using Dratezo.Entity;
    using Dratezo.PlanAlgorithm;
    using Dratezo.Tools;
    using Dratezo.Tools.DataDictionary;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Xml.Linq;
    using System.Xml.XPath;

    /// <summary>
    /// 债务规划界面
    /// </summary>
    public partial class MainPage : CustomCtl, IClientView
    {
        /// <summary>
        /// Built by InstacePrepay while the data loads and shown by RenderCtl afterwards, only when
        /// Show is true.
        /// </summary>
        private CFPMessage message;
        /// <summary>
        /// Static, so it is shared by every MainPage and stamped with the time this type is first
        /// used; Common.SaveAction takes it by ref and may replace it for later saves.
        /// </summary>
        public static string saveName = "债务规划" + DateTime.Now.ToString("yyyyMMddHHmmss");
        #region 定义变量

        /// <summary>
        /// Working trees. The controls are bound to them, and SetDebtData writes them into
        /// DebtGroup.
        /// </summary>
        private XElement _HousePlan;
        private XElement _CarPlan;
        private XElement _ConsumerPlan;

        private XElement _MortgagePlan;
        private XElement _PrepayPlan;



        /// <summary>
        /// Snapshots taken by CopyData(false). IsModified compares the working trees against them,
        /// and Cancel copies them back.
        /// </summary>
        private XElement _HousePlanBak;
        private XElement _CarPlanBak;
        private XElement _ConsumerPlanBak;

        private XElement _MortgagePlanBak;
        private XElement _PrepayPlanBak;

        /// <summary>
        /// Filled by GetCanMortgageList in InstaceMortgage; a positive value makes a mortgage entry
        /// of that kind exist and be editable.
        /// </summary>
        private double houseVal = 0;
        private double carVal = 0;
        /// <summary>
        /// Calendar years only (current year minus birth year, ignoring month), used by
        /// TxtLostFocus_Age as the lowest allowed value.
        /// </summary>
        private int _ClientAge;

        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public MainPage()
        {
            InitializeComponent();
            // Commands are bound once, at construction; data is read only when Load is called.
            BindCommand();
        }

        #region 接口实现
        /// <summary>
        /// 视图名称
        /// </summary>
        public ViewNames ViewName
        {
            get { return ViewNames.OthersPlan; }
        }

        /// <summary>
        /// 是否已修改
        /// </summary>
        public bool IsModified
        {
            get
            {
                // Checks the plans in order and stops at the first one that differs from its
                // backup; once yes is true the later checks are skipped.
                bool yes = !_HousePlan.EqualsEx(_HousePlanBak);
                if (!yes)
                    yes |= !_CarPlan.EqualsEx(_CarPlanBak);

                if (!yes)
                    yes |= !_ConsumerPlan.EqualsEx(_ConsumerPlanBak);

                if (!yes)
                    yes |= !_MortgagePlan.EqualsEx(_MortgagePlanBak);

                if (!yes)
                    yes |= !_PrepayPlan.EqualsEx(_PrepayPlanBak);

                return yes;
            }
        }

        /// <summary>
        /// 当前客户端编号
        /// </summary>
        public Guid CurrentClientID { get; set; }

        /// <summary>
        /// 保存数据
        /// </summary>
        public bool Save(Action threadCompletedHandle)
        {
            // isOk turns true only if SetDebtData and SaveProject both return; if completed runs
            // while it is still false, it reports the failure message.
            bool isOk = false;
            Action action = () =>
            {
                SetDebtData();
                ClientData.Get().DebtGroup.SaveProject(saveName);
                isOk = true;

                // The backups are refreshed after saving, so IsModified reads false until the next
                // edit.
                ClientData.DoCalc(null);
                CopyData(false);
            };

            Action completed = () =>
                {
                    if (isOk)
                    {
                        RefreshChart();
                        Common.MessageBoxShow("债务规划保存成功!", MessageBoxImage.Information);
                        // On success the chart is reloaded and the client-changed command is
                        // raised with 0.
                        CFPCommands.OnSelectedClientChangedCommand.Execute(0);
                    }
                    else
                    {
                        Common.MessageBoxShow("保存失败,请检查网络连接是否正常!", MessageBoxImage.Error);
                    }
                    // Called whether the save succeeded or failed.
                    if (threadCompletedHandle != null)
                        threadCompletedHandle();
                };

            ThreadOP.Run(action, completed);
            // Returns before the background work ends, so the result says nothing about whether
            // the save worked; that is reported in completed.
            return true;

        }

        /// <summary>
        /// 加载
        /// </summary>
        public void Load()
        {
            // InitData builds the trees first, then RenderCtl binds them.
            ThreadOP.Run(InitData, RenderCtl);
        }

        /// <summary>
        /// 到处PDF
        /// </summary>
        public void ExportToPDF()
        {
            Common.BulidSuggestReport();
        }

        /// <summary>
        /// 导出Excel
        /// </summary>
        public void ExportToExcel()
        {
        }

        /// <summary>
        /// 指定聚焦控件
        /// </summary>
        public void ResetFocus()
        {
            this.Focus();
        }

        /// <summary>
        /// 取消修改
        /// </summary>
        public void Cancel()
        {
            // The backups are restored first, then written to DebtGroup, so the recalculation uses
            // the last loaded or saved state.
            Action action = () =>
                {
                    CopyData(true);
                    SetDebtData();
                    ClientData.DoCalc(null);
                };

            ThreadOP.Run(action, null);
        }
        #endregion

        /// <summary>
        /// 绑定命令
        /// </summary>
        private void BindCommand()
        {
            // Saving goes through Common.SaveAction, which receives Save and the shared saveName
            // by ref.
            CommandBinding binding = new CommandBinding(ClientCommands.SaveClientCommand);
            binding.Executed += (c, e) =>
                            {
                                Common.SaveAction(Save, "债务规划", ref saveName);
                            };

            binding.CanExecute += CmdCanExecute;
            CommandBindings.Add(binding);

            binding = new CommandBinding(PlanCommands.RefreshCommand);
            // Refresh recalculates with the current edits and does not persist them.
            binding.Executed += (c, e) => RefreshData();
            binding.CanExecute += CmdCanExecute;
            CommandBindings.Add(binding);

            binding = new CommandBinding(PlanCommands.GeneratePlanReport);
            // This binding has no CanExecute handler, unlike the other two.
            binding.Executed += (c, e) => { ExportToPDF(); ; };
            CommandBindings.Add(binding);
        }

        private void CmdCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void SetDebtData()
        {
            // Each loan list is set even when empty, so deleting the last loan of a list clears the plan.
            ClientData.Get().DebtGroup.SetHouseLoan(_HousePlan);
            ClientData.Get().DebtGroup.SetCarLoan(_CarPlan);
            ClientData.Get().DebtGroup.SetConsumerLoan(_ConsumerPlan);

            // The loan lists are passed as they are; mortgages and prepayments are filtered first.
            SaveMortgages();
            SavePrepay();
        }
        private void SavePrepay()
        {
            // Keeps only prepayments whose PrepayAmount is above 0; placeholders with 0, and
            // entries whose amount falls back to -1, are not passed to SetPrePay.
            XElement _newPrepayLoans = new XElement("Prepays");
            if (_PrepayPlan.HasElement("Prepay"))
            {
                var Prepays = _PrepayPlan.Elements("Prepay");
                double PrepayAmount;
                foreach (var Prepay in Prepays)
                {
                    PrepayAmount = Prepay.Element("PrepayAmount").ToDouble(-1);
                    if (PrepayAmount> 0)
                    {
                        _newPrepayLoans.Add(Prepay.Copy());
                    }
                }
            }
            ClientData.Get().DebtGroup.SetPrePay(_newPrepayLoans);
            return;
        }

        private void SaveMortgages()
        {
            XElement newMortgages = new XElement("Mortgages");
            if (_MortgagePlan.HasElement("Mortgage"))
            {
                // Each query takes the first mortgage of its type whose LoanAmount text is not
                // '0', so at most one per type is kept and the zero placeholders from
                // InstaceMortgage are left out.
                XElement carMortgage = _MortgagePlan.XPathSelectElement(string.Format("Mortgage[LoanAmount!='0'][MortgageType='{0}']", (int)MortgageType.Car));//	汽车
                XElement houseMortgage = _MortgagePlan.XPathSelectElement(string.Format("Mortgage[LoanAmount!='0'][MortgageType='{0}']", (int)MortgageType.Real));//	房产

                // The XElement copy constructor makes a deep copy, so the working tree keeps its
                // nodes, including the placeholders.
                if (carMortgage.NotNullOrEmpty())
                    newMortgages.Add(new XElement(carMortgage));

                if (houseMortgage.NotNullOrEmpty())
                    newMortgages.Add(new XElement(houseMortgage));
            }

            ClientData.Get().DebtGroup.SetMortagage(newMortgages);
        }

        private void InitData()
        {
            _ClientAge = DateTime.Now.Year - ClientData.Get().ClientInfo.ClientBirth.Year;

            // Created when missing so the Get calls below always have an object to call.
            if (ClientData.Get().DebtGroup == null)
                ClientData.Get().DebtGroup = new DebtGroup();


            //房贷
            _HousePlan = ClientData.Get().DebtGroup.GetBuyHousePlan();
            if (_HousePlan.IsNullOrEmpty())
            {
                // An empty Loans root gives the list binding and AddFirst in the Update methods a
                // parent to work with.
                _HousePlan = new XElement("Loans");
            }

            _CarPlan = ClientData.Get().DebtGroup.GetBuyCarPlan();
            if (_CarPlan.IsNullOrEmpty())
            {
                _CarPlan = new XElement("Loans");
            }

            _ConsumerPlan = ClientData.Get().DebtGroup.GetConsumerPlan();
            if (_ConsumerPlan.IsNullOrEmpty())
            {
                _ConsumerPlan = new XElement("Loans");
            }

            //按揭房贷
            _MortgagePlan = ClientData.Get().DebtGroup.GetMortgagePlan();
            // Adds or removes placeholder entries based on the client's current house and car
            // value.
            InstaceMortgage();

            _PrepayPlan = ClientData.Get().DebtGroup.GetPrepayPlan();
            InstacePrepay();

            // The snapshot is taken after the placeholders are added and stale prepayments are
            // removed, so those changes alone do not make IsModified true.
            CopyData(false);
        }
        private void InstaceMortgage()
        {
            if (_MortgagePlan.IsNullOrEmpty())
            {
                _MortgagePlan = new XElement("Mortgages");
            }

            // Fills houseVal and carVal by ref; the XPath queries below find any existing mortgage
            // entry of each type.
            ClientData.Get().DebtGroup.GetCanMortgageList(ref houseVal, ref carVal);
            var houseMortgage = _MortgagePlan.XPathSelectElement(string.Format("Mortgage[MortgageType='{0}']", (int)MortgageType.Real));//	房产
            var carMortgage = _MortgagePlan.XPathSelectElement(string.Format("Mortgage[MortgageType='{0}']", (int)MortgageType.Car));//	汽车

            // With a positive house value, a missing house mortgage is added as a one-year,
            // zero-amount placeholder at the one-year house rate; with no value, any existing
            // entry is removed.
            if (houseVal > 0)
            {
                if (houseMortgage == null)
                {
                    //先创建一个新的按揭贷款
                    _MortgagePlan.Add(new XElement("Mortgage",
                        new XElement("MortgageType", (int)MortgageType.Real),
                        new XElement("BeginYear", DateTime.Now.Year),
                        new XElement("LoanYears", 1),
                        new XElement("LoanAmount", 0),
                        new XElement("LoanRate", DebtGroup.GetHouseRate(1)),
                        new XElement("LoanPayMethod", (int)PayBackMethod.AverageCapitalPlusInterest)
                        ));
                }
            }
            else
            {
                if (houseMortgage != null)
                {
                    houseMortgage.Remove();
                }
            }

            // Same rule for the car, but the placeholder rate comes from the consumer-rate table.
            if (carVal > 0)
            {
                if (carMortgage == null)
                {
                    //先创建一个新的按揭汽车贷款
                    _MortgagePlan.Add(new XElement("Mortgage",
                        new XElement("MortgageType", (int)MortgageType.Car),
                        new XElement("BeginYear", DateTime.Now.Year),
                        new XElement("LoanYears", 1),
                        new XElement("LoanAmount", 0),
                        new XElement("LoanRate", DebtGroup.GetConsumerRate(1)),
                        new XElement("LoanPayMethod", (int)PayBackMethod.AverageCapitalPlusInterest)
                        ));
                }
            }
            else
            {
                if (carMortgage != null)
                {
                    carMortgage.Remove();
                }
            }
        }
        private void InstacePrepay()
        {
            if (_PrepayPlan.IsNullOrEmpty())
            {
                _PrepayPlan = new XElement("Prepays");
            }
            // Goes through eleven slots: slot 0 is ProvidentFund and slots 1 to 10 are HouseLoan1
            // to HouseLoan10. Each slot's capital, rate and term are read by reflection from
            // Liability properties named by the slot; for example, i=3 reads HouseLoan3,
            // HouseLoan3Rate and HouseLoan3Years and uses the label "商业住房3,".
            double LoansCapital = 0;
            XElement _thisPrepay = null;
            double prepayAmount = 0;
            StringBuilder sb = new StringBuilder();
            Type t = typeof(Liability);
            var _ClientLiability = ClientData.Get().ClientLiability;
            PropertyInfo propCapital;
            PropertyInfo propRate;
            PropertyInfo propYears;
            string LoanName; 
            string LoanAmountName;
            for (int i = 0; i < 11; i++)
            {
                LoanName = (i > 0) ? "HouseLoan" + i : "ProvidentFund";
                _thisPrepay = _PrepayPlan.XPathSelectElement(string.Format("Prepay[PrepayType='{0}']", LoanName));
                propCapital = t.GetProperty(LoanName);
                propRate = t.GetProperty(LoanName + "Rate");
                propYears= t.GetProperty(LoanName + "Years");
                LoanAmountName = (i > 0) ? string.Format("商业住房{0},", i) : "住房公积金,";
                // If any of the three properties is missing, any prepayment for the slot is
                // removed and its label is added to the notice.
                if (propCapital == null || propRate==null ||propYears==null)
                {
                    if (_thisPrepay != null)
                    {
                        //删除提前还款贷款
                        sb.AppendFormat(LoanAmountName);
                        _thisPrepay.Remove();
                    }
                    continue;
                }

                #region//实例化贷款

                LoansCapital = propCapital.GetValue(_ClientLiability, null).ToStringOrNull().ToDouble();

                if (LoansCapital > 0)
                {
                    // A new loan gets a zero-amount prepayment placeholder seeded with the loan's
                    // term, capital and rate.
                    if (_thisPrepay == null)
                    {
                        _PrepayPlan.Add(new XElement("Prepay",
                            new XElement("PrepayType", propCapital.Name),
                            new XElement("PrepayAmount", 0),
                            new XElement("BeginYear", DateTime.Now.Year),
                            new XElement("LoanYears", propYears.GetValue(_ClientLiability, null)),
                            new XElement("TotalCapital", LoansCapital),
                            new XElement("LoanRate", propRate.GetValue(_ClientLiability, null)),
                            new XElement("LoanPayMethod", (int)PayBackMethod.AverageCapitalPlusInterest)
                            ));
                    }
                    else
                    {
                        // An existing prepayment keeps its amount but gets the new capital. If the
                        // amount is now larger (say 50 against a capital of 40), it is kept but
                        // named in the notice.
                        _thisPrepay.SetElementValue("TotalCapital", LoansCapital);
                        prepayAmount = _thisPrepay.Element("PrepayAmount").ToDouble(-1);
                        if (prepayAmount > LoansCapital) //检查是否有发生额
                        {
                            sb.AppendFormat(LoanAmountName);
                        }
                    }
                }
                else
                {
                    // When the loan no longer has capital, its prepayment is removed and its label
                    // is added to the notice.
                    if (_thisPrepay != null)
                    {
                        //删除提前还款贷款
                        sb.AppendFormat(LoanAmountName);
                        _thisPrepay.Remove();
                    }
                }
                #endregion
            }
            string tmpSb = sb.ToString();
            if (!string.IsNullOrEmpty(tmpSb))
            {
                // Each label ends with a comma, so the last character is dropped; "住房公积金,商业住房2,"
                // becomes "住房公积金,商业住房2".
                tmpSb = tmpSb.Remove(tmpSb.Length - 1);
                message = new CFPMessage() { Show = true, Message = string.Format("由于更改了{0}等项目贷款额，导致原提前还款计划无效，请重新设定！", tmpSb) };
            }
            else
            {
                // Reset on every load so a notice from an earlier load is not shown again.
                message = new CFPMessage() { Show = false, Message = string.Empty };
            }
        }

        private void RenderCtl()
        {
            PurchaseLoansList.DataContext = _HousePlan;
            AutomobileLoansList.DataContext = _CarPlan;
            ConsumerLoansList.DataContext = _ConsumerPlan;
            // Taken from the global current client when the page renders.
            CurrentClientID = GlobalDataInstance.Instance.CurrentClientID;
            //渲染按揭内容
            RenderMortgageCtl();

            //渲染规划内容
            RenderMPrepayCtl();

            RefreshChart();
            // The notice is shown only after the controls and chart are in place.
            if (message != null && message.Show)
            {
                Common.MessageBoxShow(null, message.Message);
            }
        }

        private void RenderMortgageCtl()
        {
            var houseMortgage = _MortgagePlan.XPathSelectElement(string.Format("Mortgage[MortgageType='{0}']", (int)MortgageType.Real));//	房产
            // The panel is disabled when InstaceMortgage left no entry of this type, that is, when
            // the asset value was not positive.
            MortgageHouse.IsEnabled = houseMortgage != null;
            MortgageHouse.DataContext = houseMortgage;

            var carMortgage = _MortgagePlan.XPathSelectElement(string.Format("Mortgage[MortgageType='{0}']", (int)MortgageType.Car));//	汽车
            MortgageCar.IsEnabled = carMortgage != null;
            MortgageCar.DataContext = carMortgage;

            // Shows the asset values found by GetCanMortgageList, formatted by To10KMoney.
            txtHouseValue.Text = houseVal.To10KMoney();
            txtCarValue.Text = carVal.To10KMoney();
        }

        /// <summary>
        /// 渲染还款规划
        /// </summary>
        private void RenderMPrepayCtl()
        {
            // Every Grid under PerpayMain is hidden first, and then only the grids whose
            // prepayment exists are shown again; the grids are found by the names
            // PrePayProvidentFund and PrePayHouseLoan1 to PrePayHouseLoan10.
            var subCtls = PerpayMain.Children;
            if (subCtls == null)
                return;

            foreach (UIElement ui in subCtls)
            {
                if (ui is Grid)
                    ui.Visibility = Visibility.Collapsed;
            }

            // With no Prepay entries, PrePayInfo is not made visible.
            if (_PrepayPlan == null || _PrepayPlan.Elements("Prepay").Count() < 1)
                return;

            PrePayInfo.Visibility = Visibility.Visible;

            XElement _thisPrepay = _PrepayPlan.XPathSelectElement("Prepay[PrepayType='ProvidentFund']");//公积金还款
            var ctl = FindName("PrePayProvidentFund") as Grid;
            if (_thisPrepay != null && ctl != null)
            {
                ctl.Visibility = Visibility.Visible;
                ctl.DataContext = _thisPrepay;
            }

            // A slot is skipped when it has no entry or its grid cannot be found.
            for (int i = 1; i < 11; i++)
            {
                _thisPrepay = _PrepayPlan.XPathSelectElement(string.Format("Prepay[PrepayType='HouseLoan{0}']", i));
                ctl = FindName(string.Format("PrePayHouseLoan{0}", i)) as Grid;
                if (_thisPrepay == null || ctl == null)
                    continue;

                ctl.Visibility = Visibility.Visible;
                ctl.DataContext = _thisPrepay;
            }
        }

        private void RefreshChart()
        {
            AssetChart.Load();
        }

        private void CopyData(bool Reset)
        {
            // true restores the working trees from the backups; false copies the working trees
            // into the backups. Restoring assigns new trees to the fields, while controls whose
            // DataContext RenderCtl set keep the earlier objects until RenderCtl runs again.
            if (Reset)
            {
                _HousePlan = _HousePlanBak.Copy();
                _CarPlan = _CarPlanBak.Copy();
                _ConsumerPlan = _ConsumerPlanBak.Copy();
                _MortgagePlan = _MortgagePlanBak.Copy();
                _PrepayPlan = _PrepayPlanBak.Copy();
            }
            else
            {
                _HousePlanBak = _HousePlan.Copy();
                _CarPlanBak = _CarPlan.Copy();
                _ConsumerPlanBak = _ConsumerPlan.Copy();
                _MortgagePlanBak = _MortgagePlan.Copy();
                _PrepayPlanBak = _PrepayPlan.Copy();
            }

        }

        private void RefreshData()
        {
            // The edits are pushed and recalculated but the backups stay as they are, so
            // IsModified stays true after a refresh.
            Action fetch = () =>
            {
                SetDebtData();
                ClientData.DoCalc(null);
            };

            Action completed = () =>
            {
                RefreshChart();
            };

            ThreadOP.Run(fetch, completed);
        }

        #region 绑定事件
        /// <summary>
        /// 添加活动规划
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Add(object sender, RoutedEventArgs e)
        {
            InvokeMethod(false);
        }

        /// <summary>
        /// 编辑活动规划
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BTN_Edit(object sender, RoutedEventArgs e)
        {

            InvokeMethod(true);
        }

        //调用不同方法
        private void InvokeMethod(bool edit)
        {
            // The Update method is chosen by the name of the ListView in the selected tab; for
            // example, PurchaseLoansList calls UpdatePurchaseLoansList. Nothing happens if no
            // ListView is selected or no such method exists.
            var ctl = LoansList.SelectedContent as ListView;
            if (ctl == null)
                return;

            Type t = typeof(MainPage);
            var m = t.GetMethod(string.Format("Update{0}", ctl.Name), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (m == null)
                return;

            XElement lstData = null;

            if (!edit)//添加新的
            {
                // Adding passes null, so the dialog starts empty.
                m.Invoke(this, new object[] { lstData });
                return;
            }

            // Editing needs a selection and uses only the first selected item.
            if (ctl.SelectedItems.Count > 0)
                lstData = ctl.SelectedItems[0] as XElement;
            else
                return;

            if (lstData != null)
                m.Invoke(this, new object[] { lstData });
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Delete(object sender, RoutedEventArgs e)
        {
            var ctl = LoansList.SelectedContent as ListView;
            RemoveSelectedItems(ctl);
        }

        /// <summary>
        /// 删除所选项
        /// </summary>
        /// <param name="lv">ListView容器</param>
        private void RemoveSelectedItems(ListView lv)
        {
            if (lv == null || lv.SelectedItems.Count < 1)
                return;

            // The confirmation text comes from the resource when one exists, with a built-in
            // fallback.
            var delText = TryFindResource("Delete_Confirm_items");
            var text = delText != null ? delText.ToString() : "确定要删除所选记录吗?";
            if (!Common.ShowMessageDialog(null, text))
                return;


            // Counts down so the index stays valid if removing an element also takes it out of
            // SelectedItems.
            for (int i = lv.SelectedItems.Count - 1; i >= 0; i--)
            {
                var xe = lv.SelectedItems[i] as XElement;
                if (xe != null)
                    xe.Remove();
            }

            // Selection is cleared after deleting.
            lv.SelectedIndex = -1;
        }

        /// <summary>
        /// 更新购房贷款
        /// </summary>
        /// <param name="data"></param>
        private void UpdatePurchaseLoansList(XElement data)
        {
            // The dialog gets the entry, or null for a new one. Cancelling leaves the list
            // unchanged; confirming removes the old entry and inserts the dialog's element first,
            // so an edited loan moves to the top and becomes selected.
            var dlg = new PurchaseLoans();
            dlg.Load(data);
            var yes = CFP.Utils.Common.ShowModelDialog(null, dlg);
            if (!yes)
                return;

            if (data != null)
                data.Remove();

            _HousePlan.AddFirst(dlg.DataElement);
            PurchaseLoansList.SelectedIndex = 0;
        }

        /// <summary>
        /// 更新买车贷款
        /// </summary>
        /// <param name="data"></param>
        private void UpdateAutomobileLoansList(XElement data)
        {
            // Same flow as UpdatePurchaseLoansList, applied to the car loan list.
            var dlg = new AutomobileLoans();
            dlg.Load(data);
            var yes = CFP.Utils.Common.ShowModelDialog(null, dlg);
            if (!yes)
                return;

            if (data != null)
                data.Remove();

            _CarPlan.AddFirst(dlg.DataElement);
            AutomobileLoansList.SelectedIndex = 0;
        }

        /// <summary>
        /// 更新消费贷款
        /// </summary>
        /// <param name="data"></param>
        private void UpdateConsumerLoansList(XElement data)
        {
            // Same flow as UpdatePurchaseLoansList, applied to the consumer loan list.
            var dlg = new ConsumerLoans();
            dlg.Load(data);
            var yes = CFP.Utils.Common.ShowModelDialog(null, dlg);
            if (!yes)
                return;

            if (data != null)
                data.Remove();

            _ConsumerPlan.AddFirst(dlg.DataElement);
            ConsumerLoansList.SelectedIndex = 0;
        }
        #endregion

        #region 控件事件

        /// <summary>
        /// 控件失去焦点事件:赋值默认值１
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TxtLostFocus_One(object sender, RoutedEventArgs e)
        {
            var txt = sender as TextBox;
            if (txt == null)
                return;

            // Only an empty box is filled in; other text is left alone.
            if (string.IsNullOrEmpty(txt.Text))
                txt.Text = "1";
        }
        /// <summary>
		/// 控件失去焦点事件:赋值默认值0
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TxtLostFocus_Zero(object sender, RoutedEventArgs e)
        {
            var txt = sender as TextBox;
            if (txt == null)
                return;

            // Only an empty box is filled in; other text is left alone.
            if (string.IsNullOrEmpty(txt.Text))
                txt.Text = "0";
        }

        protected void TxtLostFocus_Age(object sender, RoutedEventArgs e)
        {
            var txt = sender as TextBox;

            if (txt == null)
                return;

            // Text that does not parse leaves year at 0, which is below the client's age, so the
            // box is set to the age; with an age of 40, typing 35 also becomes 40.
            int year = 0;
            int.TryParse(txt.Text.Trim(), out year);
            if (year < _ClientAge)
                txt.Text = _ClientAge.ToString();

        }

        /// <summary>
        /// 房贷按郑重新计算贷款还款模式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HouseFeeYearChanged(object sender, TextChangedEventArgs e)
        {
            // Only a typed term sets the table's rate; the binding's filling of the box keeps the saved one.
            if (txtHouseYear.IsKeyboardFocusWithin)
                FeeYearChanged(txtHouseYear.Text, MortgageType.Real);
        }

        /// <summary>
        /// 车贷按郑重新计算贷款还款模式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CarFeeYearChanged(object sender, TextChangedEventArgs e)
        {
            // Same rule as for the house term: only a typed value changes the rate.
            if (txtCarYear.IsKeyboardFocusWithin)
                FeeYearChanged(txtCarYear.Text, MortgageType.Car);
        }

        private void FeeYearChanged(string text, MortgageType type)
        {
            if (_MortgagePlan == null)
                return;

            // Sets the LoanRate of the mortgage of the given type from the rate table for the
            // typed term. Car loans use the consumer table and house loans the house table;
            // nothing changes when no mortgage of that type exists.
            var loanYear = text.ToInt32();
            var xe = _MortgagePlan.XPathSelectElement(string.Format("Mortgage[MortgageType='{0}']/LoanRate", (int)type));
            if (xe != null)
            {
                double rate = type == MortgageType.Car ? DebtGroup.GetConsumerRate(loanYear) : DebtGroup.GetHouseRate(loanYear);
                xe.SetValue(rate);
            }
        }

        private void PrepayAgeChanged(object sender, TextChangedEventArgs e)
        {
            var txt = sender as TextBox;
            // Only a typed age changes the balance shown; the binding's filling of the box does not.
            if (txt == null || txt.Tag == null || !txt.IsKeyboardFocusWithin)
                return;

            // The box's Tag holds the prepayment's PrepayType, such as HouseLoan2; the capital for
            // the typed age replaces TotalCapital.
            string prtname = txt.Tag.ToString();
            var xe = _PrepayPlan.XPathSelectElement(string.Format("Prepay[PrepayType='{0}']", prtname));
            if (xe == null)
                return;

            double Capital = ClientData.Get().DebtGroup.GetLoanCapital(txt.Text.ToInt32(), prtname);

            xe.SetElementValue("TotalCapital", Capital);
        }

        private void LoansList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LoansAction == null)
                return;

            // The loan action buttons are hidden for any tab after the third one.
            LoansAction.Visibility = LoansList.SelectedIndex > 2 ? Visibility.Collapsed : Visibility.Visible;
        }
        private void ViewPayList(object sender, MouseButtonEventArgs e)
        {
            // The term in years becomes months, the amount in units of ten thousand becomes plain
            // money, and the percent rate becomes a fraction; 20 years, 100 and 4.9 give 240
            // months, 1,000,000 and 0.049.
            int months = txtHouseYear.Text.ToInt32() * 12;
            double CapitalSum = txtHouseMoneySum.Text.ToDouble() * 10000;
            double rate = txtHouseFee.Text.ToDouble() / 100;

            MonthPayList uc = new MonthPayList();
            uc.BindingData(CapitalSum, months, rate);
            Common.ShowDialog(uc);
        }
        #endregion
    }
}
