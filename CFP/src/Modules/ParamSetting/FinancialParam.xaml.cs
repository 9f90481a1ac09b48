/*
 * Loads the financial parameter set from ParamManager into an XmlDataProvider resource that the
 * view's XAML binds to, and writes the edited document back when Save is called. Load must run
 * before Save, because Save reads the document that Load placed in the resource provider, and the
 * provider the field starts with has no document. Pressing Enter moves focus to the next control
 * instead of acting as Enter.
 */
using System;
using CFP.Infrastructure;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Xml;
using System.Xml.Linq;
using Dratezo.Business;
using CFP.Utils;
using Dratezo.Tools;

namespace CFP.Modules.ParamSetting
{
    public partial class FinancialParam : UserControl
    {
        public ViewNames ViewName { get { return ViewNames.ParamSetting; } }
        private System.Windows.Data.XmlDataProvider provider = new System.Windows.Data.XmlDataProvider();
        public FinancialParam()
        {
            this.InitializeComponent();            
        }

        public bool IsModified { get { return false; } }

        public Guid CurrentClientID { get; set; }

        public void Load()
        {
            XElement Source = ParamManager.Get(Dratezo.Tools.DataDictionary.ParamType.Financial);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(Source.ToString());
            // Replaces the field with the provider declared in the control's resources, so edits
            // made through bindings land in the same document that Save later reads.
            provider = this.Resources["FinancialParam"] as XmlDataProvider;
            provider.Document = doc;
        }

        public bool Save(Action threadCompletedHandle)
        {
            try
            {
                // Turns the XmlDocument that the bindings edited back into an XElement, the form
                // ParamManager.Update takes.
                XElement xData = XElement.Load(new XmlNodeReader(provider.Document));
                ParamManager.Update(Dratezo.Tools.DataDictionary.ParamType.Financial, xData);
            }
            catch (Exception ex)
            {
                // Any failure while converting or updating is reported as false instead of being
                // thrown to the caller.
                return false;
            }
            // Returns true only when the update succeeds.
            return true;
        }

        public void ResetFocus()
        {
            this.Focus();
        }

        public void ExportToPDF()
        {
           
        }

        public void ExportToExcel()
        {
            
        }

        private void UserControl_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                UIElement element = e.OriginalSource as UIElement;
                if (e.Key == Key.Return)
                {
                    // Marks the key handled so Enter goes no further, then moves focus forward to
                    // the next focusable element.
                    e.Handled = true;
                    element.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                }
            }
            catch { }
            
        }
    }
}
