/*
 * Shapes a heartbeat notification as two nested objects: one holds the device's alarm and serial
 * number, the other its health figures. Every value is a string, so counts, sizes and percentages
 * stay as text, and any caller that needs numbers parses them itself.
 */
namespace InvixiumBiometricPlugin.Models.BiometricsSDK
{
    public class PushNotificationHeartBeatData
    {
        public Devicestatus DeviceStatus { get; set; }
        public Devicehealth DeviceHealth { get; set; }
    }

    public class Devicestatus
    {
        public string Alarm { get; set; }
        public string SerialNumber { get; set; }
    }

    public class Devicehealth
    {
        public string CpuUsage { get; set; }
        public string MemTotal { get; set; }
        public string MemFree { get; set; }
        public string FlashTotal { get; set; }
        public string FlashFree { get; set; }
        public string TotalUser { get; set; }
        public string TotalBioTemplate { get; set; }
        public string TotalFaceTemplate { get; set; }
        public string BatteryLevel { get; set; }
    }
}
