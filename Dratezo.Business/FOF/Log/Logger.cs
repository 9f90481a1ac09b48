/*
 * Sets up log4net so that only Error and higher messages reach a WebServiceAppender, which writes
 * the bare message text. InitialLog has to run before loggers from GetLogger produce anything.
 */
using System.Reflection;
using log4net;
using log4net.Config;
using log4net.Core;
using log4net.Layout;

namespace Dratezo.FOF.Log
{
    /// <summary>
    /// 日志：log4net, with errors sent through WebServiceAppender to UserManager.LogMessage.
    /// </summary>
    public static class Logger
    {
        /// <summary>
        /// 程序启动时配置日志：级别 Error 及以上交给 WebServiceAppender。
        /// </summary>
        public static void InitialLog()
        {
            WebServiceAppender appender = new WebServiceAppender();
            appender.Threshold = Level.Error;
            appender.Layout = new PatternLayout("%message");
            // Run after Threshold and Layout are set, so the appender is activated with both.
            appender.ActivateOptions();
            // Configures this assembly's repository, the one that GetLogger's loggers come from.
            BasicConfigurator.Configure(LogManager.GetRepository(Assembly.GetExecutingAssembly()), appender);
        }

        public static ILog GetLogger()
        {
            return LogManager.GetLogger(typeof(Logger));
        }
    }
}
