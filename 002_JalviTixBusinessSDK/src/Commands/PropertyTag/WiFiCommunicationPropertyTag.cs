/*
 * Numbers Wi-Fi fields 1 to 13, from WiFiTag through DNS2. WiFiEncryptionType is set to 15,
 * leaving 14 unused.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum WiFiCommunicationPropertyTag
    {
        WiFiTag = 1,
        WiFiStatus,
        SSID,
        SecurityMode,
        SignalStrength,
        ConnectedSSID,
        Password,
        IPMode,
        IPAddress,
        Gateway,
        Netmask,
        DNS1,
        DNS2,
        WiFiEncryptionType = 15
    }
}
