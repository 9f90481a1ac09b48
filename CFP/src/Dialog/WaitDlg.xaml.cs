/*
 * Builds the wait dialog, whose content is defined in its XAML markup.
 */
#region NameSpaces
using System.Windows.Media.Animation;
using Unity;
using Dratezo.Entity;
using Dratezo.Business;
#endregion

namespace CFP.Dialog
{
    /// <summary>
    /// WaitDlg.xaml 的交互逻辑
    /// </summary>
    public partial class WaitDlg
    {
        public WaitDlg()
        {
            // Loads the XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
