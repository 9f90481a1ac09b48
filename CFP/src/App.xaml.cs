/*
 * Starts the WPF application by hand and shows a modal login dialog. After a successful login it
 * can run an external updater, then hands control to a Unity bootstrapper that builds the main
 * shell. Main keeps the process alive through explicit shutdown while the login window is open.
 * The login-success handler switches to main-window-close shutdown just before the bootstrapper
 * runs. Unhandled dispatcher exceptions are shown and swallowed so the UI keeps running, and the
 * version string comes from the CFP.exe file in the application directory.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using CFP.Utils;
using CFP.Dialog;
using Microsoft.Practices.Composite.UnityExtensions;
using Dratezo.Business;
using VeldeDex.UI.Controls;
using Dratezo.FOF.Log;
using Dratezo.Entity;

namespace CFP
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        [STAThread]
        static void Main()
        {
            // The logger is set up right after the Application object exists and before any
            // window, so later handlers can log.
            CFP.App app = new CFP.App();
            Logger.InitialLog();
            // With explicit shutdown, closing the login dialog does not end the process before the
            // main shell is created.
            app.ShutdownMode = ShutdownMode.OnExplicitShutdown;
            app.DispatcherUnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(app_DispatcherUnhandledException);
            Application.Current.Exit += Current_Exit;
            app.Run();
        }

        private static void Current_Exit(object sender, ExitEventArgs e)
        {
           
        }

        static void app_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            // Marking the exception handled stops WPF from terminating the process; the error is
            // only shown.
            e.Exception.ShowDebugException();
            e.Handled = true;
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            Application.Current.Resources.ApplyTheme(VeldedexTheme.ExpressionDark);
            string version = GetProductVersion();
            LoginDlgCtrl dialog = new LoginDlgCtrl(version);
            dialog.LoginSuccess += new EventHandler(login_LoginSuccess);
            // Appends the version to the dialog's Tag text, e.g. "(V3.2.15)".
            dialog.Tag += string.Format("(V{0})", version);
            DialogFrame window = new DialogFrame(dialog);
            window.MaximizeButtonState = WindowButtonState.Disable;          
            bool? dialogResult = window.ShowDialog();
            // Only a false result ends the application here; in explicit shutdown mode nothing
            // else would stop it.
            if (dialogResult == false)
            {
                this.Shutdown();
            }
        }

        /// <summary>
        /// Runs when the login dialog reports success. It reads the logged-in user's package
        /// address and description, and when an address exists it launches CFPUpdate.exe and waits
        /// for it before starting the main shell.
        /// </summary>
        void login_LoginSuccess(object sender, EventArgs e)
        {
            try
            {
                string url = GlobalDataInstance.Instance.CurrentUser.PackageAddress;
                string description = GlobalDataInstance.Instance.CurrentUser.Description;
                if (!string.IsNullOrEmpty(url))
                {
                    // Arguments are pipe-separated as version|address|description|userId, with the
                    // description field empty in this form, e.g. "3.2.15|<address>||42".
                    string arguments = string.Format("{0}|{1}|{2}|{3}", GetProductVersion().Trim(), url.Trim(), string.Empty, GlobalDataInstance.Instance.CurrentUser.UserId.ToString());
                    if (!string.IsNullOrEmpty(description))
                    {
                        // A double line feed becomes one CRLF before encoding, e.g. "a\n\nb"
                        // becomes "a\r\nb".
                        description = description.Replace("\n\n", "\r\n");
                        // The description is Base64-encoded from UTF-8, so its text cannot put a
                        // pipe or a line break into the pipe-separated argument list.
                        arguments = string.Format("{0}|{1}|{2}|{3}", GetProductVersion().Trim(), url.Trim(), Convert.ToBase64String(Encoding.UTF8.GetBytes(description)), GlobalDataInstance.Instance.CurrentUser.UserId.ToString());
                    }
                    Process proc = new Process();
                    string location = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    string filePath = location + "\\CFPUpdate.exe";
                    proc.StartInfo = new ProcessStartInfo(filePath);
                    proc.StartInfo.Arguments = arguments;
                    proc.Start();
                    // WaitForExit blocks the UI thread until the updater exits, so the shell
                    // starts only afterwards.
                    proc.WaitForExit();
                }
            }
            catch (Exception ex)
            {
                // A failure while reading user data or starting the updater is only logged; the
                // main shell still starts below.
                Logger.GetLogger().Error(ex);
            }


            // WPF sets the first window created, the login frame, as MainWindow. Clearing it lets
            // the next window created become the main window, so OnMainWindowClose follows that
            // window and not the login frame.
            this.MainWindow = null;
            this.ShutdownMode = ShutdownMode.OnMainWindowClose;
            UnityBootstrapper bootstrapper = new CFPBootstrapper();
            bootstrapper.Run();
        }

        private bool CheckVersion(out string arguments)
        {
            arguments = string.Empty;
            string location = AppDomain.CurrentDomain.BaseDirectory + "CFP.exe";
            if (!System.IO.File.Exists(location))
            {
                return false;
            }

            try
            {

                FileVersionInfo FV = FileVersionInfo.GetVersionInfo(location);
                string clientVersion = string.Format("{0}.{1}.{2}", FV.ProductMajorPart, FV.ProductMinorPart, FV.ProductBuildPart);
                ProductVersion latestVersion = VersionTool.GetCurrentVersion();
                if (string.Equals(clientVersion, latestVersion.Version))
                {
                    return false;
                }
                string args = string.Format("{0}|{1}|{2}|{3}|{4}", clientVersion, latestVersion.Version, latestVersion.UpdateUrl, latestVersion.HistoryPage, latestVersion.DownLoadUrl);
                arguments = args;
                return true;
            }
            catch (Exception ex)
            {
                ex.ShowDebugException();
                Logger.GetLogger().Error(ex);
            }
            return false;
        }

        /// <summary>
        /// Builds "major.minor.build" from CFP.exe in the base directory, with major and minor from
        /// the product version and build from the file version. For example, product 3.2 with file
        /// build 15 gives "3.2.15". Returns an empty string when the file is missing, or when
        /// reading fails after the error is shown and logged.
        /// </summary>
        private string GetProductVersion()
        {
            string version = string.Empty;
            string location = AppDomain.CurrentDomain.BaseDirectory + "CFP.exe";
            if (!System.IO.File.Exists(location))
            {
                return version;
            }

            try
            {

                FileVersionInfo FV = FileVersionInfo.GetVersionInfo(location);
               
                
                version = string.Format("{0}.{1}.{2}", FV.ProductMajorPart, FV.ProductMinorPart, FV.FileBuildPart);
               
            }
            catch (Exception ex)
            {
                ex.ShowDebugException();
                Logger.GetLogger().Error(ex);
            }
            return version;
        }
        private void Application_Exit(object sender, ExitEventArgs e)
        {
            
        }

 
    }
}
