using System.Windows.Controls;
using System.Windows.Shapes;
using VeldeDex.UI.Controls;

namespace CFP.Dialog
{
    /// <summary>
    /// Base of the program's own dialogs (log-in, registration, messages, search, report type):
    /// a control that a DialogFrame hosts, and that closes it through _parentDialogFrame.
    /// </summary>
    public class DialogBase : UserControl, IDialogCtrl
    {
        protected DialogFrame _parentDialogFrame;

        public UserControl DialogCtrl
        {
            get { return this; }
        }

        public DialogFrame ParentDialogFrame
        {
            set { _parentDialogFrame = value; }
        }

        public Rectangle ResizeRectangle
        {
            get { return null; }
        }

        public virtual void ResetFocus()
        {
            Focus();
        }
    }
}
