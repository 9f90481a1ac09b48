/*
 * A WPF user control that lists the current user's clients in a sortable grid and routes edit,
 * delete and set-current commands for the selected row. The constructor wires the command
 * bindings, registers the sortable columns with a custom comparer, and tries to make a default
 * template client the global current client. Load and delete each hand their work and a completion
 * callback to ThreadOP.Run, and the callback rebinds the grid to the shared
 * GlobalDataInstance.Instance.ClientList. Deleting also resets the global current client when it
 * was among the removed rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Data;

using VeldeDex.UI.Controls;

using Dratezo.Entity;
using Dratezo.Business;

using CFP.Infrastructure;
using CFP.Utils;
using CFP.Commands;
using CFP.Data;

namespace CFP.Modules.Clients
{
    /// <summary>
    /// ClientListView.xaml 的交互逻辑
    /// </summary>
    public partial class ClientListView : UserControl,IClientView
    {
        /// <summary>
        /// Created in AddSortBinding during construction; Load's callback uses it, so it must not
        /// be null when Load runs.
        /// </summary>
        ListViewSorter _listViewSorter = null;

        #region IClientView Members
        public ViewNames ViewName
        {
            get { return ViewNames.ClientListView; }
        }

        public bool IsModified
        {
            // The list holds no editable data, so there is never anything unsaved to report.
            get { return false; }
        }

        public Guid CurrentClientID { set; get; }

        public void Load()
        {
            Action asyncFunc = delegate()
            {
                ClientListOP.LoadClientList();
            };

            Action completedCallback = delegate()
            {
                // The sorter is detached and the old view's CustomSort cleared before DataContext
                // changes, and a new comparer is attached only after the grid is rebound to the
                // refreshed global list.
                _listViewSorter.SetCustomSorter(ClientListView1, null);
                ListCollectionView ccv = CollectionViewSource.GetDefaultView(ClientListView1.ItemsSource) as ListCollectionView;
                if (ccv != null)
                    ccv.CustomSort = null;
                ClientListView1.DataContext = GlobalDataInstance.Instance.ClientList;
                _listViewSorter.SetCustomSorter(ClientListView1, new ClientListViewComparer());
            };

            ThreadOP.Run(asyncFunc, completedCallback);
        }

        public bool Save(Action threadCompletedHandle)
        {
            // Nothing to persist; success is reported without invoking threadCompletedHandle.
            return true;
        }


        public void ResetFocus()
        {
            ClientListView1.Focus();
        }

        public void ExportToPDF()
        {
        }

        public void ExportToExcel()
        {
        }

        public void Cancel()
        {

        }

        #endregion

        #region Methods
        public ClientListView()
        {
            InitializeComponent();
            BindCommand();
            AddSortBinding();

            SetDefaultTemplateClient();
        }

        /// <summary>
        /// Any exception, for example when no default template client is returned, is swallowed and
        /// leaves the global current client unchanged.
        /// </summary>
        private void SetDefaultTemplateClient()
        {
            try
            {
                Client cli = ClientListOP.GetDefaultTemplateClient(GlobalDataInstance.Instance.CurrentUser.UserId);
                GlobalDataInstance.Instance.CurrentClientID = cli.ClientId;
                GlobalDataInstance.Instance.CurrentClient.ClientName = cli.ClientName;
            }
            catch
            {
 
            }
        }

        /// <summary>
        /// All three commands share CmdCanExecute, so they are enabled only while a row is
        /// selected.
        /// </summary>
        private void BindCommand()
        {
            var cb = new CommandBinding(ClientCommands.EditClientCommand);
            cb.Executed += new ExecutedRoutedEventHandler(EditClientHandle);
            cb.CanExecute += new CanExecuteRoutedEventHandler(CmdCanExecute);
            this.CommandBindings.Add(cb);

            var cb2 = new CommandBinding(ClientCommands.DeleteClientCommand);
            cb2.Executed += new ExecutedRoutedEventHandler(DeleteClientHandle);
            cb2.CanExecute += new CanExecuteRoutedEventHandler(CmdCanExecute);
            this.CommandBindings.Add(cb2);

            var cb3 = new CommandBinding(ClientCommands.SetDefaultClientCommand);
            cb3.Executed += new ExecutedRoutedEventHandler(SetCurrentClientHandle);
            cb3.CanExecute += new CanExecuteRoutedEventHandler(CmdCanExecute);
            this.CommandBindings.Add(cb3);
        }

        private void AddSortBinding()
        {
            _listViewSorter = new ListViewSorter();
            _listViewSorter.RegisterSortableGridView(ClientListView1);

            GridView gv = ClientListView1.View as GridView;

            // index advances once per call, so sort members map to grid columns 0 to 6 in order:
            // name, TNA, total financial asset, phone, email, last plan date, create date. The
            // grid needs at least seven columns, or indexing throws.
            int index = 0;
            _listViewSorter.SetSortBindingMember(gv.Columns[index++], new Binding("String_ClientName"));
            _listViewSorter.SetSortBindingMember(gv.Columns[index++], new Binding("Decimal_TNA"));
            _listViewSorter.SetSortBindingMember(gv.Columns[index++], new Binding("Decimal_TotalFinancialAsset"));
            _listViewSorter.SetSortBindingMember(gv.Columns[index++], new Binding("String_Tel"));
            _listViewSorter.SetSortBindingMember(gv.Columns[index++], new Binding("String_Email"));
            _listViewSorter.SetSortBindingMember(gv.Columns[index++], new Binding("String_LastPlanDate"));
            _listViewSorter.SetSortBindingMember(gv.Columns[index++], new Binding("String_CreateDate"));

            _listViewSorter.SetCustomSorter(ClientListView1, new ClientListViewComparer());
        }

        private void CmdCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ClientListView1.SelectedItem != null;
        }

        private void SetCurrentClientHandle(object sender, ExecutedRoutedEventArgs e)
        {
            ChangeToClientView(ViewNames.PlanView);
        }

        private void EditClientHandle(object sender, ExecutedRoutedEventArgs e)
        {
            ChangeToClientView(ViewNames.ClientInformation);
        }

        private void DeleteClientHandle(object sender, ExecutedRoutedEventArgs e)
	    {
            // Deletion stops here unless the user confirms.
            bool res = Common.ShowMessageDialog(null, "确定删除所选的客户?");
            if (!res)
                return;

            // Takes every selected row, so multi-selection deletes several clients at once; Cast
            // throws if a selected item is not an sp_GetUserClientResult.
            IEnumerable<sp_GetUserClientResult> v = ClientListView1.SelectedItems.Cast<sp_GetUserClientResult>() as IEnumerable<sp_GetUserClientResult>;
            if (v == null)
                return;
            // The ids are copied here, so the work delegate reads only this list and not the
            // control's selection.
            List<Guid> deleteClient = new List<Guid>();
            foreach (var vv in v)
            {
                deleteClient.Add(vv.ClientId);
            }

            Action asyncFunc = delegate()
            {
                // The current id is read before deleting; if it is among the deleted ids, the
                // global selection falls back to Guid.Empty with placeholder name text.
                Guid curClid = GlobalDataInstance.Instance.CurrentClientID;
                ClientListOP.DeleteClient(deleteClient);
                if (deleteClient.Contains(curClid))
                {
                    GlobalDataInstance.Instance.CurrentClientID = Guid.Empty;
                    GlobalDataInstance.Instance.CurrentClient.ClientName = "未选择";
                }
            };

            Action completedCallback = delegate()
            {
                // Rebinds to the global list; unlike Load, the sorter is left as it is.
                ClientListView1.DataContext = GlobalDataInstance.Instance.ClientList;
            }; ;

            ThreadOP.Run(asyncFunc, completedCallback);
	    }

        /// <summary>
        /// 双击覆盖了ListView的按钮事件，需要在XAML重写ListView的ItemContainerStyle属性
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void HandleDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ChangeToClientView(ViewNames.ClientInformation);
        }

        /// <summary>
        /// The selection is passed on as is, so a double-click with nothing selected passes null to
        /// Common.ChangeToClient.
        /// </summary>
        private void ChangeToClientView(ViewNames view)
        {
            sp_GetUserClientResult s = ClientListView1.SelectedItem as sp_GetUserClientResult;
            Common.ChangeToClient(s, view);
        }

        #endregion

    }
}
