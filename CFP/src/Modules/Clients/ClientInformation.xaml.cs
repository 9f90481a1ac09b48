/*
 * A WPF view for a single client's profile lets the user load, edit, validate and save that
 * client. Load fills _client on a data step, then binds it to the grid, sets the combo boxes and
 * shows or hides spouse and child rows on a UI step. After each load or save, the view keeps a
 * string snapshot of the client for IsModified to compare against, and a clone that Cancel
 * restores. Save first moves child data so filled slots come first, then validates and copies any
 * birth dates it can take from ID numbers. It writes only if IsModified reports a change. Event
 * handlers keep the ID-card, birth-date and age fields consistent with each other.
 */
using System;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Input;
using CFP.Data;
using CFP.Infrastructure;
using CFP.Utils;
using Microsoft.Practices.Composite.Regions;
using Dratezo.Business;
using Dratezo.Entity;
using Dratezo.Tools;
using System.Windows;
using System.Globalization;
using System.Xml.Linq;
using Dratezo.FOF.Log;
using CFP.Commands;
using System.Data;
using DatePicker = System.Windows.Controls.DatePicker;

namespace CFP.Modules.Clients
{
    /// <summary>
    /// 客户资料设置界面
    /// </summary>
    public partial class ClientInformation : ClientView
    {
        /// <summary>
        /// The client bound to ClientGrid; every handler and the save path read and write this same
        /// instance.
        /// </summary>
        private Client _client;
        /// <summary>
        /// 记录原始的客户信息
        /// </summary>
        private Client _OriginalClient;

        public override ViewNames ViewName
        {
            get { return ViewNames.ClientInformation; }
        }

        /// <summary>
        /// This getter has side effects: it runs SubmitLastOne and copies the health, company-type
        /// and gender combo selections into _client before comparing, so reading it also commits
        /// those selections to the client.
        /// </summary>
        public override bool IsModified
        {
            get
            {
                if (_client == null)
                    return false;

                SubmitLastOne();

                // A combo with no selection leaves the client's current value in place instead of
                // clearing it.
                if (HealthComboBox1.SelectedValue != null)
                    _client.ClientHealth = HealthComboBox1.SelectedValue.ToByte();

                if (HealthComboBox2.SelectedValue != null)
                    _client.SponseHealth = HealthComboBox2.SelectedValue.ToByte();

                if (UnitComboBox1.SelectedValue != null)
                    _client.ClientCompanyType = UnitComboBox1.SelectedValue.ToByte();

                if (UnitComboBox2.SelectedValue != null)
                    _client.SponseCompanyType = UnitComboBox2.SelectedValue.ToByte();

                // Index 0 of the client sex combo means male; any other index, including -1 for no
                // selection, stores female.
                if (ClientSexComboBox.SelectedIndex == 0)
                    _client.Gender = true;//true为男性
                else
                    _client.Gender = false;

                // Modified means the current serialized client differs from the snapshot taken at
                // the last load or successful save.
                return _oldObjectString != Common.ConvertObjectToString(_client);
            }
        }

        /// <summary>
        /// The two health combos and the two company-type combos each get their item list from an
        /// enum type before the save command is bound.
        /// </summary>
        public ClientInformation()
        {
            InitializeComponent();
            HealthComboBox1.DataContext = ComboBoxOP.GetComboBoxItems(typeof(Dratezo.Tools.DataDictionary.Health));
            HealthComboBox2.DataContext = ComboBoxOP.GetComboBoxItems(typeof(Dratezo.Tools.DataDictionary.Health));
            UnitComboBox1.DataContext = ComboBoxOP.GetComboBoxItems(typeof(Dratezo.Tools.DataDictionary.CompanyType));
            UnitComboBox2.DataContext = ComboBoxOP.GetComboBoxItems(typeof(Dratezo.Tools.DataDictionary.CompanyType));
            BindCommand();
        }

        /// <summary>
        /// Routes the save-client command to Save with no completion callback, in addition to
        /// whatever bindings the base class adds.
        /// </summary>
        protected override void BindCommand()
        {
            base.BindCommand();
            var bind = new CommandBinding(ClientCommands.SaveClientCommand);
            bind.Executed += SaveClientHandle;
            this.CommandBindings.Add(bind);
        }

        private void SaveClientHandle(object sender, ExecutedRoutedEventArgs e)
        {
            this.Save(null);
        }
        /// <summary>
        /// 根据客户类型新建界面元素
        /// </summary>
        /// <param name="templateId">客户类型</param>
        private void AdjustItemsByTemplate(int templateId)
        {
            // The single type hides row 2 of the basic, financial and retirement grids and
            // collapses the spouse insurance panel. Every other type shows them.
            if (templateId == (int)ClientType.单身)
            {
                // Row 2 of ClientGrid holds the children section, so a single client and the 双份
                // type both hide all child rows at once.
                BasicInformationGrid.RowDefinitions[2].Height = new GridLength(0);
                FinancialInformationGrid.RowDefinitions[2].Height = new GridLength(0);
                RetireInformationGrid.RowDefinitions[2].Height = new GridLength(0);
                SponseInsurePanel.Visibility = Visibility.Collapsed;
                ClientGrid.RowDefinitions[2].Height = new GridLength(0);
            }
            else
            {
                BasicInformationGrid.RowDefinitions[2].Height = GridLength.Auto;
                FinancialInformationGrid.RowDefinitions[2].Height = GridLength.Auto;
                RetireInformationGrid.RowDefinitions[2].Height = GridLength.Auto;
                SponseInsurePanel.Visibility = Visibility.Visible;
                if (templateId == (int)ClientType.双份)
                {
                    ClientGrid.RowDefinitions[2].Height = new GridLength(0);
                }
                else if (templateId == (int)ClientType.有子女)
                {
                    ClientGrid.RowDefinitions[2].Height = GridLength.Auto;
                    // This type shows rows 0 to 2 of the children grid and hides rows 3 to 6. The
                    // hidden rows' age text boxes are taken out of the tab order so Tab does not
                    // stop in invisible fields.
                    for (int i = 0; i < 3; i++)
                    {
                        ChildrenInformationGrid.RowDefinitions[i].Height = GridLength.Auto;
                    }
                    // Controls are found by name, so renaming Child{n}AgeTextBox or
                    // Child{n}AbroadAgeTextBox in XAML silently turns this off; FindName returns
                    // null and the check skips it.
                    for (int i = 3; i <= 6; i++)
                    {
                        ChildrenInformationGrid.RowDefinitions[i].Height = new GridLength(0);
                        object o = this.FindName(string.Format("Child{0}AgeTextBox", i));
                        if (o != null && o is TextBox)
                        {
                            ((TextBox)o).IsTabStop = false;
                        }
                        o = this.FindName(string.Format("Child{0}AbroadAgeTextBox", i));
                        if (o != null && o is TextBox)
                        {
                            ((TextBox)o).IsTabStop = false;
                        }
                    }
                }
                else
                {
                    ClientGrid.RowDefinitions[2].Height = GridLength.Auto;
                    // Any other type is treated as a count: rows 0 to templateId-2 are shown. For
                    // example, templateId 4 shows rows 0, 1 and 2, and the loop below hides rows
                    // 6, 5, 4 and 3. The children grid must therefore have at least seven rows.
                    for (int i = 0; i < templateId - 1; i++)
                    {
                        ChildrenInformationGrid.RowDefinitions[i].Height = GridLength.Auto;
                    }
                    for (int i = 6; i > templateId - 2; i--)
                        ChildrenInformationGrid.RowDefinitions[i].Height = new GridLength(0);
                }
            }
        }

        /// <summary>
        /// Pushes the saved name and id into the shared global state so other views see the current
        /// client.
        /// </summary>
        private void UpdateCurrentClientInformation()
        {
            GlobalDataInstance.Instance.CurrentClient.ClientName = _client.ClientName;
            GlobalDataInstance.Instance.CurrentClientID = _client.ClientId;
        }

        /// <summary>
        /// 载入客户基本资料
        /// </summary>
        public override void Load()
        {

            // The data step picks one of three cases. A client freshly created in the manager is
            // reset with defaults. An unsaved client (id Empty) is built with the name from the
            // new-client options. A different saved client is loaded. If the id matches the one
            // already shown, _client is left as it is.
            Action workerAction = () =>
            {
                if (GlobalDataInstance.Instance.IsNewClient)     //如果是客户管理器中选择新创建的客户
                {
                    // Clearing the global id first makes the later ClientId checks treat this
                    // client as unsaved.
                    GlobalDataInstance.Instance.CurrentClientID = Guid.Empty;
                    GlobalDataInstance.Instance.CurrentClient.ClientName = "新客户";
                    ClientData.PrepareToNewClient();

                    CurrentClientID = GlobalDataInstance.Instance.CurrentClientID;
                    _client = new Client();
                    // A new client gets a fixed placeholder birth date, so the birth-year check in
                    // Save passes until the user changes it. The spouse's stays empty until a spouse
                    // is entered: a spouse birth date is what makes a client married (HasSponse).
                    _client.ClientBirth = new DateTime(1980, 12, 1);
                    GetClientDefaultValue();
                }
                else
                {
                    if (GlobalDataInstance.Instance.CurrentClientID == Guid.Empty)
                    {
                        _client = new Client();
                        _client.ClientName = GlobalDataInstance.Instance.NewClientOptions.ClientName;
                    }
                    else if (CurrentClientID != GlobalDataInstance.Instance.CurrentClientID)
                    //初始化时加载当前客户，或者发生客户切换时重新加载
                    {
                        _client = ClientData.Get().ClientInfo;

                        CurrentClientID = GlobalDataInstance.Instance.CurrentClientID;
                    }
                }
            };

            // The UI step runs after the data step. It snapshots, binds and sets controls, so it
            // must see _client already filled.
            Action UIAction = () =>
            {
                _oldObjectString = Common.ConvertObjectToString(_client);  //保存旧对象信息

                if (_client.ClientId != Guid.Empty)    //ClientId为Guid.Empty表示新客户时状态下的新客户
                    UpdateCurrentClientInformation();

                // Row visibility comes from the template chosen in the new-client options, even
                // for a client that was loaded rather than created.
                AdjustItemsByTemplate(GlobalDataInstance.Instance.NewClientOptions.TemplateID);
                ClientGrid.DataContext = _client;
                // The new-client flag is reset here, so the next Load on this view takes the
                // reload path instead of creating another client.
                GlobalDataInstance.Instance.IsNewClient = false;

                // Combo and sex selections are set only for saved clients; an unsaved client gets
                // health 好 and company type 国企 preselected instead.
                if (_client.ClientId != Guid.Empty)
                {
                    HealthComboBox1.SelectedValue = _client.ClientHealth;
                    HealthComboBox2.SelectedValue = _client.SponseHealth;
                    UnitComboBox1.SelectedValue = _client.ClientCompanyType;
                    UnitComboBox2.SelectedValue = _client.SponseCompanyType;
                    if (_client.Gender)
                    {//true为男性
                        ClientSexComboBox.SelectedIndex = 0;
                        SpouseSexComboBox.SelectedIndex = 1;
                    }
                    else
                    {
                        ClientSexComboBox.SelectedIndex = 1;
                        SpouseSexComboBox.SelectedIndex = 0;
                    }
                }
                else
                {
                    HealthComboBox1.SelectedValue = (int)Dratezo.Tools.DataDictionary.Health.好;
                    HealthComboBox2.SelectedValue = (int)Dratezo.Tools.DataDictionary.Health.好;
                    UnitComboBox1.SelectedValue = (int)Dratezo.Tools.DataDictionary.CompanyType.国企;
                    UnitComboBox2.SelectedValue = (int)Dratezo.Tools.DataDictionary.CompanyType.国企;
                }
                // Children 3 to 6 start out of the tab order; AddChild_Click puts a picker back
                // when it reveals that row.
                Child3BirthDatePicker.IsTabStop = false;
                Child4BirthDatePicker.IsTabStop = false;
                Child5BirthDatePicker.IsTabStop = false;
                Child6BirthDatePicker.IsTabStop = false;

                // The clone is taken last, after the combos are set, so Cancel returns to what the
                // user saw when the view opened.
                _OriginalClient = GlobalDataInstance.Clone(_client);
            };
            ThreadOP.Run(workerAction, UIAction);
        }

        /// <summary>
        /// Before saving, fills an empty birth date from the matching ID number. It sets the date
        /// picker, not the client property directly.
        /// </summary>
        private void LastFill()
        {
            DateTime OutputDateTime = DateTime.MinValue;

            string id = _client.ClientIDCard;
            DateTime? birth = _client.ClientBirth;

            if (_client != null && !string.IsNullOrEmpty(id) && !birth.HasValue)
            {
                // ValidateId returns null for unrecognized lengths, and TryParseExact then fails,
                // so the picker is left untouched.
                string dt = ValidateId(id);
                if (DateTime.TryParseExact(dt, "yyyyMMdd", null, DateTimeStyles.None, out OutputDateTime))
                {
                    ClientBirth.SelectedDate = OutputDateTime;
                }
            }

            // The spouse ID is trimmed before parsing; the client ID above is used as stored.
            if (_client.SponseIDCard != null)
            {
                id = _client.SponseIDCard.Trim();
                birth = _client.SponseBirth;
                if (_client != null && !string.IsNullOrEmpty(id) && !birth.HasValue)
                {
                    string dt = ValidateId(id);
                    if (DateTime.TryParseExact(dt, "yyyyMMdd", null, DateTimeStyles.None, out OutputDateTime))
                    {
                        SponseBirth.SelectedDate = OutputDateTime;
                    }
                }
            }
        }

        /// <summary>
        /// 客户资料的保存
        /// </summary>
        public override bool Save(Action threadCompletedHandle)
        {
            //删除隐藏的子女资料
            RemoveChild();

            //客户资料保存之前将焦点强行转移开，否则正在编辑中的修改都会丢失
            MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            #region 数据验证

            // Validation messages stop the save and return false; these are the only paths on
            // which Save returns false.
            if (_client == null || string.IsNullOrEmpty(_client.ClientName))
            {
                Common.MessageBoxShow((Window)null, "客户名称不能为空！");
                return false;
            }

            if (_client != null)
            {
                // A DateTime left at its default has year 1, so this rejects an unset birth date
                // as well as implausible ones.
                if (_client.ClientBirth.Year < 1800)
                {
                    Common.MessageBoxShow((Window)null, "请输入正确的客户出生日期！");
                    return false;
                }
            }

            if (_client != null)
            {
                // The check only catches a value whose text form is empty, as a nullable with no
                // value formats to "".
                if (string.IsNullOrEmpty(_client.ClientWorkYears.ToString()))
                {
                    Common.MessageBoxShow("请输入客户开始工作年份（4位），格式如：2002", MessageBoxImage.Hand);
                    return false;
                }
            }

            if (_client != null)
            {
                // The spouse's start-work year is required only when a spouse name has been
                // entered.
                if (!string.IsNullOrEmpty(_client.SponseName) && string.IsNullOrEmpty(_client.SponseWorkYears.ToString()))
                {
                    Common.MessageBoxShow("请输入客户配偶开始工作年份（4位），格式如：2002", MessageBoxImage.Hand);
                    return false;
                }
            }
            #endregion

            // LastFill runs after validation and before IsModified, so dates taken from ID numbers
            // count as changes and are saved.
            LastFill();
            bool SaveSucceed = false;//成功保存的标记
            // When nothing changed, no write happens, yet Save still returns true and
            // threadCompletedHandle is not called.
            if (IsModified)
            {
                // An empty ClientId means the client has never been stored, so it is created;
                // otherwise the existing record is updated. Any exception is logged and reported
                // through SaveSucceed rather than rethrown.
                Action workerAction = () =>
                {
                    try
                    {
                        if (_client.ClientId == Guid.Empty)
                        {
                            ClientListOP.CreateClient(_client);
                        }
                        else
                        {
                            ClientListOP.UpdateClient(_client);
                        }
                        SaveSucceed = true;
                    }
                    catch (Exception exp)
                    {
                        SaveSucceed = false;
                        Logger.GetLogger().Error(exp);
                    }
                };

                // The completion step reads SaveSucceed set by the write step; the result of the
                // write reaches the user only here, after Save has already returned true.
                Action completionHandle = () =>
                    {
                        if (SaveSucceed)
                        {
                            // On success, the snapshot, the global current client, the
                            // client-list-changed flag, the caller's callback and the cancel clone
                            // are all refreshed in that order.
                            _oldObjectString = Common.ConvertObjectToString(_client);  //保存旧对象信息
                            UpdateCurrentClientInformation();
                            GlobalDataInstance.Instance.DataFlags.ClientListChanged = true;
                            if (threadCompletedHandle != null)
                            {
                                threadCompletedHandle();
                            }

                            _OriginalClient = GlobalDataInstance.Clone(_client);
                        }
                        else
                        {
                            Common.MessageBoxShow((Window)null, "客户资料保存失败！");
                        }
                    };

                ThreadOP.Run(workerAction, completionHandle);
            }
            return true;
        }

        /// <summary>
        /// 重置焦点框位置
        /// </summary>
        public override void ResetFocus()
        {
            // Focus is moved only when the first control is visible. Both logical focus within the
            // focus scope and keyboard focus are set.
            if (FirstControl.IsVisible)
            {
                var focusScope = FocusManager.GetFocusScope(this);
                FocusManager.SetFocusedElement(focusScope, FirstControl);
                Keyboard.Focus(FirstControl);
            }
        }

        /// <summary>
        /// 从客户资料默认值类取出默认值放在客户信息类中
        /// </summary>
        private void GetClientDefaultValue()
        {
            try
            {
                // Defaults come from an XML element whose child names mostly match the Client
                // property names. Each read passes a zero of the property's type.
                XElement ele = ClientListOP.GetClientDefaultValue();

                _client.AddLifeYears = Dratezo.Tools.Utils.ReadXElement(ele.Element("AddLifeYears"), (byte)0);
                _client.ClientIncomeGrowth = Dratezo.Tools.Utils.ReadXElement(ele.Element("ClientIncomeGrowth"), (decimal)0);
                _client.SponseIncomeGrowth = Dratezo.Tools.Utils.ReadXElement(ele.Element("SponseIncomeGrowth"), (decimal)0);
                // The element read here is ClientInsureAmount while the property is
                // ClientLifeInsureAmount; renaming either side breaks this pairing.
                _client.ClientLifeInsureAmount = Dratezo.Tools.Utils.ReadXElement(ele.Element("ClientInsureAmount"), (decimal)0);
                _client.SponseInsureAmount = Dratezo.Tools.Utils.ReadXElement(ele.Element("SponseInsureAmount"), (decimal)0);
                _client.GuaranteeYears = Dratezo.Tools.Utils.ReadXElement(ele.Element("GuaranteeYears"), (byte)0);
                _client.ClientRetireAge = Dratezo.Tools.Utils.ReadXElement(ele.Element("ClientRetireAge"), (byte)0);
                _client.SponseRetireAge = Dratezo.Tools.Utils.ReadXElement(ele.Element("SponseRetireAge"), (byte)0);
                _client.ExpendAdjust = Dratezo.Tools.Utils.ReadXElement(ele.Element("ExpendAdjust"), (decimal)0);
                _client.ExpendGrowth = Dratezo.Tools.Utils.ReadXElement(ele.Element("ExpendGrowth"), (decimal)0);

            }
            catch (Exception exp)
            {
                // On an exception, assignments already made stay on _client and the rest keep
                // their values from new Client().
                exp.ShowDebugException();
                Logger.GetLogger().Error(exp);
            }
        }

        #region Event Handle
        /// <summary>
        /// 增加客户子女
        /// </summary>
        private void AddChild_Click(object sender, RoutedEventArgs e)
        {
            // Reveals the first hidden row from 2 to 6. Rows 0 and 1 are never revealed here, and
            // when all are shown the click does nothing.
            for (int i = 2; i < 7; i++)
            {
                var row = ChildrenInformationGrid.RowDefinitions[i];
                // GridLength.Auto has Value 1, so only rows collapsed to height 0 match.
                if (row.Height.Value == 0)
                {
                    row.Height = GridLength.Auto;

                    // Row i is paired by number with the picker Child{i}BirthDatePicker, which
                    // goes back into the tab order; the age text boxes of that row are not changed
                    // here.
                    string ControlName = string.Format("Child{0}BirthDatePicker", i);
                    DatePicker dp = FindName(ControlName) as DatePicker;
                    if (dp != null)
                    {
                        dp.IsTabStop = true;
                    }
                    // Only one row is revealed per click.
                    break;
                }
            }
        }

        /// <summary>
        /// 当隐藏子女信息时，将数据重新整理一下
        /// </summary>
        private void RemoveChild()
        {
            //当隐藏子女信息时，将数据重新整理一下
            if (_client == null)
                return;

            //先获取当前用户信息的属性类型
            Type t = _client.GetType();
            //从客户信息中获取属性信息
            PropertyInfo bjc1, aic1, bc1;
            // RemoveChild moves children toward slot 1 so that non-empty ages form a contiguous
            // run. The Client type must expose Child{n}Age, Child{n}AbroadAge and Child{n}Birth
            // for n from 1 to 6 as nullable properties.
            PropertyInfo bjc2, aic2, bc2;
            PropertyInfo bjc3, aic3, bc3;
            PropertyInfo bjc4, aic4, bc4;
            PropertyInfo bjc5, aic5, bc5;
            PropertyInfo bjc6, aic6, bc6;
            bjc1 = bjc2 = bjc3 = bjc4 = bjc5 = bjc6 = null;

            // Names past Child6, such as Child7Age when i is 2, match no property; GetProperty
            // returns null and those candidates are skipped.
            for (int i = 1; i <= 6; i++)
            {
                string childNameAge1 = string.Format("Child{0}Age", i);
                string childNameAbroad1 = string.Format("Child{0}AbroadAge", i);
                string childNameBirth1 = string.Format("Child{0}Birth", i);

                string childNameAge2 = string.Format("Child{0}Age", i + 1);
                string childNameAbroad2 = string.Format("Child{0}AbroadAge", i + 1);
                string childNameBirth2 = string.Format("Child{0}Birth", i + 1);

                string childNameAge3 = string.Format("Child{0}Age", i + 2);
                string childNameAbroad3 = string.Format("Child{0}AbroadAge", i + 2);
                string childNameBirth3 = string.Format("Child{0}Birth", i + 2);

                string childNameAge4 = string.Format("Child{0}Age", i + 3);
                string childNameAbroad4 = string.Format("Child{0}AbroadAge", i + 3);
                string childNameBirth4 = string.Format("Child{0}Birth", i + 3);

                string childNameAge5 = string.Format("Child{0}Age", i + 4);
                string childNameAbroad5 = string.Format("Child{0}AbroadAge", i + 4);
                string childNameBirth5 = string.Format("Child{0}Birth", i + 4);

                string childNameAge6 = string.Format("Child{0}Age", i + 5);
                string childNameAbroad6 = string.Format("Child{0}AbroadAge", i + 5);
                string childNameBirth6 = string.Format("Child{0}Birth", i + 5);

                //一次性取出子女的年龄、异地子女年龄和子女出生日期的属性类型
                bjc1 = t.GetProperty(childNameAge1);
                // aic1 and bc1 are used below without a null check, so wherever Child{i}Age exists
                // the abroad-age and birth properties for the same i must exist too.
                aic1 = t.GetProperty(childNameAbroad1);
                bc1 = t.GetProperty(childNameBirth1);
                // 如果没有获得子女信息的第i个年龄，则将第i+1，第i+2，...中不为空的值放过来
                if (bjc1 != null && bjc1.GetValue(_client, null) == null)
                {
                    bjc2 = t.GetProperty(childNameAge2);
                    bjc3 = t.GetProperty(childNameAge3);
                    bjc4 = t.GetProperty(childNameAge4);
                    bjc5 = t.GetProperty(childNameAge5);
                    bjc6 = t.GetProperty(childNameAge6);

                    // Slot i takes the nearest later non-empty age, and that source is cleared.
                    // For example, ages null, null, 3, 4: i=1 takes 3 from slot 3, then i=2 takes
                    // 4 from slot 4, giving 3, 4, null, null.
                    if (bjc2 != null && bjc2.GetValue(_client, null) != null)  //让i+1年龄填充第i年龄，i+1年龄置为空
                    {
                        bjc1.SetValue(_client, bjc2.GetValue(_client, null), null);
                        bjc2.SetValue(_client, null, null);
                    }
                    else if (bjc3 != null && bjc3.GetValue(_client, null) != null) //让i+2年龄填充第i年龄，i+2年龄置为空
                    {
                        bjc1.SetValue(_client, bjc3.GetValue(_client, null), null);
                        bjc3.SetValue(_client, null, null);
                    }
                    else if (bjc4 != null && bjc4.GetValue(_client, null) != null) //让i+3年龄填充第i年龄，i+3年龄置为空
                    {
                        bjc1.SetValue(_client, bjc4.GetValue(_client, null), null);
                        bjc4.SetValue(_client, null, null);
                    }
                    else if (bjc5 != null && bjc5.GetValue(_client, null) != null) //让i+4年龄填充第i年龄，i+4年龄置为空
                    {
                        bjc1.SetValue(_client, bjc5.GetValue(_client, null), null);
                        bjc5.SetValue(_client, null, null);
                    }
                    else if (bjc6 != null && bjc6.GetValue(_client, null) != null) //让i+5年龄填充第i年龄，i+5年龄置为空
                    {
                        bjc1.SetValue(_client, bjc6.GetValue(_client, null), null);
                        bjc6.SetValue(_client, null, null);
                    }
                    // 设置异地子女的年龄
                    bjc2 = t.GetProperty(childNameAbroad2);
                    // In this group bjc2 is reassigned to the Child{i+1}AbroadAge property. Abroad
                    // ages and birth dates each move from their own nearest non-empty later slot,
                    // which need not be the slot the age came from.
                    aic3 = t.GetProperty(childNameAbroad3);
                    aic4 = t.GetProperty(childNameAbroad4);
                    aic5 = t.GetProperty(childNameAbroad5);
                    aic6 = t.GetProperty(childNameAbroad6);

                    // Slot i's abroad age and birth date are overwritten whenever a later slot has
                    // one, even if slot i already held a value; this group runs only when slot i's
                    // age was empty.
                    if (bjc2 != null && bjc2.GetValue(_client, null) != null)  //让i+1年龄填充第i年龄，i+1年龄置为空
                    {
                        aic1.SetValue(_client, bjc2.GetValue(_client, null), null);
                        bjc2.SetValue(_client, null, null);
                    }
                    else if (aic3 != null && aic3.GetValue(_client, null) != null) //让i+2年龄填充第i年龄，i+2年龄置为空
                    {
                        aic1.SetValue(_client, aic3.GetValue(_client, null), null);
                        aic3.SetValue(_client, null, null);
                    }
                    else if (aic4 != null && aic4.GetValue(_client, null) != null) //让i+3年龄填充第i年龄，i+3年龄置为空
                    {
                        aic1.SetValue(_client, aic4.GetValue(_client, null), null);
                        aic4.SetValue(_client, null, null);
                    }
                    else if (aic5 != null && aic5.GetValue(_client, null) != null) //让i+4年龄填充第i年龄，i+4年龄置为空
                    {
                        aic1.SetValue(_client, aic5.GetValue(_client, null), null);
                        aic5.SetValue(_client, null, null);
                    }
                    else if (aic6 != null && aic6.GetValue(_client, null) != null) //让i+5年龄填充第i年龄，i+5年龄置为空
                    {
                        aic1.SetValue(_client, aic6.GetValue(_client, null), null);
                        aic6.SetValue(_client, null, null);
                    }
                    //设置子女出生日期
                    bc2 = t.GetProperty(childNameBirth2);
                    bc3 = t.GetProperty(childNameBirth3);
                    bc4 = t.GetProperty(childNameBirth4);
                    bc5 = t.GetProperty(childNameBirth5);
                    bc6 = t.GetProperty(childNameBirth6);

                    if (bc2 != null && bc2.GetValue(_client, null) != null)  //让i+1出生日期填充第i出生日期，i+1出生日期置为空
                    {
                        bc1.SetValue(_client, bc2.GetValue(_client, null), null);
                        bc2.SetValue(_client, null, null);
                    }
                    else if (bc3 != null && bc3.GetValue(_client, null) != null) //让i+2年龄填充第i年龄，i+2年龄置为空
                    {
                        bc1.SetValue(_client, bc3.GetValue(_client, null), null);
                        bc3.SetValue(_client, null, null);
                    }
                    else if (bc4 != null && bc4.GetValue(_client, null) != null) //让i+3年龄填充第i年龄，i+3年龄置为空
                    {
                        bc1.SetValue(_client, bc4.GetValue(_client, null), null);
                        bc4.SetValue(_client, null, null);
                    }
                    else if (bc5 != null && bc5.GetValue(_client, null) != null) //让i+4年龄填充第i年龄，i+4年龄置为空
                    {
                        bc1.SetValue(_client, bc5.GetValue(_client, null), null);
                        bc5.SetValue(_client, null, null);
                    }
                    else if (bc6 != null && bc6.GetValue(_client, null) != null) //让i+5年龄填充第i年龄，i+5年龄置为空
                    {
                        bc1.SetValue(_client, bc6.GetValue(_client, null), null);
                        bc6.SetValue(_client, null, null);
                    }
                }
            }
        }

        /// <summary>
        /// Removes child i by shifting every later child one slot down and emptying slot 6. Numbers
        /// outside 1 to 6, and a null client, are ignored.
        /// </summary>
        private void DoDelete(int i)
        {
            if (_client == null || i > 6 || i < 1)
                return;

            if (i == 6)
            {
                _client.Child6Birth = null;
                _client.Child6Age = null;
                _client.Child6AbroadAge = null;
                
            }
            else
            {
                //先获取当前用户信息的属性类型
                Type t = _client.GetType();
                //从客户信息中获取属性信息
                PropertyInfo bjci, bjci1;
                PropertyInfo aici, aici1;
                PropertyInfo bci, bci1;
                bjci = bjci1 = null;

                // Deleting child 2 of four copies 3 into 2, 4 into 3, the empty 5 into 4 and the
                // empty 6 into 5. Going upward in order ensures each slot is read before it is
                // overwritten.
                for (; i < 6; i++)
                {
                    string childNameAge = string.Format("Child{0}Age", i);
                    string childNameAbroad = string.Format("Child{0}AbroadAge", i);
                    string childNameBirth = string.Format("Child{0}Birth", i);
                    string childNameAge1 = string.Format("Child{0}Age", i + 1);
                    string childNameAbroad1 = string.Format("Child{0}AbroadAge", i + 1);
                    string childNameBirth1 = string.Format("Child{0}Birth", i + 1);
                    //一次性取出子女的年龄和子女出生日期的属性类型
                    bjci1 = t.GetProperty(childNameAge1);

                    // Unlike RemoveChild, empty values are copied too, so the slot order is kept
                    // exactly.
                    if (bjci1 != null)
                    {
                        bjci = t.GetProperty(childNameAge);

                        if (bjci != null)
                        {
                            //根据i找到child(i)的年龄，赋值为child(i+1)的年龄
                            bjci.SetValue(_client, bjci1.GetValue(_client, null), null);
                        }
                    }
                    aici1 = t.GetProperty(childNameAbroad1);

                    if (aici1 != null)
                    {
                        aici = t.GetProperty(childNameAbroad);

                        if (aici != null)
                        {
                            //根据i找到child(i)的年龄，赋值为child(i+1)的年龄
                            aici.SetValue(_client, aici1.GetValue(_client, null), null);
                        }
                    }
                    bci1 = t.GetProperty(childNameBirth1);

                    if (bci1 != null)
                    {
                        bci = t.GetProperty(childNameBirth);

                        if (bci != null)
                        {
                            //反射设置属性值
                            bci.SetValue(_client, bci1.GetValue(_client, null), null);
                        }
                    }
                }

                //最后一个子女已前移，清空其原位置
                _client.Child6Birth = null;
                // Slot 6 would otherwise keep a copy of its data, which has already moved into
                // slot 5.
                _client.Child6Age = null;
                _client.Child6AbroadAge = null;
            }
        }

        /// <summary>
        /// 删除小孩
        /// </summary>
        private void DeleteChild_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (btn == null)
                return;
            string name = btn.Name;
            int i = name.Length - 1;//这个东西假定child 个数不会超过9
            // The last character of the button name is the child number, so a button named with a
            // trailing 3 deletes child 3. DoDelete ignores any result outside 1 to 6.
            i = name.Substring(i).ToInt32(); //转成数字
            DoDelete(i);
        }

        /// <summary>
        /// 外部调用，放弃客户的修改
        /// </summary>
        public override void Cancel()
        {
            // A fresh clone is assigned so that _OriginalClient itself is never edited and a later
            // Cancel still restores the same state.
            this._client = GlobalDataInstance.Clone<Client>(_OriginalClient);
        }
        #endregion

        /// <summary>
        /// Keeps the spouse sex opposite to the client's when the user changes it.
        /// </summary>
        private void ClientGenderComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox == null)
                return;

            // Requiring an open dropdown limits this to user picks; Load sets both combos itself
            // and is not overridden here.
            if (comboBox.IsDropDownOpen)
            {
                if (comboBox.SelectedIndex == 0)
                {
                    SpouseSexComboBox.SelectedIndex = 1;
                }
                else if (comboBox.SelectedIndex == 1)
                {
                    SpouseSexComboBox.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Extracts the birth date digits of a resident ID number as yyyyMMdd. An 18- or
        /// 17-character ID with 19850312 at characters 7 to 14 gives 19850312. A 15-character ID
        /// with 850312 at characters 7 to 12 gives 19850312. Any other length gives null.
        /// </summary>
        private string ValidateId(string id)
        {
            string OutputId = null;

            if (id.Length == 18 || id.Length == 17)
            {
                OutputId = id.Substring(6, 8);
            }
            else if (id.Length == 15)
            {
                OutputId = "19" + id.Substring(6, 6);
            }
            return OutputId;
        }

        private void IDCard_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb == null)
                return;
            string id = tb.Text.Trim();
            //验证客户身份证和配偶身份证合法性
            var dt = ValidateId(id);
            // An ID of unrecognized length is cleared from the box rather than kept.
            if (string.IsNullOrEmpty(dt))
            {
                tb.Text = null; return;
            }

            DateTime OutputDateTime = DateTime.MinValue;
            // Text of valid length whose digits are not a real date stays in the box and leaves
            // the birth date unchanged.
            if (DateTime.TryParseExact(dt, "yyyyMMdd", null, DateTimeStyles.None, out OutputDateTime))
            {
                // The target picker is chosen by the text box name, so only boxes named
                // ClientIDCard or SponseIDCard fill a birth date.
                if (tb.Name == "ClientIDCard") //验证客户身份证
                {
                    ClientBirth.SelectedDate = OutputDateTime;
                }
                else if (tb.Name == "SponseIDCard")//验证配偶身份证
                {
                    SponseBirth.SelectedDate = OutputDateTime;
                }
            }
        }
        /// <summary>
        /// Fills the matching age text box from a child's birth-date picker once it holds text.
        /// </summary>
        private void ChildBirth_LostFocus(object sender, RoutedEventArgs e)
        {
            DatePicker picker = sender as DatePicker;
            if (picker == null || string.IsNullOrEmpty(picker.Text.TryTrim()))
                return;
            var now = DateTime.Now;
            // Age is the difference in calendar years from DisplayDate, ignoring month and day: a
            // child born in November 2015 counts as 9 throughout 2024.
            int age = now.Year - picker.DisplayDate.Year;
            var pickerName = ((FrameworkElement)picker).Name;
            // The first six characters of the picker name, such as Child3, select the family
            // member. A name that does not parse falls back to Child1.
            var member = pickerName.Substring(0, 6).ToEnum<Dratezo.Tools.DataDictionary.FamilyMember>(Dratezo.Tools.DataDictionary.FamilyMember.Child1);
            var ageTextBoxName = string.Format("{0}AgeTextBox", member);
            var triggerText = FindName(ageTextBoxName) as TextBox;
            if (triggerText != null)
            {
                triggerText.Text = age.ToString();
            }       
        }

        /// <summary>
        /// The reverse of ChildBirth_LostFocus: it rebuilds the birth date from a typed age.
        /// </summary>
        private void ChildAgeTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox == null)
                return;
            
            // Text that does not parse yields -1 and is ignored, as is any negative age.
            int age = textBox.Text.TryTrim().ToInt32(-1);
            if (age < 0)
                return;
            var childName = textBox.Name.Substring(0, 6);
            var member = childName.ToEnum<Dratezo.Tools.DataDictionary.FamilyMember>(Dratezo.Tools.DataDictionary.FamilyMember.Child1);
            var name = string.Format("{0}BirthDatePicker", member);
            var picker = FindName(name) as DatePicker;
            var birthday = picker != null && !string.IsNullOrEmpty(picker.Text.TryTrim());
            // The existing picker month and day are kept; with an empty picker the birth date
            // becomes January 1 of the derived year.
            var month = birthday ? picker.DisplayDate.Month : 1;
            var day = birthday ? picker.DisplayDate.Day : 1;
            var year = DateTime.Now.Year - age;
            // The day is capped to the month length: a February 29 birth with age 1 typed in 2024
            // becomes February 28, 2023.
            var birth = new DateTime(year, month, Math.Min(day, DateTime.DaysInMonth(year, month)));
            if (picker != null)
            {
                picker.SelectedDate = birth;
            }
        }

        /// <summary>
        /// Writes a typed age straight into the matching Child{n}Age property on every text change,
        /// without waiting for focus loss.
        /// </summary>
        private void ChildAgeTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox == null)
                return;
          
            int age = textBox.Text.TryTrim().ToInt32(-1);
            if (age < 0)
                return;
            var childName = textBox.Name.Substring(0, 6);
            var member = childName.ToEnum<Dratezo.Tools.DataDictionary.FamilyMember>(Dratezo.Tools.DataDictionary.FamilyMember.Child1);
            // The member name selects which of the six age properties is written; an unrecognized
            // prefix falls back to Child1 through the enum parse.
            switch (member.ToString())
            {
                case "Child1" :
                    // In the default unchecked context the byte cast keeps the low eight bits, so
                    // an age of 300 is stored as 44.
                    _client.Child1Age = (byte)age;
                    break;
                case "Child2":
                    _client.Child2Age = (byte)age;
                    break;
                case "Child3":
                    _client.Child3Age = (byte)age;
                    break;
                case "Child4":
                    _client.Child4Age = (byte)age;
                    break;
                case "Child5":
                    _client.Child5Age = (byte)age;
                    break;
                case "Child6":
                    _client.Child6Age = (byte)age;
                    break;
            }
        }
    }
}
