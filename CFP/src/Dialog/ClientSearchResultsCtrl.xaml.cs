/*
 * A WPF control that lists clients whose names contain a search text and switches the application
 * to the chosen one. Refresh binds the matches to the list box; the switch button and a
 * double-click both run the same switch, which then raises OnChangeClient.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Dratezo.Entity;

using CFP.Data;
using CFP.Utils;

namespace CFP.Dialog
{

    public partial class ClientSearchResultsCtrl : UserControl
    {
        #region Events

        public event Action OnChangeClient;

        #endregion

        public ClientSearchResultsCtrl()
        {
            InitializeComponent();
        }

        #region Public methods

        public void Refresh(string name)
        {
            // Loaded here when the client list view never was (as on the default template client).
            ClientListOP.LoadClientList();
            // The match ignores case because both sides are lowered, and the search text is
            // trimmed, so " ac" finds "Acme". The Where query is deferred and runs when the list
            // box enumerates it.
            var res = GlobalDataInstance.Instance.ClientList.Where(p => p.ClientName.ToLower().Contains(name.TryTrim().ToLower()));

            ClientResultsListBox.DataContext = res;
        }

        #endregion

        #region Private methods

        private void SwitchButton_Click(object sender, RoutedEventArgs e)
        {
            ChangeClient();
        }

        private void ChangeClient()
        {
            var item = ClientResultsListBox.SelectedItem as sp_GetUserClientResult;
            // With no selection, or an item of another type, nothing happens and the event is not
            // raised.
            if (item != null)
            {
                Common.ChangeToClient(item, GlobalDataInstance.Instance.ActiveView.ViewName);
                
                // The event fires only after ChangeToClient returns, so listeners see the new
                // client.
                if (OnChangeClient != null)
                {
                    OnChangeClient();
                }
            }
        }

        #endregion

        #region xaml events

        protected void HandleDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ChangeClient();
        }

        #endregion
    }
}
