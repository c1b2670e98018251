/*
 * Each public method wraps one device operation: it returns false or null at once when the device
 * is not known to be online, creates the manager object for that area on first use over the shared
 * m_connection, makes the SDK call, and turns any exception into a logged error plus a false or
 * null result. Most methods also write a trace entry first. The manager fields are cached on the
 * connection, so related methods share one instance: the QR code methods share
 * barcodeAuthenticationManager, the web URL methods share webUrlManager, and the reboot and
 * firmware methods share deviceInfoManager. No call order is needed, because every method creates
 * its manager when the field is still null. Callers cannot tell an offline device from a failed
 * call, since both give the same false or null.
 */
using InvixiumBiometricPlugin.Constants;
using InvixiumBiometricPlugin.Models.BiometricsSDK;
using IR.Integration.Util;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.IXMException;
using System;
using JalviTix.Business.SDK;
using IR.Logging;
using Invixium.Integration;

namespace InvixiumBiometricPlugin.Models
{
    /// <summary>
    /// The Device SDK connection.
    /// </summary>
    public partial class InvixiumDeviceSdkConnection : IBiometricDeviceController, IDisposable
    {
        #region Sensor Settings

        /// <summary>
        /// Stores the proximity sensor setting.
        /// </summary>
        /// <param name="sensorSetting">The sensor setting.</param>
        /// <returns>true if stores the proximity sensor setting amd false if not.</returns>
		public bool StorePresenceSettings(SensorSetting sensorSetting)
        {
            // The trace entry is written before the online check, so it is recorded even when the
            // method returns early without contacting the device.
            logger.Log(LogLevel.TRACE, string.Format(@"{0} '{1}'", logBuilder, InvixiumServerConstants.Method_StorePresenceSettings));

            try
            {
                // IsDeviceOnline is a nullable bool, and GetValueOrDefault turns null into false.
                // An unknown status is therefore treated as offline, and nothing is sent to the
                // device.
                if (!this.IsDeviceOnline.GetValueOrDefault())
                {
                    return false;
                }

                // The manager is built only after the online check passes and is kept in the field
                // for later calls. A device that is offline on the first call never gets a manager
                // created.
                if (this.sensorConfigurationManager == null)
                {
                    this.sensorConfigurationManager = new SensorConfigurationManager(m_connection);
                }

                // The result of StoreProximitySensorSetting is not inspected. This method reports
                // true whenever the call returns without throwing, so a failure shows up only if
                // the SDK throws.
                this.sensorConfigurationManager?.StoreProximitySensorSetting(sensorSetting);

                return true;
            }
            catch (IXMSDKException ixmEx)
            {
                // The IXMSDKException handler must stay above the general Exception handler,
                // because C# rejects a specific catch placed after a catch that already covers it.
                // Both handlers log and return false.
                logger.Log(LogLevel.ERROR, string.Format(@"{0} '{1}' failed with error: '{2}'", logBuilder, InvixiumServerConstants.Method_StorePresenceSettings, ixmEx));
                return false;
            }
            catch (Exception ex)
            {
                // Any other exception is also logged and mapped to false, so no exception ever
                // leaves this method.
                logger.Log(LogLevel.ERROR, string.Format(@"{0} '{1}' failed with an exception: '{2}'", logBuilder, InvixiumServerConstants.Method_StorePresenceSettings, ex));
                return false;
            }
        }
        #endregion
        #region QR Code settings

        /// <summary>
        /// Restore QR code authentication.
        /// </summary>
        /// <returns>true if successful, false if not.</returns>
        public bool RestoreQRCodeAuthentication()
        {
            logger.Log(LogLevel.TRACE, string.Format(@"{0} '{1}'", logBuilder, InvixiumServerConstants.Method_RestoreQRCodeAuthentication));

            try
            {
                if (!this.IsDeviceOnline.GetValueOrDefault())
                {
                    return false;
                }

                // The same cached barcode manager is reused by EnableQRCodeAuthentication and
                // RetrieveQRCodeAuthentication.
                if (this.barcodeAuthenticationManager == null)
                {
                    this.barcodeAuthenticationManager = new BarcodeAuthenticationManager(m_connection);
                }
                // Unlike the store methods, this passes the manager's own bool result through. A
                // false here can therefore come from the device as well as from being offline or
                // from an exception.
                return this.barcodeAuthenticationManager.RestoreBarcodeAuthenticationSettings();
            }
            catch (IXMSDKException ixmEx)
            {
                logger.Log(LogLevel.ERROR, string.Format(@"{0} '{1}' failed with error: '{2}'", logBuilder, InvixiumServerConstants.Method_RestoreQRCodeAuthentication, ixmEx));
                return false;
            }
            catch (Exception ex)
            {
                logger.Log(LogLevel.ERROR, string.Format(@"{0} '{1}' failed with an exception: '{2}'", logBuilder, InvixiumServerConstants.Method_RestoreQRCodeAuthentication, ex));
                return false;
            }
        }

        /// <summary>
        /// Enable QR code authentication.
        /// </summary>
        /// <param name="barcodeAuthenticationSettings">The barcode authentication.</param>
        /// <returns>true if successful, false if not.</returns>
        public bool EnableQRCodeAuthentication(IBarcodeAuthentication barcodeAuthenticationSettings)
        {
            logger.Log(LogLevel.TRACE, string.Format(@"{0} '{1}'", logBuilder, InvixiumServerConstants.Method_EnableQRCodeAuthentication));

            try
            {
                if (!this.IsDeviceOnline.GetValueOrDefault())
                {
                    return false;
                }

                if (this.barcodeAuthenticationManager == null)
                {
                    this.barcodeAuthenticationManager = new BarcodeAuthenticationManager(m_connection);
                }

                // The result of StoreBarcodeAuthenticationSettings is ignored, so true means only
                // that no exception was thrown. The settings object is handed on unchecked,
                // including when it is null.
                this.barcodeAuthenticationManager?.StoreBarcodeAuthenticationSettings(barcodeAuthenticationSettings);

                return true;
            }
            catch (IXMSDKException ixmEx)
            {
                logger.Log(LogLevel.ERROR, string.Format(@"{0} '{1}' failed with error: '{2}'", logBuilder, InvixiumServerConstants.Method_EnableQRCodeAuthentication, ixmEx));
                return false;
            }
            catch (Exception ex)
            {
                logger.Log(LogLevel.ERROR, string.Format(@"{0} '{1}' failed with an exception: '{2}'", logBuilder, InvixiumServerConstants.Method_EnableQRCodeAuthentication, ex));
                return false;
            }
        }

        /// <summary>
        /// Retrieve QR code authentication.
        /// </summary>
        /// <returns>QR Code Authentication object.</returns>
        public BarcodeAuthentication RetrieveQRCodeAuthentication()
        {
            logger.Log(LogLevel.TRACE, string.Format(@"{0} '{1}'", logBuilder, InvixiumServerConstants.Method_RetrieveQRCodeAuthentication));

            try
            {
                if (!this.IsDeviceOnline.GetValueOrDefault())
                {
                    return null;
                }

                if (this.barcodeAuthenticationManager == null)
                {
                    this.barcodeAuthenticationManager = new BarcodeAuthenticationManager(m_connection);
                }

                // The raw SDK settings are logged through LogObject before they are wrapped, so
                // the log shows exactly what the device returned.
                var barcodeAuthentication = this.barcodeAuthenticationManager?.RetrieveBarcodeAuthenticationSettings();

                this.LogObject(barcodeAuthentication, InvixiumServerConstants.Method_RetrieveQRCodeAuthentication);

                // A non-null SDK result is wrapped in the plugin's BarcodeAuthentication model. A
                // null result stays null, so a null return can mean offline, an error, or no
                // settings returned.
                return barcodeAuthentication != null ? new BarcodeAuthentication(barcodeAuthentication) : null;
            }
            catch (IXMSDKException ixmEx)
            {
                logger.Log(LogLevel.ERROR, string.Format(@"{0} '{1}' failed with error: '{2}'", logBuilder, InvixiumServerConstants.Method_RetrieveQRCodeAuthentication, ixmEx));
                return null;
            }
            catch (Exception ex)
            {
                logger.Log(LogLevel.ERROR, string.Format(@"{0} '{1}' failed with an exception: '{2}'", logBuilder, InvixiumServerConstants.Method_RetrieveQRCodeAuthentication, ex));
                return null;
            }
        }
        #endregion
        #region  IXM Web URL Settings

        /// <summary>
        /// Reset IXM Web Url.
        /// </summary>
        /// <returns>true if successful, false if not.</returns>
        public bool ResetIXMWebUrl()
        {
            logger.Log(LogLevel.TRACE, string.Format(@"{0} '{1}'", logBuilder, InvixiumServerConstants.Method_ResetIXMWebUrl));

            try
            {
                if (!this.IsDeviceOnline.GetValueOrDefault())
                {
                    return false;
                }

                // This webUrlManager instance is shared with SetIXMWebUrl and RetrieveIXMWebUrl.
                if (this.webUrlManager == null)
                {
                    this.webUrlManager = new WebURLManager(m_connection);
                }

                // The restore call is made only when the device currently reports a URL. For
                // example, if RetrieveWEBUrl gives an empty string, RestoreWebUrl is skipped and
                // the method still returns true.
                if (!string.IsNullOrEmpty(this.webUrlManager?.RetrieveWEBUrl()))
                {
                    // The return value of RestoreWebUrl, if it has one, is not checked. Success is
                    // judged only by the absence of an exception.
                    this.webUrlManager.RestoreWebUrl();
                }
                return true;
            }
            catch (IXMSDKException ixmEx)
            {
                logger.Log(LogLevel.ERROR, string.Format(@"{0} '{1}' failed with error: '{2}'", logBuilder, InvixiumServerConstants.Method_ResetIXMWebUrl, ixmEx));
                return false;
            }
            catch (Exception ex)
            {
                logger.Log(LogLevel.ERROR, string.Format(@"{0} '{1}' failed with an exception: '{2}'", logBuilder, InvixiumServerConstants.Method_ResetIXMWebUrl, ex));
                return false;
            }
        }

        /// <summary>
        /// Set IXM Web Url.
        /// </summary>
        /// <returns>true if successful, false if not.</returns>
        public bool SetIXMWebUrl(string inputUrl)
        {
            logger.Log(LogLevel.TRACE, string.Format(@"{0} '{1}'", logBuilder, InvixiumServerConstants.Method_SetIXMWebUrl));

            try
            {
                if (!this.IsDeviceOnline.GetValueOrDefault())
                {
                    return false;
                }

                if (this.webUrlManager == null)
                {
                    this.webUrlManager = new WebURLManager(m_connection);
                }

                // The current URL is read first so that an unchanged value is not written again.
                var requestWebUrl = this.webUrlManager?.RetrieveWEBUrl();

                if (inputUrl != requestWebUrl)
                {
                    // True is returned whether or not a save was needed. A call with the same URL
                    // as the device reports performs no write.
                    this.webUrlManager.SaveWebUrl(inputUrl);
                }

                return true;
            }
            catch (IXMSDKException ixmEx)
            {
                logger.Log(LogLevel.ERROR, string.Format(@"{0} '{1}' failed with error: '{2}'", logBuilder, InvixiumServerConstants.Method_SetIXMWebUrl, ixmEx));
                return false;
            }
            catch (Exception ex)
            {
                logger.Log(LogLevel.ERROR, string.Format(@"{0} '{1}' failed with an exception: '{2}'", logBuilder, InvixiumServerConstants.Method_SetIXMWebUrl, ex));
                return false;
            }
        }

        /// <summary>
        /// Retrieve IXM Web URL Settings.
        /// </summary>
        /// <returns>IXM Web URL.</returns>
        public string RetrieveIXMWebUrl()
        {
            logger.Log(LogLevel.TRACE, string.Format(@"{0} '{1}'", logBuilder, InvixiumServerConstants.Method_RetrieveIXMWebUrl));

            try
            {
                if (!this.IsDeviceOnline.GetValueOrDefault())
                {
                    return null;
                }

                if (this.webUrlManager == null)
                {
                    this.webUrlManager = new WebURLManager(m_connection);
                }

                // The device value is returned unchanged, whether it is null, empty or set. A null
                // result may mean offline, an error, or a device that reported null.
                string webUrl = this.webUrlManager?.RetrieveWEBUrl();

                this.LogObject(webUrl, InvixiumServerConstants.Method_RetrieveIXMWebUrl);

                return webUrl;
            }
            catch (IXMSDKException ixmEx)
            {
                logger.Log(LogLevel.ERROR, string.Format(@"{0} '{1}' failed with error: '{2}'", logBuilder, InvixiumServerConstants.Method_RetrieveIXMWebUrl, ixmEx));
                return null;
            }
            catch (Exception ex)
            {
                logger.Log(LogLevel.ERROR, string.Format(@"{0} '{1}' failed with an exception: '{2}'", logBuilder, InvixiumServerConstants.Method_RetrieveIXMWebUrl, ex));
                return null;
            }
        }
        #endregion
        #region DeviceAdministration

        /// <summary>
        /// Delete all transaction logs.
        /// </summary>
        /// <returns>true if successful, false if not.</returns>
        public bool DeleteAllTransactionLogs()
        {
            // Same pattern as the other methods: a trace entry, then an online gate, then a
            // transaction log manager created on first use.
            logger.Log(LogLevel.TRACE, string.Format(@"{0} '{1}'", logBuilder, InvixiumServerConstants.Method_DeleteAllTransactionLogs));

            try
            {
                if (!this.IsDeviceOnline.GetValueOrDefault())
                {
                    return false;
                }

                if (this.transactionLogManager == null)
                {
                    this.transactionLogManager = new TransactionLogManager(m_connection);
                }

                // The manager's bool result is returned directly, so false may also come from the
                // device itself.
                return this.transactionLogManager.DeleteAllTransactionLogs();
            }
            catch (IXMSDKException ixmEx)
            {
                logger.Log(LogLevel.ERROR, string.Format(@"{0} '{1}' failed with error: '{2}'", logBuilder, InvixiumServerConstants.Method_DeleteAllTransactionLogs, ixmEx));
                return false;
            }
            catch (Exception ex)
            {
                logger.Log(LogLevel.ERROR, string.Format(@"{0} '{1}' failed with an exception: '{2}'", logBuilder, InvixiumServerConstants.Method_DeleteAllTransactionLogs, ex));
                return false;
            }
        }

        /// <summary>
        /// Reboot device forcefully.
        /// </summary>
        /// <returns>true if successful, false if not.</returns>
        public bool RebootDeviceForcefully()
        {
            logger.Log(LogLevel.TRACE, string.Format(@"{0} '{1}'", logBuilder, InvixiumServerConstants.Method_RebootDeviceForcefully));

            try
            {
                if (!this.IsDeviceOnline.GetValueOrDefault())
                {
                    return false;
                }

                // deviceInfoManager is shared by both reboot methods and by UpgradeDeviceFirmware.
                // Whichever of them runs first while the device is online creates it.
                if (this.deviceInfoManager == null)
                {
                    this.deviceInfoManager = new DeviceInfoManager(m_connection);
                }
                // Any return value of RebootDeviceForcefully is not used. True reflects only that
                // the call returned without throwing.
                this.deviceInfoManager.RebootDeviceForcefully();

                return true;
            }
            catch (IXMSDKException ixmEx)
            {
                logger.Log(LogLevel.ERROR, string.Format(@"{0} '{1}' failed with error: '{2}'", logBuilder, InvixiumServerConstants.Method_RebootDeviceForcefully, ixmEx));
                return false;
            }
            catch (Exception ex)
            {
                logger.Log(LogLevel.ERROR, string.Format(@"{0} '{1}' failed with an exception: '{2}'", logBuilder, InvixiumServerConstants.Method_RebootDeviceForcefully, ex));
                return false;
            }
        }

        /// <summary>
        /// Reboot device gracefully.
        /// </summary>
        /// <returns>true if successful, false if not.</returns>
        public bool RebootDeviceGracefully()
        {
            logger.Log(LogLevel.TRACE, string.Format(@"{0} '{1}'", logBuilder, InvixiumServerConstants.Method_RebootDeviceGracefully));

            try
            {
                if (!this.IsDeviceOnline.GetValueOrDefault())
                {
                    return false;
                }

                if (this.deviceInfoManager == null)
                {
                    this.deviceInfoManager = new DeviceInfoManager(m_connection);
                }
                // This mirrors RebootDeviceForcefully apart from the SDK call. True again means
                // only that no exception was raised.
                this.deviceInfoManager.RebootDeviceGracefully();

                return true;
            }
            catch (IXMSDKException ixmEx)
            {
                logger.Log(LogLevel.ERROR, string.Format(@"{0} '{1}' failed with error: '{2}'", logBuilder, InvixiumServerConstants.Method_RebootDeviceGracefully, ixmEx));
                return false;
            }
            catch (Exception ex)
            {
                logger.Log(LogLevel.ERROR, string.Format(@"{0} '{1}' failed with an exception: '{2}'", logBuilder, InvixiumServerConstants.Method_RebootDeviceGracefully, ex));
                return false;
            }
        }

        /// <summary>
        /// Upgrade device firmware.
        /// </summary>
        /// <returns>true if successful, false if not.</returns>
        public bool UpgradeDeviceFirmware()
        {
            // Unlike the other methods, this one writes no trace entry on entry and calls logger
            // with the null-conditional operator. If logger is null, logging is skipped rather
            // than throwing.
            try
            {
                if (!this.IsDeviceOnline.GetValueOrDefault())
                {
                    return false;
                }

                if (this.deviceInfoManager == null)
                {
                    this.deviceInfoManager = new DeviceInfoManager(m_connection);
                }

                // StartFirmwareUpgrade yields a bool that is returned as-is, so true or false
                // comes from the device response. Offline and exceptions both give false.
                var response = this.deviceInfoManager.StartFirmwareUpgrade();
                // The response is logged at ERROR level whether it is true or false, so every
                // upgrade attempt appears in error-filtered logs.
                logger?.Log(LogLevel.ERROR, string.Format(@"{0} '{1}' response: '{2}'", logBuilder, InvixiumServerConstants.Method_UpgradeDeviceFirmware, response));
                return response;
            }
            catch (IXMSDKException ixmEx)
            {
                // With the null-conditional logger, a null logger does not raise a second
                // exception inside the handler, and false is still returned.
                logger?.Log(LogLevel.ERROR, string.Format(@"{0} '{1}' failed with error: '{2}'", logBuilder, InvixiumServerConstants.Method_UpgradeDeviceFirmware, ixmEx));
                return false;
            }
            catch (Exception ex)
            {
                logger?.Log(LogLevel.ERROR, string.Format(@"{0} '{1}' failed with an exception: '{2}'", logBuilder, InvixiumServerConstants.Method_UpgradeDeviceFirmware, ex));
                return false;
            }
        }
        #endregion
    }
}
