// Helpers the plug-in's code calls by name: the log writers forward to the logger, and
// two stand-ins do nothing because the device data has nothing for them to set.
using IR.Integration.Util;
using LogLevel = IR.Logging.LogLevel;
using Cfg = InvixiumBiometricPlugin.InvixiumDeviceConfigurationData;

internal static class ConnectionLayerLogger
{
    public static void LogMessage(LoggingOracle logger, LogLevel level, string message) => logger.Log(level, message);
}

internal static class LogProcessor
{
    public static void Log(LoggingOracle logger, LogLevel level, string message) => logger.Log(level, message);
}

// The device data holds no 24-hour clock setting, so there is nothing to copy the value into.
internal static class TwentyFourHourClock { public static void Write(Cfg cfg, bool is24Hr) { } }

// The device data's Known* tables are the editor's option lists themselves, so there is nothing more to register.
internal static class DeviceConfigurationDataOptionLists
{
    public static void SetAvailableValues(this Cfg cfg, string propertyName, XmlDictionary<object, string> values) { }
}
