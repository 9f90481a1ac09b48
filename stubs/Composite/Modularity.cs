// Stand-in for Prism v2's modularity (Microsoft.Practices.Composite.Modularity), which no registry serves:
// the list of module types that UnityBootstrapper creates through the container and initialises.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.Composite.Modularity
{
    public interface IModule
    {
        void Initialize();
    }

    public interface IModuleCatalog
    {
        /// <summary>
        /// Module types in the order they were added; they are initialised in that order.
        /// </summary>
        IEnumerable<Type> Modules { get; }
    }

    public class ModuleCatalog : IModuleCatalog
    {
        private readonly List<Type> _modules = new List<Type>();

        public IEnumerable<Type> Modules
        {
            get { return _modules; }
        }

        public ModuleCatalog AddModule(Type moduleType)
        {
            _modules.Add(moduleType);
            return this;
        }
    }
}
