/*
 * Starts the application through the Unity bootstrapper sequence, which maps IDialogCtrl to Shell,
 * builds the shell from a resolved ShellPresenter and wraps its view in a maximized DialogFrame.
 * CreateShell stores the frame and a wait window in fields, and InitializeModules reads them. So
 * the wait window stays up while ClientsModule loads and is closed just before the main frame
 * appears. Closing the frame asks the user to confirm.
 */
using System;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Regions;
using System.Windows.Controls;
using CFP.Modules;
using Microsoft.Practices.Composite.UnityExtensions;
using Unity;
using System.Windows;
using VeldeDex.UI.Controls;
using CFP.Dialog;

namespace CFP
{
    class CFPBootstrapper : UnityBootstrapper
    {
        private DialogFrame _mainFrame;
        Window flash;
        protected override IModuleCatalog GetModuleCatalog()
        {
            ModuleCatalog cat = new ModuleCatalog();
            // The catalog holds one module, which base.InitializeModules loads.
            cat.AddModule(typeof(CFP.Modules.ClientsModule));            
            return cat;
        }
        protected override void ConfigureContainer()
        {              
            // Any later resolution of IDialogCtrl from the container yields a Shell.
            Container.RegisterType<IDialogCtrl,Shell>();
            base.ConfigureContainer();
        }
        protected override System.Windows.DependencyObject CreateShell()
        {
            ShellPresenter presenter = Container.Resolve<ShellPresenter>();
            IDialogCtrl view = presenter.View;
            _mainFrame = new DialogFrame(view);
            _mainFrame.WindowState = System.Windows.WindowState.Maximized;
            _mainFrame.Closing += new System.ComponentModel.CancelEventHandler(_mainFrame_Closing);
            flash = new WaitDlg();
            // The wait window stays visible until InitializeModules closes it.
            flash.Show();
            // The view itself is returned as the shell, while the frame that hosts it is shown
            // later.
            return view as DependencyObject;
        }

        protected override void InitializeModules()
        {
            base.InitializeModules();
            if (flash != null)
                flash.Close();
            // The frame is shown only after module loading finishes.
            if (_mainFrame != null)
                _mainFrame.Show();

        }
        public void _mainFrame_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The prompt names the closing window's Title and defaults to No, so a No answer
            // cancels the close and Yes lets it go on.
            if (MessageBox.Show(String.Format("确定要退出{0}吗?", (sender as Window).Title), "提示", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.No)
            {
                e.Cancel = true;
            }
        }
    }
}
