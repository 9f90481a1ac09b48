using System;
using System.Windows;
using CFP.Utils;
using Dratezo.Business;

namespace CFP.Dialog
{
    /// <summary>
    /// The user's feedback, kept in the log (level FEEDBACK) under the user's id.
    /// </summary>
    public partial class FeedBackDlg : DialogBase
    {
        public FeedBackDlg()
        {
            InitializeComponent();
        }

        public override void ResetFocus()
        {
            tx_Message.Focus();
        }

        private void SendButton_Click(object sender, RoutedEventArgs e)
        {
            string message = tx_Message.Text.Trim();
            // Empty or whitespace-only text only shows a tip, and nothing is logged.
            if (message.Length == 0)
            {
                tx_Message.ShowTips("请输入反馈内容");
                return;
            }
            try
            {
                // Logged with the current time. The dialog closes only when logging succeeds;
                // otherwise it stays open so the text can be sent again.
                UserManager.LogMessage(GlobalDataInstance.Instance.CurrentUser.UserId, DateTime.Now, "FEEDBACK", message);
                Common.MessageBoxShow(_parentDialogFrame, "感谢您的反馈!");
                _parentDialogFrame.DialogResult = true;
            }
            catch (Exception ex)
            {
                ex.ShowDebugException();
                Common.MessageBoxShow(_parentDialogFrame, "反馈发送失败,请检查网络连接!");
            }
        }
    }
}
