/*
 * Lets the user filter the global client list by name and switch to the chosen client. The
 * constructor loads the client list and binds all of it to the results list box. Each text change
 * replaces the list box's DataContext with the clients whose names contain the typed text. The
 * switch button or a double-click passes the selection to Common.ChangeToClient with the active
 * view's name, then closes the dialog with a true result.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CFP.Data;
using CFP.Infrastructure;
using CFP.Utils;
using Dratezo.Entity;

namespace CFP.Dialog
{
    /// <summary>
    /// Interaction logic for AdvancedSearchDlgCtrl.xaml
    /// </summary>
    public partial class AdvancedSearchDlgCtrl : DialogBase
    {
        #region Constructor

        public AdvancedSearchDlgCtrl()
        {
            InitializeComponent();
            // Loaded here when the client list view never was (as on the default template client).
            ClientListOP.LoadClientList();
            // Binding the whole list first means every client shows before anything is typed.
            ClientResultsListBox.DataContext = GlobalDataInstance.Instance.ClientList;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// 模糊查询
        /// </summary>
        ///
        private void Refresh()
        {
            // Both the typed text and each name are lowercased, so the match ignores case; an
            // empty or all-space box gives an empty condition, which every name contains, so the
            // full list comes back, while "ab" matches "Abc Ltd".
            var condition = ClientNameTextBox.Text.Trim().ToLower();
            var result = GlobalDataInstance.Instance.ClientList.Where(p => p.ClientName.ToLower().Contains(condition));
            ClientResultsListBox.DataContext = result;

        }
        #endregion

        #region DialogBase overrides

        /// <summary>
        /// Reset the focus to the appropriate control.
        /// </summary>

        public override void ResetFocus()
        {
            ClientNameTextBox.Focus();
        }
        #endregion

        #region Event handlers
        private void SearchCondition_Changed(object sender, TextChangedEventArgs e)
        {
            Refresh();
        }

        private void SwitchButton_Click(object sender, RoutedEventArgs e)
        {
            ChangeClient();
        }

        protected void HandleDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ChangeClient();
        }
        #endregion

        #region Private methods

        private void ChangeClient()
        {
            sp_GetUserClientResult selectedClient = ClientResultsListBox.SelectedItem as sp_GetUserClientResult;
            // With nothing selected the dialog stays open and no switch happens.
            if (selectedClient != null)
            {
                Common.ChangeToClient(selectedClient, GlobalDataInstance.Instance.ActiveView.ViewName);
                // Setting DialogResult on the parent frame closes the dialog, and it is set only
                // after the switch call returns.
                _parentDialogFrame.DialogResult = true;
            }
        }
        #endregion
    }
}
