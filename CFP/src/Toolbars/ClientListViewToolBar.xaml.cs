using System.Windows;
using System.Windows.Controls;

namespace CFP.Toolbars
{
    /// <summary>
    /// Interaction logic for ClientListViewToolBar.xaml
    /// </summary>
    public partial class ClientListViewToolBar : UserControl
    {
        /// <summary>
        /// InitializeComponent builds the buttons and shared style; without it the toolbar is
        /// empty.
        /// </summary>
        public ClientListViewToolBar(){ InitializeComponent(); }
        
    }
}
