using log4net;
using log4net.Config;

namespace Dratezo.FOF.Log
{
    /// <summary>
    /// The program's log: InitialLog sends every logged event to the web service through
    /// WebServiceAppender; GetLogger hands the log to callers.
    /// </summary>
    public static class Logger
    {
        public static void InitialLog()
        {
            BasicConfigurator.Configure(new WebServiceAppender());
        }

        public static ILog GetLogger()
        {
            return LogManager.GetLogger(typeof(Logger));
        }
    }
}
