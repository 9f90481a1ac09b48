/*
 * Edits the education fee parameters as an XML document held by the "Education" XmlDataProvider
 * resource. Load() fetches the stored data from ParamManager. Load(XElement) shows the given data
 * and keeps a deep copy as the baseline that IsChanged compares against. Backup resets that
 * baseline from the current document, and Save writes the current document back through
 * ParamManager.Update. Any exception while comparing makes IsChanged report false.
 */
namespace CFP.Modules.ParamSetting
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using System.Windows.Data;
    using System.Xml;
    using Infrastructure;
    using System.Xml.Linq;
    using Utils;

    /// <summary>
    /// Interaction logic for EducationFee.xaml
    /// </summary>
    public partial class EducationFee : UserControl
    {
        private XmlDataProvider provider = new XmlDataProvider();
        private XElement dataBackUp;

        public ViewNames ViewName
        {
            get { return ViewNames.ParamSetting; }
        }

        public bool IsModified
        {
            // Always false. IsChanged is the property that compares against the baseline.
            get { return false; }
        }

        public Guid CurrentClientID
        {
            get; set;
        }

        internal bool IsChanged
        {
            get
            {
                bool bChanged = false;

                try
                {
                    // Focus moves to EduFee before the document is read, which can commit an edit
                    // still pending in the previously focused control.
                    this.EduFee.Focus();
                    XElement current = XElement.Load(new XmlNodeReader(provider.Document));
                    bChanged = !dataBackUp.EqualsEx(current);
                }
                catch {}

                return bChanged;
            }
        }
        
        internal XElement ParamData
        {
            get
            {
                this.EduFee.Focus();
                return XElement.Load(new XmlNodeReader(provider.Document));
            }
        }

        public void Load()
        {
            try
            {
                XElement data = Dratezo.Business.ParamManager.Get(Dratezo.Tools.DataDictionary.ParamType.Education);
                XmlDocument doc = new XmlDocument();
                // The XElement becomes an XmlDocument by serializing it to a string and parsing
                // that string again.
                doc.LoadXml(data.ToString());
                provider = Resources["Education"] as XmlDataProvider;
                provider.Document = doc;
            }
            catch { }   
        }
        public void Load(XElement data)
        {
            if (data == null)
                return;

            try
            {
                // The copy constructor makes a deep copy, and the document is parsed from that
                // copy's text. Edits in the view therefore change neither the baseline nor the
                // caller's data.
                dataBackUp = new XElement(data);
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(dataBackUp.ToString());

                provider = Resources["Education"] as XmlDataProvider;
                provider.Document = doc;
            }
            catch { }
        }
        internal void Backup()
        {
            XElement current = XElement.Load(new XmlNodeReader(provider.Document));
            // Makes the current document the new baseline, so IsChanged reports false until the
            // next edit.
            dataBackUp = new XElement(current);    
        }
        public bool Save(Action threadCompletedHandle)
        {
            try
            {
                // The result is true only when Update succeeds.
                XElement current = XElement.Load(new XmlNodeReader(provider.Document));
                Dratezo.Business.ParamManager.Update(Dratezo.Tools.DataDictionary.ParamType.Education, current);
            }
            catch { return false; }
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

        public EducationFee()
        {
            InitializeComponent();
        }

        private void UserControl_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                UIElement oriSource = e.OriginalSource as UIElement;
                // Enter is marked handled here and moves focus to the next element instead of
                // reaching the focused control.
                if (e.Key == Key.Return)
                {
                    e.Handled = true;
                    oriSource.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                }
            }
            catch { }
        }
    }
}
