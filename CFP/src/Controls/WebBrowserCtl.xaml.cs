/*
 * Hosts a WPF WebBrowser that opens the address in Url, can save a loaded Word document in place,
 * and asks before every navigation. OpenFile shows and logs URI or navigation errors rather than
 * throwing them, and SaveFile reports by message box when nothing savable is loaded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using CFP.Utils;
using Dratezo.FOF.Log;

namespace CFP.Controls
{
    /// <summary>
    /// WebBrowser.xaml 的交互逻辑
    /// </summary>
    public partial class WebBrowserDlg : UserControl
    {
        public string Url { get { return _Url; } set { _Url = value; } }
        /// <summary>
        /// Starting empty means OpenFile does nothing until Url is set.
        /// </summary>
        private string _Url = string.Empty;
        public WebBrowserDlg()
        {
            InitializeComponent();
        }        
        public void OpenFile()
        {
            if(!string.IsNullOrEmpty(Url))
            {
                try
                {
                    // A relative string such as "docs/a.doc" fails the Absolute kind and throws,
                    // which lands in the catch below.
                    Uri uri = new Uri(Url, UriKind.Absolute);
                    webBrowser.Source = uri;
                }
                catch (Exception ex)
                {
                    VeldedexExtension.ShowDebugException(ex);
                    Logger.GetLogger().Error(ex);

                }
            }
        }
        private void SaveFile(object sender, RoutedEventArgs e)
        {
            string errorMessage = "You need to load a Word Document before you can save it. Press the 'Load Word Doc' button to load a test Word Document";
            if (webBrowser.Source != null)
            {
                // The document is recognised by its runtime type name, so any other loaded content
                // gets the error message.
                string documentTypeName = webBrowser.Document.GetType().ToString();
                if(documentTypeName == "Microsoft.Office.Interop.Word.DocumentClass")
                {
                    Microsoft.Office.Interop.Word.Document document
                            = webBrowser.Document as Microsoft.Office.Interop.Word.Document;
                    document.Save();

                }
                else
                    MessageBox.Show(errorMessage);
            }
            else
            {                
                MessageBox.Show(errorMessage);
            }
        }

        private void webBrowser_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            // With no target the prompt reads "Navigate?", and otherwise it reads "Navigate to
            // <uri>?".
            string address = (e.Uri == null) ? "" : " to " + e.Uri.ToString();
            string message = string.Format("Navigate{0}?", address);
            MessageBoxResult result = MessageBox.Show(message, "Navigate", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.No)
            {
                // Cancelling here stops the browser from leaving its current page.
                e.Cancel = true;
            }
        }
        void webBrowser_Navigated(object sender, NavigationEventArgs e)
        {
            if (e.Uri == null)
            {
                return;
            }
        }
        void webBrowser_LoadCompleted(object sender, NavigationEventArgs e)
        {
            if (e.Uri == null)
            {
                return;
            }
        }
    }
}
