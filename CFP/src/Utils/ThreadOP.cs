/*
 * Runs a piece of work on a BackgroundWorker thread, then runs a completion callback, optionally
 * covering the UI with the loading indicator in the meantime. Exceptions from either callback are
 * shown through the debug helper and logged instead of propagating. Because of this, the
 * completion step still runs after the work fails, and the indicator is still hidden.
 */
using System;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows;
using static CFP.Infrastructure.CFPCommands;
using Dratezo.FOF.Log;

namespace CFP.Utils
{
    public class ThreadOP
    {
        /// <summary>
        /// Shorthand that always shows the loading indicator.
        /// </summary>
        public static void Run(Action ThreadWorkingHandle, Action ThreadCompletedHandle)
        {
            Run(ThreadWorkingHandle, ThreadCompletedHandle, true);
        }

        public static void Run(Action ThreadWorkingHandle, Action ThreadCompletedHandle, bool Block)
        {
            if (Block)
            {
                // 显示Loading效果
                ShowThreadProcessCommand.Execute(true);
            }


            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = false;
            worker.WorkerSupportsCancellation = false;

            worker.DoWork += (s, args) =>
            {
                try
                {
                    if (ThreadWorkingHandle != null)
                    {
                        ThreadWorkingHandle();
                    }
                }
                catch (Exception ex)
                {
                    VeldedexExtension.ShowDebugException(ex);
                    Logger.GetLogger().Error(ex);
                }
            };

            // This event is raised on the thread that called RunWorkerAsync when that thread has a
            // synchronization context, such as the WPF dispatcher, so the completion callback can
            // touch controls.
            worker.RunWorkerCompleted += (s, args) =>
            {
                try
                {
                    // The outer finally sends the hide command even when Block was false.
                    try
                    {
                        if (ThreadCompletedHandle != null)
                        {
                            ThreadCompletedHandle();
                        }
                    }
                    catch (Exception ex)
                    {
                        VeldedexExtension.ShowDebugException(ex);
                        Logger.GetLogger().Error(ex);
                    }
                }
                finally
                {
                    // 隐藏Loading效果
                    ShowThreadProcessCommand.Execute(false);
                }
            };

            worker.RunWorkerAsync();
        }
    }
}
