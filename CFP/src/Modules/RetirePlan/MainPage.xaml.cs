/*
 * Code-behind for the retirement-plan page, which edits a client's and, when one exists, a
 * spouse's retirement data as XElement trees. Load fetches each plan from ClientData's
 * RetireGroup, puts empty elements in for missing pension categories, then snapshots everything.
 * Checkbox and edit handlers open dialogs on copies, and text-change handlers rewrite the
 * retire-plan elements. Refresh and Save push the working elements back through SetGroupData, and
 * Save also persists the project and re-snapshots. IsModified compares each working element with
 * its snapshot, and Cancel restores from the snapshots, so CopyDataSource must run after every
 * load or save.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CFP.Infrastructure;
using CFP.Utils;
using Dratezo.Business;
using CFP.Commands;
using Dratezo.Tools.DataDictionary;
using System.Xml.Linq;
using Dratezo.PlanAlgorithm;
using CFP.Data;
using CFP.Modules.PlanCommon;

namespace CFP.Modules.RetirePlan
{
    /// <summary>
    /// MainPage.xaml 的交互逻辑
    /// </summary>
    public partial class MainPage : ClientView
    {
        PlanChartCtl ChartTotalAssetsCtl = new PlanChartCtl();
        PlanChartCtl ChartNetAssetsCtl = new PlanChartCtl();

        DataListCtl list = new DataListCtl();
        /// <summary>
        /// Working retire-plan elements for client and spouse, which hold RetireYear and the three
        /// adjust fractions. They stay null until loaded or until a text-change handler creates
        /// them.
        /// </summary>
        private XElement _RetirePlanClient=null, _RetirePlanSponse=null;
        /// <summary>
        /// Snapshots written by CopyDataSource, compared by CheckIsModified and copied back by
        /// Cancel; every working field below has a matching snapshot used the same way.
        /// </summary>
        private XElement _OriginalRetirePlanClient, _OriginalRetirePlanSponse;

        /// <summary>
        /// An element with no children stands for no social insurance plan; the checkbox handlers
        /// and SetGroupData use such empty elements to clear the category.
        /// </summary>
        private XElement _SocailInsuranceClient, _OriginalSocailInsuranceClient;
        private XElement _SocailInsuranceSponse, _OriginalSocailInsuranceSponse;

        /// <summary>
        /// Container of auxiliary plan items; it is the DataContext of OtherObjectList, and the
        /// add, edit and delete handlers change it in place.
        /// </summary>
        private XElement _RetireAuxiliaryPlans, _OriginalRetireAuxiliaryPlans;

        private XElement _DBPlanClient, _OriginalDBPlanClient;
        private XElement _DBPlanSponse, _OriginalDBPlanSponse;

        private XElement _DCPlanClient, _OriginalDCPlanClient;
        private XElement _DCPlanSponse, _OriginalDCPlanSponse;

        public override ViewNames ViewName { get { return ViewNames.RetirementPlan; } }
        /// <summary>
        /// Recomputed on each read by comparing all nine working elements with their snapshots.
        /// </summary>
        public override bool IsModified { get { return CheckIsModified(); } }

        public MainPage()
        {
            InitializeComponent();
            
            BindCommand();
        }

        /// <summary>
        /// Save and refresh get CmdCanExecute, which always allows them; the report binding has no
        /// CanExecute handler.
        /// </summary>
        protected override void BindCommand()
        {
            CommandBinding binding = new CommandBinding(ClientCommands.SaveClientCommand);
            binding.Executed += SaveRetirePlanHandle;
            binding.CanExecute += CmdCanExecute;
            CommandBindings.Add(binding);

            CommandBinding binding2 = new CommandBinding(PlanCommands.RefreshCommand);
            binding2.Executed += RefreshChartHandle;
            binding2.CanExecute += CmdCanExecute;
            CommandBindings.Add(binding2);

            CommandBinding binding3 = new CommandBinding(PlanCommands.GeneratePlanReport);
            binding3.Executed += (s, e) => ExportToPDF();
            this.CommandBindings.Add(binding3);
        }

        /// <summary>
        /// Static, so the timestamp is taken once when the class is first used and is shared by
        /// every page instance; it is passed by ref to Common.SaveAction and then used by Save as
        /// the project name.
        /// </summary>
        static public string saveName = "退休规划" + DateTime.Now.ToString("yyyyMMddHHmmss");
        private void SaveRetirePlanHandle(object sender, ExecutedRoutedEventArgs e)
        {
            // Invalid ages stop the save before any data is pushed to the group.
            if (!CheckUserInput())
                return;
            Common.SaveAction(Save, "退休规划", ref saveName);
        }

        private void CmdCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Resets working and snapshot fields together so a reload starts from nulls rather than
        /// the previous client's data.
        /// </summary>
        private void ClearDataSource()
        {
            _RetirePlanClient = null;
            _RetirePlanSponse = null;
            _OriginalRetirePlanClient = null;
            _OriginalRetirePlanSponse = null;

            _SocailInsuranceClient = null;
            _OriginalSocailInsuranceClient = null;
            _SocailInsuranceSponse = null;
            _OriginalSocailInsuranceSponse = null;

            _RetireAuxiliaryPlans = null;
            _OriginalRetireAuxiliaryPlans = null;

            _DBPlanClient = null;
            _OriginalDBPlanClient = null;
            _DBPlanSponse = null;
            _OriginalDBPlanSponse = null;

            _DCPlanClient = null;
            _OriginalDCPlanClient = null;
            _DCPlanSponse = null;
            _OriginalDCPlanSponse = null;
        }

        /// <summary>
        /// Writes the working elements into RetireGroup. For each pension category a true flag
        /// stores the working elements, skipping nulls, and a false flag stores fresh empty
        /// elements so the group drops that category. Spouse writes happen only when
        /// ClientManager.HasSponse is true. The auxiliary list is written whenever it is non-null,
        /// whatever the flags are.
        /// </summary>
        private void SetGroupData(bool bSocailInsurance, bool bAnnuityDB, bool bAnnuityDC)
        {
            // The retire plan has no checkbox; a null working element leaves the group's stored
            // value as it was.
            if (_RetirePlanClient != null)
                ClientData.Get().RetireGroup.SetRetirePlan(FamilyMember.Client, _RetirePlanClient);
            
            if (ClientManager.HasSponse() && _RetirePlanSponse != null)
                ClientData.Get().RetireGroup.SetRetirePlan(FamilyMember.Sponse, _RetirePlanSponse);

            //社会养老金
            if (bSocailInsurance)
            {
                if (_SocailInsuranceClient != null)
                    ClientData.Get().RetireGroup.SetSocailInsurancePlan(FamilyMember.Client, _SocailInsuranceClient);

                if (ClientManager.HasSponse() && _SocailInsuranceSponse != null)
                    ClientData.Get().RetireGroup.SetSocailInsurancePlan(FamilyMember.Sponse, _SocailInsuranceSponse);
            }
            else
            {
                // Clearing does not depend on the working fields, so data left in them after
                // unchecking is not stored.
                ClientData.Get().RetireGroup.SetSocailInsurancePlan(FamilyMember.Client, new XElement("SocailInsurancePlan"));
                if (ClientManager.HasSponse())
                    ClientData.Get().RetireGroup.SetSocailInsurancePlan(FamilyMember.Sponse, new XElement("SocailInsurancePlan"));
            }

            //辅助养老金--DB
            if (bAnnuityDB)
            {
                if (_DBPlanClient != null)
                    ClientData.Get().RetireGroup.SetAnnuityDB(FamilyMember.Client, _DBPlanClient);

                if (ClientManager.HasSponse() && _DBPlanSponse != null)
                    ClientData.Get().RetireGroup.SetAnnuityDB(FamilyMember.Sponse, _DBPlanSponse);
            }
            else
            {
                ClientData.Get().RetireGroup.SetAnnuityDB(FamilyMember.Client, new XElement("DBPlan"));

                if (ClientManager.HasSponse())
                    ClientData.Get().RetireGroup.SetAnnuityDB(FamilyMember.Sponse, new XElement("DBPlan"));
            }

            //辅助养老金
            if (bAnnuityDC)
            {
                if (_DCPlanClient != null)
                    ClientData.Get().RetireGroup.SetAnnuityDC(FamilyMember.Client, _DCPlanClient);

                if (ClientManager.HasSponse() && _DCPlanSponse != null)
                    ClientData.Get().RetireGroup.SetAnnuityDC(FamilyMember.Sponse, _DCPlanSponse);
            }
            else
            {
                ClientData.Get().RetireGroup.SetAnnuityDC(FamilyMember.Client, new XElement("DCPlan"));

                if (ClientManager.HasSponse())
                    ClientData.Get().RetireGroup.SetAnnuityDC(FamilyMember.Sponse, new XElement("DCPlan"));
            }

            //其他养老金
            if (_RetireAuxiliaryPlans != null)
                ClientData.Get().RetireGroup.SetAuxiliaryPlan(_RetireAuxiliaryPlans);
        }

        #region Load
        /// <summary>
        /// ClientFirst and SpouseFirst are raised around the clearing so ClientRetireChange and
        /// SponseRetireChange return early and don't write blank ages into the plans.
        /// </summary>
        private void ClearUI()
        {
            if (OtherObjectList != null)
                OtherObjectList.DataContext = null;

            ClientFirst = true;
            ClientAge.Text = "";
            ClientAdjustPer.Text = "";
            ClientFirst = false;

            SpouseFirst = true;
            SponseAge.Text = "";
            SponseAdjustPer.Text = "";
            SpouseFirst = false;
        }

        /// <summary>
        /// Clears the controls, then hands ThreadOP.Run two delegates: the first only fills data
        /// fields and the second only updates controls.
        /// </summary>
        public override void Load()
        {
            ClearUI();

            Action action1 = delegate
            {
                ClearDataSource();

                _RetirePlanClient = ClientData.Get().RetireGroup.GetRetirePlan(FamilyMember.Client);
                _RetirePlanSponse = ClientData.Get().RetireGroup.GetRetirePlan(FamilyMember.Sponse);

                // Without a retire-type plan for FamilyMember.None the field stays null from
                // ClearDataSource and is replaced by an empty container below.
                if (ClientData.Get().RetireGroup.HasPlan(FamilyMember.None, PlanType.Retire))
                { _RetireAuxiliaryPlans = ClientData.Get().RetireGroup.GetRetireAuxiliaryPlan(); }

                if (_RetireAuxiliaryPlans == null)
                    _RetireAuxiliaryPlans = new XElement("RetireAuxiliaryPlans");

                // Each pension category falls back to an empty element, so dialogs and comparisons
                // later get an element for these six fields; the retire-plan fields may still be
                // null.
                _SocailInsuranceClient = ClientData.Get().RetireGroup.GetSocailInsurancePlan(FamilyMember.Client);
                _SocailInsuranceSponse = ClientData.Get().RetireGroup.GetSocailInsurancePlan(FamilyMember.Sponse);

                if (_SocailInsuranceClient == null)
                    _SocailInsuranceClient = new XElement("SocailInsurancePlan");

                if (_SocailInsuranceSponse == null)
                    _SocailInsuranceSponse = new XElement("SocailInsurancePlan");

                _DBPlanClient = ClientData.Get().RetireGroup.GetDBPlan(FamilyMember.Client);
                _DBPlanSponse = ClientData.Get().RetireGroup.GetDBPlan(FamilyMember.Sponse);

                if (_DBPlanClient == null)
                    _DBPlanClient = new XElement("DBPlan");

                if (_DBPlanSponse == null)
                    _DBPlanSponse = new XElement("DBPlan");

                _DCPlanClient = ClientData.Get().RetireGroup.GetDCPlan(FamilyMember.Client);
                _DCPlanSponse = ClientData.Get().RetireGroup.GetDCPlan(FamilyMember.Sponse);

                if (_DCPlanClient == null)
                    _DCPlanClient = new XElement("DCPlan");

                if (_DCPlanSponse == null)
                    _DCPlanSponse = new XElement("DCPlan");

                // Taken after every fallback so the snapshot matches exactly what was loaded.
                CopyDataSource();
            };
            Action action2 = delegate
            {
                // Checkboxes are set before the ages and chart are bound.
                InitCheckbox();
                BindingDataSource();

                ClientAge.Focus();
            };
            ThreadOP.Run(action1, action2);
        }

        /// <summary>
        /// A category's checkbox is checked when either member's element has child elements;
        /// all-empty or null elements leave it unchecked.
        /// </summary>
        private void InitCheckbox()
        {
            if (_SocailInsuranceClient != null || _SocailInsuranceSponse != null)
            {
                if (_SocailInsuranceClient != null && _SocailInsuranceClient.HasElements)
                    CB_SocailInsurancePension.IsChecked = true;
                else if (_SocailInsuranceSponse != null && _SocailInsuranceSponse.HasElements)
                    CB_SocailInsurancePension.IsChecked = true;
                else
                    CB_SocailInsurancePension.IsChecked = false;
            }
            else
                CB_SocailInsurancePension.IsChecked = false;

            if (_DBPlanClient != null || _DBPlanSponse != null)
            {
                if (_DBPlanClient != null && _DBPlanClient.HasElements)
                    CB_AnnuityDB.IsChecked = true;
                else if (_DBPlanSponse != null && _DBPlanSponse.HasElements)
                    CB_AnnuityDB.IsChecked = true;
                else
                    CB_AnnuityDB.IsChecked = false;
            }
            else
                CB_AnnuityDB.IsChecked = false;

            // DC uses the NotNullOrEmpty extension instead of the explicit null and HasElements
            // tests used for the other two categories.
            CB_AnnuityDC.IsChecked = _DCPlanClient.NotNullOrEmpty() || _DCPlanSponse.NotNullOrEmpty();
        }

        /// <summary>
        /// Fills the age and adjust boxes, redraws the chart, records the current client ID and
        /// binds the auxiliary list.
        /// </summary>
        private void BindingDataSource()
        {
            InitAgeAndAdjust();
            RefreshChart();
            CurrentClientID = GlobalDataInstance.Instance.CurrentClientID;
            OtherObjectList.DataContext = _RetireAuxiliaryPlans;
        }
        #endregion

        #region Save and Refresh
        /// <summary>
        /// Validates ages, pushes the working data to the group with the current checkbox states,
        /// then reloads the chart.
        /// </summary>
        private void RefreshChartHandle(object sender, ExecutedRoutedEventArgs e)
        {
            if (!CheckUserInput())
                return;

            // Checkbox states are read here, before the delegate is built, so the delegate works
            // from plain bools rather than from the controls.
            bool bSocailInsurance=CB_SocailInsurancePension.IsChecked.Value;
            bool bAnnuityDB = CB_AnnuityDB.IsChecked.Value;
            bool bAnnuityDC=CB_AnnuityDC.IsChecked.Value;
            Action action = delegate
            {
                SetGroupData(bSocailInsurance, bAnnuityDB, bAnnuityDC);
            };
            Action action2 = RefreshChart;
            ThreadOP.Run(action, action2);
        }

        /// <summary>
        /// Does not validate by itself; SaveRetirePlanHandle calls CheckUserInput first. It returns
        /// true straight away, and the real outcome is reported later by the second delegate.
        /// </summary>
        public override bool Save(Action threadCompletedHandle)
        {
            bool bSocailInsurance = CB_SocailInsurancePension.IsChecked.Value;
            bool bAnnuityDB = CB_AnnuityDB.IsChecked.Value;
            bool bAnnuityDC = CB_AnnuityDC.IsChecked.Value;

            // isOk becomes true only if the first delegate runs to its last line, so it reflects
            // whether pushing, saving and re-snapshotting all finished.
            bool isOk = false;
            Action action = delegate
            {
                SetGroupData(bSocailInsurance, bAnnuityDB, bAnnuityDC);
                ClientData.Get().RetireGroup.SaveProject(saveName);
                // Re-snapshotting after a save makes IsModified compare against the saved state.
                CopyDataSource();
                isOk = true;
            };

            Action action2 = delegate
            {
                RefreshChart();
                // The caller's completion callback runs before the result message is shown.
                if (threadCompletedHandle != null)
                    threadCompletedHandle();

                if (isOk)
                    Common.MessageBoxShow("退休规划保存成功!", MessageBoxImage.Asterisk);
                else Common.MessageBoxShow("退休规划保存失败!", MessageBoxImage.Error);
                // Raises the client-changed command with argument 0 after every save attempt,
                // successful or not.
                CFPCommands.OnSelectedClientChangedCommand.Execute(0);
            };
            ThreadOP.Run(action, action2);
            return true;
        }

        private void RefreshChart()
        {
            // The chart type is set before Load.
            AssetChart.ChartType = PlanGroup.退休类;
            AssetChart.Load();
        }
        #endregion

        #region Adjust
        /// <summary>
        /// Guard flags: while true, the two TextChanged handlers ignore changes made by code
        /// filling the boxes.
        /// </summary>
        bool ClientFirst = true;
        bool SpouseFirst = true;
        /// <summary>
        /// With no stored plan, the boxes show profile defaults: the retire age and ExpendAdjust
        /// times 100, so 0.05 shows "5" and 0.125 shows "12.5". With a plan, age is RetireYear
        /// minus birth year (2040 − 1980 = 60), and the three stored fractions, scaled by 100, are
        /// combined by PlanOP.GetAdjust; "0" is shown when IsOK rejects the result.
        /// </summary>
        private void InitAgeAndAdjust()
        {
            ClientFirst = true;
            double home, enjoyment, bringup;
            //client
            if (_RetirePlanClient == null)
            {
                ClientAge.Text = ClientData.Get().ClientInfo.ClientRetireAge.ToString();
                ClientAdjustPer.Text = (ClientData.Get().ClientInfo.ExpendAdjust * 100).ToString("##0.##");
            }
            else
            {
                int tempNewage = _RetirePlanClient.Element("RetireYear").ToInt32() - ClientData.Get().ClientInfo.ClientBirth.Year;
                ClientAge.Text = tempNewage.ToString();

                home = _RetirePlanClient.Element("HomeAdjust").ToDouble() * 100;
                enjoyment = _RetirePlanClient.Element("EntertainmentAdjust").ToDouble() * 100;
                bringup = _RetirePlanClient.Element("BringupAdjust").ToDouble() * 100;

                var tempAdjust = PlanOP.GetAdjust(FamilyMember.Client, home, enjoyment, bringup);
                ClientAdjustPer.Text = tempAdjust.IsOK() ? tempAdjust.ToString("##0.##") : "0";
            }
            ClientFirst = false;

            SpouseFirst = true;
            if (ClientManager.HasSponse())
            {
                if (_RetirePlanSponse == null)
                {
                    // A spouse with no stored retire age shows "0".
                    SponseAge.Text = ClientData.Get().ClientInfo.SponseRetireAge.HasValue ? ClientData.Get().ClientInfo.SponseRetireAge.Value.ToString() : "0";
                    SponseAdjustPer.Text = (ClientData.Get().ClientInfo.ExpendAdjust * 100).ToString("##0.##");
                }
                else
                {
                    // When the spouse birth date is missing, 0 is subtracted, so the box shows
                    // RetireYear itself.
                    int tempNewage = _RetirePlanSponse.Element("RetireYear").ToInt32() - (ClientData.Get().ClientInfo.SponseBirth.HasValue ? ClientData.Get().ClientInfo.SponseBirth.Value.Year : 0);
                    SponseAge.Text = tempNewage.ToString();
                    home = _RetirePlanSponse.Element("HomeAdjust").ToDouble() * 100;
                    enjoyment = _RetirePlanSponse.Element("EntertainmentAdjust").ToDouble() * 100;
                    bringup = _RetirePlanSponse.Element("BringupAdjust").ToDouble() * 100;
                    var tempAdjust = PlanOP.GetAdjust(FamilyMember.Sponse, home, enjoyment, bringup);
                    SponseAdjustPer.Text = tempAdjust.IsOK() ? tempAdjust.ToString("##0.##") : "0";
                }
            }
            // Without a spouse, the spouse boxes become read-only and the spouse adjust button is
            // disabled, whatever they contain.
            SponseAge.IsReadOnly = !ClientManager.HasSponse();
            SponseAdjustPer.IsReadOnly = !ClientManager.HasSponse();
            BTN_SponseAdjustPer.IsEnabled = ClientManager.HasSponse();
            SpouseFirst = false;
        }


        #endregion



        #region Export PDF
        /// <summary>
        /// The report is built by Common.BulidSuggestReport; nothing from this page is passed to
        /// it.
        /// </summary>
        public override void ExportToPDF()
        {
            Common.BulidSuggestReport();
        }

        #endregion

        #region IsModified
        /// <summary>
        /// Each working element is copied into its snapshot so later edits to the working trees
        /// don't reach the snapshots.
        /// </summary>
        private void CopyDataSource()
        {
            _OriginalRetirePlanClient =_RetirePlanClient.Copy();
            _OriginalRetirePlanSponse = _RetirePlanSponse.Copy();

            _OriginalSocailInsuranceClient = _SocailInsuranceClient.Copy();
            _OriginalSocailInsuranceSponse = _SocailInsuranceSponse.Copy();

            _OriginalRetireAuxiliaryPlans = _RetireAuxiliaryPlans.Copy();

            _OriginalDBPlanClient = _DBPlanClient.Copy();
            _OriginalDBPlanSponse = _DBPlanSponse.Copy();

            _OriginalDCPlanClient = _DCPlanClient.Copy();
            _OriginalDCPlanSponse = _DCPlanSponse.Copy();
        }
        /// <summary>
        /// Stops checking at the first working element that differs from its snapshot; the result
        /// is true if any of the nine differ.
        /// </summary>
        private bool CheckIsModified()
        {
            bool result = !_RetirePlanClient.EqualsEx(_OriginalRetirePlanClient);
            if (!result)
                result = !_RetirePlanSponse.EqualsEx(_OriginalRetirePlanSponse);

            if (!result)
                result = !_SocailInsuranceClient.EqualsEx(_OriginalSocailInsuranceClient);

            if (!result)
                result = !_SocailInsuranceSponse.EqualsEx(_OriginalSocailInsuranceSponse);

            if (!result)
                result = !_DBPlanClient.EqualsEx(_OriginalDBPlanClient);

            if (!result)
                result = !_DBPlanSponse.EqualsEx(_OriginalDBPlanSponse);

            if (!result)
                result = !_DCPlanClient.EqualsEx(_OriginalDCPlanClient);

            if (!result)
                result = !_DCPlanSponse.EqualsEx(_OriginalDCPlanSponse);

            if (!result)
                result = !_RetireAuxiliaryPlans.EqualsEx(_OriginalRetireAuxiliaryPlans);

            return result;
        }

        /// <summary>
        /// Restores every working element from its snapshot, then pushes them to the group using
        /// the current checkbox states. The text boxes and checkboxes are not reset here, and no UI
        /// delegate follows.
        /// </summary>
        public override void Cancel()
        {
            _RetirePlanClient = _OriginalRetirePlanClient.Copy();
            _RetirePlanSponse = _OriginalRetirePlanSponse.Copy();

            _SocailInsuranceClient = _OriginalSocailInsuranceClient.Copy();
            _SocailInsuranceSponse = _OriginalSocailInsuranceSponse.Copy();

            _DBPlanClient = _OriginalDBPlanClient.Copy();
            _DBPlanSponse = _OriginalDBPlanSponse.Copy();

            _DCPlanClient = _OriginalDCPlanClient.Copy();
            _DCPlanSponse = _OriginalDCPlanSponse.Copy();

            _RetireAuxiliaryPlans = _OriginalRetireAuxiliaryPlans.Copy();

            bool bSocailInsurance = CB_SocailInsurancePension.IsChecked.Value;
            bool bAnnuityDB = CB_AnnuityDB.IsChecked.Value;
            bool bAnnuityDC = CB_AnnuityDC.IsChecked.Value;
            Action action = delegate
            {
                SetGroupData(bSocailInsurance, bAnnuityDB, bAnnuityDC);
            };

            ThreadOP.Run(action, null);
        }
        #endregion

        #region SocailInsurance
        /// <summary>
        /// WPF toggles the checkbox before Click is raised, so IsChecked is already the new state.
        /// Unchecking empties both members' elements at once. Checking opens the dialog on copies;
        /// a cancelled dialog unchecks the box again and leaves the working elements unchanged.
        /// </summary>
        private void CB_SocailInsurancePension_Click(object sender, RoutedEventArgs e)
        {
            bool bOk = CB_SocailInsurancePension.IsChecked.Value;
            if (!bOk)
            {
                _SocailInsuranceClient = new XElement("SocailInsurancePlan");
                _SocailInsuranceSponse = new XElement("SocailInsurancePlan");
                return;
            }

            var dlg = new SocailInsuranceDlg();
            dlg.DlgResultClient = _SocailInsuranceClient.Copy();
            dlg.DlgResultSponse = _SocailInsuranceSponse.Copy();
            bOk = Common.ShowDialog(dlg);
            CB_SocailInsurancePension.IsChecked = bOk;
            if (bOk)
            {
                _SocailInsuranceClient = dlg.DlgResultClient.Copy();
                _SocailInsuranceSponse = dlg.DlgResultSponse.Copy();
            }
        }

        /// <summary>
        /// Edits the plan without going through the toggle. A cancelled dialog changes nothing, and
        /// OK both stores the results and checks the box.
        /// </summary>
        private void TB_SocailInsurancePension_Click(object sender, RoutedEventArgs e)
        {
            SocailInsuranceDlg dlg = new SocailInsuranceDlg();
            dlg.DlgResultClient = _SocailInsuranceClient.Copy();
            dlg.DlgResultSponse = _SocailInsuranceSponse.Copy();
            bool bOk = Common.ShowDialog(dlg);
            if (bOk)
            {
                _SocailInsuranceClient = dlg.DlgResultClient.Copy();
                _SocailInsuranceSponse = dlg.DlgResultSponse.Copy();
                CB_SocailInsurancePension.IsChecked = bOk;
            }
        }
        #endregion

        #region AnnuityDB

        /// <summary>
        /// Same flow as the social insurance checkbox, applied to the DB elements and
        /// AuxiliaryDbDlg.
        /// </summary>
        private void CB_AnnuityDB_Click(object sender, RoutedEventArgs e)
        {
            bool bOk = CB_AnnuityDB.IsChecked.Value;
            if (!bOk)
            {
                _DBPlanClient = new XElement("DBPlan");
                _DBPlanSponse = new XElement("DBPlan");
                return;
            }

            var dlg = new AuxiliaryDbDlg();
            dlg.DlgResultClient = _DBPlanClient.Copy();
            dlg.DlgResultSponse = _DBPlanSponse.Copy();
            bOk = Common.ShowDialog(dlg);
            CB_AnnuityDB.IsChecked = bOk;
            if (bOk)
            {
                _DBPlanClient = dlg.DlgResultClient.Copy();
                _DBPlanSponse = dlg.DlgResultSponse.Copy();
            }
        }

        /// <summary>
        /// DB counterpart of the social insurance edit handler; the checkbox is only changed on OK.
        /// </summary>
        private void TB_AnnuityDB_Click(object sender, RoutedEventArgs e)
        {
            AuxiliaryDbDlg dlg = new AuxiliaryDbDlg();
            dlg.DlgResultClient = _DBPlanClient.Copy();
            dlg.DlgResultSponse = _DBPlanSponse.Copy();
            bool bOk = Common.ShowDialog(dlg);
            if (bOk)
            {
                _DBPlanClient = dlg.DlgResultClient.Copy();
                _DBPlanSponse = dlg.DlgResultSponse.Copy();
                CB_AnnuityDB.IsChecked = bOk;
            }
        }

        #endregion

        #region AnnuityDC
        /// <summary>
        /// Same flow as the other two checkboxes, applied to the DC elements and AuxiliaryDlg.
        /// </summary>
        private void CB_AnnuityDC_Click(object sender, RoutedEventArgs e)
        {
            bool bOk = CB_AnnuityDC.IsChecked.Value;
            if (!bOk)
            {
                _DCPlanClient = new XElement("DCPlan");
                _DCPlanSponse = new XElement("DCPlan");
                return;
            }

            var dlg = new AuxiliaryDlg();
            dlg.DlgResultClient = _DCPlanClient.Copy();
            dlg.DlgResultSponse = _DCPlanSponse.Copy();
            bOk = Common.ShowDialog(dlg);
            CB_AnnuityDC.IsChecked = bOk;
            if (bOk)
            {
                _DCPlanClient = dlg.DlgResultClient.Copy();
                _DCPlanSponse = dlg.DlgResultSponse.Copy();
            }
        }

        /// <summary>
        /// DC counterpart of the edit handlers; cancelling leaves both data and checkbox unchanged.
        /// </summary>
        private void TB_AnnuityDC_Click(object sender, RoutedEventArgs e)
        {
            AuxiliaryDlg dlg = new AuxiliaryDlg();
            dlg.DlgResultClient = _DCPlanClient.Copy();
            dlg.DlgResultSponse = _DCPlanSponse.Copy();
            bool bOk = Common.ShowDialog(dlg);
            if (bOk)
            {
                _DCPlanClient = dlg.DlgResultClient.Copy();
                _DCPlanSponse = dlg.DlgResultSponse.Copy();
                CB_AnnuityDC.IsChecked = bOk;
            }
        }

        #endregion

        #region Common
        /// <summary>
        /// Rejects, and shows the box's tip for, a retire age below 1 (the -1 passed to ToInt32 is
        /// its fallback) or below the member's current age. Current age is a plain year difference,
        /// so someone born 1980 is 44 in 2024 and a retire age of 40 fails. The spouse is checked
        /// only when one exists.
        /// </summary>
        private bool CheckUserInput()
        {
            int retireage = ClientAge.Text.TryTrim().ToInt32(-1);
            if (retireage < 1)
            {
                ClientAge.ShowTips();
                return false;
            }

            var clientage = DateTime.Now.Year - ClientData.Get().ClientInfo.ClientBirth.Year;
            var workyear = ClientData.Get().ClientInfo.ClientWorkYears.HasValue ? (int?)ClientData.Get().ClientInfo.ClientWorkYears.Value : null;
            if (retireage < clientage || (workyear.HasValue && retireage < (DateTime.Now.Year - workyear.Value)))
            {
                ClientAge.ShowTips();
                return false;
            }

            if (ClientManager.HasSponse())
            {
                retireage = SponseAge.Text.TryTrim().ToInt32(-1);
                if (retireage < 1)
                {
                    SponseAge.ShowTips();
                    return false;
                }

                // A spouse with no birth date counts as age 0, so only the lower bound of 1
                // applies.
                var spouseAge = ClientData.Get().ClientInfo.SponseBirth.HasValue ? DateTime.Now.Year - ClientData.Get().ClientInfo.SponseBirth.Value.Year : 0;
                workyear = ClientData.Get().ClientInfo.SponseWorkYears.HasValue ? (int?)ClientData.Get().ClientInfo.SponseWorkYears.Value : null;
                if (retireage < spouseAge || (workyear.HasValue && retireage < (DateTime.Now.Year - workyear.Value)))
                {
                    SponseAge.ShowTips();
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Turns the typed age into a year (60 + birth year 1980 = 2040) and the percent into a
        /// fraction ("5" → 0.05). The same fraction goes into all three adjust elements, replacing
        /// any separate values they held. The plan is created on first edit.
        /// </summary>
        private void ClientRetireChange(object sender, TextChangedEventArgs e)
        {
            if (ClientFirst)
                return;

            var newage = ClientAge.Text.ToInt32() + ClientData.Get().ClientInfo.ClientBirth.Year;
            var clientAdjustPer = ClientAdjustPer.Text.ToDouble();
            if (_RetirePlanClient == null)
                _RetirePlanClient = new XElement("RetirePlan");

            _RetirePlanClient.SetElementValue("RetireYear", newage);
            _RetirePlanClient.SetElementValue("HomeAdjust", clientAdjustPer / 100);
            _RetirePlanClient.SetElementValue("EntertainmentAdjust", clientAdjustPer / 100);
            _RetirePlanClient.SetElementValue("BringupAdjust", clientAdjustPer / 100);
        }

        private void SponseRetireChange(object sender, TextChangedEventArgs e)
        {
            if (SpouseFirst)
                return;

            // Without a spouse birth date no year can be derived, so the edit is refused with a
            // message and the plan is left untouched.
            if (!ClientData.Get().ClientInfo.SponseBirth.HasValue)
            {
                Common.MessageBoxShow("配偶的出生日期不全，请先补齐");
                return;
            }
            var newage = SponseAge.Text.ToInt32() + ClientData.Get().ClientInfo.SponseBirth.Value.Year;
            var sponseAdjustPer = SponseAdjustPer.Text.ToDouble();
            if (_RetirePlanSponse == null)
                _RetirePlanSponse = new XElement("RetirePlan");
            _RetirePlanSponse.SetElementValue("RetireYear", newage);
            _RetirePlanSponse.SetElementValue("HomeAdjust", sponseAdjustPer / 100);
            _RetirePlanSponse.SetElementValue("EntertainmentAdjust", sponseAdjustPer / 100);
            _RetirePlanSponse.SetElementValue("BringupAdjust", sponseAdjustPer / 100);
        }

        private void BTN_ClientAdjustPer_Click(object sender, RoutedEventArgs e)
        {
            // With no stored plan, the dialog gets a temporary element built from the profile's
            // ExpendAdjust; it is not kept in _RetirePlanClient.
            var retireplan = _RetirePlanClient;
            if (retireplan == null)
                retireplan = new XElement("RetirePlan", new XElement("HomeAdjust", ClientData.Get().ClientInfo.ExpendAdjust),
                    new XElement("EntertainmentAdjust", ClientData.Get().ClientInfo.ExpendAdjust), new XElement("BringupAdjust", ClientData.Get().ClientInfo.ExpendAdjust));

            AdjustPer(retireplan, ClientAdjustPer, FamilyMember.Client);
        }

        private void BTN_SponseAdjustPer_Click(object sender, RoutedEventArgs e)
        {
            // Same fallback for the spouse; only the text box is written by this handler.
            var retireplan = _RetirePlanSponse;
            if (retireplan == null)
                retireplan = new XElement("RetirePlan", new XElement("HomeAdjust", ClientData.Get().ClientInfo.ExpendAdjust),
                    new XElement("EntertainmentAdjust", ClientData.Get().ClientInfo.ExpendAdjust),
                    new XElement("BringupAdjust", ClientData.Get().ClientInfo.ExpendAdjust));

            AdjustPer(retireplan, SponseAdjustPer, FamilyMember.Sponse);
        }

        /// <summary>
        /// Loads the dialog with the given element and member. On OK only the text box is set,
        /// formatted like the page's other percent values, so 12.5 shows "12.5".
        /// </summary>
        private void AdjustPer(XElement eleAdjust, TextBox txt, FamilyMember member)
        {
            AdjustDlg dlg = new AdjustDlg();
            dlg.ClientType = member;
            dlg.Load(eleAdjust);

            if (Common.ShowDialog(dlg))
            {
                txt.Text = dlg.AdjustPercent.ToString("##0.##");
            }
        }



        #endregion


        #region Row2------OtherObjects
        /// <summary>
        /// Passing null makes UpdateRetire add a new item instead of editing one.
        /// </summary>
        private void BTN_AddObject_Click(object sender, RoutedEventArgs e)
        {
            UpdateRetire(null);
        }

        /// <summary>
        /// Only the first selected item is edited; non-XElement selections are ignored.
        /// </summary>
        private void BTN_EditObject_Click(object sender, RoutedEventArgs e)
        {
            int recipientCount = OtherObjectList.SelectedItems.Count;
            if (recipientCount <= 0)
                return;

            var ele = OtherObjectList.SelectedItems[0] as XElement;
            if (ele == null)
                return;

            UpdateRetire(ele);
        }

        /// <summary>
        /// Editing inserts the dialog's element before the old one and then removes the old one, so
        /// the item keeps its position in the list. New items go to the front of the container, and
        /// a cancelled dialog changes nothing.
        /// </summary>
        private void UpdateRetire(XElement el)
        {
            RetirePlanAddObjectDlg dlg = new RetirePlanAddObjectDlg();
            dlg.Load(el);
            bool result = Common.ShowDialog(dlg);
            if (!result)
                return;

            if (el != null)
            {
                el.AddBeforeSelf(dlg.DataElement);
                el.Remove();
            }
            else
            {
                _RetireAuxiliaryPlans.AddFirst(dlg.DataElement);
            }
        }

        /// <summary>
        /// Deletes every selected element from its parent, from the last selected index down to 0.
        /// If the selection shrinks as items leave the list, lower indexes still point at items not
        /// yet removed.
        /// </summary>
        private void BTN_Cancel(object sender, RoutedEventArgs e)
        {
            int recipientCount = OtherObjectList.SelectedItems.Count;
            if (recipientCount < 1)
                return;

            for (int i = recipientCount - 1; i >= 0; i--)
            {
                var ele = OtherObjectList.SelectedItems[i] as XElement;
                if (ele != null)
                    ele.Remove();
            }
        }
        #endregion

    }
}
