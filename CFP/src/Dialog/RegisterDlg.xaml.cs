/*
 * Validates a registration form's user name, email and password, submits them through
 * UserManager.Register and reports each outcome in a message box on the parent dialog frame.
 * Validation stops at the first failing field, and CheckEmail supplies the email test as a
 * character whitelist. When the try block completes, the account is kept in Email and the frame's
 * DialogResult is set to true for the caller to read.
 */
using System.Windows;
using System.Windows.Controls;
using CFP.Utils;
using Dratezo.Business;

namespace CFP.Dialog
{
	/// <summary>
	/// RegisterDlg.xaml 的交互逻辑
	/// </summary>
	public partial class RegisterDlg : DialogBase
	{
       /// <summary>
       /// Set to the entered account only after Register returns without throwing, so it stays
       /// empty if the dialog closes any other way.
       /// </summary>
       public string Email = string.Empty;

       public RegisterDlg()
		{
			this.InitializeComponent();
            
		}


        private void RegisterButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string username = UserNameTextBox.Text.TryTrim();
                string account = AccountTextBox.Text.TryTrim();
                string pwd = PasswordTextBox.Password.TryTrim();

                if (string.IsNullOrEmpty(username))
                {
                    Common.MessageBoxShow(_parentDialogFrame, "请输入用户名!");
                    return;
                }

                // Fields are checked in order (name, email, password, then character range); the
                // first failure shows a message and returns without closing.
                if (!CheckEmail(account))
                {
                    Common.MessageBoxShow(_parentDialogFrame, "请输入有效的email地址!");
                    return;
                }

                if (string.IsNullOrEmpty(pwd))
                {
                    Common.MessageBoxShow(_parentDialogFrame, "请输入密码!");
                    return;
                }

                // Rejects any password containing a character in the range U+4E00 to U+9FA5.
                System.Text.RegularExpressions.Regex rx =
                    new System.Text.RegularExpressions.Regex("[\u4e00-\u9fa5]");
                if (rx.IsMatch(pwd))
                {
                    Common.MessageBoxShow(_parentDialogFrame, "密码不能包含中文字符!");
                    return;
                }

              
                int result = UserManager.Register(username, account,pwd);
           
                // A result other than 0, 1 or -1 shows no message but still goes on to store Email
                // and close the dialog.
                switch (result)
                {
                    case 0:
                        Common.MessageBoxShow(_parentDialogFrame, "注册成功!");
                        break;
                    case 1:
                        Common.MessageBoxShow(_parentDialogFrame, "该用户已存在!");
                        break;
                    case -1:
                        Common.MessageBoxShow(_parentDialogFrame, "注册成功!");
                        break;
                }
                Email=account;
            }
            catch
            {
                Common.MessageBoxShow(_parentDialogFrame, "注册失败!");
                return;
            }
            // Runs only when the try block completes; early returns from validation and any
            // exception in the try block skip this.
            _parentDialogFrame.DialogResult = true;
        }


        public bool CheckEmail(string strEmail)
        {
            const string A_Text = "abcdefghijklmnopqrstuvwxyz_-.0123456789";
            string sEmail;
            string[] sEmails;
            int iMailLength;
            string sChar;

            bool acceptable = true;

            // A null argument throws here, outside the try, so the exception reaches
            // RegisterButton_Click, which shows its failure message.
            sEmail = strEmail.Trim();

            try
            {
                if ((sEmail == "") || (sEmail.Length == 0))
                {
                     return false;   
                }

                if (sEmail.IndexOf("@") < 0)
                {
                    return false;
                }

                sEmails = sEmail.Split("@".ToCharArray());

                foreach (string sEm in sEmails)
                {
                    iMailLength = sEm.Length;

                    if (iMailLength == 0)
                    {
                        return false;
                    }

                    for (int j = 0; j < iMailLength; j++)
                    {
                        // Lowercasing lets upper-case letters match the lower-case whitelist.
                        sChar = sEm.Substring(j, 1).ToLower();

                        if (A_Text.IndexOf(sChar) < 0)
                        {
                            return false;
                        }
                    }

                }



            }
            catch
            {
            }


            // acceptable is never changed, so reaching this line returns true.
            return acceptable;
        }
           
	}
}
