// Stand-in for the host program: log levels of the host's logging, under every spelling the plug-in calls.
namespace IR.Logging
{
    public enum LogLevel
    {
        Trace = 0, TRACE = 0, LOG_LEVEL_TRACE = 0,
        Debug = 1, DEBUG = 1, LogLevelDebug = 1,
        Info = 2, INFO = 2, Information = 2, INFORMATION = 2, LOG_LEVEL_INFO = 2,
        Notice = 3, MESSAGE = 3,
        Warning = 4, WARNING = 4, Warn = 4, WARN = 4,
        Error = 5, ERROR = 5, LOG_LEVEL_ERROR = 5, LogLevelError = 5,
    }
}
