/*
 * Edits retirement income inputs for the client and the spouse, each held in its own DBPlan
 * XElement. On load, missing elements are filled from a zeroed template. The client option is then
 * selected, and the spouse option is hidden when there is no spouse. The two radio handlers switch
 * the data context of GridData between the elements. The input check passes when a positive
 * RetireYearIncome is present.
 */
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using CFP.Utils;
using Dratezo.Business;

namespace CFP.Modules.RetirePlan
{
    /// <summary>
    /// AuxiliaryDbDlg.xaml 的交互逻辑
    /// </summary>
    public partial class AuxiliaryDbDlg : DlgBase
    {
        /// <summary>
        /// These elements can be set before the dialog loads; if they are still null or empty at
        /// load time, they are replaced with the zeroed template.
        /// </summary>
        public XElement DlgResultClient;
        public XElement DlgResultSponse;
        public AuxiliaryDbDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 检查输入的完整性，一旦不正确，查询后续的处理的需求；
        /// 检查通常是放到OK按扭的事件进行，但若需在用户输入时检查就进行，也可手动调用
        /// </summary>
        /// <returns>是否检查通过</returns>
        protected override bool CheckUserInput(bool showTip)
        {
            // The element is chosen by the RB_Client state, and its stored value is combined with
            // the text box value.
            var dlgResult = RB_Client.IsChecked.Value ? DlgResultSponse : DlgResultClient;

            bool modified = false;
            if (dlgResult.NotNullOrEmpty())
            {
                // A missing or unreadable value converts to -1, and 0 also fails the test, so only
                // a positive income counts as filled in.
                modified = dlgResult.Element("RetireYearIncome").ToInt32(-1) > 0;
            }

            // A positive value typed in the text box passes the check even when the stored element
            // does not.
            modified = txtRetireYearIncome.Text.ToDouble(-1) > 0 ? true : modified;

            if (!modified)
            {
                if (showTip)
                    txtRetireYearIncome.ShowTips();
            }

            return modified;
        }

        private void RB_Client_Checked(object sender, RoutedEventArgs e)
        {
            GridData.DataContext = DlgResultClient;
        }

        private void RB_Sponse_Checked(object sender, RoutedEventArgs e)
        {
            GridData.DataContext = DlgResultSponse;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (DlgResultClient.IsNullOrEmpty())
                DlgResultClient = GetXml();

            if (DlgResultSponse.IsNullOrEmpty())
                DlgResultSponse = GetXml();

            RB_Client.IsChecked = true;

            if (!ClientManager.HasSponse())
                this.RB_Sponse.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Both values start at 0. Under CheckUserInput, this template counts as not filled in
        /// until a positive income is entered.
        /// </summary>
        XElement GetXml()
        {
            return new XElement("DBPlan",
                               new XElement("RetireYearIncome", 0),    //退休以后第一年现金流  
                               new XElement("AnnualGrowth",0)      //退休以后的年化收益  
                               );
        }
    }
}
