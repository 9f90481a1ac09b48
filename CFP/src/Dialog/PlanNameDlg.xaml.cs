using System.Windows;

namespace CFP.Dialog
{
    /// <summary>
    /// Asks the name under which the plans are saved as a new solution.
    /// </summary>
    public partial class PlanNameDlg : DialogBase
    {
        public PlanNameDlg()
        {
            InitializeComponent();
        }

        public string PlanName
        {
            get { return tx_PlanName.Text.Trim(); }
        }

        public override void ResetFocus()
        {
            tx_PlanName.Focus();
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            if (PlanName.Length == 0)
            {
                tx_PlanName.ShowTips("请输入方案名称");
                return;
            }
            _parentDialogFrame.DialogResult = true;
        }
    }
}
