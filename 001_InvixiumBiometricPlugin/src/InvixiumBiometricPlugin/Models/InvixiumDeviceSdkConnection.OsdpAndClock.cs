/*
 * Reads, stores and resets a connected reader's OSDP, clock, app-menu and Wiegand settings, one
 * public method per operation. Every method follows the same path: write a debug log, stop early
 * if the device is not known to be online, create the needed SDK manager over m_connection if it
 * is missing, make one SDK call, and turn any exception into an error log plus a false or null
 * result. The manager fields are shared across calls. Whichever method first needs a given manager
 * creates it, and later calls reuse that instance.
 */
using IR.Integration.Util;
using JalviTix.Business.SDK;
using System;
using System.Collections.Generic;
using System.Linq;
using InvixiumBiometricPlugin.Models;
using JalviTix.Business.SDK.Commands;
using IR.Logging;
using JalviTix.Business.SDK.IXMException;
using InvixiumBiometricPlugin.Models.BiometricsSDK;
using Invixium.Integration;

namespace InvixiumBiometricPlugin.Models
{
    public partial class InvixiumDeviceSdkConnection : IBiometricDeviceController, IDisposable
    {
        /// <summary>
        /// Returns true when the device is online and the SDK store call finishes without throwing;
        /// a failed or skipped store gives false rather than an exception.
        /// </summary>
        public bool StoredOSDPSettings(OSDP osdp)
        {
            logger.Log(LogLevel.DEBUG, string.Format("{0} in component {1}", logBuilder, "called StoredOSDPSettings"));
            try
            {

                // IsDeviceOnline is nullable, and GetValueOrDefault turns an unknown state (null)
                // into false, so nothing is sent unless the flag is explicitly true.
                if (!this.IsDeviceOnline.GetValueOrDefault())
                    return false;
                // StoredOSDPSettings, RetrieveOSDPSettings and RestoreOSDPSettings share
                // osdpManager, so whichever of the three runs first creates it over m_connection.
                if (osdpManager == null)
                    osdpManager = new JalviTix.Business.SDK.OSDPManager(m_connection);
                // Logging happens before the store call, so the log still records the settings
                // that were sent if the store then throws.
                LogObject(osdp, "called StoredOSDPSettings");
                osdpManager.StoredOSDPSettings(osdp);
                return true;
            }
            catch (IXMSDKException ex)
            {
                // An SDK exception is logged and reported as false, the same result as an offline
                // device, so callers cannot tell the two apart from the return value.
                logger.Log(LogLevel.ERROR, string.Format("{0} in component {1} {2}", logBuilder, "called StoredOSDPSettings", ex));
                return false;
            }
            catch (Exception ex)
            {
                logger.Log(LogLevel.ERROR, string.Format("{0} in component {1} {2}", logBuilder, "called StoredOSDPSettings", ex));
                return false;
            }
        }

        /// <summary>
        /// Yields null when the device is offline or any exception occurs; otherwise it returns
        /// exactly what the SDK manager returned, after logging it.
        /// </summary>
        public IOSDP RetrieveOSDPSettings()
        {
            logger.Log(LogLevel.DEBUG, string.Format("{0} in component {1}", logBuilder, "called RetrieveOSDPSettings"));
            try
            {

                if (!this.IsDeviceOnline.GetValueOrDefault())
                    return null;
                if (osdpManager == null)
                    osdpManager = new JalviTix.Business.SDK.OSDPManager(m_connection);
                // The retrieved object is logged before it is returned, so the log shows what the
                // device reported.
                var retrieveOSDP = osdpManager.RetrieveOSDPSettings();
                LogObject(retrieveOSDP, "called RetrieveOSDPSettings");
                return retrieveOSDP;
            }
            catch (IXMSDKException ex)
            {
                logger.Log(LogLevel.ERROR, string.Format("{0} in component {1} {2}", logBuilder, "called RetrieveOSDPSettings", ex));
                return null;
            }
            catch (Exception ex)
            {
                logger.Log(LogLevel.ERROR, string.Format("{0} in component {1} {2}", logBuilder, "called RetrieveOSDPSettings", ex));
                return null;
            }
        }

        /// <summary>
        /// Unlike StoredOSDPSettings, the result is the SDK's own boolean, so false can also mean
        /// the device declined the restore.
        /// </summary>
        public bool RestoreOSDPSettings()
        {
            logger.Log(LogLevel.DEBUG, string.Format("{0} in component {1}", logBuilder, "called RestoreOSDPSettings"));
            try
            {

                if (!this.IsDeviceOnline.GetValueOrDefault())
                    return false;
                if (osdpManager == null)
                    osdpManager = new JalviTix.Business.SDK.OSDPManager(m_connection);
                return osdpManager.RestoreOSDPSettings();

            }
            catch (IXMSDKException ex)
            {
                logger.Log(LogLevel.ERROR, string.Format("{0} in component {1} {2}", logBuilder, "called RestoreOSDPSettings", ex));
                return false;
            }
            catch (Exception ex)
            {
                logger.Log(LogLevel.ERROR, string.Format("{0} in component {1} {2}", logBuilder, "called RestoreOSDPSettings", ex));
                return false;
            }
        }

        //Methods to store and retrieve the clock settings from the device
        public bool StoreClockSettings(Clock clock)
        {
            logger.Log(LogLevel.DEBUG, string.Format("{0} in component {1}", logBuilder, "called StoreClockSettings"));
            // StoreClockSettings reports true only when StoreDateTime returns without throwing,
            // mirroring the OSDP store pattern.
            try
            {

                if (!this.IsDeviceOnline.GetValueOrDefault())
                    return false;
                // clockManager is shared with RetrieveDateTime and is created by whichever of the
                // two runs first.
                if (clockManager == null)
                    clockManager = new ClockManager(m_connection);
                clockManager.StoreDateTime(clock);
                return true;
            }
            catch (IXMSDKException ex)
            {
                logger.Log(LogLevel.ERROR, string.Format("{0} in component {1} {2}", logBuilder, "called StoreClockSettings", ex));
                return false;
            }
            catch (Exception ex)
            {
                logger.Log(LogLevel.ERROR, string.Format("{0} in component {1} {2}", logBuilder, "called StoreClockSettings", ex));
                return false;
            }

        }

        /// <summary>
        /// Returns the SDK's clock object directly, with no logging of the value; offline or
        /// failing calls yield null.
        /// </summary>
        public IClock RetrieveDateTime()
        {
            logger.Log(LogLevel.DEBUG, string.Format("{0} in component {1}", logBuilder, "called RetrieveDateTime"));
            try
            {

                if (!this.IsDeviceOnline.GetValueOrDefault())
                    return null;
                if (clockManager == null)
                    clockManager = new ClockManager(m_connection);
                return clockManager.RetrieveDateTime();
            }
            catch (IXMSDKException ex)
            {
                logger.Log(LogLevel.ERROR, string.Format("{0} in component {1} {2}", logBuilder, "called RetrieveDateTime", ex));
                return null;
            }
            catch (Exception ex)
            {
                logger.Log(LogLevel.ERROR, string.Format("{0} in component {1} {2}", logBuilder, "called RetrieveDateTime", ex));
                return null;
            }


        }



        //Methods to store and retrieve the App Menu Value from the device

        public bool DisableAppMenu(bool disableAppMenuOnDevice)
        {
            // Stores the app menu lock flag on the reader and returns the value the store call
            // reported.
            logger.Log(LogLevel.DEBUG, string.Format("{0} in component {1}", logBuilder, "called DisableAppMenu"));
            try
            {

                if (!this.IsDeviceOnline.GetValueOrDefault())
                    return false;
                // deviceInfoManager is shared by DisableAppMenu, RetrieveDisableAppMenu and
                // RestoreAppMenuStatus.
                if (deviceInfoManager == null)
                    deviceInfoManager = new JalviTix.Business.SDK.DeviceInfoManager(m_connection);
                // The argument is passed through unchanged, and the method returns the boolean
                // from the store call rather than a fixed true.
                bool getAppMenuStatus = deviceInfoManager.StoreAppMenuStatus(disableAppMenuOnDevice);
                return getAppMenuStatus;
            }
            catch (IXMSDKException ex)
            {
                logger.Log(LogLevel.ERROR, string.Format("{0} in component {1} {2}", logBuilder, "called DisableAppMenu", ex));
                return false;
            }
            catch (Exception ex)
            {
                logger.Log(LogLevel.ERROR, string.Format("{0} in component {1} {2}", logBuilder, "called DisableAppMenu", ex));
                return false;
            }

        }
        /// <summary>
        /// A false result is ambiguous: it comes back for an offline device, for any exception, and
        /// for a device that reports false.
        /// </summary>
        public bool RetrieveDisableAppMenu()
        {
            logger.Log(LogLevel.DEBUG, string.Format("{0} in component {1}", logBuilder, "called RetrieveDisableAppMenu"));
            try
            {

                if (!this.IsDeviceOnline.GetValueOrDefault())
                    return false;
                if (deviceInfoManager == null)
                    deviceInfoManager = new JalviTix.Business.SDK.DeviceInfoManager(m_connection);
                // The device's value is returned unchanged and, unlike the OSDP retrieve, is not
                // logged.
                return deviceInfoManager.RetrieveAppMenuStatus();

            }
            catch (IXMSDKException ex)
            {
                logger.Log(LogLevel.ERROR, string.Format("{0} in component {1} {2}", logBuilder, "called RetrieveDisableAppMenu", ex));
                return false;
            }
            catch (Exception ex)
            {
                logger.Log(LogLevel.ERROR, string.Format("{0} in component {1} {2}", logBuilder, "called RetrieveDisableAppMenu", ex));
                return false;
            }


        }
        /// <summary>
        /// Returns the SDK's restore result; offline or error cases also give false.
        /// </summary>
        public bool RestoreAppMenuStatus()
        {
            logger.Log(LogLevel.DEBUG, string.Format("{0} in component {1}", logBuilder, "called RestoreAppMenuStatus"));
            try
            {

                if (!this.IsDeviceOnline.GetValueOrDefault())
                    return false;
                if (deviceInfoManager == null)
                    deviceInfoManager = new JalviTix.Business.SDK.DeviceInfoManager(m_connection);
                return deviceInfoManager.RestoreAppMenuStatus();

            }
            catch (IXMSDKException ex)
            {
                logger.Log(LogLevel.ERROR, string.Format("{0} in component {1} {2}", logBuilder, "called RestoreAppMenuStatus", ex));
                return false;
            }
            catch (Exception ex)
            {
                logger.Log(LogLevel.ERROR, string.Format("{0} in component {1} {2}", logBuilder, "called RestoreAppMenuStatus", ex));
                return false;
            }


        }
        /// <summary>
        /// Three outcomes are kept distinct: null when the device is offline or a call throws, an
        /// empty list when the SDK returns null, and otherwise one WiegandValues per SDK entry. For
        /// example, three formats from the SDK become three WiegandValues in the same order, since
        /// Select preserves order.
        /// </summary>
        public List<WiegandValues> RetrieveAllWiegandCardFormatsInputAndOutput()
        {
            // Log entries use the label RetrieveAllWiegandFormats, not the method name, so
            // searches in the logs should use that label.
            logger.Log(LogLevel.DEBUG, string.Format("{0} in component {1}", logBuilder, "called RetrieveAllWiegandFormats"));
            try
            {
                if (!this.IsDeviceOnline.GetValueOrDefault())
                    return null;
                // wiegandConfigurationManager is shared with
                // RetrieveOnlyInputWiegandConfiguration.
                if (wiegandConfigurationManager == null)
                {
                    wiegandConfigurationManager = new JalviTix.Business.SDK.WiegandConfigurationManager(m_connection);
                }

                // The SDK call returns both input and output formats in one list, which is then
                // wrapped entry by entry.
                var iwiegandList = wiegandConfigurationManager.RetrieveAllWiegandFormats();
                // The null check avoids calling Select on a null result and gives callers an empty
                // list instead of null for the "no formats" case.
                return iwiegandList != null ? iwiegandList.Select(x => new WiegandValues(x)).ToList() : new List<WiegandValues>();

            }
            catch (IXMSDKException ex)
            {
                logger.Log(LogLevel.ERROR, string.Format("{0} in component {1} {2}", logBuilder, "called RetrieveAllWiegandFormats", ex));
                return null;
            }
            catch (System.Exception ex)
            {
                logger.Log(LogLevel.ERROR, string.Format("{0} in component {1} {2}", logBuilder, "called RetrieveAllWiegandFormats", ex));
                return null;
            }

        }
        /// <summary>
        /// Returns only the input-side Wiegand configuration, wrapped in InputWiegandConfiguration,
        /// or null.
        /// </summary>
        public InputWiegandConfiguration RetrieveOnlyInputWiegandConfiguration()
        {

            logger.Log(LogLevel.DEBUG, string.Format("{0} in component {1}", logBuilder, "called RetrieveOnlyInputWiegandConfiguration"));
            try
            {
                if (!this.IsDeviceOnline.GetValueOrDefault())
                    return null;
                if (wiegandConfigurationManager == null)
                {
                    wiegandConfigurationManager = new JalviTix.Business.SDK.WiegandConfigurationManager(m_connection);
                }
                var inputWiegandConfigList = wiegandConfigurationManager.RetrieveInputWiegandFormatConfiguration();
                // Unlike the all-formats method, a null SDK result yields null rather than an
                // empty wrapper, so null here means offline, failure or no configuration.
                return inputWiegandConfigList != null ? new InputWiegandConfiguration(inputWiegandConfigList) : null;

            }
            catch (IXMSDKException ex)
            {
                // Both exception paths log the error and return null, matching the offline result.
                logger.Log(LogLevel.ERROR, string.Format("{0} in component {1} {2}", logBuilder, "called RetrieveOnlyInputWiegandConfiguration", ex));
                return null;
            }
            catch (System.Exception ex)
            {
                logger.Log(LogLevel.ERROR, string.Format("{0} in component {1} {2}", logBuilder, "called RetrieveOnlyInputWiegandConfiguration", ex));
                return null;
            }

        }
    }
}
