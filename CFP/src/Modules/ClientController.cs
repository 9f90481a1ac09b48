/*
 * Turns ViewNames values into views shown in the main region: the constructor binds
 * CFPCommands.SwitchViewCommand to OnViewChangedCommand and then runs
 * CFPCommands.OnViewChangedCommand for ViewNames.ClientInformation, and the handler resolves,
 * loads and activates the matching view.
 */
using System;
using Microsoft.Practices.Composite.Regions;
using Unity;
using Microsoft.Practices.Composite.Events;
using CFP.Infrastructure;
using Dratezo.FOF.Log;
using Dratezo.Entity;
using CFP.Utils;

namespace CFP.Modules
{
    public class ClientController
    {
        private readonly IRegionManager _regionManager;
        private readonly IUnityContainer _container;
        private readonly IEventAggregator _eventAggregator;

        public ClientController(IUnityContainer container, IRegionManager regionManager, IEventAggregator eventAggregator)
        {
            this._regionManager = regionManager;
            this._container = container;
            this._eventAggregator = eventAggregator;


            CFPCommands.SwitchViewCommand = new Microsoft.Practices.Composite.Presentation.Commands.DelegateCommand<object>(OnViewChangedCommand);
            CFPCommands.OnViewChangedCommand.Execute(ViewNames.ClientInformation);
        }

        private void OnViewChangedCommand(Object parameter)
        {
            if (parameter == null)
                return;

            IRegion mainRegion = _regionManager.Regions["MainRegion"];
            if (mainRegion == null)
                return;


            try
            {
                // The type name is the namespace prefix plus the description of the ViewNames
                // value, so a description X gives CFP.Modules.X, and the same string is used as
                // the container registration name; a parameter that is not a ViewNames throws here
                // and ends in the catch.
                string view = "CFP.Modules." + Utils.VeldedexExtension.GetDescription((ViewNames)parameter);
                IClientView viewContext = (IClientView)_container.Resolve(Type.GetType(view), view);
                // The view is recorded as ActiveView and loaded before the region activates it.
                GlobalDataInstance.Instance.ActiveView = viewContext;
                viewContext.Load();
                mainRegion.Activate(viewContext);


                // After activation, keyboard focus goes to the main window's NavigatorTreeView if
                // such a TreeView exists.
                System.Windows.Controls.TreeView navigator = System.Windows.Application.Current.MainWindow.FindName("NavigatorTreeView") as System.Windows.Controls.TreeView;
                if (navigator != null)
                {
                    navigator.Focus();
                }
            }
            catch (Exception ex)
            {
                // Any failure in resolving, loading, activating or focusing is passed to
                // ShowDebugException and logged rather than rethrown.
                ex.ShowDebugException();
                Logger.GetLogger().Error(ex);
            }
        }

    }
}
