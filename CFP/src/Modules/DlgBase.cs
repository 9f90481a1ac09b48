using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace CFP.Modules
{
    /// <summary>
    /// Base of the plan screens' edit dialogs: each edits one XML record, a copy of what Load is
    /// given, and hands it back as DataElement once SaveData has closed it with OK.
    /// </summary>
    public class DlgBase : CFP.Dialog.DialogBase
    {
        protected XElement _DataElement;

        public XElement DataElement
        {
            get { return _DataElement; }
        }

        /// <summary>
        /// Edits a copy of the record (none when null), bound as the dialog's DataContext.
        /// </summary>
        internal virtual void Load(XElement data)
        {
            _DataElement = data == null ? null : new XElement(data);
            DataContext = _DataElement;
        }

        protected virtual bool CheckUserInput(bool showTip)
        {
            return true;
        }

        /// <summary>
        /// OK: closes the dialog with a true result once the input checks.
        /// </summary>
        protected virtual void SaveData(object sender, RoutedEventArgs e)
        {
            if (CheckUserInput(true))
                _parentDialogFrame.DialogResult = true;
        }

        /// <summary>
        /// An amount left empty becomes 0.
        /// </summary>
        protected void TxtLostFocus(object sender, RoutedEventArgs e)
        {
            var txt = sender as TextBox;
            if (txt != null && string.IsNullOrEmpty(txt.Text.Trim()))
                txt.Text = "0";
        }
    }
}
