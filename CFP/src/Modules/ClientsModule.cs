/*
 * Registers the client views and the client controller with the Unity container when the module is
 * initialized. Each view becomes a container-held singleton registered under its full type name
 * and is added to "MainRegion" through a factory that resolves it. The controller is registered
 * the same way and resolved immediately.
 */
using System;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Regions;
using Unity;
using Unity.Lifetime;

namespace CFP.Modules
{
    using Infrastructure;
    using Utils;

    public class ClientsModule : IModule
    {
        private readonly IUnityContainer _container;
        private readonly IRegionManager _regionManager;

        public ClientsModule(IUnityContainer container, IRegionManager regionManager)
        {
            _container = container;
            _regionManager = regionManager;
        }

        #region IModule Members

        public void Initialize()
        {
            RegisterViewsAndServices();
        }

        #endregion

        protected void RegisterViewsAndServices()
        {
            // Registers every view from ClientListView up to EndViewFlag, which is excluded. Members
            // ordered before ClientListView are skipped.
            for (ViewNames view = ViewNames.ClientListView; view < ViewNames.EndViewFlag; ++view)
            {
                // The enum description must name a type in CFP.Modules that Type.GetType can find,
                // and the same string also serves as the registration name.
                string viewName = "CFP.Modules."+view.GetDescription();
                _container.RegisterType(Type.GetType(viewName), viewName, new ContainerControlledLifetimeManager());

                // viewName is declared inside the loop, so each factory lambda captures its own
                // name rather than the last one.
                _regionManager.RegisterViewWithRegion("MainRegion",
                    () => _container.Resolve(Type.GetType(viewName), viewName));
            }

            string contrl = typeof(ClientController).ToString();
            _container.RegisterType(Type.GetType(contrl), contrl, new ContainerControlledLifetimeManager());
            // Resolving here creates the controller during initialization. The lifetime manager
            // keeps that instance, so discarding the return value does not lose it.
            _container.Resolve(Type.GetType(contrl), contrl);
        }
    }
}
