/*
 * Wraps SDK managers for one device connection: downloading debug logs, reading, storing and
 * resetting the security mode, and reading, storing and resetting camera and proximity sensor
 * settings. Each method logs entry at DEBUG, returns false or null at once when IsDeviceOnline is
 * not true, then creates its manager from m_connection on first use and keeps it in a field that
 * later calls reuse. Exceptions do not reach the caller: IXMSDKException and any other exception
 * are logged at ERROR and turned into false or null. Retrieved SDK objects are copied into
 * BiometricsSDK wrapper types before being returned.
 */
using System;
using IR.Integration.Util;
using Newtonsoft.Json;
using JalviTix.Business.SDK;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.IXMException;
using System.IO;
using Invixium.Integration;

namespace InvixiumBiometricPlugin.Models
{
    public partial class InvixiumDeviceSdkConnection : IBiometricDeviceController, IDisposable
    {
        #region File (such as logs) retrieval using IxmFileManager

        /// <summary>
        /// Asks the device for its debug log and writes the bytes into folderPath under the name
        /// the returned file carries. Returns false when offline or on any exception; true
        /// otherwise, including when no file comes back or folderPath does not exist and nothing is
        /// written.
        /// </summary>
        public bool DownloadDeviceLogs(string folderPath, string deviceName = "")
        {
            if (logger != null) logger.Log(IR.Logging.LogLevel.DEBUG, $"{logBuilder} In {this.GetType().Name}.{nameof(DownloadDeviceLogs)}()");

            try
            {
                IIxmFile ixmFile = null;
                // For deviceName "Lobby" and a file time of n, the prefix is "Lobby_LOGS_n" and
                // the requested name is the runtime type name plus "Logs_Lobby_LOGS_n.txt"; an
                // empty or null deviceName leaves "_LOGS_n".
                string fileNamePrefix = string.Empty;

                // IsDeviceOnline is nullable, so an unknown state (null) is treated the same as
                // offline.
                if (!IsDeviceOnline.GetValueOrDefault()) { return false; }

                // The file manager is built once from m_connection and cached in the field, so
                // repeated downloads share one instance.
                if (ixmFileManager == null)
                {
                    ixmFileManager = new IxmFileManager(m_connection);
                }

                //Construct the prefix followed by the format of time using file time method
                fileNamePrefix = $"{deviceName ?? ""}_LOGS_{DateTime.Now.ToFileTime()}";

                //Calling the RetrieveFile method
                ixmFile = ixmFileManager.RetrieveFile(new BiometricFileRecord()
                {
                    FileType = IxmFileType.DeviceDebugLog,
                    FileName = $"{this.GetType().Name}Logs_{fileNamePrefix}.txt"
                }
                );

                // A null result is not an error here; the method still falls through to return
                // true.
                if (ixmFile != null)
                {
                    // The folder is never created; if it is missing the log data is dropped
                    // without a log entry.
                    if (System.IO.Directory.Exists(folderPath))
                    {
                        //Combine the file path to the existing directory
                        string filePath = System.IO.Path.Combine(folderPath, ixmFile.FileName);

                        if (logger != null) logger.Log(IR.Logging.LogLevel.DEBUG, $"{logBuilder} {this.GetType().Name}.{nameof(DownloadDeviceLogs)}() ixmFile != null");

                        // WriteAllBytes replaces any file already at filePath; the file time in
                        // the name keeps successive downloads from sharing a name.
                        System.IO.File.WriteAllBytes(filePath, ixmFile.FileData);
                        if (logger != null) logger.Log(IR.Logging.LogLevel.DEBUG, $"{logBuilder} {this.GetType().Name}.{nameof(DownloadDeviceLogs)}() successfully wrote log to folderPath={folderPath}\n Complete path = {filePath}");
                    }
                }

                return true;
            }
            catch (IXMSDKException ixmSdkException)
            {
                // SDK errors are logged separately from other exceptions, but both end in the same
                // false result.
                if (logger != null) logger.Log(IR.Logging.LogLevel.ERROR, $"{logBuilder} IXMSDKException in {this.GetType().Name}.{nameof(DownloadDeviceLogs)}(): {ixmSdkException}");
                return false;
            }
            catch (Exception exception)
            {
                if (logger != null) logger.Log(IR.Logging.LogLevel.ERROR, $"{logBuilder} {exception.GetType()} thrown in {this.GetType().Name}.{nameof(DownloadDeviceLogs)}(): {exception}");
                return false;
            }

        }

        #endregion

        #region Security settings using DeviceInfoManager

        /// <summary>
        /// Returns a BiometricsSDK.DeviceSecurity copied from the SDK result, or null when the
        /// device is offline, the SDK returns nothing, or an exception is thrown; callers cannot
        /// tell these cases apart.
        /// </summary>
        public BiometricsSDK.DeviceSecurity RetrieveDeviceSecurityMode()
        {
            if (logger != null) logger.Log(IR.Logging.LogLevel.DEBUG, $"{logBuilder} In {this.GetType().Name}.{nameof(RetrieveDeviceSecurityMode)}()");

            try
            {
                if (!IsDeviceOnline.GetValueOrDefault()) { return null; }

                // Shares the cached DeviceInfoManager with StoreDeviceSecurityMode and
                // RestoreDeviceSecurityMode, whichever of them runs first creates it.
                if (deviceInfoManager == null)
                {
                    deviceInfoManager = new DeviceInfoManager(m_connection);
                }

                //Call the SDK method that retrieves device mode
                var deviceSecurity = deviceInfoManager?.RetrieveDeviceSecurityMode();
                // The SDK object is logged before the null check, so LogObject may receive null.
                LogObject(deviceSecurity, $"{this.GetType().Name}.{nameof(RetrieveDeviceSecurityMode)}()");
                // Wrapping happens only for a non-null result; the constructor copies from the SDK
                // interface instance.
                return deviceSecurity != null ? new BiometricsSDK.DeviceSecurity(deviceSecurity) : null;
            }
            catch (IXMSDKException ixmSdkException)
            {
                if (logger != null) logger.Log(IR.Logging.LogLevel.ERROR, $"{logBuilder} IXMSDKException in {this.GetType().Name}.{nameof(RetrieveDeviceSecurityMode)}(): {ixmSdkException}");
                return null;
            }
            catch (Exception exception)
            {
                if (logger != null) logger.Log(IR.Logging.LogLevel.ERROR, $"{logBuilder} {exception.GetType()} thrown in {this.GetType().Name}.{nameof(RetrieveDeviceSecurityMode)}(): {exception}");
                return null;
            }
        }

        /// <summary>
        /// Changes only the password: it reads the current security settings first and sends back
        /// the same mode and timeout with newPassword, so the read must succeed before the store is
        /// attempted.
        /// </summary>
        public bool StoreDeviceSecurityMode(string newPassword)
        {
            if (logger != null) logger.Log(IR.Logging.LogLevel.DEBUG, $"{logBuilder} In {this.GetType().Name}.{nameof(StoreDeviceSecurityMode)}()");

            try
            {
                if (!IsDeviceOnline.GetValueOrDefault()) { return false; }

                if (deviceInfoManager == null)
                {
                    deviceInfoManager = new DeviceInfoManager(m_connection);
                }

                // If this read returns null, the property access on the next lines throws
                // NullReferenceException, which the general catch turns into false without storing
                // anything.
                IDeviceSecurity currentSecurityMode = deviceInfoManager?.RetrieveDeviceSecurityMode();

                // A fresh wrapper is filled instead of editing the retrieved object, so only these
                // three values reach the store call.
                BiometricsSDK.DeviceSecurity deviceSecurityMode = new BiometricsSDK.DeviceSecurity();
                deviceSecurityMode.DeviceSecurityMode = currentSecurityMode.DeviceSecurityMode;
                // This object is not passed to LogObject, so newPassword does not appear in the
                // logs written by this method.
                deviceSecurityMode.Password = newPassword;
                deviceSecurityMode.TimeOut = currentSecurityMode.TimeOut;

                // The result is the value the store call reported.
                return deviceInfoManager?.StoreDeviceSecurityMode(deviceSecurityMode) == true;

            }
            catch (IXMSDKException ixmSdkException)
            {
                if (logger != null) logger.Log(IR.Logging.LogLevel.ERROR, $"{logBuilder} IXMSDKException in {this.GetType().Name}.{nameof(StoreDeviceSecurityMode)}(): {ixmSdkException}");
                return false;
            }
            catch (Exception exception)
            {
                if (logger != null) logger.Log(IR.Logging.LogLevel.ERROR, $"{logBuilder} {exception.GetType()} thrown in {this.GetType().Name}.{nameof(StoreDeviceSecurityMode)}(): {exception}");
                return false;
            }
        }

        /// <summary>
        /// Asks the device to reset its security mode and returns the SDK's answer, or false when
        /// offline or on an exception.
        /// </summary>
        public bool RestoreDeviceSecurityMode()
        {
            if (logger != null) logger.Log(IR.Logging.LogLevel.DEBUG, $"{logBuilder} In {this.GetType().Name}.{nameof(RestoreDeviceSecurityMode)}()");

            try
            {
                if (!IsDeviceOnline.GetValueOrDefault()) { return false; }

                if (deviceInfoManager == null)
                {
                    deviceInfoManager = new DeviceInfoManager(m_connection);
                }

                // The null-conditional and ?? together map a missing manager to false rather than
                // throwing.
                return deviceInfoManager?.RestoreDeviceSecurityMode() ?? false;

            }
            catch (IXMSDKException ixmSdkException)
            {
                if (logger != null) logger.Log(IR.Logging.LogLevel.ERROR, $"{logBuilder} IXMSDKException in {this.GetType().Name}.{nameof(RestoreDeviceSecurityMode)}(): {ixmSdkException}");
                return false;
            }
            catch (Exception exception)
            {
                if (logger != null) logger.Log(IR.Logging.LogLevel.ERROR, $"{logBuilder} {exception.GetType()} thrown in {this.GetType().Name}.{nameof(RestoreDeviceSecurityMode)}(): {exception}");
                return false;
            }
        }
        #endregion

        #region Camera setting using CameraManager
        /// <summary>
        /// Resets the camera configuration on the device; the result is the SDK's own boolean, so
        /// false can mean a refused reset as well as offline or an exception.
        /// </summary>
        public bool RestoreCameraConfiguration()
        {
            if (logger != null) logger.Log(IR.Logging.LogLevel.DEBUG, $"{logBuilder} In {this.GetType().Name}.{nameof(RestoreCameraConfiguration)}()");

            try
            {
                if (!IsDeviceOnline.GetValueOrDefault()) { return false; }

                // One CameraManager is cached and shared by the three camera methods.
                if (cameraManager == null)
                {
                    cameraManager = new CameraManager(m_connection);
                }
                return cameraManager.RestoreConfiguration();
            }
            catch (IXMSDKException ixmSdkException)
            {
                if (logger != null) logger.Log(IR.Logging.LogLevel.ERROR, $"{logBuilder} IXMSDKException in {this.GetType().Name}.{nameof(RestoreCameraConfiguration)}(): {ixmSdkException}");
                return false;
            }
            catch (Exception exception)
            {
                if (logger != null) logger.Log(IR.Logging.LogLevel.ERROR, $"{logBuilder} {exception.GetType()} thrown in {this.GetType().Name}.{nameof(RestoreCameraConfiguration)}(): {exception}");
                return false;
            }
        }

        /// <summary>
        /// Reads the camera configuration and copies it into a BiometricsSDK.CameraSettings, with
        /// null for offline, no data or an exception.
        /// </summary>
        public BiometricsSDK.CameraSettings RetrieveCameraSettings()
        {
            if (logger != null) logger.Log(IR.Logging.LogLevel.DEBUG, $"{logBuilder} In {this.GetType().Name}.{nameof(RetrieveCameraSettings)}()");

            try
            {
                if (!IsDeviceOnline.GetValueOrDefault()) { return null; }

                if (cameraManager == null)
                {
                    cameraManager = new CameraManager(m_connection);
                }

                ICamera cameraSettings = cameraManager?.RetrieveConfiguration();

                LogObject(cameraSettings, $"{this.GetType().Name}.{nameof(RetrieveCameraSettings)}()");

                // Returns null rather than an empty wrapper when the SDK gives back nothing.
                return cameraSettings != null ? new BiometricsSDK.CameraSettings(cameraSettings) : null;
            }
            catch (IXMSDKException ixmSdkException)
            {
                if (logger != null) logger.Log(IR.Logging.LogLevel.ERROR, $"{logBuilder} IXMSDKException in {this.GetType().Name}.{nameof(RetrieveCameraSettings)}(): {ixmSdkException}");
                return null;
            }
            catch (Exception exception)
            {
                if (logger != null) logger.Log(IR.Logging.LogLevel.ERROR, $"{logBuilder} {exception.GetType()} thrown in {this.GetType().Name}.{nameof(RetrieveCameraSettings)}(): {exception}");
                return null;
            }
        }

        /// <summary>
        /// Sends cameraSettings to the device unchanged; success is judged only by the absence of
        /// an exception, since the result of the store call is not checked.
        /// </summary>
        public bool StoreCameraSettings(ICamera cameraSettings)
        {
            if (logger != null) logger.Log(IR.Logging.LogLevel.DEBUG, $"{logBuilder} In {this.GetType().Name}.{nameof(StoreCameraSettings)}()");

            try
            {
                if (!IsDeviceOnline.GetValueOrDefault()) { return false; }

                if (cameraManager == null)
                {
                    cameraManager = new CameraManager(m_connection);
                }

                cameraManager?.StoredCameraConfiguration(cameraSettings);

                // Reached whenever the store call returns without throwing, so true here means no
                // error was raised.
                return true;
            }
            catch (IXMSDKException ixmSdkException)
            {
                if (logger != null) logger.Log(IR.Logging.LogLevel.ERROR, $"{logBuilder} IXMSDKException in {this.GetType().Name}.{nameof(StoreCameraSettings)}(): {ixmSdkException}");
                return false;
            }
            catch (Exception exception)
            {
                if (logger != null) logger.Log(IR.Logging.LogLevel.ERROR, $"{logBuilder} {exception.GetType()} thrown in {this.GetType().Name}.{nameof(StoreCameraSettings)}(): {exception}");
                return false;
            }

        }
        #endregion

        #region Sensor setting using SensorConfigurationManager

        /// <summary>
        /// Resets the proximity sensor setting and returns the SDK's boolean, or false when offline
        /// or on an exception.
        /// </summary>
        public bool RestorePresenceSettings()
        {
            if (logger != null) logger.Log(IR.Logging.LogLevel.DEBUG, $"{logBuilder} In {this.GetType().Name}.{nameof(RestorePresenceSettings)}()");

            try
            {
                if (!IsDeviceOnline.GetValueOrDefault()) { return false; }

                // The sensor manager is cached like the others and shared with
                // RetrievePresenceSettings.
                if (sensorConfigurationManager == null)
                {
                    sensorConfigurationManager = new SensorConfigurationManager(m_connection);
                }
                return sensorConfigurationManager.RestoreProximitySensorSetting();
            }
            catch (IXMSDKException ixmSdkException)
            {
                if (logger != null) logger.Log(IR.Logging.LogLevel.ERROR, $"{logBuilder} IXMSDKException in {this.GetType().Name}.{nameof(RestorePresenceSettings)}(): {ixmSdkException}");
                return false;
            }
            catch (Exception exception)
            {
                if (logger != null) logger.Log(IR.Logging.LogLevel.ERROR, $"{logBuilder} {exception.GetType()} thrown in {this.GetType().Name}.{nameof(RestorePresenceSettings)}(): {exception}");
                return false;
            }
        }

        /// <summary>
        /// Reads the proximity sensor setting and copies it into a BiometricsSDK.SensorSetting,
        /// returning null when offline, when nothing is returned, or on any exception.
        /// </summary>
        public BiometricsSDK.SensorSetting RetrievePresenceSettings()
        {
            if (logger != null) logger.Log(IR.Logging.LogLevel.DEBUG, $"{logBuilder} In {this.GetType().Name}.{nameof(RetrievePresenceSettings)}()");

            try
            {
                if (!IsDeviceOnline.GetValueOrDefault()) { return null; }

                if (sensorConfigurationManager == null)
                {
                    sensorConfigurationManager = new SensorConfigurationManager(m_connection);
                }

                ISensorSetting presenceSensorSettings = sensorConfigurationManager?.RetrieveProximitySensorSetting();

                // As in the other retrieve methods, the raw SDK object is logged before it is
                // checked for null.
                LogObject(presenceSensorSettings, $"{this.GetType().Name}.{nameof(RetrievePresenceSettings)}()");

                return presenceSensorSettings != null ? new BiometricsSDK.SensorSetting(presenceSensorSettings) : null;
            }
            catch (IXMSDKException ixmSdkException)
            {
                if (logger != null) logger.Log(IR.Logging.LogLevel.ERROR, $"{logBuilder} IXMSDKException in {this.GetType().Name}.{nameof(RetrievePresenceSettings)}(): {ixmSdkException}");
                return null;
            }
            catch (Exception exception)
            {
                if (logger != null) logger.Log(IR.Logging.LogLevel.ERROR, $"{logBuilder} {exception.GetType()} thrown in {this.GetType().Name}.{nameof(RetrievePresenceSettings)}(): {exception}");
                return null;
            }
        }
        #endregion
    }
}
