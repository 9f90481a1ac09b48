/*
 * Runs a household tax-planning page. It loads a tax plan held as XML from the client's tax group
 * and binds it to the form. On each strategy choice or input change, it rebuilds per-person tax
 * items, computes after-tax income with and without the chosen strategy, and writes the
 * per-category gain back into the XML. Load runs InitData and then RenderCtl, and RenderCtl sets
 * _isComplete, which lets text changes redraw the income pie. TaxDataBak holds a copy of the last
 * loaded or saved plan: IsModified compares against it, and Cancel writes it back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CFP.Commands;
using CFP.Infrastructure;
using CFP.Utils;
using Dratezo.Business;
using Dratezo.PlanAlgorithm;
using Dratezo.PlanAlgorithm.Tax;
using System.Xml.Linq;
using Dratezo.Tools.DataDictionary;

namespace CFP.Modules.TaxPlan
{
    public partial class MainPage : CustomCtl, IClientView
    {
        /// <summary>
        /// Set only by SelectStrategyType from a radio button's name. InitializationData reads it
        /// to decide whether donations count, and SaveEarnTax reads it to pick the strategy to
        /// apply.
        /// </summary>
        private FamilyTaxStrategyType StrategyType;
        /// <summary>
        /// Rebuilt by InitializationData on every calculation with one item per entry of types, in
        /// the same order. SaveEarnTax indexes both lists 0 to 3 on that order.
        /// </summary>
        private List<TaxItem> ClientItems = new List<TaxItem>();
        private List<TaxItem> SponseItems = new List<TaxItem>();
        /// <summary>
        /// This order fixes what index 0 to 3 means everywhere on this page: salary, rent, work
        /// reward and investment. It matches each person's four before, after and strategy boxes
        /// and the four chart points.
        /// </summary>
        static TaxType[] types = new TaxType[] { TaxType.Salary, TaxType.LeaseOutProperty, TaxType.WorkReward, TaxType.NormalDividend};

        /// <summary>
        /// TaxData is the live plan and the form's DataContext. TaxDataBak is a separate copy taken
        /// on load and after each successful save.
        /// </summary>
        private XElement TaxData, TaxDataBak;
        /// <summary>
        /// False from the start of InitData until RenderCtl finishes, so text changes during
        /// loading and binding leave the chart alone.
        /// </summary>
        private bool _isComplete;
        /// <summary>
        /// SponseInfo stays null when there is no spouse. The spouse inputs are then disabled, and
        /// spouse after-tax and income count as zero.
        /// </summary>
        private PersonInfo ClientInfo = null;
        private PersonInfo SponseInfo = null;

        /// <summary>
        /// Static and built once, when the class is first used, so every MainPage shares the same
        /// timestamped name. SaveCurrentData passes it by ref, so Common.SaveAction can replace it,
        /// and SaveUserData stores the project under whatever it holds at that point.
        /// </summary>
        public static string saveName = "税务规划" + DateTime.Now.ToString("yyyyMMddHHmmss");

        public MainPage()
        {
            InitializeComponent();
            BindCommand();
        }

        private void BindCommand()
        {      

            CommandBinding SaveClient = new CommandBinding(ClientCommands.SaveClientCommand);
            SaveClient.Executed += new ExecutedRoutedEventHandler(SaveCurrentData);
            SaveClient.CanExecute += CmdCanExecute;
            CommandBindings.Add(SaveClient);

            CommandBinding Refresh = new CommandBinding(PlanCommands.RefreshCommand);
            // Refresh only writes the current XML into the tax group and reloads the asset chart;
            // it does not save.
            Refresh.Executed += (s, e) => RefreshChartLocalData();
            Refresh.CanExecute += CmdCanExecute;
            CommandBindings.Add(Refresh);

            CommandBinding PrintPDF = new CommandBinding(PlanCommands.GeneratePlanReport);
            PrintPDF.Executed += (s, e) => ExportToPDF();
            CommandBindings.Add(PrintPDF);

        }
        private void CmdCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {     
            e.CanExecute = true;
        }

        private void SaveCurrentData(object sender, ExecutedRoutedEventArgs e)
        {
            // Save is handed in as the action to run, and Common.SaveAction decides when it is
            // called.
            Common.SaveAction(Save, "税务规划", ref saveName);
        }

        #region IClientView 成员
        public Infrastructure.ViewNames ViewName { get { return Infrastructure.ViewNames.TaxPlan; } }
        public bool IsModified
        {
            // Moving focus to this box makes any other focused input lose focus first, so its
            // LostFocus handling runs before the live XML is compared with the copy.
            get { this.SalaryClientAfter.Focus(); return !TaxData.EqualsEx(TaxDataBak); }
        }

        public Guid CurrentClientID { get; set; }
        /// <summary>
        /// Returns true as soon as the save is started. Success or failure is reported later by the
        /// completion step in SaveUserData, which also calls threadCompletedHandle.
        /// </summary>
        public bool Save(Action threadCompletedHandle)
        {
            SaveUserData(threadCompletedHandle);
            Infrastructure.CFPCommands.OnSelectedClientChangedCommand.Execute(0);
            return true;
        }

        public void Load()
        {
            // InitData is passed as the work and RenderCtl as the completion, so the controls are
            // filled only after the data is in place.
            ThreadOP.Run(InitData, RenderCtl);      
        }
        public void ExportToPDF()
        {
            Utils.Common.BulidSuggestReport();
        }
        public void ExportToExcel()
        {
           
        }
        public void ResetFocus()
        {

        }
        public void Cancel()
        {
            // Writes the backup copy into the tax group and recalculates. It then reloads through
            // InitData, which reads that restored plan back, takes a new copy and sets
            // CurrentClientID again from the global instance.
            Action initClient = () =>
            {
                this.SetTaxData(true);
                ClientData.DoCalc();
                CurrentClientID = Guid.Empty;
                InitData();
            };
            ThreadOP.Run(initClient, () =>
            {
                RenderCtl();
                // Re-selects the stored strategy's radio button after rendering, falling back to
                // FamilyIncomeAverage when no control has that name.
                if (TaxDataBak != null)
                {
                    string _strategyType = TaxData.Element(XName.Get("StrategyType")).Value;
                    RadioButton rdo = this.FindName(_strategyType) as RadioButton;
                    if (rdo != null)
                        rdo.IsChecked = true;
                    else
                        this.FamilyIncomeAverage.IsChecked = true;
                }
            });
        }
        #endregion

        private void InitData()
        {
            _isComplete = false;
            // Both company types are read from the current client. A null spouse type counts as
            // having no spouse below.
            var clientCompanyType = ClientData.Get().ClientInfo.ClientCompanyType;
            var sponseCompanyType = ClientData.Get().ClientInfo.SponseCompanyType;
            // ClientInfo.Chinese is false only when the company type is 外企.
            ClientInfo = new PersonInfo { CityId = ClientData.Get().CityId, Chinese = clientCompanyType != (int)CompanyType.外企 };
            SponseInfo = null;
            // Without a spouse (or the spouse's company type), SponseInfo stays null and
            // SetSponseStatus disables the spouse inputs.
            if (sponseCompanyType != null && ClientManager.HasSponse())
            {
                SponseInfo = new PersonInfo { CityId = ClientData.Get().CityId, Chinese = sponseCompanyType != (int)CompanyType.外企 };
            }

            // Creates and stores an empty tax group on first use so that GetTaxPlan has something
            // to read.
            if (ClientData.Get().TaxGroup == null)
            {
                ClientData.Get().TaxGroup = new TaxGroup();              
            }

            TaxData = (ClientData.Get().TaxGroup).GetTaxPlan();
            // A missing or empty plan is replaced by this default: all amounts are zero, and the
            // strategy is FamilyIncomeAverage, whose name matches one of the radio buttons.
            if (TaxData == null || TaxData.HasElements == false)
            {
                TaxData = XElement.Parse(@"<TaxPlan>
                                                <Client>   
                                                   <Salary>0</Salary>
                                                   <Rent>0</Rent>
                                                   <WorkReward>0</WorkReward>
                                                   <Invest>0</Invest>
                                                </Client>
                                                <Sponse>
                                                   <Salary>0</Salary>
                                                   <Rent>0</Rent>
                                                   <WorkReward>0</WorkReward>
                                                   <Invest>0</Invest>
                                                </Sponse>
                                                <Income>0</Income>
                                                <TaxEarn>0</TaxEarn>
                                                <EarnItems>
                                                   <Salary>0</Salary>
                                                   <Rent>0</Rent>
                                                   <WorkReward>0</WorkReward>
                                                   <Invest>0</Invest>
                                                </EarnItems>
                                                <Donation>
                                                    <Client>0</Client>
                                                    <Sponse>0</Sponse>
                                                </Donation>
                                                <StrategyType>FamilyIncomeAverage</StrategyType>
                                            </TaxPlan>");
            }
            // The XElement copy constructor makes a deep copy, so later edits to TaxData leave
            // TaxDataBak unchanged; IsModified and Cancel depend on that.
            TaxDataBak = new XElement(TaxData);
            CurrentClientID = GlobalDataInstance.Instance.CurrentClientID;
        }

        private void RenderCtl()
        {
            // Clearing all four radio buttons first means the one checked next always goes from
            // unchecked to checked, even when it matches the previous selection.
            ResetRadioButton();
            this.ContentGrid.DataContext = TaxData;
            if (TaxData != null)
            {
                // StrategyType holds a radio button's name, as written by SelectStrategyType, and
                // FindName maps it back to the control.
                string _strategyType = TaxData.Element(XName.Get("StrategyType")).Value;
                RadioButton rdo = this.FindName(_strategyType) as RadioButton;
                if (rdo != null)
                    rdo.IsChecked = true;
                else
                    this.FamilyIncomeAverage.IsChecked = true;
            }

            SetSponseStatus();            
            // Set before the pie refresh so that ChartDataRefresh does not return early.
            // ChartDataRefresh takes null arguments because it uses neither.
            this._isComplete = true;
            this.ChartDataRefresh(null, null);
            this.RefreshChartData();
        }

        #region 私有方法

        private void ResetRadioButton()
        {
            this.FamilyIncomeAverage.IsChecked = false;
            this.FamilyDonationSourceAllocate.IsChecked = false;
            this.FamilyWorkRewardSplit.IsChecked = false;
            this.FamilyWorkSalaryOptimize.IsChecked = false;
        }

        /// <summary>
        /// 设置配偶信息
        /// </summary>
        private void SetSponseStatus()
        {
            var enable = SponseInfo != null;           
            this.SalarySponseBefore.IsEnabled = enable;
            this.RentalSponseBefore.IsEnabled = enable;
            this.WorkSponseBefore.IsEnabled = enable;
            this.InvestSponseBefore.IsEnabled = enable;
            this.DonateSponse.IsEnabled = enable;
        }

        /// <summary>
        /// 保存数据到数据库
        /// </summary>
        /// <param name="threadCompletedHandle"></param>
        private void SaveUserData(Action threadCompletedHandle)
        {
            // Stays false unless saveClient reaches its last step. In that case the completion
            // shows the failure message instead.
            bool isOk = false;

            Action saveClient = () =>
            {
               
                this.SetTaxData(false);
                // DoCalc runs after the live plan is placed in the tax group and before the
                // project is saved.
                ClientData.DoCalc();
                (ClientData.Get().TaxGroup as BusinessPlanGroup).SaveProject(saveName);
                // Taking a new copy after saving makes IsModified report false until the next
                // edit.
                TaxDataBak = new XElement(TaxData);
                isOk = true;
                
            };
            Action saveClientCompleted = () =>
            {
                if (isOk)
                {                 
                    RefreshChartData();
                    Common.MessageBoxShow("税务规划保存成功!", System.Windows.MessageBoxImage.Asterisk);
                }
                else
                {
                    Common.MessageBoxShow("保存失败,请检查网络连接是否正常!", System.Windows.MessageBoxImage.Stop);
                }
                // Called on both success and failure so the caller can continue either way.
                if (threadCompletedHandle != null)
                    threadCompletedHandle();
            };
            ThreadOP.Run(saveClient, saveClientCompleted);
            
        }
        private void LoadBackup()
        {
        }
        private void RefreshChartLocalData()
        {
            Action saveClient = () =>
            {
                this.SetTaxData(false);
            };
            Action saveClientCompleted = () =>
            {
                this.RefreshChartData();              
            };
            ThreadOP.Run(saveClient, saveClientCompleted);
        }

        private void RefreshChartData()
        {
            this.AssetChart.Load();
        }

        /// <summary>
        /// Restore true writes the backup copy into the tax group; false writes the live plan.
        /// </summary>
        private void SetTaxData(bool Restore)
        {
            TaxGroup taxGroup = ClientData.Get().TaxGroup;
            if (taxGroup == null)
            {
                taxGroup = new TaxGroup();
            }
            if (Restore)
            {
                taxGroup.SetTaxPlan(TaxDataBak);
                return;
            }

            taxGroup.SetTaxPlan(TaxData);
        }
        #endregion

        #region 数据刷新
        private void ChartDataRefresh(object sender, TextChangedEventArgs e)
        {
            // Returns early during loading and while the chart series does not exist.
            if (this.IncomeChartSeries == null || !this._isComplete)
            { return; }
            // Each point is the client plus spouse after-tax figure for one category, taken from
            // the after-tax boxes. For example, salaries of 80,000 and 50,000 give point 0 a value
            // of 130,000.
            var _tempData = new double[4];
            _tempData[0] += this.SalaryClientAfter.Text.ToDouble();
            _tempData[0] += this.SalarySponseAfter.Text.ToDouble();
            _tempData[1] += this.RentalClientAfter.Text.ToDouble();
            _tempData[1] += this.RentalSponseAfter.Text.ToDouble();
            _tempData[2] += this.WorkClientAfter.Text.ToDouble();
            _tempData[2] += this.WorkSponseAfter.Text.ToDouble();
            _tempData[3] += this.InvestClientAfter.Text.ToDouble();
            _tempData[3] += this.InvestSponseAfter.Text.ToDouble();
            this.IncomeChartSeries.DataPoints[0].YValue = _tempData[0];
            this.IncomeChartSeries.DataPoints[1].YValue = _tempData[1]; 
            this.IncomeChartSeries.DataPoints[2].YValue = _tempData[2];
            this.IncomeChartSeries.DataPoints[3].YValue = _tempData[3];
        }

        private void CalcStrategy()
        {
            this.InitializationData();
            this.SaveEarnTax();
        }

        private void SaveEarnTax()
        {
            // After SetTaxStrategy, the page reads AfterTax from ClientItems and SponseItems to
            // get the with-strategy figures.
            FamilyIncomeTax ft = new FamilyIncomeTax(ClientInfo, SponseInfo) { MyTax = this.ClientItems, SponseTax = this.SponseItems };
            // The after-tax income without a strategy (the 税后收入 boxes and the totals), taken
            // before the strategy changes the items.
            var clientAfter = types.Select(t => ft.GetUserAfterTax(t, false)).ToArray();
            // Without a spouse every spouse figure here is zero, though SponseItems still holds
            // four items.
            var sponseAfter = types.Select(t => SponseInfo == null ? 0 : ft.GetSponseAfterTax(t, false)).ToArray();
            var clientIncome = this.ClientItems.Sum(i => i.PreTax);
            var sponseIncome = SponseInfo == null ? 0 : this.SponseItems.Sum(i => i.PreTax);
            this.SalaryClientAfter.Text = clientAfter[0].ToString("###,##0");
            this.RentalClientAfter.Text = clientAfter[1].ToString("###,##0");
            this.WorkClientAfter.Text = clientAfter[2].ToString("###,##0");
            this.InvestClientAfter.Text = clientAfter[3].ToString("###,##0");
            this.SalarySponseAfter.Text = sponseAfter[0].ToString("###,##0");
            this.RentalSponseAfter.Text = sponseAfter[1].ToString("###,##0");
            this.WorkSponseAfter.Text = sponseAfter[2].ToString("###,##0");
            this.InvestSponseAfter.Text = sponseAfter[3].ToString("###,##0");
            this.ClinetIncome.Text = clientIncome.ToString("###,##0");
            this.SponseIncome.Text = sponseIncome.ToString("###,##0");
            // Total tax is the pre-tax income of both people minus their after-tax income. For
            // example, income of 200,000 and after-tax income of 170,000 give 30,000.
            this.TaxSum.Text = (clientIncome + sponseIncome - clientAfter.Sum() - sponseAfter.Sum()).ToString("###,##0");
            // The totals last: their TextChanged redraws the pie from the boxes above.
            this.ClientAfter.Text = clientAfter.Sum().ToString("###,##0");
            this.SponseAfter.Text = sponseAfter.Sum().ToString("###,##0");
            // Applies the chosen strategy. From here on, AfterTax on each item is the
            // with-strategy figure.
            ft.SetTaxStrategy(StrategyType);
            // Gain per category is the with-strategy after-tax income of both people minus the
            // no-strategy figures read back from the boxes, which hold whole numbers. For example,
            // 70,000 + 55,000 with the strategy against 72,000 + 50,000 without gives 3,000.
            var salaryEarn = this.ClientItems[0].AfterTax + this.SponseItems[0].AfterTax - (this.SalaryClientAfter.Text.ToDouble() + this.SalarySponseAfter.Text.ToDouble());
            var rentalEarn = this.ClientItems[1].AfterTax + this.SponseItems[1].AfterTax - (this.RentalClientAfter.Text.ToDouble() + this.RentalSponseAfter.Text.ToDouble());
            var workEarn = this.ClientItems[2].AfterTax + this.SponseItems[2].AfterTax - (this.WorkClientAfter.Text.ToDouble() + this.WorkSponseAfter.Text.ToDouble());
            var investEarn = this.ClientItems[3].AfterTax + this.SponseItems[3].AfterTax - (this.InvestClientAfter.Text.ToDouble() + this.InvestSponseAfter.Text.ToDouble());
            this.ClinetStrategySalary.Text = this.ClientItems[0].AfterTax.ToString("###,##0");
            this.ClinetStrategyRental.Text = this.ClientItems[1].AfterTax.ToString("###,##0");
            this.ClientStrategyWork.Text = this.ClientItems[2].AfterTax.ToString("###,##0");
            this.ClientStrategyInvest.Text = this.ClientItems[3].AfterTax.ToString("###,##0");
            this.SponseStrategySalary.Text = this.SponseItems[0].AfterTax.ToString("###,##0");
            this.SponseStrategyRental.Text = this.SponseItems[1].AfterTax.ToString("###,##0");
            this.SponseStrategyWork.Text = this.SponseItems[2].AfterTax.ToString("###,##0");
            this.SponseStrategyInvest.Text = this.SponseItems[3].AfterTax.ToString("###,##0");
            // The gains go into the XML so they are saved with the plan, and TaxEarn below holds
            // their sum.
            this.TaxData.Element(XName.Get("EarnItems")).SetElementValue(XName.Get("Salary"), salaryEarn);
            this.TaxData.Element(XName.Get("EarnItems")).SetElementValue(XName.Get("Rent"), rentalEarn);
            this.TaxData.Element(XName.Get("EarnItems")).SetElementValue(XName.Get("WorkReward"), workEarn);
            this.TaxData.Element(XName.Get("EarnItems")).SetElementValue(XName.Get("Invest"), investEarn);
            var _earnTaxSum = salaryEarn + rentalEarn + workEarn + investEarn;
            this.TaxData.SetElementValue(XName.Get("TaxEarn"), _earnTaxSum);
        }

        private void InitializationData()
        {
            // Index 0 to 3 holds the client's inputs in types order, 4 the client donation, 5 is
            // unused, 6 to 9 hold the spouse's inputs and 10 the spouse donation. The spouse loop
            // uses i - 6 to map back to types.
            var models = new double[]
            {
                this.SalaryClientBefore.Text.ToDouble(),this.RentalClientBefore.Text.ToDouble(),
                this.WorkClientBefore.Text.ToDouble(),this.InvestClientBefore.Text.ToDouble(),
                0d,0d,
                this.SalarySponseBefore.Text.ToDouble(),this.RentalSponseBefore.Text.ToDouble(),
                this.WorkSponseBefore.Text.ToDouble(),this.InvestSponseBefore.Text.ToDouble(),
                0d
            };
            // Donations count only under the donation strategy; otherwise both stay zero.
            if (this.StrategyType == FamilyTaxStrategyType.FamilyDonationSourceAllocate)
            {                
                models[4] = this.DonateClient.Text.ToDouble();
                models[10] = this.DonateSponse.Text.ToDouble();
            }
            // The work-reward inputs are multiplied by 12 before use, so 5,000 entered becomes a
            // PreTax of 60,000.
            models[2] *= 12; models[8] *= 12;
            // Clearing keeps each list at exactly four items per calculation.
            this.ClientItems.Clear(); this.SponseItems.Clear();
            for (int i = 0; i < 4; i++)
            {
                this.ClientItems.Add(new TaxItem { Type = types[i], DonationAmount= models[4], PreTax = models[i] });
                // A positive donation is attached to the first item, salary, and then cleared. For
                // example, a donation of 2,000 goes on salary and 0 goes on the other three items.
                if (models[4]>0)
                {
                    models[4] = 0;
                }
            }
            for (int i = 6; i < 10; i++)
            {
                this.SponseItems.Add(new TaxItem { Type = types[i-6],DonationAmount=models[10], PreTax = models[i] });
                if (models[10]>0)
                {
                    models[10] = 0;
                }
            }
        }
        #endregion

        #region 事件

        private void SelectStrategyType(object sender, RoutedEventArgs e)
        {
            RadioButton rdo = sender as RadioButton;
            if (rdo == null) { return; }
            // Only a radio button whose name is a FamilyTaxStrategyType member changes the
            // strategy. Its name is also written to the XML so RenderCtl can find the control
            // again. The calculation runs in either case.
            if (Enum.IsDefined(typeof(FamilyTaxStrategyType), rdo.Name))
            {
                this.StrategyType = (FamilyTaxStrategyType)Enum.Parse(typeof(FamilyTaxStrategyType), rdo.Name);
                this.TaxData.SetElementValue(XName.Get("StrategyType"), rdo.Name);
            }
            this.CalcStrategy();
        }
        
        private void TxtBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var box = sender as TextBox;
            if (box != null)
            {
                // An emptied box is reset to "0" before every figure is recalculated.
                if (string.IsNullOrEmpty(box.Text))
                { box.Text = "0"; }
            }
            this.CalcStrategy();
        }
        #endregion
    }
}
