/*
 * A plain settable holder for ISystemNotification: an on/off flag, a notify URL and an EntryOrder.
 */
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Data;

namespace InvixiumBiometricPlugin.Models.BiometricsSDK
{
    public class SystemNotification : ISystemNotification
    {
        public bool NotificationStatus { get; set; }
        public string NotifyUrl { get; set; }
        public EntryOrder EntryOrder { get; set; }
    }
}
