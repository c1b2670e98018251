// Two stand-ins the plug-in's code calls by name; they do nothing because the device data has nothing for them to set.
using IR.Integration.Util;
using Cfg = InvixiumBiometricPlugin.InvixiumDeviceConfigurationData;

// The device data holds no 24-hour clock setting, so there is nothing to copy the value into.
internal static class TwentyFourHourClock { public static void Write(Cfg cfg, bool is24Hr) { } }

// The device data's Known* tables are the editor's option lists themselves, so there is nothing more to register.
internal static class DeviceConfigurationDataOptionLists
{
    public static void SetAvailableValues(this Cfg cfg, string propertyName, XmlDictionary<object, string> values) { }
}
