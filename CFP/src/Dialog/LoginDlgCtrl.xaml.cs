/*
 * Signs a user in and keeps the saved credentials in step with two remember checkboxes. On load
 * the name and password boxes are filled from the last saved entry. The login button runs
 * CurrentUserOP.Login through ThreadOP.Run, and the second callback reads
 * GlobalDataInstance.Instance.CurrentUser. From that it shows a failure message, shows an expiry
 * message, or registers, closes with a true result and raises LoginSuccess. A separate button
 * opens the registration dialog and copies back the email it returns.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using VeldeDex.UI.Controls;
using Dratezo.Entity;
using CFP.Data;
using CFP.Utils;
using Dratezo.Tools; 
using Dratezo.Entity.Sqlite;

namespace CFP.Dialog
{
    /// <summary>
    /// Interaction logic for LoginDlgCtrl.xaml
    /// </summary>
    public partial class LoginDlgCtrl : DialogBase
    {
        #region Events

        // Public event to allow callers to subscribe to the Login event is successful
        //登录成功，通知加载数据
        public event EventHandler LoginSuccess;

        #endregion

        #region Constructor
        /// <summary>
        /// Kept from the constructor so the login call can pass it along with the credentials.
        /// </summary>
        private string _ProductVersion=string.Empty;
        public LoginDlgCtrl(string ProductVersion)
        {
            InitializeComponent();
            _ProductVersion=ProductVersion;
        }
        #endregion

        #region DialogBase overrides

        /// <summary>
        /// Reset the focus to the appropriate control.
        /// </summary>

        public override void ResetFocus()
        {
            UserNameTextBox.Focus();
        }
        #endregion
        #region Login buttons handlers

        /// <summary>
        /// Validate the user/password against the repository
        /// </summary>
        /// <param name="sender">The login button.</param>
        /// <param name="e">The event arguments</param>
        private void LoginButton_Click(object sender, RoutedEventArgs e)
        {

            // The values are read here, before ThreadOP.Run, so the first callback works on plain
            // strings instead of the controls.
            string username = UserNameTextBox.Text.TryTrim();
            string password = PasswordTextBox.Password.TryTrim();
            this.Cursor = Cursors.Wait;

            BusyAnimation.Visibility = Visibility.Visible;

            ThreadOP.Run(() =>
            {
                // Login leaves its outcome in GlobalDataInstance.Instance.CurrentUser, which the
                // second callback reads; a null user takes the failure branch.
                CurrentUserOP.Login(username, password, _ProductVersion);
            }, () =>
            {
                if (GlobalDataInstance.Instance.CurrentUser != null)
                {
                    // Credentials are saved or deleted on any successful sign-in, even when the
                    // account then turns out to be expired.
                    RemberUserNameAndPassWord();

                    // An expired account keeps the dialog open and hides the busy animation, so
                    // the user stays on the login form.
                    if (GlobalDataInstance.Instance.CurrentUser.ExpireDate < DateTime.Now)
                    {
                        BusyAnimation.Visibility = Visibility.Hidden;
                        Common.MessageBoxShow(_parentDialogFrame, "1.您的帐号已过期，请与我们联系\n2.电话：0000-00000000 Email：market@company.example");
                    }
                    else
                    {
                        // On success the order is register, set DialogResult to close the frame,
                        // then notify LoginSuccess subscribers.
                        CalcReg.Register();
                        _parentDialogFrame.DialogResult = true;
                        LoginSuccess?.Invoke(this,null);
                    }
                }
                else
                {
                    BusyAnimation.Visibility = Visibility.Hidden;
                    Common.MessageBoxShow(_parentDialogFrame, "1.请输入正确的用户名和密码!\n2.检查网络连接是否正常!");
                }
                // This runs on every outcome, so the wait cursor set before the login is always
                // reset.
                this.Cursor = Cursors.Arrow;
            },false);


        }
           /// <summary>
        /// 保存用户名，密码到本地数据库
        /// </summary>
        private void RemberUserNameAndPassWord()
        {
            // The options nest: remember-password saves name and password, remember-name alone
            // saves the name with an empty password, and with neither ticked the saved entry for
            // that name is deleted.
            if (CHB_remPassword.IsChecked==true)
            {
                UserLocalDAL.SaveUserInfo(UserNameTextBox.Text.Trim(), PasswordTextBox.Password.Trim());
                return;
            }
            if (CHB_remName.IsChecked == true)
            {
                UserLocalDAL.SaveUserInfo(UserNameTextBox.Text.Trim(),"");
                return;
            }
            UserLocalDAL.DeleteUserInfo(UserNameTextBox.Text.Trim());
        }
        /// <summary>
        /// Ticking remember-password also ticks remember-name, matching the nesting in
        /// RemberUserNameAndPassWord.
        /// </summary>
        private void CHB_remPassword_Checked(object sender, RoutedEventArgs e)
        {
            if (CHB_remPassword.IsChecked == true)
            {
                CHB_remName.IsChecked = true;
            }
        }
        /// <summary>
        /// 加载已经保存的用户名，密码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
           
            // Remember-password starts ticked on every load.
            CHB_remPassword.IsChecked = true;
            List<string> lsName = new List<string>();
            lsName = UserLocalDAL.GetEmailList();
            if (lsName.Count > 0)
            {
                // Only the last entry is used; each entry is split on the comma into name and
                // password, so "name1,pw1" fills the boxes with "name1" and "pw1".
                int i = lsName.Count - 1;
                var edata = lsName[i].Split(',');
                UserNameTextBox.Text = edata[0];
                PasswordTextBox.Password = edata[1];
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            RegisterDlg dig = new RegisterDlg();
            ModelDialog.Show(new DialogFrame(dig)
            {
                MaximizeButtonState = WindowButtonState.Hidden,
                MinimizeButtonState = WindowButtonState.Hidden,
                ShowInTaskbar = false
            }
            );

            // When Email is non-empty after Show returns, it replaces the user name so the new
            // account can sign in.
            if (!string.IsNullOrEmpty(dig.Email))
                UserNameTextBox.Text = dig.Email;

        }

        #endregion
    }
}
