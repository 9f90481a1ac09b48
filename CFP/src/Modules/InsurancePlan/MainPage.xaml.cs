/*
 * Backs the insurance planning page: it keeps five live XML collections of plans (life, medical,
 * accident, property, car), each with a backup copy, bound to five grids and summarised in text
 * fields and charts. Load clears the collections, then passes ThreadOP.Run a work action that
 * fills them from ClientData's InsuranceGroup and a completion action that binds and draws them.
 * Add, edit and delete change the live XElements in place through dialogs. SetGroupData writes the
 * live collections back into the InsuranceGroup, splitting life, medical and accident plans by the
 * Insured value. CopyData sets the baseline that IsModified compares against and Cancel restores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using CFP.Commands;
using CFP.Controls;
using CFP.Infrastructure;
using CFP.Utils;
using Dratezo.Business;
using Dratezo.Entity;
using Dratezo.PlanAlgorithm;
using Dratezo.Tools;
using Dratezo.Tools.DataDictionary;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Input;
using CFP.Modules.PlanCommon;

namespace CFP.Modules.InsurancePlan
{
    /// <summary>
    /// 保险规划
    /// </summary>
    public partial class MainPage : CustomCtl, IClientView
    {
        /// <summary>
        /// Live collections that the grids are bound to. Life, medical and accident each hold the
        /// plans of both client and spouse in one container; property and car are single containers
        /// read from the group as a whole.
        /// </summary>
        XElement _LifeInsurancePlanData;
        XElement _MedicalInsurancePlanData;
        XElement _AccidentInsurancePlanData;
        XElement _PropertyInsurancePlanData;
        XElement _CarInsurancePlanData;
        /// <summary>
        /// Baseline copies taken by CopyData after loading and after a successful save.
        /// CheckIsModified compares against them and Cancel restores from them, so they must be set
        /// before either is called.
        /// </summary>
        XElement _LifeInsurancePlanBak;
        XElement _MedicalInsurancePlanBak;
        XElement _AccidentInsurancePlanBak;
        XElement _PropertyInsurancePlanBak;
        XElement _CarInsurancePlanBak;
        /// <summary>
        /// Static, so it is computed once per type load and shared by every page instance. It is
        /// passed by ref to Common.SaveAction, so that call can replace the name later saves use.
        /// </summary>
        public static string saveName = "保险规划" + DateTime.Now.ToString("yyyyMMddHHmmss");

        public MainPage()
        {
            this.InitializeComponent();
            this.ClientChart.SetTitle("本人寿险信息");
            this.SpouseChart.SetTitle("配偶寿险信息");

            // Wires the save, refresh and report commands to this control's CommandBindings.
            this.BindCommand();
        }

        /// <summary>
        /// 绑定命令
        /// </summary>
        private void BindCommand()
        {
            // Save delegates to Common.SaveAction, handing it this.Save as the callback together
            // with the shared saveName.
            CommandBinding saveClientBind = new CommandBinding(ClientCommands.SaveClientCommand);
            saveClientBind.Executed += (s, e) =>
            {
                Common.SaveAction(this.Save, "保险规划", ref MainPage.saveName);
            };
            this.CommandBindings.Add(saveClientBind);
            // Refresh re-syncs the group data and redraws the summary and chart through
            // RefreshChartHandle.
            CommandBinding refreshBind = new CommandBinding(PlanCommands.RefreshCommand);
            refreshBind.Executed += new ExecutedRoutedEventHandler(RefreshChartHandle);
            this.CommandBindings.Add(refreshBind);


            //添加 输出报告命令 和处理方法
            CommandBinding generateBind = new CommandBinding(PlanCommands.GeneratePlanReport);
            generateBind.Executed += (s, e) =>
            {
                this.ExportToPDF();
            };
            this.CommandBindings.Add(generateBind);

        }

        #region 导出PDF
        /// <summary>
        /// 导出到PDF
        /// </summary>
        public void ExportToPDF()
        {
            // The work is done entirely by Common.BulidSuggestReport; nothing from this page is
            // passed in.
            Common.BulidSuggestReport();
        }
        #endregion
        /// <summary>
        /// 导出到Excel
        /// </summary>
        public void ExportToExcel()
        {

        }

        #region IClientView 成员
        /// <summary>
        /// 得到元素类型
        /// </summary>
        public ViewNames ViewName
        {
            get { return ViewNames.InsurancePlan; }
        }
        /// <summary>
        /// 数据是否已更改
        /// </summary>
        public bool IsModified
        {
            // Recomputed on every read by comparing each live collection with its backup, so it
            // reads false right after Load or a successful Save.
            get { return CheckIsModified(); }
        }
        /// <summary>
        /// 得到当前的客户ID
        /// </summary>
        public Guid CurrentClientID { get; set; }
        /// <summary>
        /// 重新设置焦点
        /// </summary>
        public void ResetFocus()
        {
        }
        /// <summary>
        /// 加载数据
        /// </summary>
        public void Load()
        {
            // Resets the life, medical and accident containers to empty ones, because GetGroupData
            // appends into them; without this, repeated loads would add duplicate rows.
            this.ClearUIData();
            // Captured locals: the work action fills them and the completion action reads them.
            // The spouse values stay 0 when there is no spouse birth date.
            double cForIncomeFee = 0, sForIncomeFee = 0;
            double cForFamilyFee = 0, sForFamilyFee = 0;
            double cSimpleInsuranceFee = 0, sSimpleInsuranceFee = 0;
            // Read once, before the background work starts. Both the fee lookups and the chart
            // values below depend on this same answer, so the spouse fees are fetched and shown
            // only when a spouse birth date exists; the client's always are.
            bool hasSponse = ClientData.Get().ClientInfo.SponseBirth.HasValue;
            // Work action. It rebuilds the live collections and baselines through GetGroupData,
            // then reads the client's three fee figures, and the spouse's only when hasSponse is
            // set.
            Action action = () =>
            {
                this.GetGroupData();
                cForIncomeFee = ClientData.Get().InsuranceGroup.GetForIncomeFee(FamilyMember.Client);
                cForFamilyFee = ClientData.Get().InsuranceGroup.GetForFamilyFee(FamilyMember.Client);
                cSimpleInsuranceFee = ClientData.Get().InsuranceGroup.GetSimpleInsuranceFee(FamilyMember.Client);
                if (hasSponse)
                {
                    sForIncomeFee = ClientData.Get().InsuranceGroup.GetForIncomeFee(FamilyMember.Sponse);
                    sForFamilyFee = ClientData.Get().InsuranceGroup.GetForFamilyFee(FamilyMember.Sponse);
                    sSimpleInsuranceFee = ClientData.Get().InsuranceGroup.GetSimpleInsuranceFee(FamilyMember.Sponse);
                }
            };
            // Completion action. It collapses AssetDetail, binds the grids, fills the summary
            // fields, reloads the chart and passes the fee figures to the client chart, and to the
            // spouse chart only when a spouse exists.
            Action threadCompeletedHandle = () =>
            {
                this.AssetDetail.IsExpanded = false;
                this.BindDataSource();
                this.ShowInsuranceInfo();
                this.RefreshChart();
                this.ClientChart.SetInsuraceVal(cForIncomeFee, cForFamilyFee, cSimpleInsuranceFee);
                if (hasSponse)
                {
                    this.SpouseChart.SetInsuraceVal(sForIncomeFee, sForFamilyFee, sSimpleInsuranceFee);
                }
            };
            // The UI-touching steps are kept in the completion action, separate from the
            // data-gathering action.
            ThreadOP.Run(action, threadCompeletedHandle);
        }
        /// <summary>
        /// 刷新图表处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RefreshChartHandle(object sender, ExecutedRoutedEventArgs e)
        {
            // SetGroupData runs first, so the InsuranceGroup holds the current grid edits before
            // the summary and chart are redrawn.
            this.SetGroupData();
            this.ShowInsuranceInfo();
            this.RefreshChart();
        }
        /// <summary>
        /// 保存方法
        /// </summary>
        public bool Save(Action threadCompletedHandle)
        {
            // Set inside saveAction and read by compeletedHanlde, which chooses the success or
            // failure message from it.
            bool isOk = false;
            System.Action saveAction = () =>
            {
                this.SetGroupData();
                // Persists the whole group under the shared saveName, after SetGroupData has
                // pushed the edited grids into it.
                ClientData.Get().InsuranceGroup.SaveProject(MainPage.saveName);
                // Re-baselines the backups after saving, so IsModified turns false and Cancel goes
                // back to the saved state. isOk becomes true only after all three steps have run
                // in order.
                this.CopyData();
                isOk = true;
            };
            System.Action compeletedHanlde = () =>
            {
                if (isOk)
                {
                    Common.MessageBoxShow("保险规划保存成功!", MessageBoxImage.Asterisk);

                }
                else
                {
                    Common.MessageBoxShow("保险规划保存失败!", MessageBoxImage.Error);
                }
                // Runs in both the success and failure branches, after the message has been shown.
                CFPCommands.OnSelectedClientChangedCommand.Execute(0);
            };
            ThreadOP.Run(saveAction, compeletedHanlde);
            // The caller's handler is invoked right after ThreadOP.Run returns, not from
            // compeletedHanlde.
            if (threadCompletedHandle != null)
                threadCompletedHandle();
            // True on every path. Success or failure is reported only through the message in
            // compeletedHanlde.
            return true;
        }
        #endregion
        #region 后台数据处理

        /// <summary>
        /// 初始化UI绑定元素
        /// </summary>
        private void ClearUIData()
        {
            // Root names match those that SaveMedicalInsurancePlan, SaveInsurancePlan and
            // SaveAccidentInsurancePlan build for the group.
            _LifeInsurancePlanData = new XElement("LifeInsurancePlans");
            _MedicalInsurancePlanData = new XElement("MedicalPlans");
            // Property and car are nulled rather than emptied, because GetGroupData replaces them
            // wholesale instead of appending into them.
            _PropertyInsurancePlanData = null;
            _AccidentInsurancePlanData = new XElement("AccidentPlans");
            _CarInsurancePlanData = null;
            _LifeInsurancePlanBak = null;
            _MedicalInsurancePlanBak = null;
            _PropertyInsurancePlanBak = null;
            _AccidentInsurancePlanBak = null;
            _CarInsurancePlanBak = null;
        }
        /// <summary>
        /// 得到组合数据
        /// </summary>
        private void GetGroupData()
        {
            // Creates an empty group for a client that has none, so the HasPlan and Get calls
            // below have an object to work on.
            if (ClientData.Get().InsuranceGroup == null)
                ClientData.Get().InsuranceGroup = new InsuranceGroup();

            // Each call appends that member's plans into the same shared container, so client and
            // spouse rows appear in one grid and are told apart only by their Insured value.
            this.GetLifeInsuranceData(FamilyMember.Client);
            this.GetLifeInsuranceData(FamilyMember.Sponse);

            this.GetMedicalInsuranceData(FamilyMember.Client);
            this.GetMedicalInsuranceData(FamilyMember.Sponse);
            this.GetAccidentInsuranceData(FamilyMember.Client);
            this.GetAccidentInsuranceData(FamilyMember.Sponse);

            // Property and car plans are checked only under FamilyMember.Client. If the check
            // fails, an empty container is used so the grid and CopyData never see null.
            if(ClientData.Get().InsuranceGroup.HasPlan(FamilyMember.Client,PlanType.InPropertyInsurcePlan))
                 _PropertyInsurancePlanData = ClientData.Get().InsuranceGroup.GetPropertyPlan();
            else
                _PropertyInsurancePlanData = new XElement("PropertyPlans");

            if(ClientData.Get().InsuranceGroup.HasPlan(FamilyMember.Client,PlanType.InCarInsurcePlan))
                  _CarInsurancePlanData = ClientData.Get().InsuranceGroup.GetCarInsurancePlan();
            else
                _CarInsurancePlanData = new XElement("CarInsurancePlans");
            // Takes the baseline only once all five collections are filled, so a freshly loaded
            // page reads as unmodified.
            this.CopyData();
        }
        /// <summary>
        /// 得到寿险数据
        /// </summary>
        /// <param name="member"></param>
        private void GetLifeInsuranceData(FamilyMember member)
        {
      
            // A member with no life plan adds nothing, leaving the container as ClearUIData or
            // earlier calls left it.
            bool has = ClientData.Get().InsuranceGroup.HasPlan(member, PlanType.InLifeInsurcePlan);
            if (!has)
                return ;
            XElement element = ClientData.Get().InsuranceGroup.GetLifeInsurancePlan(member);
            // The null guard matters only if this runs without ClearUIData having set the
            // container first.
            if (element.HasElement("LifeInsurancePlan") && _LifeInsurancePlanData!=null)
            {
                // XContainer.Add clones elements that already have a parent, so the grid edits
                // copies and the group's own XML stays unchanged until SetGroupData writes it
                // back.
                _LifeInsurancePlanData.Add(element.Elements("LifeInsurancePlan"));
            }
        }
        /// <summary>
        /// 得到医保数据
        /// </summary>
        /// <param name="member"></param>
        private void GetMedicalInsuranceData(FamilyMember member)
        {
            bool has = ClientData.Get().InsuranceGroup.HasPlan(member, PlanType.InMedicalInsurcePlan);
            if (!has)
                return;
            XElement element = ClientData.Get().InsuranceGroup.GetMedicalPlan(member);
            if (element.HasElement("MedicalPlan") && _MedicalInsurancePlanData != null)
            {
                _MedicalInsurancePlanData.Add(element.Elements("MedicalPlan"));
            }
        }
        /// <summary>
        /// 得到意外险数据
        /// </summary>
        /// <param name="member"></param>
        private void GetAccidentInsuranceData(FamilyMember member)
        {
            bool has = ClientData.Get().InsuranceGroup.HasPlan(member, PlanType.InAccidentInsurcePlan);
            if (!has)
                return;
            XElement element = ClientData.Get().InsuranceGroup.GetAccidentPlan(member);
            if (element.HasElement("AccidentPlan") && _AccidentInsurancePlanData != null)
            {
                _AccidentInsurancePlanData.Add(element.Elements("AccidentPlan"));
            }
        }
        /// <summary>
        /// 绑定数据源
        /// </summary>
        private void BindDataSource()
        {
            //客户数据
            this.InsuranceGridList.DataContext = _LifeInsurancePlanData;
            // Each grid's DataContext is the container element itself, so edits to the XElements
            // below are what the grids show.
            this.MedicalGridList.DataContext = _MedicalInsurancePlanData;
            this.PropertyGridList.DataContext = _PropertyInsurancePlanData;
            this.AccidentGridList.DataContext = _AccidentInsurancePlanData;
            this.CarGridList.DataContext = _CarInsurancePlanData;
            // Forces a layout pass so the newly bound grids are measured right away.
            this.UpdateLayout();
        }
        /// <summary>
        /// 设置组合数据
        /// </summary>
        private void SetGroupData()
        {
            //保存寿险规划数据
            this.SaveInsurancePlan();
            //保存医保规划数据
            this.SaveMedicalInsurancePlan();
            //保存意外险规划
            this.SaveAccidentInsurancePlan();

            // Property and car are written back as whole containers without splitting by member,
            // and are skipped while still null before the first load.
            if (_PropertyInsurancePlanData != null)
                ClientData.Get().InsuranceGroup.SetPropertyPlan(_PropertyInsurancePlanData);
            if (_CarInsurancePlanData != null)
                ClientData.Get().InsuranceGroup.SetCarInsurancePlan(_CarInsurancePlanData);
        }
        
        /// <summary>
        /// 保存医疗保险规划的数据
        /// </summary>
        private void SaveMedicalInsurancePlan()
        {
            // The method requires _MedicalInsurancePlanData to be non-null, which ClearUIData
            // guarantees.
            bool has = _MedicalInsurancePlanData.HasElement("MedicalPlan");
            XElement clientEle = new XElement("MedicalPlans");
            XElement sponseEle = new XElement("MedicalPlans");
            // With no plans, both empty containers are still written below, so rows deleted in the
            // grid are also cleared from the group.
            if (has)
            {
                IEnumerable<XElement> eles = _MedicalInsurancePlanData.Elements("MedicalPlan");
                XElement element;
                foreach (XElement medicalPlan in eles)
                {
                    // Each plan is copied before it is added, so the group receives elements
                    // separate from the ones bound to the grid.
                    element = new XElement(medicalPlan);
                    int memberid = element.Element("Insured").ToInt32();
                    // Only an Insured value equal to Client goes to the client; every other value
                    // goes to the spouse. For example, rows with Insured Client, Sponse, Client
                    // give two client plans and one spouse plan.
                    if (memberid == (int)FamilyMember.Client)
                    {
                        clientEle.Add(element); 
                    }
                    else
                    {
                        sponseEle.Add(element);
                    }
                }
            }
            // Both members are always set, even when empty, replacing whatever the group held
            // before.
            ClientData.Get().InsuranceGroup.SetMedicalPlan(FamilyMember.Client, clientEle);
            ClientData.Get().InsuranceGroup.SetMedicalPlan(FamilyMember.Sponse, sponseEle);
        }
        /// <summary>
        /// 保存寿险规划的数据
        /// </summary>
        private void SaveInsurancePlan()
        {
            // Same split as SaveMedicalInsurancePlan, applied to LifeInsurancePlan rows.
            bool has = _LifeInsurancePlanData.HasElement("LifeInsurancePlan");
            XElement clientEle = new XElement("LifeInsurancePlans");
            XElement sponseEle = new XElement("LifeInsurancePlans");
            if (has)
            {
                IEnumerable<XElement> eles = _LifeInsurancePlanData.Elements("LifeInsurancePlan");
                XElement element;
                foreach (XElement lifePlan in eles)
                {
                    element = new XElement(lifePlan);
                    int memberid = element.Element("Insured").ToInt32();
                    if (memberid == (int)FamilyMember.Client)
                    {
                        clientEle.Add(element); 
                    }
                    else
                    {
                        sponseEle.Add(element);
                    }
                }
            }
            // Writing both members unconditionally is what removes a member's last deleted life
            // plan from the group.
            ClientData.Get().InsuranceGroup.SetLifeInsurcePlan(FamilyMember.Client, clientEle);
            ClientData.Get().InsuranceGroup.SetLifeInsurcePlan(FamilyMember.Sponse, sponseEle);
        }
        /// <summary>
        /// 保存意外险的数据
        /// </summary>
        private void SaveAccidentInsurancePlan()
        {
            // Same split as the other save helpers, applied to AccidentPlan rows. It requires
            // _AccidentInsurancePlanData to be non-null.
            bool has = _AccidentInsurancePlanData.HasElement("AccidentPlan");
            XElement clientEle = new XElement("AccidentPlans");
            XElement sponseEle = new XElement("AccidentPlans");
            if (has)
            {
                IEnumerable<XElement> elements = _AccidentInsurancePlanData.Elements("AccidentPlan");
                XElement element;
                foreach (XElement accidentPlan in elements)
                {
                    element = new XElement(accidentPlan);
                    int memberid = element.Element("Insured").ToInt32();
                    if (memberid == (int)FamilyMember.Client)
                    {
                        clientEle.Add(element);
                    }
                    else
                    {
                        sponseEle.Add(element);
                    }
                }
            }
            // Empty containers are written as well, so deleted accident plans are cleared from the
            // group.
            ClientData.Get().InsuranceGroup.SetAccidentPlan(FamilyMember.Client, clientEle);
            ClientData.Get().InsuranceGroup.SetAccidentPlan(FamilyMember.Sponse, sponseEle);
        }

        /// <summary>
        /// 复制数据
        /// </summary>
        private void CopyData()
        {
            // Called after GetGroupData and after a successful save. Both guarantee all five live
            // collections are non-null, including property and car, which ClearUIData nulls.
            _LifeInsurancePlanBak = _LifeInsurancePlanData.Copy();
            _MedicalInsurancePlanBak = _MedicalInsurancePlanData.Copy();
            _PropertyInsurancePlanBak = _PropertyInsurancePlanData.Copy();
            _AccidentInsurancePlanBak = _AccidentInsurancePlanData.Copy();
            _CarInsurancePlanBak = _CarInsurancePlanData.Copy();
        }
        /// <summary>
        /// 刷新图表
        /// </summary>
        private void RefreshChart()
        {
            // Selects the insurance group of plans before Load, so the chart loads that category.
            this.AssetChart.ChartType = PlanGroup.保险类;
            this.AssetChart.Load();
        }
        #endregion
        #region 界面相关的事件
        /// <summary>
        /// 添加保险规划
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddPlan_Click(object sender, RoutedEventArgs e)
        {
            // Tab positions map to plan kinds: 0 life, 1 medical, 2 accident, 3 property, 4 car.
            // Any other index does nothing.
            int index = tabControl.SelectedIndex;
            switch (index)
            {
                // Passing null tells the Update helper to create a new entry rather than edit one.
                case 0:
                    this.UpdateLifeInsurance(null);
                    break;
                case 1:
                    this.UpdateMedicalInsurance(null);
                    break;
                case 2:
                    this.UpdateAccidentInsurance(null);
                    break;
                case 3:
                    this.UpdatePropertyInsurance(null);
                    break;
                case 4:
                    this.UpdateCarInsurance(null);
                    break;

            }
        }
        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BTN_Edit(object sender, RoutedEventArgs e)
        {
            // Edits only the single SelectedItem of the current tab's grid. With nothing selected,
            // no dialog opens.
            int index = tabControl.SelectedIndex;
            switch (index)
            {
                case 0:
                    XElement lifeEle = InsuranceGridList.SelectedItem as XElement;
                    if (lifeEle != null)
                    {
                        this.UpdateLifeInsurance(lifeEle);
                    }
                    break;
                case 1:
                    XElement medicalEle = MedicalGridList.SelectedItem as XElement;
                    if (medicalEle != null)
                    {
                        this.UpdateMedicalInsurance(medicalEle);

                    }

                    break;
                case 2:
                    XElement accidentEle = AccidentGridList.SelectedItem as XElement;
                    if (accidentEle != null)
                    {
                        this.UpdateAccidentInsurance(accidentEle);

                    }
                    break;
                case 3:
                    XElement propertyEle = PropertyGridList.SelectedItem as XElement;
                    if (propertyEle != null)
                    {
                        this.UpdatePropertyInsurance(propertyEle);
                    }
                    break;
                case 4:
                    XElement carEle = CarGridList.SelectedItem as XElement;
                    if (carEle != null)
                    {
                        this.UpdateCarInsurance(carEle);
                    }
                    break;
            }
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BTN_Cancel(object sender, RoutedEventArgs e)
        {
            // Despite its name this handler deletes: it removes the selected rows of the grid on
            // the current tab.
            int index = tabControl.SelectedIndex;
            switch (index)
            {
                case 0:
                    this.RemoveSelectItems(InsuranceGridList);
                    break;
                case 1:
                    this.RemoveSelectItems(MedicalGridList);
                    break;
                case 2:
                    this.RemoveSelectItems(AccidentGridList);
                    break;
                case 3:
                    this.RemoveSelectItems(PropertyGridList);
                    break;
                case 4:
                    this.RemoveSelectItems(CarGridList);
                    break;
            }
        }
        /// <summary>
        /// 维护车险
        /// </summary>
        /// <param name="el"></param>
        private void UpdateCarInsurance(XElement el)
        {
            // The dialog is loaded with the element being edited, or with null for a new entry.
            CarInsuranceDlg dlg = new CarInsuranceDlg();
            dlg.Load(el);
            // If the dialog is not confirmed, the live collection is left unchanged.
            if (!Common.ShowDialog(dlg))
            {
                return;
            }
            // An edit inserts the dialog's new element at the old one's position and then removes
            // the old one, so the row keeps its place in the grid.
            if (el != null)
            {
                // Same replace-in-place sequence for property rows.
                el.AddBeforeSelf(dlg.DataElement);
                el.Remove();
                return;
            }
            // New car plans go to the top of the list. Like all edits, they reach the
            // InsuranceGroup only on refresh, save or cancel through SetGroupData.
            _CarInsurancePlanData.AddFirst(dlg.DataElement);
        }
        /// <summary>
        /// 维护财产保险
        /// </summary>
        /// <param name="el"></param>
        private void UpdatePropertyInsurance(XElement el)
        {
            PropertyInsuranceDlg dlg = new PropertyInsuranceDlg();
            dlg.Load(el);
            if (!Common.ShowDialog(dlg))
            {
                return;
            }
            if (el != null)
            {
                el.AddBeforeSelf(dlg.DataElement);
                el.Remove();
                return;
            }
            _PropertyInsurancePlanData.AddFirst(dlg.DataElement);
        }
        /// <summary>
        /// 维护意外险
        /// </summary>
        /// <param name="el"></param>
        private void UpdateAccidentInsurance(XElement el)
        {
            AccidentInsuranceDlg dlg = new AccidentInsuranceDlg();
            dlg.Load(el);
            if (!Common.ShowDialog(dlg))
            {
                return;
            }
            if (el != null)
            {
                el.AddBeforeSelf(dlg.DataElement);
                el.Remove();
                return;
            }
            _AccidentInsurancePlanData.AddFirst(dlg.DataElement);
        }
        /// <summary>
        /// 维护医疗保险数据
        /// </summary>
        /// <param name="el"></param>
        private void UpdateMedicalInsurance(XElement el)
        {
            MedicalInsuranceDlg dlg = new MedicalInsuranceDlg();
            dlg.Load(el);
            if (!Common.ShowDialog(dlg))
            {
                return;
            }
            if (el != null)
            {
                el.AddBeforeSelf(dlg.DataElement);
                el.Remove();
                return;
            }
            _MedicalInsurancePlanData.AddFirst(dlg.DataElement);
        }
        /// <summary>
        /// 维护寿险数据的处理
        /// </summary>
        /// <param name="el"></param>
        private void UpdateLifeInsurance(XElement el)
        {
            LifeInsuranceDlg dlg = new LifeInsuranceDlg();
            dlg.Load(el);
            if (!Common.ShowDialog(dlg))
            {
                return;
            }
            if (el != null)
            {
                el.AddBeforeSelf(dlg.DataElement);
                el.Remove();
                return;
            }
            _LifeInsurancePlanData.AddFirst(dlg.DataElement);
        }
        /// <summary>
        /// 删除所选择的项目
        /// </summary>
        /// <param name="lsw"></param>
        private void RemoveSelectItems(ListView lsw)
        {
            // Does nothing when no rows are selected, and shows the confirmation dialog only when
            // there is something to delete.
            int len = lsw.SelectedItems.Count;
            if (len < 1)
                return;
            string str = "确定删除所选的记录吗?";
            bool isOk = Common.ShowMessageDialog(null, str);
            if (!isOk)
                return;
            // Walks from the last selected index down to 0. If removing an item drops it from
            // SelectedItems, the lower indices still point at items not yet visited.
            len--;
            for (; len >= 0; len--)
            {
                // Selected items that are not XElements are skipped rather than failing the loop.
                XElement ele = lsw.SelectedItems[len] as XElement;
                if (ele == null)
                    continue;
                ele.Remove();
            }
        }
        #endregion
        #region 取消及发生了变化的处理

        /// <summary>
        /// 取消
        /// </summary>
        public void Cancel()
        {
            // Requires CopyData to have run, because the backups are dereferenced. The live fields
            // become new copies of the baseline.
            _LifeInsurancePlanData = _LifeInsurancePlanBak.Copy();
            _MedicalInsurancePlanData = _MedicalInsurancePlanBak.Copy();
            _PropertyInsurancePlanData = _PropertyInsurancePlanBak.Copy();
            _AccidentInsurancePlanData = _AccidentInsurancePlanBak.Copy();
            _CarInsurancePlanData = _CarInsurancePlanBak.Copy();
            // Pushes the restored collections into the InsuranceGroup so it also matches the
            // baseline.
            this.SetGroupData();
        }
        /// <summary>
        /// 检查数据是否变化
        /// </summary>
        /// <returns></returns>
        bool CheckIsModified()
        {
            // Checks life, medical, accident, property and car in that order, and stops at the
            // first collection that differs from its backup.
            bool isModified = !_LifeInsurancePlanData.EqualsEx(_LifeInsurancePlanBak);
            if (!isModified)
            {
                isModified = !_MedicalInsurancePlanData.EqualsEx(_MedicalInsurancePlanBak);
            }
            if (!isModified)
            {
                isModified = !_AccidentInsurancePlanData.EqualsEx(_AccidentInsurancePlanBak);
            }
            if (!isModified)
            {
                isModified = !_PropertyInsurancePlanData.EqualsEx(_PropertyInsurancePlanBak);
            }
            if (!isModified)
            {
                isModified = !_CarInsurancePlanData.EqualsEx(_CarInsurancePlanBak);
            }
            return isModified;
        }
        #endregion
        //显示客户及配偶的保险情况
        void ShowInsuranceInfo()
        {
            Outcome result = ClientData.Get().ClientOutcome;
            // Life cover totals start from the ClientInfo amount plus the three outcome premium
            // fields times 12. For example, an amount of 500000 with HInsurance 100, HMInsurance
            // 50 and HPInsurance 0 gives 500000 + 150 × 12 = 501800.
            double cAccount = (double)ClientData.Get().ClientInfo.ClientLifeInsureAmount + (result.HInsurance + result.HMInsurance + result.HPInsurance) * 12;
            double sAccount = (double)ClientData.Get().ClientInfo.SponseInsureAmount + (result.WInsurance + result.WMInsurance + result.WPInsurance) * 12;
            double cLife = 0.0, sLife = 0.0;
            double cLifeAccount = 0.0, sLifeAccount = 0.0;
            // Without any life plan rows, the plan cover and the outcome life premium below are
            // both left out.
            if (_LifeInsurancePlanData.HasElement("LifeInsurancePlan"))
            {
                // Amount is multiplied by 10000 before summing, so an Amount of 50 adds 500000 to
                // the client's cover.
                cLife = _LifeInsurancePlanData.Elements("LifeInsurancePlan").Where(item => item.Element("Insured").ToInt32() == (int)FamilyMember.Client).Sum(item => item.Element("Amount").ToDouble() * 10000);
                cLifeAccount = _LifeInsurancePlanData.Elements("LifeInsurancePlan").Where(item => item.Element("Insured").ToInt32() == (int)FamilyMember.Client).Sum(item => item.Element("AnnualPay").ToDouble());
                sLife = _LifeInsurancePlanData.Elements("LifeInsurancePlan").Where(item => item.Element("Insured").ToInt32() == (int)FamilyMember.Sponse).Sum(item => item.Element("Amount").ToDouble() * 10000);
                sLifeAccount = _LifeInsurancePlanData.Elements("LifeInsurancePlan").Where(item => item.Element("Insured").ToInt32() == (int)FamilyMember.Sponse).Sum(item => item.Element("AnnualPay").ToDouble());
                cAccount += cLife;
                sAccount += sLife;
                // The yearly life premium adds HInsurance and WInsurance times 12 to the plans'
                // AnnualPay sum.
                cLifeAccount += result.HInsurance * 12;
                sLifeAccount += result.WInsurance * 12;
            }
            this.ClientChart.SetCurrent(cAccount);
            // The spouse chart is shown and updated only when a spouse birth date exists;
            // otherwise it is hidden, but the spouse text fields are still filled.
            if (ClientData.Get().ClientInfo.SponseBirth != null && ClientData.Get().ClientInfo.SponseBirth.HasValue)
            {
                SpouseChart.Visibility = System.Windows.Visibility.Visible;
                SpouseChart.SetCurrent(sAccount);
            }
            else
            {
                SpouseChart.Visibility = System.Windows.Visibility.Hidden;
            }
            // Cover amounts use To10KMoney and premiums use ToMoney. The totals row adds client
            // and spouse figures.
            this.cLifeInsurancePlan.Text = cAccount.To10KMoney();
            this.cLifeInsuranceYearPayPlan.Text = cLifeAccount.ToMoney();
            this.sLifeInsurancePlan.Text = sAccount.To10KMoney();
            this.sLifeInsuranceYearPayPlan.Text = sLifeAccount.ToMoney();

            this.tLifeInsurance.Text = (cAccount + sAccount).To10KMoney();
            this.tLifeInsuranceYear.Text = (cLifeAccount + sLifeAccount).ToMoney();
            double cMedica = 0.0, cMedicalAccount = 0.0;
            double sMedica = 0.0, sMedicalAccount = 0.0;
            // This block always runs after Load, so HMInsurance and WMInsurance times 12 are added
            // to the premiums even when there are no medical plans.
            if (_MedicalInsurancePlanData != null)
            {
                cMedica = _MedicalInsurancePlanData.Elements("MedicalPlan").Where(item => item.Element("Insured").ToInt32() == (int)FamilyMember.Client).Sum(item => item.Element("Account").ToDouble());
                cMedicalAccount = _MedicalInsurancePlanData.Elements("MedicalPlan").Where(item => item.Element("Insured").ToInt32() == (int)FamilyMember.Client).Sum(item => item.Element("AnnualPay").ToDouble());

                sMedica = _MedicalInsurancePlanData.Elements("MedicalPlan").Where(item => item.Element("Insured").ToInt32() == (int)FamilyMember.Sponse).Sum(item => item.Element("Account").ToDouble());
                sMedicalAccount = _MedicalInsurancePlanData.Elements("MedicalPlan").Where(item => item.Element("Insured").ToInt32() == (int)FamilyMember.Sponse).Sum(item => item.Element("AnnualPay").ToDouble());
                cMedicalAccount += result.HMInsurance * 12;
                sMedicalAccount += result.WMInsurance * 12;
            }
            // Shows "--" when premiums are positive but no medical cover is recorded. For example,
            // a premium of 1200 with cover 0 displays "--" instead of 0.
            this.cMedicalInsurancePlan.Text = cMedicalAccount > 0 && cMedica == 0.0 ? "--" : cMedica.ToMoney();
            this.cMedicalInsuranceYearPayPlan.Text = cMedicalAccount.ToMoney();
            this.sMedicalInsurancePlan.Text = sMedicalAccount > 0 && sMedica == 0.0 ? "--" : sMedica.ToMoney();
            this.sMedicalInsuranceYearPayPlan.Text = sMedicalAccount.ToMoney();

            double medica = cMedica + sMedica;
            double medicalAccount = cMedicalAccount + sMedicalAccount;
            // The total row uses the same "--" rule on the summed client and spouse figures.
            this.tMedicalInsurance.Text = medicalAccount > 0 && medica == 0.0 ? "--" : medica.ToMoney();
            this.tMedicalInsuranceYear.Text = medicalAccount.ToMoney();

            double cAccident = 0.0, sAccident = 0.0;
            double cAccidentPay = 0.0, sAccidentPay = 0.0;
            if (_AccidentInsurancePlanData != null)
            {
                // Accident cover also scales Amount by 10000. Accident premiums come only from
                // AnnualPay, with no outcome fields added.
                cAccident = _AccidentInsurancePlanData.Elements("AccidentPlan").Where(item => item.Element("Insured").ToInt32() == (int)FamilyMember.Client).Sum(item => item.Element("Amount").ToDouble() * 10000);
                cAccidentPay = _AccidentInsurancePlanData.Elements("AccidentPlan").Where(item => item.Element("Insured").ToInt32() == (int)FamilyMember.Client).Sum(item => item.Element("AnnualPay").ToDouble());
                sAccident = _AccidentInsurancePlanData.Elements("AccidentPlan").Where(item => item.Element("Insured").ToInt32() == (int)FamilyMember.Sponse).Sum(item => item.Element("Amount").ToDouble() * 10000);
                sAccidentPay = _AccidentInsurancePlanData.Elements("AccidentPlan").Where(item => item.Element("Insured").ToInt32() == (int)FamilyMember.Sponse).Sum(item => item.Element("AnnualPay").ToDouble());
            }
            this.cAccidentInsurancePlan.Text = cAccident.ToMoney();
            this.cAccidentInsuranceYearPayPlan.Text = cAccidentPay.ToMoney();
            this.sAccidentInsurancePlan.Text = sAccident.ToMoney();
            this.sAccidentInsuranceYearPayPlan.Text = sAccidentPay.ToMoney();

            this.tAccidentInsurance.Text = (cAccident + sAccident).ToMoney();
            this.tAccidentInsuranceYear.Text = (cAccidentPay + sAccidentPay).ToMoney();

            // Property and car figures are not split by member and appear only in the totals row.
            double property = 0.0, propertyPay = 0, carTotal = 0.0, carPay = 0.0;
            if (_PropertyInsurancePlanData != null)
            {
                // Property cover is the sum of Total. Premiums are AnnualPay plus HPInsurance and
                // WPInsurance times 12.
                propertyPay = _PropertyInsurancePlanData.Elements("PropertyPlan").Sum(item => item.Element("AnnualPay").ToDouble());
                property = _PropertyInsurancePlanData.Elements("PropertyPlan").Sum(item => item.Element("Total").ToDouble());
                propertyPay += (result.HPInsurance + result.WPInsurance) * 12;
            }
            if (_CarInsurancePlanData != null)
            {
                carPay = _CarInsurancePlanData.Elements("CarInsurancePlan").Select(item => item.Element("AnnualPay").ToDouble()).Sum();
                // Only rows whose CompensationAmount reads as more than -1, the default used when
                // it cannot be read, are counted. Each value is cast to InsuranceLimit and its
                // description is parsed as a number.
                carTotal = _CarInsurancePlanData.Elements("CarInsurancePlan").Where(item => item.Element("CompensationAmount").ToInt32(-1) > -1).Select(item => ((InsuranceLimit)item.Element("CompensationAmount").ToInt32()).GetDescription().ToDouble()).Sum();
            }
            this.tPropertyInsuranceYear.Text = propertyPay.ToMoney();
            // Property cover shows "--" when the sum is exactly 0, and otherwise uses To10KMoney
            // like life cover.
            this.tPropertyInsurance.Text = property == 0 ? "--" : property.To10KMoney();
            this.tCarInsuranceYear.Text = carPay.ToMoney();
            this.tCarInsurance.Text = carTotal.ToMoney();
        }


    }
}
