/*
 * A WPF view that edits one client's income and outcome records, which are split into W, H and
 * Family columns, and shows derived totals, savings, saving rates and two pie charts. Load fetches
 * the records through ThreadOP and, when that finishes, binds them to the two grids, recalculates
 * every derived display and stores a serialized baseline in _oldObjectString; IsModified compares
 * against that baseline. Edits go through Income_Changed or Outcome_Changed, which keep each
 * Family value tied to its W and H values and then refresh the displays. Save writes through
 * Data.AssetsOP and refreshes the baseline and the clones, while Cancel rebinds the clones. The
 * _firstLoad flag must be false during any programmatic refresh so the change handlers ignore it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Dratezo.Entity;
using Dratezo.Business;
using System.Runtime.Serialization.Formatters.Binary;
using Unity;
using CFP.Commands;
using CFP.Utils;
using Visifire.Charts;

namespace CFP.Modules.Clients
{
    /// <summary>
    /// IncomeInformation.xaml 的交互逻辑
    /// </summary>
    public partial class IncomeInformation : ClientView
    {
        /// <summary>
        /// The objects being edited. RefreshData binds them as DataContext of IncomeGrid and
        /// OutcomeGrid, and every calculation below reads and writes them directly.
        /// </summary>
        Income _income = null;
        Outcome _outcome = null;

        /// <summary>
        /// Clones taken by CopyDataSource after a load or a save. Cancel clones them again, so the
        /// user's edits never reach these copies.
        /// </summary>
        Income _Originalincome = null;
        Outcome _Originaloutcome = null;

        public override CFP.Infrastructure.ViewNames ViewName
        {
            get
            {
                return Infrastructure.ViewNames.IncomeInformation;
            }
        }

        /// <summary>
        /// Compares the current serialized income and outcome with the string stored after the last
        /// load or save. It is false while no income object exists yet, which keeps Save from
        /// running before Load has finished.
        /// </summary>
        public override bool IsModified
        {
            get
            {
                if (_income == null)
                    return false;

                return _oldObjectString != Common.ConvertObjectToString(_income) + Common.ConvertObjectToString(_outcome);
            }
        }
        /// <summary>
        /// When true, edits typed by the user are processed. Load and Cancel set it to false around
        /// their refresh so that TextChanged events raised by rebinding do not recalculate
        /// anything, then set it back to true.
        /// </summary>
        bool _firstLoad = true;

        public IncomeInformation()
        {
            this.InitializeComponent();
            this.BindCommand();
        }

        protected override void BindCommand()
        {
            // Assigned before base.BindCommand runs, so the base call already sees this control
            // name.
            _firstControlName = "TB_HSalary";

            base.BindCommand();

            // Routes the shared save command to this view. CmdCanExecute keeps the command
            // disabled until a client is selected.
            CommandBinding cb = new CommandBinding(ClientCommands.SaveClientCommand);
            cb.Executed += SaveIncomeHandle;
            cb.CanExecute += CmdCanExecute;
            this.CommandBindings.Add(cb);
        }

        void SaveIncomeHandle(object sender, ExecutedRoutedEventArgs e)
        {
            // Passes no completion callback, so nothing is notified when the background save ends.
            this.Save(null);
        }

        void CmdCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = (GlobalDataInstance.Instance.CurrentClientID != Guid.Empty);
        }

        /// <summary>
        /// Refreshes the snapshots used by Cancel. A failed clone is swallowed and leaves the
        /// earlier snapshots in place.
        /// </summary>
        private void CopyDataSource()
        {
            try
            {
                _Originalincome = GlobalDataInstance.Clone(_income);
                _Originaloutcome = GlobalDataInstance.Clone(_outcome);
            }
            catch { }
        }

        /// <summary>
        /// Moving focus first raises LostFocus on the box being edited. That reformats its text
        /// through TextBox_LostFocus, and for a binding that updates on lost focus it also commits
        /// the typed value before IsModified is checked. The method returns false only when there
        /// is a client to save but no client is selected; in every other case, including no changes
        /// or a swallowed exception, it returns true.
        /// </summary>
        public override bool Save(Action threadCompletedHandle)
        {
            MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));

            try
            {
                if (IsModified)
                {
                    if (GlobalDataInstance.Instance.CurrentClientID == Guid.Empty)
                        return false;

                    // Runs through ThreadOP.Run. A ClientId of Guid.Empty marks a record that has
                    // not been stored yet. For a new income both ids are set and SaveIncomeOutcome
                    // stores the pair, so the outcome check that follows finds a ClientId and
                    // calls UpdateOutcome. If only the outcome is new, UpdateIncome runs first and
                    // SaveIncomeOutcome second.
                    Action ts = () =>
                    {
                        if (this._income.ClientId == Guid.Empty)
                        {
                            this._income.ClientId = GlobalDataInstance.Instance.CurrentClientID;
                            this._outcome.ClientId = GlobalDataInstance.Instance.CurrentClientID;
                            Data.AssetsOP.SaveIncomeOutcome(this._income, this._outcome);
                        }
                        else
                        {
                            Data.AssetsOP.UpdateIncome(this._income);
                        }

                        if (this._outcome.ClientId == Guid.Empty)
                        {
                            this._outcome.ClientId = GlobalDataInstance.Instance.CurrentClientID;
                            Data.AssetsOP.SaveIncomeOutcome(this._income, this._outcome);
                        }
                        else
                        {
                            Data.AssetsOP.UpdateOutcome(this._outcome);
                        }

                        // After a successful write, the list change is flagged, the clones are
                        // refreshed and the baseline string is reset, so IsModified goes back to
                        // false until the next edit.
                        GlobalDataInstance.Instance.DataFlags.ClientListChanged = true;
                        CopyDataSource();
                        _oldObjectString = Common.ConvertObjectToString(this._income) + Common.ConvertObjectToString(this._outcome);
                    };

                    Action action = ts;

                    ThreadOP.Run(
                         action,
                         threadCompletedHandle
                        );
                }
            }
            catch
            {
            }
            return true;
        }

        /// <summary>
        /// The first lambda only fetches data. All control work happens in completedHandle, which
        /// ThreadOP.Run receives as its completion callback.
        /// </summary>
        public override void Load()
        {
            Action action = () =>
             {
                 // With no client selected, blank records are bound and CopyDataSource is skipped,
                 // so the Cancel snapshots are not refreshed here.
                 if (GlobalDataInstance.Instance.CurrentClientID == Guid.Empty)
                 {
                     _income = new Income();
                     _outcome = new Outcome();
                     return;
                 }
                 _income = ClientData.Get().ClientIncome;
                 _outcome = ClientData.Get().ClientOutcome;
                 CurrentClientID = GlobalDataInstance.Instance.CurrentClientID;
                 CopyDataSource();
             };

            Action completedHandle = () =>
            {
                

                // Guards against ClientData returning no income or outcome, so the calculations
                // below always have objects to read.
                if (this._income == null)
                {
                    this._income = new Income();
                }

                if (this._outcome == null)
                {
                    this._outcome = new Outcome();
                }
                // Rebinding changes every box's text. With the flag false, Income_Changed and
                // Outcome_Changed return at once instead of recalculating Family values from
                // half-updated data.
                this._firstLoad = false;
                RefreshData();
                GetTotalIncomeAndOutcome();
                try
                {
                    if (this._income != null && this._outcome != null)
                    {
                        // The baseline is taken after GetTotalIncomeAndOutcome. The bank values
                        // that GetSamePayMonth writes therefore count as unmodified, and only
                        // later user edits make IsModified true.
                        _oldObjectString = Common.ConvertObjectToString(this._income) + Common.ConvertObjectToString(this._outcome);
                    }
                }
                catch { }

                
                this._firstLoad = true;
            };

            ThreadOP.Run(action, completedHandle);
        }

        void RefreshData()
        {
            try
            {
                IncomeGrid.DataContext = this._income;
                OutcomeGrid.DataContext = this._outcome;
            }
            catch { }
        }

        /// <summary>
        /// Overwrites the bank outcome fields from AssetLiability.GetMonthPay(). When HasSponse is
        /// true, the payment is split evenly: a pay of 3000 gives WBank = HBank = 1500 and
        /// FamilyBank = 1500 × 24 = 36000, which matches the (W + H) × 12 rule. Otherwise HBank
        /// takes the whole payment and WBank is 0.
        /// </summary>
        void GetSamePayMonth()
        {
            try
            {
                if (ClientManager.HasSponse())
                {
                    // Convert.ToInt32 rounds half to even, so a pay of 3001 gives 1500 for each
                    // rather than 1501. The (int) cast on the other branch truncates instead.
                    this._outcome.WBank = this._outcome.HBank = Convert.ToInt32(AssetLiability.GetMonthPay() / 2);
                    this._outcome.FamilyBank = this._outcome.HBank * 24;
                }
                else
                {
                    this._outcome.WBank = 0;
                    this._outcome.HBank = (int)AssetLiability.GetMonthPay();
                    this._outcome.FamilyBank = this._outcome.HBank * 12;
                }
            }
            catch
            {
                // Any failure, such as an exception from HasSponse or GetMonthPay, zeroes all
                // three bank fields.
                this._outcome.WBank = this._outcome.HBank = 0;
                this._outcome.FamilyBank = 0;
            }
        }

        #region Fileds

        /// <summary>
        /// The order matters. GetIncome fills the labels and the income pie first, GetSamePayMonth
        /// then changes the bank fields, and GetOutcome recomputes the labels so the totals and the
        /// outcome pie include the new bank values.
        /// </summary>
        void GetTotalIncomeAndOutcome()
        {
            try
            {
                GetIncome();
                GetSamePayMonth();
                GetOutcome();
            }
            catch
            {
            }
        }

        #endregion

        #region Income

        /// <summary>
        /// Reformats the box as money when its text parses as a double. Text that does not parse is
        /// left as typed.
        /// </summary>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox tb = sender as TextBox;

            double result = double.NaN;

            if (double.TryParse(tb.Text, out result))
                tb.Text = Common.FormatterNumber(result, "money");
        }

        /// <summary>
        /// Keeps each Family income field equal to (W + H) × 12. Editing a Family field splits it
        /// back evenly: a FamilyRental of 24000 sets WRental and HRental to 1000 each. The values
        /// come from _income, not from tb.Text, so the result is whatever the bound object holds at
        /// the moment the event fires.
        /// </summary>
        private void Income_Changed(object sender, TextChangedEventArgs e)
        {
            if (!this._firstLoad)
                return;

            TextBox tb = (TextBox)sender;
            string name = tb.Name.Trim();

            // Only the box the user is typing in drives a recalculation. Boxes whose text changes
            // because another field was written through binding are not focused, so they return
            // here and the change does not cascade.
            if (!tb.IsFocused)
                return;

            // An emptied box becomes "0" so that the bound number never stays empty. Setting Text
            // raises TextChanged again, which runs this handler once more with "0".
            if (string.IsNullOrEmpty(tb.Text))
                tb.Text = "0";
            switch (name)
            {
                case "TB_WSalary":
                case "TB_HSalary":
                    this._income.FamilySalary = (this._income.WSalary + this._income.HSalary) * 12;
                    break;
                case "TB_FamilySalary":
                    this._income.WSalary = this._income.HSalary = this._income.FamilySalary / 24;
                    break;
                case "TB_WRental":
                case "TB_HRental":
                    this._income.FamilyRental = (this._income.WRental + this._income.HRental) * 12;
                    break;
                case "TB_FamilyRental":
                    this._income.WRental = this._income.HRental = this._income.FamilyRental / 24;
                    break;
                case "TB_WLabor":
                case "TB_HLabor":
                    this._income.FamilyLabor = (this._income.WLabor + this._income.HLabor) * 12;
                    break;
                case "TB_FamilyLabor":
                    this._income.WLabor = this._income.HLabor = this._income.FamilyLabor / 24;
                    break;
                case "TB_WInvest":
                case "TB_HInvest":
                    this._income.FamilyInvest = (this._income.WInvest + this._income.HInvest) * 12;
                    break;
                case "TB_FamilyInvest":
                    this._income.WInvest = this._income.HInvest = this._income.FamilyInvest / 24;
                    break;
            }
            GetIncome();
        }

        /// <summary>
        /// Does nothing until an income object exists. Parse or chart failures are swallowed, so a
        /// bad label value leaves the earlier displays in place.
        /// </summary>
        void GetIncome()
        {
            try
            {
                if (this._income == null)
                {
                    return;
                }

                UpdateTextContent();
                UpdateIncomePie();
                UpdateSaveRate();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fills every total and saving display from _income and _outcome. The W and H rows sum
        /// monthly fields, while the Family row sums the Family fields, which hold the yearly
        /// figures. Savings are income minus outcome: a W income of 8000 with a W outcome of 6000
        /// shows 2000 in WMonthSavingMoney. UpdateSaveRate and UpdateOutcomePie read these displays
        /// afterwards.
        /// </summary>
        void UpdateTextContent()
        {
            this.WTotalIncome.Content = Common.FormatterNumber(this._income.WSalary + this._income.WRental + this._income.WLabor + this._income.WInvest, "money");
            this.HTotalIncome.Content = Common.FormatterNumber(this._income.HSalary + this._income.HRental + this._income.HLabor + this._income.HInvest, "money");
            this.FamilyTotalIncome.Content = Common.FormatterNumber(this._income.FamilySalary + this._income.FamilyRental + this._income.FamilyLabor + this._income.FamilyInvest, "money");

            // The outcome sub-totals are summed as int, so the outcome fields they add are integer
            // values.
            int wParenting = this._outcome.WParenting + this._outcome.WElder + this._outcome.WEducation + this._outcome.WGift;
            int hparenting = this._outcome.HParenting + this._outcome.HElder + this._outcome.HEducation + this._outcome.HGift;
            int familyparenting = this._outcome.FamilyParenting + this._outcome.FamilyElder + this._outcome.FamilyEducation + this._outcome.FamilyGift;
            this.WTotalParenting.Content = Common.FormatterNumber(wParenting, "money");
            this.HTotalParenting.Content = Common.FormatterNumber(hparenting, "money");
            this.FamilyTotalParenting.Content = Common.FormatterNumber(familyparenting, "money");

            int wTotalEntr = this._outcome.WCloth + this._outcome.WEntertainment + this._outcome.WTourism + this._outcome.WEat;
            int hTotalEntr = this._outcome.HCloth + this._outcome.HEntertainment + this._outcome.HTourism + this._outcome.HEat;
            int familyEntr = this._outcome.FamilyCloth + this._outcome.FamilyEntertainment + this._outcome.FamilyTourism + this._outcome.FamilyEat;
            this.WTotalEntertainment.Content = Common.FormatterNumber(wTotalEntr, "money");
            this.HTotalEntertainment.Content = Common.FormatterNumber(hTotalEntr, "money");
            this.FamilyTotalEntertainment.Content = Common.FormatterNumber(familyEntr, "money");

            int WTotalLife = this._outcome.WDiet + this._outcome.WTel + this._outcome.WParking + this._outcome.WBusGas + this._outcome.WMaintanance + this._outcome.WHomeSupply;
            int HTotalLife = this._outcome.HDiet + this._outcome.HTel + this._outcome.HParking + this._outcome.HBusGas + this._outcome.HMaintanance + this._outcome.HHomeSupply;
            int familyLife = this._outcome.FamilyDiet + this._outcome.FamilyTel + this._outcome.FamilyParking + this._outcome.FamilyBusGas + this._outcome.FamilyMaintanance + this._outcome.FamilyHomeSupply;
            this.WTotalFamilylife.Content = Common.FormatterNumber(WTotalLife, "money");
            this.HTotalFamilylife.Content = Common.FormatterNumber(HTotalLife, "money");
            this.FamilyTotalFamilylife.Content = Common.FormatterNumber(familyLife, "money");

            // Total outcome per column, made up of the bank and three insurance fields plus the
            // three sub-totals computed above.
            double wOutcome = this._outcome.WBank + this._outcome.WInsurance + this._outcome.WMInsurance + this._outcome.WPInsurance +
                wParenting +
                wTotalEntr + WTotalLife;
            this.WMonthOutcome.Text = Common.FormatterNumber(wOutcome, "money");

            double hOutcome = this._outcome.HBank + this._outcome.HInsurance + this._outcome.HMInsurance + this._outcome.HPInsurance +
                hparenting +
                hTotalEntr + HTotalLife;
            this.HMonthOutcome.Text = Common.FormatterNumber(hOutcome, "money");

            double familyOutcome = this._outcome.FamilyBank + this._outcome.FamilyInsurance + this._outcome.FamilyMInsurance + this._outcome.FamilyPInsurance +
                               familyparenting +
                               familyEntr + familyLife;
            this.FamilyYearOutcome.Text = Common.FormatterNumber(familyOutcome, "money"); ;

            double wIncome = this._income.WInvest + this._income.WLabor + this._income.WRental + this._income.WSalary;
            this.WMonthIncome.Text = Common.FormatterNumber(wIncome, "money");

            double hIncome = this._income.HInvest + this._income.HLabor + this._income.HRental + this._income.HSalary;
            this.HMonthIncome.Text = Common.FormatterNumber(hIncome, "money");

            double familyIncome = this._income.FamilyInvest + this._income.FamilyLabor + this._income.FamilyRental + this._income.FamilySalary;
            this.FamilyYearIncome.Text = Common.FormatterNumber(familyIncome, "money");

            // Savings can be negative when outcome exceeds income; they are formatted without any
            // clamping.
            this.HMonthSavingMoney.Text = Common.FormatterNumber(hIncome - hOutcome, "money");
            this.WMonthSavingMoney.Text = Common.FormatterNumber(wIncome - wOutcome, "money");
            this.FamilyYearSavingMoney.Text = Common.FormatterNumber(familyIncome - familyOutcome, "money");
        }

        #endregion

        #region Outcome


        /// <summary>
        /// Works like Income_Changed for the outcome groups: W or H edits set Family = (W + H) ×
        /// 12, and Family edits set both W and H to Family / 24. These outcome fields are integers,
        /// so the split truncates: a FamilyTel of 100 gives 4 each, and rebuilding Family from
        /// those gives 96.
        /// </summary>
        private void Outcome_Changed(object sender, TextChangedEventArgs e)
        {
            if (!_firstLoad)
                return;

            TextBox tb = (TextBox)sender;
            string name = tb.Name.Trim();

            if (!tb.IsFocused)
                return;

            // Same empty-text rule as Income_Changed: the box becomes "0" and the handler runs
            // again through the new TextChanged.
            if (string.IsNullOrEmpty(tb.Text))
                tb.Text = "0";
            switch (name)
            {
                case "TB_WParenting":
                case "TB_HParenting":
                    this._outcome.FamilyParenting = (this._outcome.WParenting + this._outcome.HParenting) * 12;
                    break;
                case "TB_FamilyParenting":
                    this._outcome.WParenting = this._outcome.HParenting = this._outcome.FamilyParenting / 24;
                    break;
                case "TB_WElder":
                case "TB_HElder":
                    this._outcome.FamilyElder = (this._outcome.WElder + this._outcome.HElder) * 12;
                    break;
                case "TB_FamilyElder":
                    this._outcome.WElder = this._outcome.HElder = this._outcome.FamilyElder / 24;
                    break;
                case "TB_WEducation":
                case "TB_HEducation":
                    this._outcome.FamilyEducation = (this._outcome.WEducation + this._outcome.HEducation) * 12;
                    break;
                case "TB_FamilyEducation":
                    this._outcome.WEducation = this._outcome.HEducation = this._outcome.FamilyEducation / 24;
                    break;
                case "TB_WGift":
                case "TB_HGift":
                    this._outcome.FamilyGift = (this._outcome.WGift + this._outcome.HGift) * 12;
                    break;
                case "TB_FamilyGift":
                    this._outcome.WGift = this._outcome.HGift = this._outcome.FamilyGift / 24;
                    break;
                case "TB_WCloth":
                case "TB_HCloth":
                    this._outcome.FamilyCloth = (this._outcome.WCloth + this._outcome.HCloth) * 12;
                    break;
                case "TB_FamilyCloth":
                    this._outcome.WCloth = this._outcome.HCloth = this._outcome.FamilyCloth / 24;
                    break;
                case "TB_WEntertainment":
                case "TB_HEntertainment":
                    this._outcome.FamilyEntertainment = (this._outcome.WEntertainment + this._outcome.HEntertainment) * 12;
                    break;
                case "TB_FamilyEntertainment":
                    this._outcome.WEntertainment = this._outcome.HEntertainment = this._outcome.FamilyEntertainment / 24;
                    break;
                case "TB_WTourism":
                case "TB_HTourism":
                    this._outcome.FamilyTourism = (this._outcome.WTourism + this._outcome.HTourism) * 12;
                    break;
                case "TB_FamilyTourism":
                    this._outcome.WTourism = this._outcome.HTourism = this._outcome.FamilyTourism / 24;
                    break;
                case "TB_WEat":
                case "TB_HEat":
                    this._outcome.FamilyEat = (this._outcome.WEat + this._outcome.HEat) * 12;
                    break;
                case "TB_FamilyEat":
                    this._outcome.WEat = this._outcome.HEat = this._outcome.FamilyEat / 24;
                    break;
                case "TB_WDiet":
                case "TB_HDiet":
                    this._outcome.FamilyDiet = (this._outcome.WDiet + this._outcome.HDiet) * 12;
                    break;
                case "TB_FamilyDiet":
                    this._outcome.WDiet = this._outcome.HDiet = this._outcome.FamilyDiet / 24;
                    break;
                case "TB_WTel":
                case "TB_HTel":
                    this._outcome.FamilyTel = (this._outcome.WTel + this._outcome.HTel) * 12;
                    break;
                case "TB_FamilyTel":
                    this._outcome.WTel = this._outcome.HTel = this._outcome.FamilyTel / 24;
                    break;
                case "TB_WParking":
                case "TB_HParking":
                    this._outcome.FamilyParking = (this._outcome.WParking + this._outcome.HParking) * 12;
                    break;
                case "TB_FamilyParking":
                    this._outcome.WParking = this._outcome.HParking = this._outcome.FamilyParking / 24;
                    break;
                case "TB_WBusGas":
                case "TB_HBusGas":
                    this._outcome.FamilyBusGas = (this._outcome.WBusGas + this._outcome.HBusGas) * 12;
                    break;
                case "TB_FamilyBusGas":
                    this._outcome.WBusGas = this._outcome.HBusGas = this._outcome.FamilyBusGas / 24;
                    break;
                case "TB_WMaintanance":
                case "TB_HMaintanance":
                    this._outcome.FamilyMaintanance = (this._outcome.WMaintanance + this._outcome.HMaintanance) * 12;
                    break;
                case "TB_FamilyMaintanance":
                    this._outcome.WMaintanance = this._outcome.HMaintanance = this._outcome.FamilyMaintanance / 24;
                    break;
                case "TB_WHomeSupply":
                case "TB_HHomeSupply":
                    this._outcome.FamilyHomeSupply = (this._outcome.WHomeSupply + this._outcome.HHomeSupply) * 12;
                    break;
                case "TB_FamilyHomeSupply":
                    this._outcome.WHomeSupply = this._outcome.HHomeSupply = this._outcome.FamilyHomeSupply / 24;
                    break;
                case "TB_WBank":
                case "TB_HBank":
                    this._outcome.FamilyBank = (this._outcome.WBank + this._outcome.HBank) * 12;
                    break;
                case "TB_FamilyBank":
                    this._outcome.WBank = this._outcome.HBank = this._outcome.FamilyBank / 24;
                    break;
                case "TB_WInsurance":
                case "TB_HInsurance":
                    this._outcome.FamilyInsurance = (this._outcome.WInsurance + this._outcome.HInsurance) * 12;
                    break;
                case "TB_FamilyInsurance":
                    this._outcome.WInsurance = this._outcome.HInsurance = this._outcome.FamilyInsurance / 24;
                    break;
                case "TB_WMInsurance":
                case "TB_HMInsurance":
                    this._outcome.FamilyMInsurance = (this._outcome.WMInsurance + this._outcome.HMInsurance) * 12;
                    break;
                case "TB_FamilyMInsurance":
                    this._outcome.WMInsurance = this._outcome.HMInsurance = this._outcome.FamilyMInsurance / 24;
                    break;
                case "TB_WPInsurance":
                case "TB_HPInsurance":
                    this._outcome.FamilyPInsurance = (this._outcome.WPInsurance + this._outcome.HPInsurance) * 12;
                    break;
                case "TB_FamilyPInsurance":
                    this._outcome.WPInsurance = this._outcome.HPInsurance = this._outcome.FamilyPInsurance / 24;
                    break;
            }

            // GetOutcome has no try block of its own, so an exception raised during this refresh
            // leaves the handler.
            GetOutcome();
        }

        /// <summary>
        /// UpdateTextContent must run before UpdateOutcomePie, because the pie reads three of its
        /// values back from the Family sub-total labels.
        /// </summary>
        void GetOutcome()
        {
            if (this._outcome == null)
            {
                return;
            }
            UpdateTextContent();
            UpdateSaveRate();
            UpdateOutcomePie();
        }

        #endregion

        void UpdateSaveRate()
        {
            double wInSum, wOutSum;
            // Income comes from the W total label while outcome comes from the monthly outcome
            // box. Both are filled by UpdateTextContent from the same W fields.
            if (!string.IsNullOrEmpty(this.WTotalIncome.Content.ToString()))
            {
                wInSum = Convert.ToDouble(this.WTotalIncome.Content.ToString());
                if (!string.IsNullOrEmpty(this.WMonthOutcome.Text))
                {
                    wOutSum = Convert.ToDouble(this.WMonthOutcome.Text);
                    if (wInSum != 0)
                        this.WMonthSavingRate.Text = ((wInSum - wOutSum) / wInSum * 100).ToF2().ToString();
                    else
                        this.WMonthSavingRate.Text = "0";

                }
                else
                    this.WMonthSavingRate.Text = "100";
            }

            double hInSum, hOutSum;
            if (!string.IsNullOrEmpty(this.HTotalIncome.Content.ToString()))
            {
                hInSum = Convert.ToDouble(this.HTotalIncome.Content.ToString());
                if (!string.IsNullOrEmpty(this.HMonthOutcome.Text))
                {
                    hOutSum = Convert.ToDouble(this.HMonthOutcome.Text);
                    if (hInSum != 0)
                        this.HMonthSavingRate.Text = ((hInSum - hOutSum) / hInSum * 100).ToF2().ToString();
                    else
                        this.HMonthSavingRate.Text = "0";

                }
                else
                    this.HMonthSavingRate.Text = "100";
            }

            // The Family rate uses the yearly Family totals, so it is a yearly rate, whereas the W
            // and H rates are monthly.
            double FInSum, FOutSum;
            if (!string.IsNullOrEmpty(this.FamilyTotalIncome.Content.ToString()))
            {
                FInSum = Convert.ToDouble(this.FamilyTotalIncome.Content.ToString());
                if (!string.IsNullOrEmpty(this.FamilyYearOutcome.Text))
                {
                    FOutSum = Convert.ToDouble(this.FamilyYearOutcome.Text);
                    if (FInSum != 0)
                        this.FamilyYearSavingRate.Text = ((FInSum - FOutSum) / FInSum * 100).ToF2().ToString();
                    else
                        this.FamilyYearSavingRate.Text = "0";

                }
                else
                    this.FamilyYearSavingRate.Text = "100";
            }
        }

        /// <summary>
        /// Expects the chart's IncomeSeries to hold at least four points, in the order salary,
        /// rental, labor and invest. A missing point throws, the exception is swallowed and the
        /// rest of the update is skipped.
        /// </summary>
        void UpdateIncomePie()
        {
            try
            {
                this.IncomeSeries.DataPoints[0].YValue = Convert.ToDouble(this._income.FamilySalary);
                this.IncomeSeries.DataPoints[1].YValue = Convert.ToDouble(this._income.FamilyRental);
                this.IncomeSeries.DataPoints[2].YValue = Convert.ToDouble(this._income.FamilyLabor);
                this.IncomeSeries.DataPoints[3].YValue = Convert.ToDouble(this._income.FamilyInvest);

                double total = (IncomeSeries.DataPoints[0].YValue + IncomeSeries.DataPoints[1].YValue + IncomeSeries.DataPoints[2].YValue + IncomeSeries.DataPoints[3].YValue);
                // With all four values at 0, dividing by 100 instead of 0 makes every legend show
                // 0.00% rather than NaN. Otherwise the percentages are shares of the total: salary
                // 60000, rental 20000, labor 0 and invest 20000 give 60.00%, 20.00%, 0.00% and
                // 20.00%.
                if (total == 0)
                    total = 100;
                // Each legend text is the point's AxisXLabel followed by its share formatted with
                // "N2".
                this.IncomeSeries.DataPoints[3].LegendText = IncomeSeries.DataPoints[3].AxisXLabel + string.Format(": {0}%", ((IncomeSeries.DataPoints[3].YValue) * 100 / total).ToString("N2"));
                this.IncomeSeries.DataPoints[2].LegendText = IncomeSeries.DataPoints[2].AxisXLabel + string.Format(": {0}%", ((IncomeSeries.DataPoints[2].YValue) * 100 / total).ToString("N2"));
                this.IncomeSeries.DataPoints[1].LegendText = IncomeSeries.DataPoints[1].AxisXLabel + string.Format(": {0}%", ((IncomeSeries.DataPoints[1].YValue) * 100 / total).ToString("N2"));
                this.IncomeSeries.DataPoints[0].LegendText = IncomeSeries.DataPoints[0].AxisXLabel + string.Format(": {0}%", ((IncomeSeries.DataPoints[0].YValue) * 100 / total).ToString("N2"));
            }
            catch { }
        }

        /// <summary>
        /// Points 0 to 3 come from the Family bank and insurance fields. Points 4 to 6 are parsed
        /// back from the Family sub-total labels, so these must already have been refreshed. The
        /// point count must be at least seven.
        /// </summary>
        void UpdateOutcomePie()
        {
            try
            {
                this.OutcomeSeries.DataPoints[0].YValue = Convert.ToDouble(this._outcome.FamilyBank);
                this.OutcomeSeries.DataPoints[1].YValue = Convert.ToDouble(this._outcome.FamilyInsurance);
                this.OutcomeSeries.DataPoints[2].YValue = Convert.ToDouble(this._outcome.FamilyMInsurance);
                this.OutcomeSeries.DataPoints[3].YValue = Convert.ToDouble(this._outcome.FamilyPInsurance);
                this.OutcomeSeries.DataPoints[4].YValue = Convert.ToDouble(this.FamilyTotalParenting.Content);
                this.OutcomeSeries.DataPoints[5].YValue = Convert.ToDouble(this.FamilyTotalEntertainment.Content);
                this.OutcomeSeries.DataPoints[6].YValue = Convert.ToDouble(this.FamilyTotalFamilylife.Content);

                double total = (this.OutcomeSeries.DataPoints[0].YValue + this.OutcomeSeries.DataPoints[1].YValue + this.OutcomeSeries.DataPoints[2].YValue +
                    this.OutcomeSeries.DataPoints[3].YValue + this.OutcomeSeries.DataPoints[4].YValue + this.OutcomeSeries.DataPoints[5].YValue + this.OutcomeSeries.DataPoints[6].YValue);
                // Same zero-total rule as the income pie: with every value at 0, each legend shows
                // 0.00%.
                if (total == 0)
                    total = 100;

                this.OutcomeSeries.DataPoints[0].LegendText = this.OutcomeSeries.DataPoints[0].AxisXLabel + string.Format(": {0}%", ((this.OutcomeSeries.DataPoints[0].YValue) * 100 / total).ToString("N2"));
                this.OutcomeSeries.DataPoints[1].LegendText = this.OutcomeSeries.DataPoints[1].AxisXLabel + string.Format(": {0}%", ((this.OutcomeSeries.DataPoints[1].YValue) * 100 / total).ToString("N2"));
                this.OutcomeSeries.DataPoints[2].LegendText = this.OutcomeSeries.DataPoints[2].AxisXLabel + string.Format(": {0}%", ((this.OutcomeSeries.DataPoints[2].YValue) * 100 / total).ToString("N2"));
                this.OutcomeSeries.DataPoints[3].LegendText = this.OutcomeSeries.DataPoints[3].AxisXLabel + string.Format(": {0}%", ((this.OutcomeSeries.DataPoints[3].YValue) * 100 / total).ToString("N2"));
                this.OutcomeSeries.DataPoints[4].LegendText = this.OutcomeSeries.DataPoints[4].AxisXLabel + string.Format(": {0}%", ((this.OutcomeSeries.DataPoints[4].YValue) * 100 / total).ToString("N2"));
                this.OutcomeSeries.DataPoints[5].LegendText = this.OutcomeSeries.DataPoints[5].AxisXLabel + string.Format(": {0}%", ((this.OutcomeSeries.DataPoints[5].YValue) * 100 / total).ToString("N2"));
                this.OutcomeSeries.DataPoints[6].LegendText = this.OutcomeSeries.DataPoints[6].AxisXLabel + string.Format(": {0}%", ((this.OutcomeSeries.DataPoints[6].YValue) * 100 / total).ToString("N2"));

            }
            catch { }
        }

        public override void ResetFocus()
        {
            this.Focus();
        }

        /// <summary>
        /// Shows the wait cursor while work is in progress and the arrow cursor otherwise; this is
        /// the only visible effect.
        /// </summary>
        public void ShowProcessMask(bool show)
        {
            if (show)
                this.Cursor = Cursors.Wait;
            else
                this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Clones the snapshots again so that Cancel can be used more than once without the edited
        /// objects sharing state with the saved copies. It then rebinds and recalculates with
        /// _firstLoad off, as Load does, which also reapplies GetSamePayMonth to the bank fields.
        /// </summary>
        public override void Cancel()
        {
            this._income = GlobalDataInstance.Clone(this._Originalincome);
            this._outcome = GlobalDataInstance.Clone(this._Originaloutcome);
            this._firstLoad = false;
            RefreshData();
            GetTotalIncomeAndOutcome();
            this._firstLoad = true;
        }
    }
}
