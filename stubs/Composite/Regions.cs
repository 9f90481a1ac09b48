// Stand-in for Prism v2's regions (Microsoft.Practices.Composite.Regions), which no registry serves:
// named places in the shell that views are registered to and activated in.
using System;

namespace Microsoft.Practices.Composite.Regions
{
    public interface IRegion
    {
        void Add(object view);

        /// <summary>
        /// Shows the view in the region, adding it first when it is not yet there.
        /// </summary>
        void Activate(object view);
    }

    public interface IRegionCollection
    {
        /// <summary>
        /// The region of that name, or null when the shell names no such region.
        /// </summary>
        IRegion this[string regionName] { get; }
    }

    public interface IRegionManager
    {
        IRegionCollection Regions { get; }

        /// <summary>
        /// The view is created by getContentDelegate and added to the region: at once when the region
        /// exists, else as soon as the region is created.
        /// </summary>
        IRegionManager RegisterViewWithRegion(string regionName, Func<object> getContentDelegate);
    }
}
