/*
 * Defines a confirmation dialog control whose message, button set and icon are set through
 * properties before it loads. The Loaded handler copies these onto the XAML elements, chooses a
 * bitmap path from the icon kind and hides whatever is not needed. Clicking OK sets DialogResult
 * to true on the parent frame held by the base class.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace CFP.Dialog
{
    /// <summary>
    /// ConfirmDlgCtrl.xaml 的交互逻辑
    /// </summary>
    public partial class ConfirmDlgCtrl : DialogBase
    {
        /// <summary>
        /// Registered under the name ConfirmDialogImg with Exclamation as the default, which the
        /// Loaded switch maps to the warning image.
        /// </summary>
        public static readonly DependencyProperty ImgProperty
                      = DependencyProperty.Register("ConfirmDialogImg", typeof(MessageBoxImage), typeof(ConfirmDlgCtrl), new PropertyMetadata(MessageBoxImage.Exclamation));

        public MessageBoxImage ConfirmDialogImg
        {
            get
            {
                return (MessageBoxImage)this.GetValue(ImgProperty);
            }
            set
            {
                this.SetValue(ImgProperty, value);
            }
        }

        private MessageBoxButton _confirmDialogButton = MessageBoxButton.OKCancel;
        public MessageBoxButton ConfirmDialogButton
        {
            get { return _confirmDialogButton; }
            set { _confirmDialogButton = value; }
        }

        private string _messageText = "";
        /// <summary>
        /// The property is write-only, and the text is read once in UserControl_Loaded, so setting
        /// it after load does not change the displayed message.
        /// </summary>
        public string MessageText
        {
            set
            {
                _messageText = value;
            }
        }
        public ConfirmDlgCtrl()
        {
            InitializeComponent();
        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            ConfirmMessage.Text = _messageText;

            //只显示一个按钮，隐去取消按钮
            if (_confirmDialogButton == MessageBoxButton.OK)
            {
                // Hidden keeps the button's layout space. Any value other than OK, such as YesNo,
                // leaves Cancel visible.
                CancelButton.Visibility = System.Windows.Visibility.Hidden;
            }

            BitmapImage bitmap = new BitmapImage();
            bitmap.BeginInit();
            // MessageBoxImage gives Exclamation and Warning the same value, and does the same for
            // Hand, Error and Stop, and for Asterisk and Information. Each case therefore also
            // covers its aliases; for example, Information shows success.png.
            switch (ConfirmDialogImg)
            {
                case MessageBoxImage.Hand:
                    bitmap.UriSource = new System.Uri("/Images/error.png", System.UriKind.Relative);
                    break;
                case MessageBoxImage.Question:
                    bitmap.UriSource = new System.Uri("/Images/help.png", System.UriKind.Relative);
                    break;
                case MessageBoxImage.Asterisk:
                    bitmap.UriSource = new System.Uri("/Images/success.png", System.UriKind.Relative);
                    break;
                case MessageBoxImage.None:
                    bitmap.UriSource = new System.Uri("/Images/info.png", System.UriKind.Relative);
                    break;
                default:
                    bitmap.UriSource = new System.Uri("/Images/warning.png", System.UriKind.Relative);
                    break;
            }
            bitmap.EndInit();
            ConfirmIco.Source = bitmap;
            // 当没有图片的时候,把图片框隐去
            if (ConfirmDialogImg == MessageBoxImage.None)
            {
                // The info image has already been assigned above; hiding the box removes it from
                // view.
                ConfirmIco.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        public override void ResetFocus()
        {
            // Focus always goes to OK, which stays visible in both button modes.
            OKButton.Focus();
        }
        

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // A value of true marks the dialog as confirmed on the frame that DialogBase supplies.
            this._parentDialogFrame.DialogResult = true;
        }
    }

}
