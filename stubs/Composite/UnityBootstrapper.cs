// Stand-in for Prism v2's bootstrapper (Microsoft.Practices.Composite.UnityExtensions), which no registry
// serves: it builds the served Unity container, the shell and its regions, then the catalogued modules.
using System;
using System.Windows;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Presentation.Regions;
using Microsoft.Practices.Composite.Regions;
using Unity;

namespace Microsoft.Practices.Composite.UnityExtensions
{
    public abstract class UnityBootstrapper
    {
        private readonly RegionManager _regionManager = new RegionManager();

        protected IUnityContainer Container { get; private set; }

        /// <summary>
        /// Configures the container, creates the shell, makes the regions it names, then creates each
        /// catalogued module through the container and initialises it.
        /// </summary>
        public void Run()
        {
            Container = new UnityContainer();
            ConfigureContainer();
            DependencyObject shell = CreateShell();
            if (shell != null)
                _regionManager.CreateRegions(shell);
            InitializeModules();
        }

        /// <summary>
        /// Registers the region manager and the event aggregator; the container resolves itself as
        /// IUnityContainer.
        /// </summary>
        protected virtual void ConfigureContainer()
        {
            Container.RegisterInstance<IRegionManager>(_regionManager);
            Container.RegisterInstance<IEventAggregator>(new EventAggregator());
        }

        protected abstract IModuleCatalog GetModuleCatalog();

        protected abstract DependencyObject CreateShell();

        protected virtual void InitializeModules()
        {
            foreach (Type moduleType in GetModuleCatalog().Modules)
                ((IModule)Container.Resolve(moduleType)).Initialize();
        }
    }
}
