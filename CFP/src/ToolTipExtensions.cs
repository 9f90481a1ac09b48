using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace CFP
{
    /// <summary>
    /// tool tip expansion wrapping.
    /// </summary>
    internal static class ToolTipExtensions
    {
        /// <summary>
        /// One timer is shared by every tooltip, so showing a new tip stops the previous countdown.
        /// </summary>
        static DispatcherTimer dt = new DispatcherTimer();

        /// <summary>
        /// Tick handler of the tooltip that is currently counting down.
        /// </summary>
        static EventHandler tickHandler;

        /// <summary>
        /// Displays the the tool tip.
        /// </summary>
        public static void ShowTips(this FrameworkElement sender,string tip)
        {
            if (sender == null) return;
            try
            {
                // The work is queued to the element's dispatcher at Send priority, so it runs on
                // the UI thread ahead of other pending work.
                sender.Dispatcher.BeginInvoke(new Action<FrameworkElement,string>(ShowToolTip), DispatcherPriority.Send,sender,tip);
            }
            catch { }
        }

        /// <summary>
        /// Displays the tip.
        /// </summary>
        public static void ShowTips(this FrameworkElement sender)
        {
            if (sender == null) return;
            try
            {
                sender.Dispatcher.BeginInvoke(new Action<FrameworkElement,string>(ShowToolTip),DispatcherPriority.Send, sender, null);
            }
            catch { }
        }

        /// <summary>
        /// Shows the tool tip.
        /// </summary>
        /// <param name="sender">The sender.</param>
        internal static void ShowToolTip(FrameworkElement sender,string tips)
        {
            dt.Stop();
            if (tickHandler != null)
            {
                tickHandler(dt, EventArgs.Empty);
            }
            ToolTip ttp = sender.ToolTip as ToolTip;
            // Given text replaces the content. Null or empty text keeps the existing tip, falling
            // back to the Tag and then a default message.
            bool setContent = !string.IsNullOrEmpty(tips);
            if (ttp == null)
            {
                ttp = new ToolTip();
                if (sender.ToolTip != null)
                {
                    ttp.Content = sender.ToolTip.ToString();
                }
                else if (sender.Tag!=null)
                {
                    ttp.Content = sender.Tag.ToString();
                }
                else
                {
                    ttp.Content = "请正确输入数据!";
                }

                ttp.PlacementTarget = sender;
                sender.ToolTip = ttp;
            }
            if(setContent)
            {
                ttp.Content = tips;
            }
            sender.Focus();
            ToolTipService.SetIsEnabled(sender, true);
            ttp.IsOpen = true;
            dt.Interval = TimeSpan.FromSeconds(3);
            // Only one Tick handler is attached at a time; it removes itself when it runs, and a
            // pending one is run early when the next tip is shown.
            tickHandler = new EventHandler((o, e) => {
                ttp.IsOpen = false;
                ToolTipService.SetIsEnabled(sender, false);
                dt.Stop();
                dt.Tick -= tickHandler;
                tickHandler = null;
            });
            dt.Tick += tickHandler;
            dt.Start();
        }
    }
}
