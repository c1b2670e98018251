/*
 * Declares the operations that move device configuration data and plugin system data across an
 * InvixiumDeviceSdkConnection. Every method returns void, so callers get no success flag from this
 * contract. The configuration methods take the connection first, while the system-data methods
 * take the data first and the connection second.
 */
using InvixiumBiometricPlugin;
using InvixiumBiometricPlugin.Models;

namespace Invixium.Integration
{
    /// <summary>
    /// Moves configuration and system data between the plugin and a device
    /// </summary>
    internal interface IDeviceDataSynchronizer
    {
        /// <summary>
        /// Callers that omit force pass false.
        /// </summary>
        void ApplyDeviceConfiguration(InvixiumDeviceSdkConnection connection, InvixiumDeviceConfigurationData configurationData, bool force = false);

        void PushDeviceConfiguration(InvixiumDeviceSdkConnection connection, InvixiumDeviceConfigurationData configurationData);

        void SaveConfiguration(InvixiumDeviceSdkConnection connection, InvixiumDeviceConfigurationData configurationData);

        void ReadDeviceConfiguration(InvixiumDeviceSdkConnection connection, InvixiumDeviceConfigurationData configurationData);

        void ResetDeviceConfiguration(InvixiumDeviceSdkConnection connection, InvixiumDeviceConfigurationData configurationData);

        void Disconnect(InvixiumDeviceSdkConnection connection);

        /// <summary>
        /// From here on, the argument order is reversed: system data comes first, then the
        /// connection. Because the two types differ, swapping them will not compile.
        /// </summary>
        void ApplySystemData(InvixiumSystemData systemData, InvixiumDeviceSdkConnection connection);

        void PushSystemData(InvixiumSystemData systemData, InvixiumDeviceSdkConnection connection);

        void ValidateSystemData(InvixiumSystemData systemData, InvixiumDeviceSdkConnection connection);

        void ReadSystemData(InvixiumSystemData systemData, InvixiumDeviceSdkConnection connection);

        void ResetSystemData(InvixiumSystemData systemData, InvixiumDeviceSdkConnection connection);

        void SaveSystemData(InvixiumSystemData systemData, InvixiumDeviceSdkConnection connection);

        void SyncSystemData(InvixiumSystemData systemData, InvixiumDeviceSdkConnection connection);
    }
}
