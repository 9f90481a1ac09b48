/*
 * A log4net appender that sends each event to UserManager.LogMessage with the current user's id,
 * the timestamp and the level name. Any exception during sending goes to the appender's
 * ErrorHandler instead of reaching the caller.
 */
using System;
using log4net.Appender;
using log4net.Core;
using Dratezo.Business;
using log4net.Layout;

namespace Dratezo.FOF.Log
{
    class WebServiceAppender : AppenderSkeleton
    {
        protected override void Append(LoggingEvent loggingEvent)
        {
            try
            {
                // Only a message whose type is exactly Exception takes this branch; derived types
                // such as InvalidOperationException go to ToString below.
                if(loggingEvent.MessageObject.GetType() ==  typeof(Exception))
                {
                    Exception e = loggingEvent.MessageObject as Exception;
                    // Message and stack trace are joined with a newline into one text.
                    string content = e.Message + "\n" + e.StackTrace.ToString();

                    UserManager.LogMessage(
                        UserManager.CurrentUser.UserId,
                        loggingEvent.TimeStamp,
                        loggingEvent.Level.ToString(),
                        content
                        );
                }
                else
                {
                    UserManager.LogMessage(
                        UserManager.CurrentUser.UserId,
                        loggingEvent.TimeStamp,
                        loggingEvent.Level.ToString(),
                        loggingEvent.MessageObject.ToString()
                        );
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.Error("连接Webservice失败！", ex);

            }
        }

    }
}
