/*
 * Wraps the device SDK's network, SSL, system-notification, biometric-configuration and
 * restore-to-default commands behind methods that never throw to the caller. Most methods follow
 * one path: log entry at Trace level, return a failure value (false or null) when the device is
 * not known to be online, create the needed SDK manager from m_connection on first use, then
 * delegate to it. The managers are cached in fields, so the first method to need one creates it
 * and later calls, from any method using the same field, reuse it. SDK exceptions and all other
 * exceptions are logged as warnings and turned into the same failure value, so a false or null
 * result can mean offline, failed, or a negative answer from the device. Only
 * RetrieveSystemNotification runs under syncLock and can skip the online check.
 */
using IR.Integration.Util;
using System;
using System.Collections.Generic;
using IR.Logging;
using Newtonsoft.Json;
using static JalviTix.Business.SDK.DeviceInfoManager;
using JalviTix.Business.SDK;
using InvixiumBiometricPlugin.Models.BiometricsSDK;
using Invixium.Integration;
using IXMConst = JalviTix.Business.SDK;
using IXMSDKException = JalviTix.Business.SDK.IXMException.IXMSDKException;
using IXMSDKCommands = JalviTix.Business.SDK.Commands;
using BS = InvixiumBiometricPlugin.Models.BiometricsSDK;

namespace InvixiumBiometricPlugin.Models
{
    public partial class InvixiumDeviceSdkConnection : IBiometricDeviceController, IDisposable
    {
#region NETWORK CONFIGURATION METHODS
        /// <summary>
        /// Returns the SSL authentication status the SDK reads, or false when the device is
        /// offline or the call fails.
        /// </summary>
        public bool RetrieveSslAuthenticationStatus()
        {
            // The prefix pairs logBuilder with the method name, and every method here repeats it
            // so each log line can be traced to its source.
            logger.logMessage(LogLevel.Trace, string.Format("[{0}][{1}]Entering...", logBuilder, "RetrieveSslAuthenticationStatus"));

            // The try also covers building the manager, so a constructor failure is logged and
            // reported as false, like a failed command.
            try
            {
                // IsDeviceOnline is nullable, and GetValueOrDefault turns an unknown state (null)
                // into false, so a device never confirmed online is treated as offline and no SDK
                // call is made.
                if (!IsDeviceOnline.GetValueOrDefault()) return false;
                // Created once and kept in networkConfigurationManager, the same field the other
                // network and notification methods below check and reuse.
                if (networkConfigurationManager == null) networkConfigurationManager = new NetworkConfigurationManager(m_connection);
                return networkConfigurationManager.RetrieveSslAuthenticationStatus();
            }
            catch (IXMSDKException ex)
            {
                // The SDK exception is caught before the general one; C# rejects a general catch
                // placed ahead of a more specific one, and both paths only log and fall through to
                // the failure return.
                logger.logMessage(LogLevel.Warning, string.Format("[{0}][{1}]IXMSDKException: {2}", logBuilder, "RetrieveSslAuthenticationStatus", ex));
            }
            catch (Exception ex)
            {
                logger.logMessage(LogLevel.Warning, string.Format("[{0}][{1}]Exception: {2}", logBuilder, "RetrieveSslAuthenticationStatus", ex));
            }

            // Reached only after an exception, so callers get the same false they would get for an
            // offline device or a device that reports SSL authentication as off.
            return false;
        }

        /// <summary>
        /// Returns the certificate list from the SDK, or null (not an empty list) when the device
        /// is offline or the call throws, so callers must check for null before iterating.
        /// </summary>
        public List<string> RetrieveSslCertificateList()
        {
            logger.logMessage(LogLevel.Trace, string.Format("[{0}][{1}]Entering...", logBuilder, "RetrieveSslCertificateList"));

            try
            {
                if (!IsDeviceOnline.GetValueOrDefault()) return null;
                if (networkConfigurationManager == null) networkConfigurationManager = new NetworkConfigurationManager(m_connection);
                return networkConfigurationManager.RetrieveSslCertificateList();
            }
            catch (IXMSDKException ex)
            {
                logger.logMessage(LogLevel.Warning, string.Format("[{0}][{1}]IXMSDKException: {2}", logBuilder, "RetrieveSslCertificateList", ex));
            }
            catch (Exception ex)
            {
                logger.logMessage(LogLevel.Warning, string.Format("[{0}][{1}]Exception: {2}", logBuilder, "RetrieveSslCertificateList", ex));
            }

            return null;
        }

        /// <summary>
        /// Returns the certificate string reported by the SDK, or null when offline or on any
        /// exception.
        /// </summary>
        public string RetrieveCurrentlyUsedSslCertificate(bool isDefaultCertificate)
        {
            logger.logMessage(LogLevel.Trace, string.Format("[{0}][{1}]Entering...", logBuilder, "RetrieveCurrentlyUsedSslCertificate"));

            try
            {
                if (!IsDeviceOnline.GetValueOrDefault()) return null;
                if (networkConfigurationManager == null) networkConfigurationManager = new NetworkConfigurationManager(m_connection);
                return networkConfigurationManager.RetrieveCurrentlyUsedSslCertificate(out isDefaultCertificate);
            }
            catch (IXMSDKException ex)
            {
                logger.logMessage(LogLevel.Warning, string.Format("[{0}][{1}]IXMSDKException: {2}", logBuilder, "RetrieveCurrentlyUsedSslCertificate", ex));
            }
            catch (Exception ex)
            {
                logger.logMessage(LogLevel.Warning, string.Format("[{0}][{1}]Exception: {2}", logBuilder, "RetrieveCurrentlyUsedSslCertificate", ex));
            }

            return null;
        }

        /// <summary>
        /// Asks the device to go back to its default SSL certificate and passes through the SDK's
        /// boolean result; offline or an exception also gives false.
        /// </summary>
        public bool RestoreDefaultSslCertificate()
        {
            logger.logMessage(LogLevel.Trace, string.Format("[{0}][{1}]Entering...", logBuilder, "RestoreDefaultSslCertificate"));

            try
            {
                if (!IsDeviceOnline.GetValueOrDefault()) return false;
                if (networkConfigurationManager == null) networkConfigurationManager = new NetworkConfigurationManager(m_connection);
                return networkConfigurationManager.RestoreDefaultSslCertificate();
            }
            catch (IXMSDKException ex)
            {
                logger.logMessage(LogLevel.Warning, string.Format("[{0}][{1}]IXMSDKException: {2}", logBuilder, "RestoreDefaultSslCertificate", ex));
            }
            catch (Exception ex)
            {
                logger.logMessage(LogLevel.Warning, string.Format("[{0}][{1}]Exception: {2}", logBuilder, "RestoreDefaultSslCertificate", ex));
            }

            return false;
        }

        /// <summary>
        /// Returns the SDK's notification settings, or null when the device is offline without
        /// bypassOnlineCheck set, or when the call throws.
        /// </summary>
        public IXMSDKCommands.ISystemNotification RetrieveSystemNotification(bool bypassOnlineCheck = false)
        {
            logger.logMessage(LogLevel.Trace, string.Format("[{0}][{1}]Entering...", logBuilder, "RetrieveSystemNotification"));

            try
            {
                // The online check, lazy creation and SDK call all run while holding syncLock, so
                // concurrent callers of this method run one at a time; the other methods here do
                // not take the lock.
                lock (syncLock)
                {
                    // Returns early only when both hold: for example IsDeviceOnline null with
                    // bypassOnlineCheck true goes on to query the device, while null with false
                    // returns null.
                    if (!IsDeviceOnline.GetValueOrDefault() && !bypassOnlineCheck) return null;
                    if (networkConfigurationManager == null) networkConfigurationManager = new NetworkConfigurationManager(m_connection);
                    IXMSDKCommands.ISystemNotification result = networkConfigurationManager.RetrieveSystemNotification();
                    // The result is logged before it is returned, including a null result.
                    LogObject(result, "RetrieveSystemNotification");
                    return result;
                }
            }
            catch (IXMSDKException ex)
            {
                logger.logMessage(LogLevel.Warning, string.Format("[{0}][{1}]IXMSDKException: {2}", logBuilder, "RetrieveSystemNotification", ex));
            }
            catch (Exception ex)
            {
                logger.logMessage(LogLevel.Warning, string.Format("[{0}][{1}]Exception: {2}", logBuilder, "RetrieveSystemNotification", ex));
            }

            return null;
        }

        /// <summary>
        /// Delegates the notification restore to the shared network manager and passes its boolean
        /// through; offline or an exception gives false.
        /// </summary>
        public bool RestoreSystemNotification()
        {
            logger.logMessage(LogLevel.Trace, string.Format("[{0}][{1}]Entering...", logBuilder, "RestoreSystemNotification"));

            try
            {
                if (!IsDeviceOnline.GetValueOrDefault()) return false;
                if (networkConfigurationManager == null) networkConfigurationManager = new NetworkConfigurationManager(m_connection);
                return networkConfigurationManager.RestoreSystemNotification();
            }
            catch (IXMSDKException ex)
            {
                logger.logMessage(LogLevel.Warning, string.Format("[{0}][{1}]IXMSDKException: {2}", logBuilder, "RestoreSystemNotification", ex));
            }
            catch (Exception ex)
            {
                logger.logMessage(LogLevel.Warning, string.Format("[{0}][{1}]Exception: {2}", logBuilder, "RestoreSystemNotification", ex));
            }

            return false;
        }

        /// <summary>
        /// Sends the given notification settings to the device; true means the store call returned
        /// without throwing, since the SDK call gives back no result here.
        /// </summary>
        public bool StoreSystemNotification(BS.SystemNotification notification)
        {
            logger.logMessage(LogLevel.Trace, string.Format("[{0}][{1}]Entering...", logBuilder, "StoreSystemNotification"));

            try
            {
                if (!IsDeviceOnline.GetValueOrDefault()) return false;
                if (networkConfigurationManager == null) networkConfigurationManager = new NetworkConfigurationManager(m_connection);
                // The plugin model is assigned to the SDK interface type so it can be handed to
                // the manager; a null notification is passed on unchanged.
                IXMSDKCommands.ISystemNotification ipsn = notification;
                networkConfigurationManager.StoreSystemNotification(ipsn);
                // True here only reflects that no exception was raised by the store call.
                return true;
            }
            catch (IXMSDKException ex)
            {
                logger.logMessage(LogLevel.Warning, string.Format("[{0}][{1}]IXMSDKException: {2}", logBuilder, "StoreSystemNotification", ex));
            }
            catch (Exception ex)
            {
                logger.logMessage(LogLevel.Warning, string.Format("[{0}][{1}]Exception: {2}", logBuilder, "StoreSystemNotification", ex));
            }

            return false;
        }
#endregion

#region CONFIGURATION RELATED METHODS

        /// <summary>
        /// Same contract as StoreSystemNotification: true means the SDK accepted the call without
        /// throwing, false means offline or an exception.
        /// </summary>
        public bool StoreBiometricConfiguration(IXMSDKCommands.IBiometricConfiguration biometricConfiguration)
        {
            logger.logMessage(LogLevel.Trace, string.Format("[{0}][{1}]Entering...", logBuilder, "StoreBiometricConfiguration"));

            try
            {
                if (!IsDeviceOnline.GetValueOrDefault()) return false;
                // Lazily creates biometricConfigurationManager, which the retrieve and restore
                // methods below also reuse.
                if (biometricConfigurationManager == null) biometricConfigurationManager = new BiometricConfigurationManager(m_connection);
                biometricConfigurationManager.StoreBiometricConfiguration(biometricConfiguration);
                return true;
            }
            catch (IXMSDKException ex)
            {
                logger.logMessage(LogLevel.Warning, string.Format("[{0}][{1}]IXMSDKException: {2}", logBuilder, "StoreBiometricConfiguration", ex));
            }
            catch (Exception ex)
            {
                logger.logMessage(LogLevel.Warning, string.Format("[{0}][{1}]Exception: {2}", logBuilder, "StoreBiometricConfiguration", ex));
            }

            return false;
        }

        /// <summary>
        /// Reads the biometric configuration and returns it wrapped in the plugin's
        /// BS.BiometricConfiguration type, or null when offline, when the SDK returns null, or on
        /// an exception.
        /// </summary>
        public BS.BiometricConfiguration RetrieveBiometricConfiguration()
        {
            logger.logMessage(LogLevel.Trace, string.Format("[{0}][{1}]Entering...", logBuilder, "RetrieveBiometricConfiguration"));

            try
            {
                if (!IsDeviceOnline.GetValueOrDefault()) return null;
                if (biometricConfigurationManager == null) biometricConfigurationManager = new BiometricConfigurationManager(m_connection);
                IXMSDKCommands.IBiometricConfiguration result = biometricConfigurationManager.RetrieveBiometricConfiguration();
                // A null SDK result gives a null wrapper, which is logged and then returned as
                // null below.
                BS.BiometricConfiguration bc = (result != null) ? new BS.BiometricConfiguration(result) : null;
                LogObject(bc, "RetrieveBiometricConfiguration");
                // The returned object is a second wrapper built from the same SDK result, separate
                // from the one just logged.
                return (result != null) ? new BS.BiometricConfiguration(result) : null;
            }
            catch (IXMSDKException ex)
            {
                logger.logMessage(LogLevel.Warning, string.Format("[{0}][{1}]IXMSDKException: {2}", logBuilder, "RetrieveBiometricConfiguration", ex));
            }
            catch (Exception ex)
            {
                logger.logMessage(LogLevel.Warning, string.Format("[{0}][{1}]Exception: {2}", logBuilder, "RetrieveBiometricConfiguration", ex));
            }

            return null;
        }

        /// <summary>
        /// Passes through the SDK's boolean from the biometric restore; offline or an exception
        /// gives false.
        /// </summary>
        public bool RestoreBiometricConfiguration()
        {
            logger.logMessage(LogLevel.Trace, string.Format("[{0}][{1}]Entering...", logBuilder, "RestoreBiometricConfiguration"));

            try
            {
                if (!IsDeviceOnline.GetValueOrDefault()) return false;
                if (biometricConfigurationManager == null) biometricConfigurationManager = new BiometricConfigurationManager(m_connection);
                return biometricConfigurationManager.RestoreBiometricConfiguration();
            }
            catch (IXMSDKException ex)
            {
                logger.logMessage(LogLevel.Warning, string.Format("[{0}][{1}]IXMSDKException: {2}", logBuilder, "RestoreBiometricConfiguration", ex));
            }
            catch (Exception ex)
            {
                logger.logMessage(LogLevel.Warning, string.Format("[{0}][{1}]Exception: {2}", logBuilder, "RestoreBiometricConfiguration", ex));
            }

            return false;
        }

        /// <summary>
        /// Uses deviceInfoManager rather than the network or biometric manager, creating it on
        /// first use like the others.
        /// </summary>
        public bool RestoreToFullFactoryDefaults()
        {
            logger.logMessage(LogLevel.Trace, string.Format("[{0}][{1}]Entering...", logBuilder, "RestoreToFullFactoryDefaults"));

            try
            {
                if (!IsDeviceOnline.GetValueOrDefault()) return false;
                if (deviceInfoManager == null) deviceInfoManager = new DeviceInfoManager(m_connection);
                // The SDK's own boolean is returned, so false may come from the device as well as
                // from the offline and exception paths.
                return deviceInfoManager.RestoreToFactoryDefaults();
            }
            catch (IXMSDKException ex)
            {
                logger.logMessage(LogLevel.Warning, string.Format("[{0}][{1}]IXMSDKException: {2}", logBuilder, "RestoreToFullFactoryDefaults", ex));
            }
            catch (Exception ex)
            {
                logger.logMessage(LogLevel.Warning, string.Format("[{0}][{1}]Exception: {2}", logBuilder, "RestoreToFullFactoryDefaults", ex));
            }

            return false;
        }

        /// <summary>
        /// Restores the door access defaults through doorAccessConfigurationManager, created on
        /// first use; the result is passed through.
        /// </summary>
        public bool RestoreAccessControlDefaultSetting()
        {
            logger.logMessage(LogLevel.Trace, string.Format("[{0}][{1}]Entering...", logBuilder, "RestoreAccessControlDefaultSetting"));

            try
            {
                if (!IsDeviceOnline.GetValueOrDefault()) return false;
                if (doorAccessConfigurationManager == null) doorAccessConfigurationManager = new DoorAccessConfigurationManager(m_connection);
                return doorAccessConfigurationManager.RestoreDefaultDoorAccessConfiguration();
            }
            catch (IXMSDKException ex)
            {
                logger.logMessage(LogLevel.Warning, string.Format("[{0}][{1}]IXMSDKException: {2}", logBuilder, "RestoreAccessControlDefaultSetting", ex));
            }
            catch (Exception ex)
            {
                logger.logMessage(LogLevel.Warning, string.Format("[{0}][{1}]Exception: {2}", logBuilder, "RestoreAccessControlDefaultSetting", ex));
            }

            return false;
        }

        /// <summary>
        /// Restores smart card key settings through smartCardManager, created on first use; the
        /// result is passed through.
        /// </summary>
        public bool RestoreSmartCardDefaultSetting()
        {
            logger.logMessage(LogLevel.Trace, string.Format("[{0}][{1}]Entering...", logBuilder, "RestoreSmartCardDefaultSetting"));

            try
            {
                if (!IsDeviceOnline.GetValueOrDefault()) return false;
                if (smartCardManager == null) smartCardManager = new SmartCardManager(m_connection);
                return smartCardManager.RestoreSmartCardKeySettings();
            }
            catch (IXMSDKException ex)
            {
                logger.logMessage(LogLevel.Warning, string.Format("[{0}][{1}]IXMSDKException: {2}", logBuilder, "RestoreSmartCardDefaultSetting", ex));
            }
            catch (Exception ex)
            {
                logger.logMessage(LogLevel.Warning, string.Format("[{0}][{1}]Exception: {2}", logBuilder, "RestoreSmartCardDefaultSetting", ex));
            }

            return false;
        }

        /// <summary>
        /// Restores the default holiday schedule through holidayScheduleManager, created on first
        /// use; the result is passed through.
        /// </summary>
        public bool RestoreHolidayDefaultSetting()
        {
            logger.logMessage(LogLevel.Trace, string.Format("[{0}][{1}]Entering...", logBuilder, "RestoreHolidayDefaultSetting"));

            try
            {
                if (!IsDeviceOnline.GetValueOrDefault()) return false;
                if (holidayScheduleManager == null) holidayScheduleManager = new HolidayScheduleManager(m_connection);
                return holidayScheduleManager.RestoreDefaultHolidaySchedule();
            }
            catch (IXMSDKException ex)
            {
                logger.logMessage(LogLevel.Warning, string.Format("[{0}][{1}]IXMSDKException: {2}", logBuilder, "RestoreHolidayDefaultSetting", ex));
            }
            catch (Exception ex)
            {
                logger.logMessage(LogLevel.Warning, string.Format("[{0}][{1}]Exception: {2}", logBuilder, "RestoreHolidayDefaultSetting", ex));
            }

            return false;
        }

        /// <summary>
        /// Restores the default access schedule through accessScheduleManager, created on first
        /// use; the result is passed through.
        /// </summary>
        public bool RestoreScheduleDefaultSetting()
        {
            logger.logMessage(LogLevel.Trace, string.Format("[{0}][{1}]Entering...", logBuilder, "RestoreScheduleDefaultSetting"));

            try
            {
                if (!IsDeviceOnline.GetValueOrDefault()) return false;
                if (accessScheduleManager == null) accessScheduleManager = new AccessScheduleManager(m_connection);
                return accessScheduleManager.RestoreDefaultAccessSchedule();
            }
            catch (IXMSDKException ex)
            {
                logger.logMessage(LogLevel.Warning, string.Format("[{0}][{1}]IXMSDKException: {2}", logBuilder, "RestoreScheduleDefaultSetting", ex));
            }
            catch (Exception ex)
            {
                logger.logMessage(LogLevel.Warning, string.Format("[{0}][{1}]Exception: {2}", logBuilder, "RestoreScheduleDefaultSetting", ex));
            }

            return false;
        }

        /// <summary>
        /// The clock has no restore command, so nothing is sent to the reader and false is returned.
        /// </summary>
        public bool RestoreTimeZoneDefaultSetting()
        {
            // Unlike the other restore methods, there is no online check and no manager creation,
            // so nothing can throw.
            logger.logMessage(LogLevel.Trace, string.Format("[{0}][{1}]Entering...", logBuilder, "RestoreTimeZoneDefaultSetting"));
            // Callers receive the same false that other methods use for offline or failure, so
            // they cannot tell this case apart by the return value.
            return false;
        }
#endregion
    }
}
