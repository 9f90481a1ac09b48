// Stand-in for Prism v2's region manager (Microsoft.Practices.Composite.Presentation.Regions), which no
// registry serves: the RegionName attached property that names a region in XAML, the regions found in
// the shell, and the views registered to them.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Composite.Regions;

namespace Microsoft.Practices.Composite.Presentation.Regions
{
    public class RegionManager : IRegionManager, IRegionCollection
    {
        public static readonly DependencyProperty RegionNameProperty =
            DependencyProperty.RegisterAttached("RegionName", typeof(string), typeof(RegionManager));

        public static string GetRegionName(DependencyObject element)
        {
            return (string)element.GetValue(RegionNameProperty);
        }

        public static void SetRegionName(DependencyObject element, string value)
        {
            element.SetValue(RegionNameProperty, value);
        }

        private readonly Dictionary<string, IRegion> _regions = new Dictionary<string, IRegion>();
        private readonly Dictionary<string, List<Func<object>>> _registeredViews = new Dictionary<string, List<Func<object>>>();

        public IRegionCollection Regions
        {
            get { return this; }
        }

        public IRegion this[string regionName]
        {
            get
            {
                IRegion region;
                _regions.TryGetValue(regionName, out region);
                return region;
            }
        }

        public IRegionManager RegisterViewWithRegion(string regionName, Func<object> getContentDelegate)
        {
            List<Func<object>> views;
            if (!_registeredViews.TryGetValue(regionName, out views))
                _registeredViews[regionName] = views = new List<Func<object>>();
            views.Add(getContentDelegate);

            IRegion region = this[regionName];
            if (region != null)
                region.Add(getContentDelegate());
            return this;
        }

        /// <summary>
        /// Makes a region of each content control at or below root that has a RegionName, and adds
        /// the views already registered to that name.
        /// </summary>
        public void CreateRegions(DependencyObject root)
        {
            string name = GetRegionName(root);
            if (!string.IsNullOrEmpty(name) && root is ContentControl)
            {
                IRegion region = new ContentControlRegion((ContentControl)root);
                _regions[name] = region;
                List<Func<object>> views;
                if (_registeredViews.TryGetValue(name, out views))
                {
                    foreach (Func<object> getContent in views)
                        region.Add(getContent());
                }
            }
            foreach (object child in LogicalTreeHelper.GetChildren(root))
            {
                if (child is DependencyObject)
                    CreateRegions((DependencyObject)child);
            }
        }

        /// <summary>
        /// A region over a content control: it holds its views and shows the active one.
        /// </summary>
        private class ContentControlRegion : IRegion
        {
            private readonly ContentControl _host;
            private readonly List<object> _views = new List<object>();

            public ContentControlRegion(ContentControl host)
            {
                _host = host;
            }

            public void Add(object view)
            {
                if (!_views.Contains(view))
                    _views.Add(view);
            }

            public void Activate(object view)
            {
                Add(view);
                _host.Content = view;
            }
        }
    }
}
