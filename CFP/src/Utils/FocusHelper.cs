/*
 * Moves focus to an element by way of the thread pool. A pool thread marshals a call back to the
 * element's dispatcher, which sets both logical and keyboard focus. The focus change therefore
 * happens some time after Focus returns, not during the call.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Threading;
using System.Windows.Threading;

namespace CFP.Utils
{
    /// <summary>
    /// 焦点方法扩充帮助类。
    /// </summary>
    /// <remarks>额外创建此类是为了保存延迟执行方法的占位变量，不作它用。</remarks>
    internal static class FocusHelper
    {
        static WaitCallback callback;

        public static void Focus(UIElement element)
        {
            ThreadPool.QueueUserWorkItem(new WaitCallback(delegate(object foo) { 
                    UIElement elem = (UIElement)foo;
                    // Invoke blocks the pool thread until the UI thread has run both focus calls.
                    elem.Dispatcher.Invoke(
                        DispatcherPriority.Normal, 
                        new Action(delegate       
                        { 
                            elem.Focus();  
                            Keyboard.Focus(elem); 
                        }));
                }),element);
        }
    }
}
