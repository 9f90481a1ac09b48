/*
 * Offers delayed retirement ages for the client and spouse in a dialog. It reads the current ages
 * from a PlanAdjust and proposes three years more, with a cap of 80. Buttons add further years,
 * and Load may override the proposals. Saving checks each delayed age against the person's present
 * age, then writes the ages back to the PlanAdjust.
 */
using System;
using System.Windows;
using Dratezo.Business;
using Dratezo.Tools.DataDictionary;
using System.Windows.Controls;
using CFP.Utils;

namespace CFP.Modules.OverAllPlan
{
    /// <summary>
    /// DelayRetire.xaml 的交互逻辑
    /// </summary>
    public partial class DelayRetire : DlgBase
    {
        #region "field"

        private PlanAdjust _adjust = null;
        /// <summary>
        /// Present ages from the year difference, used as lower bounds in CheckUserInput. The
        /// spouse age stays 0 when there is no spouse birth date.
        /// </summary>
        private int _clientAge = 0;
        private int _sponseAge = 0;

        /// <summary>
        /// The "o" properties hold the ages read from PlanAdjust, and the others hold the proposed
        /// ages. Client ages default to 55; spouse ages are nullable, and null means no spouse.
        /// </summary>
        internal static readonly DependencyProperty ClienteAgeProperty =
           DependencyProperty.Register("oClienteRetireAge", typeof(int), typeof(DelayRetire), new PropertyMetadata(55));
        internal static readonly DependencyProperty SponseAgeProperty =
            DependencyProperty.Register("oSponseRetireAge", typeof(int?), typeof(DelayRetire));
        internal static readonly DependencyProperty ClienteProperty =
           DependencyProperty.Register("ClienteRetireAge", typeof(int), typeof(DelayRetire), new PropertyMetadata(55));
        internal static readonly DependencyProperty SponseProperty =
            DependencyProperty.Register("SponseRetireAge", typeof(int?), typeof(DelayRetire));

        #endregion

        #region "constructor"

        public DelayRetire(PlanAdjust adjust)
        {
            this._adjust = adjust;
            this.InitializeComponent();
            InitialData();
        }

        #endregion

        #region "propertys"

        /// <summary>
        /// 系统设置退休年龄
        /// </summary>
        private int oClienteRetireAge
        {
            get { return (int)GetValue(ClienteAgeProperty); }
            set { SetValue(ClienteAgeProperty, value); }
        }

        /// <summary>
        /// 系统设置退休年龄
        /// </summary>
        private int? oSponseRetireAge
        {
            get { return (int?)GetValue(SponseAgeProperty); }
            set { SetValue(SponseAgeProperty, value); }
        }

        /// <summary>
        /// 推迟到退休年龄
        /// </summary>
        internal int ClienteRetireAge
        {
            get { return (int)GetValue(ClienteProperty); }
            private set
            {
                // Capped at 80 with no lower limit, so 79 plus 3 stores 80.
                value = value > 80 ? 80 : value;
                SetValue(ClienteProperty, value);
            }
        }

        /// <summary>
        /// 推迟到退休年龄
        /// </summary>
        internal int? SponseRetireAge
        {
            get { return (int?)GetValue(SponseProperty); }
            private set
            {
                // A null value stays null, because null > 80 is false.
                value = (value > 80) ? 80 : value;
                SetValue(SponseProperty, value);
            }
        }

        #endregion

        #region "private methods"

        private void InitialData()
        {
            // Without a PlanAdjust, every age keeps its default.
            if (_adjust == null)
                return;

            System.Nullable<DateTime> birthSponse;
            this._clientAge = DateTime.Today.Year - ClientData.Get().ClientInfo.ClientBirth.Year;

            oClienteRetireAge = _adjust.GetRetireAge(FamilyMember.Client);
            // Proposes three years past the stored age: 60 gives 63, and 78 is capped to 80.
            ClienteRetireAge = oClienteRetireAge + 3;

            birthSponse = ClientData.Get().ClientInfo.SponseBirth;
            if (birthSponse != null)
            {
                oSponseRetireAge = _adjust.GetRetireAge(FamilyMember.Sponse);
                SponseRetireAge = oSponseRetireAge + 3;
                this._sponseAge = DateTime.Today.Year - birthSponse.Value.Year;
            }

            // The spouse section is enabled only when the spouse's stored age exists and exceeds
            // 10.
            SponseContent.IsEnabled = oSponseRetireAge != null && oSponseRetireAge.Value > 10;
            dContent.IsEnabled = true;
        }


        #endregion

        #region "interface"

        /// <summary>
        /// Applied on top of the proposals from InitialData. A null argument leaves that proposal
        /// unchanged, and values still pass through the 80 cap.
        /// </summary>
        internal void Load(int? eClientAge, int? eSponseAge)
        {
            if (eClientAge != null)
                ClienteRetireAge = eClientAge.Value;
            if (eSponseAge != null)
                SponseRetireAge = eSponseAge;
        }

        protected override bool CheckUserInput(bool showTip)
        {
            bool result = true;

            if (ClientDelay.IsEnabled)
            {
                // The delayed age typed in the box must be at least the present age. The spouse is
                // checked only when the client passes and a spouse age exists.
                result = ClientDelay.Text.ToInt32() >= _clientAge;
                if (!result)
                {
                    if (showTip)
                        ClientDelay.ShowTips();
                }
            }
            if (result)
            {
                if (oSponseRetireAge != null)
                {
                    result = (SponseDelay.Text.ToInt32() >= _sponseAge);
                    if (!result)
                    {
                        if (showTip)
                            SponseDelay.ShowTips();
                    }
                }
            }


            return result;
        }
        #endregion

        #region "event hanlder"

        private void AddFiveDelayClient(object sender, RoutedEventArgs e)
        {
            // Each click adds three years, limited by the setter's cap.
            ClienteRetireAge += 3;
        }

        private void AddFiveDelaySponse(object sender, RoutedEventArgs e)
        {
            if (SponseRetireAge != null)
            {
                SponseRetireAge = SponseRetireAge + 3;
            }
        }


        protected override void SaveData(object sender, RoutedEventArgs e)
        {
            bool result = CheckUserInput(true);
            if (result)
            {
                // The client age is always written, and the spouse age only when present;
                // DialogResult then reports success.
                _adjust.SetRetireAge(FamilyMember.Client, ClienteRetireAge);
                if (SponseRetireAge != null)
                {
                    _adjust.SetRetireAge(FamilyMember.Sponse, SponseRetireAge.Value);
                }
                _parentDialogFrame.DialogResult = true;
            }
        }

        #endregion

    }
}
