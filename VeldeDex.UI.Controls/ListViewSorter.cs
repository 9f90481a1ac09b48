using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace VeldeDex.UI.Controls
{
    /// <summary>
    /// Compares two rows of a sorted list view by its sort columns. A column's key is the path of its
    /// sort binding, "type_Property" (e.g. "Decimal_TNA").
    /// </summary>
    public abstract class ListViewCustomComparer : IComparer
    {
        protected IDictionary<string, ListSortDirection> sortColumns = new Dictionary<string, ListSortDirection>();
        private List<string> _order = new List<string>();

        public abstract int Compare(object x, object y);

        /// <summary>The sort columns' keys, the last clicked first.</summary>
        protected List<string> GetSortColumnList()
        {
            return new List<string>(_order);
        }

        internal void UseColumns(List<string> order, IDictionary<string, ListSortDirection> directions)
        {
            _order = order;
            sortColumns = directions;
        }
    }

    /// <summary>
    /// Sorts a GridView list view when a column header is clicked: the column becomes the first sort
    /// column, and a second click on it turns its direction.
    /// </summary>
    public class ListViewSorter
    {
        private readonly Dictionary<GridViewColumn, string> _members = new Dictionary<GridViewColumn, string>();
        private readonly List<string> _order = new List<string>();
        private readonly Dictionary<string, ListSortDirection> _directions = new Dictionary<string, ListSortDirection>();
        private readonly Dictionary<ListView, ListViewCustomComparer> _comparers = new Dictionary<ListView, ListViewCustomComparer>();

        public void RegisterSortableGridView(ListView listView)
        {
            listView.AddHandler(GridViewColumnHeader.ClickEvent, new RoutedEventHandler(ColumnHeader_Click));
        }

        public void SetSortBindingMember(GridViewColumn column, Binding binding)
        {
            _members[column] = binding.Path.Path;
        }

        /// <summary>
        /// Sorts the list view's items with the comparer, by the columns clicked so far; null stops
        /// sorting them.
        /// </summary>
        public void SetCustomSorter(ListView listView, ListViewCustomComparer comparer)
        {
            if (comparer == null)
                _comparers.Remove(listView);
            else
            {
                comparer.UseColumns(_order, _directions);
                _comparers[listView] = comparer;
            }
            Sort(listView);
        }

        private void Sort(ListView listView)
        {
            ListCollectionView view = CollectionViewSource.GetDefaultView(listView.ItemsSource) as ListCollectionView;
            if (view == null)
                return;
            ListViewCustomComparer comparer;
            _comparers.TryGetValue(listView, out comparer);
            view.CustomSort = comparer != null && _order.Count > 0 ? comparer : null;
        }

        private void ColumnHeader_Click(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader header = e.OriginalSource as GridViewColumnHeader;
            string key;
            if (header == null || header.Column == null || !_members.TryGetValue(header.Column, out key))
                return;
            if (_order.Count > 0 && _order[0] == key)
                _directions[key] = _directions[key] == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
            else
            {
                _order.Remove(key);
                _order.Insert(0, key);
                _directions[key] = ListSortDirection.Ascending;
            }
            Sort((ListView)sender);
        }
    }

    /// <summary>The solution list's sorter.</summary>
    public class ListViewSorter2 : ListViewSorter
    {
    }

    /// <summary>The plan list's sorter.</summary>
    public class PlanListViewSorter : ListViewSorter
    {
    }
}
