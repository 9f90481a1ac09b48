/*
 * Code-behind for an education-planning page. It keeps two XML caches: _PlanStudies holds
 * further-study records for the client and spouse, and _ChildEdu holds one record per child.
 * InitData builds both from ClientData's EducationGroup on a worker thread, and RenderCtl then
 * shows them in six fixed child grids, a study list and the EduFee panel. Edits stay in the caches
 * until RefreshChartLocalData or Save writes them back through SaveDataLocal, runs
 * ClientData.DoCalc and redraws the charts. Child birth years are checked before every write-back,
 * and Cancel and IsModified depend on the backups that BackUpCach takes after Load or Save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;

using CFP.Commands;
using CFP.Infrastructure;
using CFP.Modules.ParamSetting;
using CFP.Utils;
using Dratezo.Business;
using Dratezo.Tools;
using Dratezo.Tools.DataDictionary;
using MessageBox = System.Windows.MessageBox;

namespace CFP.Modules.EducationPlan
{
    // Interaction logic for MainPage.xaml
    public partial class MainPage : CustomCtl, IClientView
    {
        public MainPage()
        {
            InitializeComponent();
            InitializeCombox();
            BindCommand();
        }

        #region Cache Xml Data

        /// <summary>
        /// Working caches bound to the UI; edits made in the grids and the study list change these
        /// elements directly.
        /// </summary>
        XElement _PlanStudies;
        XElement _ChildEdu;
        /// <summary>
        /// Snapshots taken by BackUpCach; IsModified compares against them and Cancel restores from
        /// them, so they stay null until RenderCtl or a successful Save has run.
        /// </summary>
        XElement _planBackup;
        XElement _childBackup;
        XElement _eduFeeBackup;
        #endregion
        #region  CommandBind

        /// <summary>
        /// Fills each of the six child grids: the Setp0 combo gets EducationPhase values and Setp1
        /// to Setp7 get EducationType values. Controls that FindName cannot locate are skipped
        /// without error.
        /// </summary>
        private void InitializeCombox()
        {
            for (int i = 1; i < 7; i++)
            {
                string controlName = string.Format("Child{0}Grid", i);
                Grid childGrid = EducationPlanInfoGrid.FindName(controlName) as Grid;
                if (childGrid != null)
                {
                    controlName = string.Format("Education{0}Setp0", i);
                    ComboBox phase = childGrid.FindName(controlName) as ComboBox;
                    if (phase != null)
                    {
                        ComboBoxOP.BindComboBoxItems(typeof(EducationPhase), phase);
                    }

                    for (int j = 1; j < 8; j++)
                    {
                        ComboBox junior = childGrid.FindName(string.Format("Education{0}Setp{1}", i, j)) as ComboBox;
                        if (junior != null)
                        {
                            ComboBoxOP.BindComboBoxItems(typeof(EducationType), junior);
                            // Only Setp1 to Setp3 lose the first item that BindComboBoxItems
                            // added; the later stages keep the full list.
                            if (j < 4)
                            {
                                junior.Items.RemoveAt(0);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Save and refresh both validate birth years before doing anything. The PDF binding has no
        /// CanExecute handler, unlike the other two.
        /// </summary>
        private void BindCommand()
        {
            //保存命令
            CommandBinding saveBinding = new CommandBinding(ClientCommands.SaveClientCommand);
            saveBinding.Executed += (c, e) =>
            {
                bool isWrong = ValidationChildBirthYear();
                if (isWrong)
                {
                    return;
                }
                // saveName is passed by reference, so SaveAction can replace the name that Save
                // later hands to SaveProject; Save itself repeats the birth-year check.
                Common.SaveAction(Save, "教育规划", ref saveName);
            };
            saveBinding.CanExecute += CmdCanExecute;
            CommandBindings.Add(saveBinding);

            //学费Chart刷新
            CommandBinding chartFreshBinding = new CommandBinding(PlanCommands.RefreshCommand);
            chartFreshBinding.Executed += (c, e) =>
                                              {
                                                  RefreshChartLocalData(null);
                                              };
            chartFreshBinding.CanExecute += CmdCanExecute;
            CommandBindings.Add(chartFreshBinding);

            //生成PDF
            CommandBinding generatePDFbinding = new CommandBinding(PlanCommands.GeneratePlanReport);
            generatePDFbinding.Executed += (c, e) =>
                                               {
                                                   ExportToPDF();
                                               };
            CommandBindings.Add(generatePDFbinding);
        }
        /// <summary>
        /// Shared by the save and refresh bindings, which makes them always enabled.
        /// </summary>
        private void CmdCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        #endregion

        #region IClientView Interface
        /// <summary>
        /// The default project name is the prefix followed by a 14-digit timestamp taken when the
        /// page is constructed, so it does not change between saves unless SaveAction replaces it.
        /// </summary>
        public string saveName = "教育规划" + DateTime.Now.ToString("yyyyMMddHHmmss");
        public ViewNames ViewName
        {
            get
            {
                return ViewNames.EducationPlan;
            }
        }
        /// <summary>
        /// Checks the study list, then the child records, then the fee panel's own flag, and stops
        /// at the first difference. Fee nodes under _ChildEdu never count, because BackUpCach
        /// strips them before copying.
        /// </summary>
        public bool IsModified
        {
            get 
            { 
                bool isModified = !VeldedexExtension.EqualsEx(_PlanStudies, _planBackup);//学生深造情况是否被修改

                if (!isModified)//子女教育情况是否被修改
                {
                    isModified = !VeldedexExtension.EqualsEx(_ChildEdu, _childBackup);
                }

                if (!isModified)//教育基金是否被修改
                {
                    isModified = EduFee.IsChanged;
                }

                return isModified;
            }
        }
        public Guid CurrentClientID { get; set; }
        /// <summary>
        /// InitData runs on the worker and RenderCtl runs afterwards on the UI thread. The notice
        /// appears once per load when reconciliation changed any child record, and the flag is then
        /// cleared.
        /// </summary>
        public void Load()
        {
            Action uiAction = () =>
            {
                RenderCtl();

                if (bNeedReset)
                {
                    Common.MessageBoxShow("基本信息里的子女信息有变动,\r\n系统自动对教育规划作了相应更改.\r\n请核对后保存!");
                    bNeedReset = false;
                }
            };

            ThreadOP.Run(InitData, uiAction);
        }

        /// <summary>
        /// Writes both backup caches and a copy of the fee backup into the group with isRestore
        /// set, then recalculates. The on-screen caches themselves are not rebuilt here.
        /// </summary>
        public void Cancel()
        {
            Action uiAction = () =>
            {
                SaveDataLocal(_eduFeeBackup.Copy(), true);
                ClientData.DoCalc();
            };
            ThreadOP.Run(uiAction, (Action)null);
        }
        /// <summary>
        /// Returns false only when the birth-year check fails. Otherwise it returns true at once,
        /// before the worker finishes, and the real outcome reaches the user through the message
        /// box and threadCompletedHandle.
        /// </summary>
        public bool Save(Action threadCompletedHandle)
        {
            bool isWrong = ValidationChildBirthYear();
            if (isWrong)
            {///当某个子女的出生年份小于当前年份时,返回不做任何处理
                return false;
            }

            XElement parm = null;
            if (EduFee != null)
            {
                // The fee parameters are copied on the UI thread before the worker starts, so
                // later edits in the panel do not leak into this save.
                parm = EduFee.ParamData.Copy();
            }

            bool isOk = false;
            Action threadMethod = () =>
            {
                SaveDataLocal(parm, false);//保存数据对象
                ClientData.DoCalc();        //计算
                ((BusinessPlanGroup)ClientData.Get().EducationGroup).SaveProject(saveName);
                // isOk is set only as the worker's last step. If the UI step runs without the
                // worker having reached this line, it reports failure.
                isOk = true;
            };
            Action uiMethod = () =>
            {
                if (isOk)
                {
                    // After a successful save the backups are retaken and EduFee's change flag is
                    // reset, so IsModified returns false until the next edit.
                    BackUpCach();
                    EduFee.Backup();
                    RefreshChartData();
                    Common.MessageBoxShow("教育规划保存成功!", MessageBoxImage.Information);
                    CFPCommands.OnSelectedClientChangedCommand.Execute(0);
                }
                else
                {
                    Common.MessageBoxShow("保存失败,请检查网络连接是否正常!", MessageBoxImage.Error);
                }

                // Called on both success and failure, so the caller is always told that the
                // background work is over.
                if (threadCompletedHandle != null)
                {
                    threadCompletedHandle();
                }
            };

            ThreadOP.Run(threadMethod, uiMethod);
            return true;
        }
        /// <summary>
        /// Focus goes to the add-child button when it is visible, otherwise to the first child's
        /// birth box.
        /// </summary>
        public void ResetFocus()
        {
            if (BtnAddChild.Visibility == Visibility.Visible)
            {
                BtnAddChild.Focus();
                return;
            }

            Child1_Birth.Focus();
        }
        public void ExportToPDF()
        {
            CFP.Utils.Common.BulidSuggestReport();
        }
        public void ExportToExcel()
        {

        }
        #endregion

        #region  Main Function
        /// <summary>
        /// Set whenever a default child record is created or a saved one is dropped; RenderCtl then
        /// writes the caches back and recalculates straight away.
        /// </summary>
        private bool bNeedRefresh;   //标记是否需子女还需添加信息(比如大学学费计算前提是需要中小学信息存在)
        private bool bNeedReset;     //标记子女的状态是否做了变更

        /// <summary>
        /// Runs on the worker thread. Both flags are cleared first so that only this load's
        /// reconciliation can set them again.
        /// </summary>
        private void InitData()
        {
            bNeedReset = false; bNeedRefresh = false;
            InitializationChildEdu();
            LoadEduStudies();

            CurrentClientID = GlobalDataInstance.Instance.CurrentClientID;
        }
        /// <summary>
        /// The backups are taken after the grids and fee panel are built from the reconciled data,
        /// so records that reconciliation regenerated do not count as modifications.
        /// </summary>
        private void RenderCtl()
        {
            CreateChildEducation();//按导入的数据显示子女教育界面
            CreateEduFee();        //创建教育基金数据

            BackUpCach();          //备份一下数据

            EduCationList.DataContext = _PlanStudies;

            // Pushes records that reconciliation added or removed into the group and recalculates,
            // so the charts drawn next match what the grids show.
            if (bNeedRefresh)
            {
                XElement parm = null;
                if (EduFee != null)
                {
                    parm = EduFee.ParamData.Copy();
                }
                SaveDataLocal(parm, false);
                ClientData.DoCalc();
                bNeedRefresh = false;
            }

            RefreshChartData();
        }
        /// <summary>
        /// Returns all six child panels to a hidden state, with read-only birth boxes, hidden
        /// delete buttons and no DataContext. CreateChildEducation then re-enables only what
        /// applies.
        /// </summary>
        private void ResetControlStatus()
        {
            Child1_Birth.IsReadOnly = Child2_Birth.IsReadOnly = Child3_Birth.IsReadOnly =
                                                                                             Child4_Birth.IsReadOnly = Child5_Birth.IsReadOnly = Child6_Birth.IsReadOnly = true;
            EduFeeDetail.IsExpanded = false;
            Child1_Delete.Visibility = Child2_Delete.Visibility = Child3_Delete.Visibility = Child4_Delete.Visibility =
                Child5_Delete.Visibility = Child6_Delete.Visibility = Visibility.Collapsed;
            AddChildField.Visibility = Visibility.Collapsed;

            Child1Grid.Visibility = Visibility.Collapsed;
            Child1Grid.DataContext = null;
            Child2Grid.Visibility = Visibility.Collapsed;
            Child2Grid.DataContext = null;
            Child3Grid.Visibility = Visibility.Collapsed;
            Child3Grid.DataContext = null;
            Child4Grid.Visibility = Visibility.Collapsed;
            Child4Grid.DataContext = null;
            Child5Grid.Visibility = Visibility.Collapsed;
            Child5Grid.DataContext = null;
            Child6Grid.Visibility = Visibility.Collapsed;
            Child6Grid.DataContext = null;
        }
        /// <summary>
        /// When the client has no EducationGroup, the panel loads the fee data of a fresh empty
        /// group.
        /// </summary>
        private void CreateEduFee()
        {
            EducationGroup group = ClientData.Get().EducationGroup;
            if (group == null)
                group = new EducationGroup();

            EduFee.Load(group.EducationFee);
        }

        /// <summary>
        /// Removes EducationFee nodes from the live _ChildEdu cache itself, not only from the copy,
        /// before snapshotting all three sources.
        /// </summary>
        private void BackUpCach()
        {
            _planBackup = VeldedexExtension.Copy(_PlanStudies);
            if (_ChildEdu != null)
            {
                _ChildEdu.Descendants("EducationFee").Remove();
            }
            _childBackup = VeldedexExtension.Copy(_ChildEdu);
            _eduFeeBackup = VeldedexExtension.Copy(EduFee.ParamData);
        }
        private void RefreshChartData()
        {
            ChildEduFeeChart.RefreshData();
            AssetChart.Load();
        }
        /// <summary>
        /// Writes the client's studies, then the spouse's, then the child records and fee
        /// parameters into the EducationGroup. With isRestore set, the data comes from the backups
        /// instead of the live caches.
        /// </summary>
        private void SaveDataLocal(XElement parm, bool isRestore)
        {
            EducationGroup group = ClientData.Get().EducationGroup;
            if (group == null)
                group = new EducationGroup();

            //更正当前数据显示数据到对象
            SaveFurtherData(group, FamilyMember.Client, isRestore);
            SaveFurtherData(group, FamilyMember.Sponse, isRestore);
            SaveChildEducation(group, isRestore, parm);
        }
        /// <summary>
        /// Validates first, copies the fee parameters on the UI thread, then writes back and
        /// recalculates on the worker. The optional action runs on the UI thread before the charts
        /// refresh. If validation fails, the action is skipped too, so a child just added to or
        /// removed from the cache is not redrawn.
        /// </summary>
        private void RefreshChartLocalData(Action action)
        {
            //当某个子女的出生年份小于当前年份时,返回不做任何处理
            bool isWrong = ValidationChildBirthYear();
            if (isWrong)
                return;

            XElement parm = null;
            if (EduFee != null)
            {
                parm = EduFee.ParamData.Copy();
            }

            Action threadMethod = () =>
            {
                SaveDataLocal(parm, false);//保存数据对象
                ClientData.DoCalc();        //计算

            };
            Action uiMethod = () =>
            {
                if (action != null)
                {
                    action();
                }
                RefreshChartData();
            };

            ThreadOP.Run(threadMethod, uiMethod);
        }

        /// <summary>
        /// Only editable birth boxes are checked, meaning those of children without a computed age.
        /// In year Y, a box holding Y-1 fails and Y or later passes. The scan stops at the first
        /// failing box and shows its tip.
        /// </summary>
        private bool ValidationChildBirthYear()
        {
            bool isWrong = false;
            const string childBirthNameFormart = "Child{0}_Birth";
            int year = DateTime.Now.Year;
            for (int i = 1; i < 7; i++)
            {
                string birthName = string.Format(childBirthNameFormart, i);
                TextBox txtbox = EducationPlanInfoGrid.FindName(birthName) as TextBox;
                if (txtbox != null && !txtbox.IsReadOnly)
                {
                    isWrong = year > txtbox.Text.ToInt32();
                    if (isWrong)
                    {
                        txtbox.ShowTips();
                        break;
                    }
                }
            }

            return isWrong;
        }
        private void LoadBackup()
        {

        }
        /// <summary>
        /// Every child slot is cleared first so that deleted or renumbered children do not linger
        /// in the group. Each record is then stored under its Type, and records whose Type reads as
        /// None are skipped.
        /// </summary>
        private void SaveChildEducation(EducationGroup group, bool isRestore, XElement parm)
        {
            XElement educations = isRestore ? _childBackup.Copy() : _ChildEdu.Copy();

            ClearChildEducation(group);
            if (!educations.HasElement("ChildEducation"))
                return;
            var childs = educations.Elements("ChildEducation");
            foreach (var one in childs)
            {
                FamilyMember member = one.Element("Type").ToEnum(FamilyMember.None);
                if (member != FamilyMember.None)
                {
                    group.SetChildEducation(member, one);
                }
            }

            group.EducationFee = parm;
        }

        /// <summary>
        /// Every enum value whose number is at least Child1's receives an empty ChildEducation
        /// element. This relies on the child members coming last in FamilyMember.
        /// </summary>
        private void ClearChildEducation(EducationGroup group)
        {
            if (group == null) return;
            FamilyMember[] members = Enum.GetValues(typeof(FamilyMember)) as FamilyMember[];
            if (members == null) return;
            int start = (int)FamilyMember.Child1;
            foreach (var one in members)
            {
                if ((int)one >= start)
                {
                    group.SetChildEducation(one, new XElement("ChildEducation"));
                }
            }
        }
        /// <summary>
        /// Selects the records tagged with the given member; a missing or unreadable Type counts as
        /// Client. Each record is copied and its Type tag removed, so the group receives records
        /// without the tag that AddToStudyList added.
        /// </summary>
        private void SaveFurtherData(EducationGroup group, FamilyMember member, bool isRestore)
        {
            XElement data = isRestore ? _planBackup : _PlanStudies;
            var students = from el in data.Elements("FurtherStudy")
                           where el.Element("Type").ToEnum(FamilyMember.Client) == member
                           select el;

            XElement furtherStudies = new XElement("FurtherStudies");
            foreach (XElement one in students)
            {
                XElement newone = new XElement(one);
                XElement type = newone.Element("Type");
                type.Remove();
                furtherStudies.Add(newone);
            }

            group.SetStudy(member, furtherStudies);
        }
        #endregion
        /// <summary>
        /// Rebuilds the child cache from scratch by reconciling every enum value. AddChlidEducation
        /// ignores values below Child1.
        /// </summary>
        internal void InitializationChildEdu()
        {
            this._ChildEdu = new XElement("ChildEducations");

            FamilyMember[] members = Enum.GetValues(typeof(FamilyMember)) as FamilyMember[];
            if (members == null) return;
            int start = (int)FamilyMember.Child1;
            foreach (var one in members)
            {
                AddChlidEducation(one, start);
            }
        }
        /// <summary>
        /// Looks for the first hidden child grid. When all six are visible, the loop leaves i at 7
        /// and the range check rejects the result. The new record starts with age 0 and default
        /// stages.
        /// </summary>
        private void AddChildEdu(object sender, RoutedEventArgs e)
        {
            int i = 1;
            const string controlName = "Child{0}Grid";
            for (; i < 7; i++)
            {
                string name = string.Format(controlName, i);
                Grid grid = EducationPlanInfoGrid.FindName(name) as Grid;
                if (grid != null && grid.Visibility == Visibility.Collapsed)
                {
                    break;
                }
            }

            string childname = string.Format("Child{0}", i);
            FamilyMember member = childname.ToEnum(FamilyMember.None);
            if (member < FamilyMember.Child1 || member > FamilyMember.Child6)
                return;

            XElement childElement = GetDefaultChlidEducation(member, 0);
            _ChildEdu.Add(childElement);

            RefreshChartLocalData(CreateChildEducation);
        }
        /// <summary>
        /// The member is taken from the first six characters of the button name, so "Child3_Delete"
        /// gives Child3. After removal, later children without a computed age are moved down into
        /// the freed slots.
        /// </summary>
        private void DeleteChild(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (btn == null) return;

            string name = btn.Name.Substring(0, 6);
            FamilyMember member = name.ToEnum(FamilyMember.None);

            _ChildEdu.Elements("ChildEducation").Where(child => child.Element("Type").ToEnum<FamilyMember>() == member).Remove();
            bool result = ValidationChildChanged(member);
            if (result)
            {
                Common.MessageBoxShow("已删除子女信息后有其他子女信息,\r\n系统自动将子女信息补位.\r\n请核对后保存!");
            }
            RefreshChartLocalData(CreateChildEducation);
        }
        /// <summary>
        /// Closes the gap left by a deleted child. Children with a positive computed age keep their
        /// slot, which comes from basic info. Records without an age are renumbered into nextSlot,
        /// skipping slots held by kept children. Example, deleting Child2: if Child3 has an age it
        /// stays, Child4 becomes Child2, and Child5 skips the kept Child3 and becomes Child4.
        /// Deleting Child6 returns false at once.
        /// </summary>
        private bool ValidationChildChanged(FamilyMember member)
        {
            bool result = false;
            if (member < FamilyMember.Child1 || member > FamilyMember.Child5)
                return result;

            FamilyMember nextSlot = member;
            List<FamilyMember> keptMembers = new List<FamilyMember>();
            for (; member <= FamilyMember.Child6; member++)
            {
                // SingleOrDefault throws if two records share the same Type.
                XElement el = _ChildEdu.Elements("ChildEducation").SingleOrDefault(item => item.Element("Type").ToEnum<FamilyMember>() == member);
                if (el != null)
                {
                    int age = EducationGroup.GetChildAge(member);
                    if (age > 0)
                    {
                        keptMembers.Add(member);
                        continue;
                    }
                    while (keptMembers.Contains(nextSlot))
                    {
                        keptMembers.Remove(nextSlot);
                        nextSlot++;
                    }
                    el.SetElementValue("Type", nextSlot.ToString());
                    nextSlot++;
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Reconciles a saved record with the age computed from basic info. A record that has an
        /// age in the saved data but none now is dropped. A record with the same age, or with no
        /// age in either, is kept and its Type restamped. A changed age gives a fresh default
        /// record. With no saved record, only a child with an age gets a default. An empty
        /// ChildEducation element counts as no record.
        /// </summary>
        private void AddChlidEducation(FamilyMember member, int start)
        {
            if ((int)member < start)
            {
                return;
            }

            int childAge = EducationGroup.GetChildAge(member);
            bool valid = childAge > 0;

            XElement savedEducation = ClientData.Get().EducationGroup.GetChildEducation(member);
            bool hasSavedRecord = savedEducation != null && savedEducation.HasElements;

            int savedChildAge = -1;
            if (savedEducation != null)
            {
                savedChildAge = savedEducation.Element("Age").ToInt32();
            }
            // With no saved record, savedChildAge stays at -1, so dead is true.
            bool dead = savedChildAge <= 0;

            if (hasSavedRecord)
            {
                if (!valid && !dead)
                {
                    savedEducation = null;
                    bNeedRefresh = true;
                    bNeedReset = true;
                }
                else if ((valid && childAge == savedChildAge) || (!valid && dead != false))
                {
                    savedEducation.SetElementValue("Type", member.ToString());
                }
                else if (valid && childAge != savedChildAge)
                { //年龄变化
                    savedEducation = GetDefaultChlidEducation(member, childAge);
                    bNeedReset = true;
                }
            }
            else if (valid)
            {
                savedEducation = GetDefaultChlidEducation(member, childAge);
                bNeedReset = true;
            }

            if (savedEducation != null && savedEducation.HasElements)
                _ChildEdu.Add(savedEducation);
        }

        /// <summary>
        /// Builds a record with fixed default stages and the phase reported by
        /// GetChildCurrentPhase. It also sets bNeedRefresh, which InitData clears at the start of
        /// the next load.
        /// </summary>
        private XElement GetDefaultChlidEducation(FamilyMember member, int age)
        {
            EducationPhase phase = EducationGroup.GetChildCurrentPhase(member);

            XElement eduEducation = new XElement("ChildEducation",
                new XElement("Type", member.ToString()),
                new XElement("Age", age.ToString()),
                new XElement("CurrentPhase", phase.ToString()),
                new XElement("Nursery", "China"),
                new XElement("Primary", "China"),
                new XElement("Junior", "China"),
                new XElement("Senior", "None"),
                new XElement("University", "None"),
                new XElement("Master", "None"),
                new XElement("Doctor", "None"));
            bNeedRefresh = true;
            return eduEducation;
        }
        /// <summary>
        /// Each record shows the grid named after its Type, so "Child2" shows Child2Grid, and the
        /// record becomes that grid's DataContext. Children without a positive computed age get an
        /// editable birth box and a delete button. The add field appears while there are fewer than
        /// six records.
        /// </summary>
        private void CreateChildEducation()
        {
            ResetControlStatus();

            var children = _ChildEdu.Elements("ChildEducation");

            if (children == null) return;
            if (children.Count() < 6)
            {
                AddChildField.Visibility = Visibility.Visible;
            }
            foreach (var child in children)
            {
                FamilyMember member = child.Element("Type").ToEnum<FamilyMember>();
                if (member != FamilyMember.None)
                {
                    string name = string.Format("{0}Grid", member);
                    Grid grid = EducationPlanInfoGrid.FindName(name) as Grid;
                    if (grid != null)
                    {
                        grid.Visibility = Visibility.Visible;
                        grid.DataContext = child;

                        int age = EducationGroup.GetChildAge(member);
                        if (age <= 0)
                        {
                            name = string.Format("{0}_Birth", member);
                            TextBox tb = grid.FindName(name) as TextBox;
                            if (tb != null)
                            {
                                tb.IsReadOnly = false;
                            }

                            name = string.Format("{0}_Delete", member);
                            Button btn = grid.FindName(name) as Button;
                            if (btn != null)
                            {
                                btn.Visibility = Visibility.Visible;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Merges the client's and spouse's study plans into one list that the page edits as a
        /// single collection.
        /// </summary>
        internal void LoadEduStudies()
        {
            _PlanStudies = new XElement("FurtherStudies");

            XElement houseStudies = ClientData.Get().EducationGroup.GetStudyPlan(FamilyMember.Client);
            XElement spouseStudies = ClientData.Get().EducationGroup.GetStudyPlan(FamilyMember.Sponse);

            AddToStudyList(houseStudies, FamilyMember.Client);
            AddToStudyList(spouseStudies, FamilyMember.Sponse);
        }
        private void AddFurtherstudy(object sender, RoutedEventArgs e)
        {
            UpdateStudy(null);
        }
        private void EditFurtherstudy(object sender, RoutedEventArgs e)
        {
            EditStudy();
        }

        /// <summary>
        /// The confirmation text comes from the Delete_Confirm_items resource when it exists,
        /// otherwise from the built-in Chinese text.
        /// </summary>
        private void DeleteFurtherstudy(object sender, RoutedEventArgs e)
        {
            if (EduCationList.SelectedItems.Count < 1)
            {
                return;
            }
            //确认对话框
            object message = TryFindResource("Delete_Confirm_items");
            string confirmText = message == null ? "确定删除所选的深造记录吗?" : message.ToString();
            if (Common.ShowMessageDialog(null, confirmText))
            {
                this.RemoveSelectItems();
            }
        }
        /// <summary>
        /// Walks from the last selected item to the first, so that if a removal also shrinks
        /// SelectedItems, the remaining indexes still point at items not yet visited.
        /// </summary>
        private void RemoveSelectItems()
        {
            int i = EduCationList.SelectedItems.Count;
            if (i < 1) return;
            for (i--; i >= 0; i--)
            {
                XElement education = EduCationList.SelectedItems[i] as XElement;
                if (education == null) continue;

                education.Remove();
            }
        }
        /// <summary>
        /// Only the first selected record is edited.
        /// </summary>
        private void EditStudy()
        {
            if (EduCationList.SelectedItems.Count > 0)
            {
                XElement education = EduCationList.SelectedItems[0] as XElement;
                if (education == null) return;
                UpdateStudy(education);
            }
        }

        /// <summary>
        /// A null argument means a new record, which goes to the top of the list. An edited record
        /// is replaced in place by inserting the dialog's element before it and then removing it. A
        /// cancelled dialog changes nothing.
        /// </summary>
        private void UpdateStudy(XElement el)
        {
            Furtherstudy fresh = new Furtherstudy();
            fresh.Load(el);

            if (!Common.ShowDialog(fresh))
            {
                return;
            }

            if (el != null)
            {
                el.AddBeforeSelf(fresh.DataElement);
                el.Remove();
                return;
            }
            _PlanStudies.AddFirst(fresh.DataElement);
        }
        /// <summary>
        /// Each record is tagged with its owner before it joins the merged list, so SaveFurtherData
        /// can later split the list by owner again.
        /// </summary>
        private void AddToStudyList(XElement element, FamilyMember type)
        {
            if (!element.HasElement("FurtherStudy"))
            {
                return;
            }
            var query = element.Elements("FurtherStudy");
            foreach (XElement one in query)
            {
                one.Add(new XElement("Type", type.ToString()));
                _PlanStudies.Add(one);
            }
        }
    }
}
