/*
 * Declares the operations a device configurator performs on an Invixium SDK connection: applying
 * or saving configuration data, reading system information into a string, and disconnecting.
 */
using InvixiumBiometricPlugin;
using InvixiumBiometricPlugin.Models;

namespace Invixium.Integration
{
    internal interface IDeviceConfigurator
    {
        void ApplyConfiguration(InvixiumDeviceSdkConnection connection, InvixiumDeviceConfigurationData configuration);
        /// <summary>
        /// Receives both the connection and a system data object, and returns a string rather than
        /// a model.
        /// </summary>
        string ReadSystemInfo(InvixiumDeviceSdkConnection connection, InvixiumSystemData systemData);
        void SaveConfiguration(InvixiumDeviceSdkConnection connection, InvixiumDeviceConfigurationData configuration);
        void Disconnect(InvixiumDeviceSdkConnection connection);
    }
}
