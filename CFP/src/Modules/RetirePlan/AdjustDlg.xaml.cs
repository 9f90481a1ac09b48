/*
 * Dialog that shows the current home, entertainment and bringing-up totals for either the client
 * or the spouse, picked by ClientType. On OK it turns the three values the user typed into an
 * adjustment stored in AdjustPercent. ClientType must be set before Load runs, because Load reads
 * it to choose which IncomeOutcome totals to display.
 */
using System.Windows;
using CFP.Utils;
using Dratezo.FOF.Log;
using Dratezo.Tools;
using Dratezo.Business;
using Dratezo.Tools.DataDictionary;
using System.Xml.Linq;
using System.Windows.Controls;
using CFP.Data;


namespace CFP.Modules.RetirePlan
{
    /// <summary>
    /// AdjustDlg.xaml 的交互逻辑
    /// </summary>
    public partial class AdjustDlg : DlgBase
    {
        public double AdjustPercent = 0;
        public FamilyMember ClientType
        {
            get { return _ClientType; }
            set
            {
                _ClientType = value;
            }
        }

        FamilyMember _ClientType = FamilyMember.Client;
        public AdjustDlg()
        {
            InitializeComponent();
        }
        #region (DialogCtrlBase 成员)
        /// <summary>
        /// 上次退休计算结果
        /// </summary>
        internal override void Load(XElement data)
        {
            // Any FamilyMember value other than Client or Sponse leaves the three total fields
            // unchanged.
            if (_ClientType == FamilyMember.Client)
            {
                HomeTotal.Text = IncomeOutcome.GetClientHomeTotal().ToString();
                EntertainmentTotal.Text = IncomeOutcome.GetClientEntertainmentTotal().ToString();
                BringupTotal.Text = IncomeOutcome.GetClientBringupTotal().ToString();
                   
            }
            else if (_ClientType == FamilyMember.Sponse)
            {
                HomeTotal.Text = IncomeOutcome.GetSponseHomeTotal().ToString();
                EntertainmentTotal.Text = IncomeOutcome.GetSponseEntertainmentTotal().ToString();
                BringupTotal.Text = IncomeOutcome.GetSponseBringupTotal().ToString();        
            }

            // The given XElement becomes the data context of the adjustment grid, which supplies
            // its bound values.
            this.GridAdjust.DataContext = data;

        }

        #endregion

        private void BTN_OK_Click(object sender, RoutedEventArgs e)
        {

            // The adjustment is computed from the Tx_ input boxes, not from the total fields
            // filled in Load.
            double dblHomeTotal = VeldedexExtension.TryTrim(this.Tx_HomeTotal.Text).ToDouble();
            double dblEntertainmentTotal = VeldedexExtension.TryTrim(this.Tx_EntertainmentTotal.Text).ToDouble();
            double dblBringupTotal = VeldedexExtension.TryTrim(this.Tx_BringupTotal.Text).ToDouble();

           
            //需要存储的调整值
            AdjustPercent = PlanOP.GetAdjust(_ClientType, dblHomeTotal, dblEntertainmentTotal, dblBringupTotal);
            // AdjustPercent is already set when the true result is reported to the parent frame.
            _parentDialogFrame.DialogResult = true;          

           
        }

    }
}
