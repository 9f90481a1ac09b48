using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;

namespace VeldeDex.UI.Controls
{
    /// <summary>
    /// A control that a DialogFrame can host.
    /// </summary>
    public interface IDialogCtrl
    {
        UserControl DialogCtrl { get; }
        DialogFrame ParentDialogFrame { set; }
        /// <summary>The grip that resizes the frame, or null.</summary>
        Rectangle ResizeRectangle { get; }
        void ResetFocus();
    }

    public enum WindowButtonState
    {
        Normal,
        Disable,
        Hidden
    }

    /// <summary>
    /// The window around a dialog control: its content is the control, its title the control's Tag.
    /// </summary>
    public class DialogFrame : Window
    {
        private readonly IDialogCtrl _ctrl;
        private WindowButtonState _maximizeButtonState;
        private WindowButtonState _minimizeButtonState;
        private Point _gripStart;
        private Size _sizeAtGrip;

        public DialogFrame(IDialogCtrl ctrl)
        {
            _ctrl = ctrl;
            ctrl.ParentDialogFrame = this;
            Content = ctrl.DialogCtrl;
            if (ctrl.DialogCtrl.Tag != null)
                Title = ctrl.DialogCtrl.Tag.ToString();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Loaded += delegate { _ctrl.ResetFocus(); };
            Rectangle grip = ctrl.ResizeRectangle;
            if (grip != null)
            {
                grip.Cursor = Cursors.SizeNWSE;
                grip.MouseLeftButtonDown += Grip_MouseLeftButtonDown;
                grip.MouseMove += Grip_MouseMove;
                grip.MouseLeftButtonUp += delegate { grip.ReleaseMouseCapture(); };
            }
        }

        public WindowButtonState MaximizeButtonState
        {
            set { _maximizeButtonState = value; UpdateResizeMode(); }
        }

        public WindowButtonState MinimizeButtonState
        {
            set { _minimizeButtonState = value; UpdateResizeMode(); }
        }

        // A window offers its caption buttons through ResizeMode: without maximize it cannot be
        // resized, without either it has neither.
        private void UpdateResizeMode()
        {
            if (_maximizeButtonState == WindowButtonState.Normal)
                ResizeMode = ResizeMode.CanResize;
            else if (_minimizeButtonState == WindowButtonState.Normal)
                ResizeMode = ResizeMode.CanMinimize;
            else
                ResizeMode = ResizeMode.NoResize;
        }

        private void Grip_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _gripStart = PointToScreen(e.GetPosition(this));
            _sizeAtGrip = new Size(ActualWidth, ActualHeight);
            ((UIElement)sender).CaptureMouse();
        }

        private void Grip_MouseMove(object sender, MouseEventArgs e)
        {
            if (!((UIElement)sender).IsMouseCaptured || WindowState != WindowState.Normal)
                return;
            Point now = PointToScreen(e.GetPosition(this));
            SizeToContent = SizeToContent.Manual;
            Width = System.Math.Max(MinWidth, _sizeAtGrip.Width + now.X - _gripStart.X);
            Height = System.Math.Max(MinHeight, _sizeAtGrip.Height + now.Y - _gripStart.Y);
        }
    }

    public static class ModelDialog
    {
        /// <summary>
        /// Shows the frame modally over the owner (with no owner window when it is null) and tells
        /// whether it was closed with DialogResult true.
        /// </summary>
        public static bool Show(DialogFrame frame, Window owner = null)
        {
            if (owner != null && owner != frame && owner.IsVisible)
            {
                frame.Owner = owner;
                frame.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            return frame.ShowDialog() == true;
        }
    }
}
