/*
 * Matches device records by comparing the reader MAC in their Invixium configurations, and gives a
 * display name for a record.
 */
using System;
using static IR.Integriti.Integration.Interface.InterfaceTypes;
using Invixium.Integration;

namespace InvixiumBiometricPlugin
{
    public partial class InvixiumIntegrationParent : IDisposable
    {
        private sealed partial class DeviceInfoMatcher
        {
            /// <summary>
            /// Owner and DeviceInfo must both be set before either method is called, since both
            /// dereference Owner and IsConfigMatching uses DeviceInfo.
            /// </summary>
            internal InvixiumIntegrationParent Owner { get; set; }
            internal DeviceInfo DeviceInfo { get; set; }

            internal string ResolveConfigText(ValueTuple<DeviceInfo, DateTime> entry)
            {
                InvixiumDeviceConfigurationData deviceConfiguration = Owner.GetDeviceConfiguration(entry.Item1);
                // Falls back to a fixed string-table text when the entry has no configuration or
                // its device name is null.
                return deviceConfiguration?.DeviceName ?? StringTable.ReadString(94322);
            }

            internal bool IsConfigMatching(ValueTuple<DeviceInfo, DateTime> entry)
            {
                if (Owner.GetDeviceConfiguration(entry.Item1) != null && Owner.GetDeviceConfiguration(DeviceInfo) != null)
                {
                    // Only runs when both configurations exist; two null MACs compare equal, which
                    // yields true.
                    return Owner.GetDeviceConfiguration(entry.Item1)?.ReaderMAC == Owner.GetDeviceConfiguration(DeviceInfo).ReaderMAC;
                }

                return false;
            }
        }
    }
}
