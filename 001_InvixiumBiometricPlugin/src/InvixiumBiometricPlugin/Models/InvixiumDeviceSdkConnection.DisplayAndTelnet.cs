/*
 * Exposes the Wiegand input format, display menu and telnet settings of a connected biometric
 * device as plain calls that return a bool or a settings object. Each method writes a debug entry
 * and returns early with false or null unless IsDeviceOnline is true. It then lazily creates the
 * SDK manager it needs on m_connection and delegates to it. The manager fields
 * wiegandConfigurationManager, displayManager and deviceInfoManager are class state, so the first
 * call that needs one creates it and later calls reuse it. SDK exceptions and all other exceptions
 * are logged as errors and answered with false or null.
 */
using System;
using System.Net.Sockets;
using IR.Integration.Util;
using JalviTix.Business.SDK;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.IXMException;
using Logging = IR.Logging;

namespace InvixiumBiometricPlugin.Models
{
    public partial class InvixiumDeviceSdkConnection : Invixium.Integration.IBiometricDeviceController, IDisposable
    {
        public bool StoreInputWiegandFormatConfig(BiometricsSDK.InputWiegandConfiguration wiegandInputConfig)
        {
            // The debug entry is written before the try block and before the online check, so
            // every call is traced, even one that returns early because the device is offline.
            logger.LogMessage(Logging.LogLevel.Debug, $"[{logBuilder}]{Constants.SdkConnectionComponentLoggingType} : StoreInputWiegandFormatConfig(wiegandInputConfig)");
            // The try also covers the online check, so an exception raised while reading
            // IsDeviceOnline is logged and answered with false like any other error.
            try
            {
                // Every method checks IsDeviceOnline before touching the SDK. An offline or
                // unknown state gives false, or null for the retrieve calls, without logging
                // an error.
                if (IsDeviceOnline != true)
                    return false;

                // The manager is created once on first use and bound to the current m_connection.
                // If that connection is later replaced, the cached manager keeps the old one.
                if (wiegandConfigurationManager == null) wiegandConfigurationManager = new WiegandConfigurationManager(m_connection);
                // The explicit cast to the SDK interface succeeds only when the passed object
                // implements IInputWiegandConfiguration; otherwise it throws InvalidCastException,
                // which the general catch below turns into false. A null argument passes the cast
                // as null. The manager's own bool is returned unchanged.
                return wiegandConfigurationManager.StoreInputWiegandFormatConfig((IInputWiegandConfiguration)wiegandInputConfig);
            }
            catch (IXMSDKException ex)
            {
                // This handler must stay ahead of the general Exception handler, because C#
                // rejects a broader catch placed before a narrower one. It tags SDK failures with
                // "IXM ERROR" so they can be told apart from other errors in the log.
                logger.LogMessage(Logging.LogLevel.Error, $"[{logBuilder}]{Constants.SdkConnectionComponentLoggingType} : StoreInputWiegandFormatConfig(wiegandInputConfig) IXM ERROR: {ex}");
                return false;
            }
            catch (Exception ex)
            {
                logger.LogMessage(Logging.LogLevel.Error, $"[{logBuilder}]{Constants.SdkConnectionComponentLoggingType} : StoreInputWiegandFormatConfig(wiegandInputConfig) ERROR: {ex}");
                return false;
            }
        }

        /// <summary>
        /// This method enable/disabled menu lock as well as allowing you to adjust display timeout
        /// </summary>
        /// <param name="enableLockMenu">bool - defines if the display is locked</param>
        /// <param name="displayTimeout">int - iddle timeout in seconds</param>
        /// <param name="wallpaperFileName">string - wallpaper gif file name in the sdcard root directory</param>
        /// <returns></returns>
        public bool ChangeDisplayMenuSettings(bool enableLockMenu, int displayTimeout, string wallpaperFileName)
        {
            logger.LogMessage(Logging.LogLevel.Debug, $"[{logBuilder}]{Constants.SdkConnectionComponentLoggingType} : ChangeDisplayMenuSettings(bool enableLockMenu, int displayTimeout, string wallpaperFileName)");
            try
            {
                if (IsDeviceOnline != true)
                    return false;

                // The display manager is cached across all display calls, so every overload talks
                // through the connection that existed when it was first created.
                if (displayManager == null) displayManager = new DisplayManager(m_connection);
                // The current device settings are read first only so the timeout can be kept when
                // the caller passes 600. A failure in this read stops the change before anything
                // is stored and returns false.
                JalviTix.Business.SDK.Commands.IDisplaySettings displaySettingsBefore = displayManager.RetrieveDisplaySettings();
                // A new object is filled from the arguments instead of changing the retrieved one,
                // so lock menu and wallpaper always come from the caller.
                BiometricsSDK.DisplaySettings displaySettings = new BiometricsSDK.DisplaySettings();
                displaySettings.LockMenuSetting = enableLockMenu;
                // 600 works as a marker for keeping the device's current timeout. Example: with
                // the device at 30 seconds, passing 600 stores 30, while passing 45 stores 45. So
                // 600 itself is stored through this path only when the device already holds it.
                displaySettings.DisplayTimeOut = displayTimeout == 600 ? displaySettingsBefore.DisplayTimeOut : displayTimeout;
                // The file name is passed through unchecked, so null or an empty string reaches
                // the device as given.
                displaySettings.WallpaperFileName = wallpaperFileName;

                // Assigning to the SDK interface type lets the BiometricsSDK object be handed to
                // StoreDisplaySettings, which takes IDisplaySettings.
                JalviTix.Business.SDK.Commands.IDisplaySettings displaySettingsToStore = displaySettings;
                displayManager.StoreDisplaySettings(displaySettingsToStore);

                // Success means only that StoreDisplaySettings did not throw; nothing from the
                // store call is inspected.
                return true;

            }
            catch (IXMSDKException ex)
            {
                logger.LogMessage(Logging.LogLevel.Error, $"[{logBuilder}]{Constants.SdkConnectionComponentLoggingType} : ChangeDisplayMenuSettings(bool enableLockMenu, int displayTimeout, string wallpaperFileName) IXM ERROR: {ex}");
                return false;
            }
            catch (Exception ex)
            {
                logger.LogMessage(Logging.LogLevel.Error, $"[{logBuilder}]{Constants.SdkConnectionComponentLoggingType} : ChangeDisplayMenuSettings(bool enableLockMenu, int displayTimeout, string wallpaperFileName) ERROR: {ex}");
                return false;
            }
        }
        /// <summary>
        /// This method enable/disabled menu lock
        /// </summary>
        /// <param name="enableLockMenu">bool - defines if the display is locked</param>
        /// <returns></returns>
        public bool ChangeDisplayMenuSettings(bool enableLockMenu)
        {
            logger.LogMessage(Logging.LogLevel.Debug, $"[{logBuilder}]{Constants.SdkConnectionComponentLoggingType} : ChangeDisplayMenuSettings(bool enableLockMenu)");
            try
            {
                if (IsDeviceOnline != true)
                    return false;

                if (displayManager == null) displayManager = new DisplayManager(m_connection);
                JalviTix.Business.SDK.Commands.IDisplaySettings displaySettingsBefore = displayManager.RetrieveDisplaySettings();
                // Only LockMenuSetting is set on the new object, so the stored timeout and wallpaper are
                // whatever a new BiometricsSDK.DisplaySettings holds by default.
                BiometricsSDK.DisplaySettings displaySettings = new BiometricsSDK.DisplaySettings();
                // Lock menu is the only field taken from the caller in this overload.
                displaySettings.LockMenuSetting = enableLockMenu;

                JalviTix.Business.SDK.Commands.IDisplaySettings displaySettingsToStore = displaySettings;
                displayManager.StoreDisplaySettings(displaySettingsToStore);

                return true;

            }
            catch (IXMSDKException ex)
            {
                logger.LogMessage(Logging.LogLevel.Error, $"[{logBuilder}]{Constants.SdkConnectionComponentLoggingType} : ChangeDisplayMenuSettings(bool enableLockMenu) IXM ERROR: {ex}");
                return false;
            }
            catch (Exception ex)
            {
                logger.LogMessage(Logging.LogLevel.Error, $"[{logBuilder}]{Constants.SdkConnectionComponentLoggingType} : ChangeDisplayMenuSettings(bool enableLockMenu) ERROR: {ex}");
                return false;
            }
        }

        /// <summary>
        /// This method enable/disabled menu lock with new specified timeout
        /// </summary>
        /// <param name="enableLockMenu">bool - defines if the display is locked</param>
        /// <returns></returns>
        public bool ChangeDisplayMenuSettings(bool enableLockMenu, int displayTimeout)
        {
            logger.LogMessage(Logging.LogLevel.Debug, $"[{logBuilder}]{Constants.SdkConnectionComponentLoggingType} : ChangeDisplayMenuSettings(bool enableLockMenu)");
            try
            {
                if (IsDeviceOnline != true)
                    return false;

                if (displayManager == null) displayManager = new DisplayManager(m_connection);
                JalviTix.Business.SDK.Commands.IDisplaySettings displaySettingsBefore = displayManager.RetrieveDisplaySettings();
                BiometricsSDK.DisplaySettings displaySettings = new BiometricsSDK.DisplaySettings();
                displaySettings.LockMenuSetting = enableLockMenu;
                // The same 600 marker applies as in the three-argument overload: passing 600 keeps
                // the timeout just read from the device, and any other value replaces it. The
                // wallpaper is not set here, so it stays at the default of a new settings object.
                displaySettings.DisplayTimeOut = displayTimeout == 600 ? displaySettingsBefore.DisplayTimeOut : displayTimeout;

                JalviTix.Business.SDK.Commands.IDisplaySettings displaySettingsToStore = displaySettings;
                displayManager.StoreDisplaySettings(displaySettingsToStore);

                // As in the other overloads, true is returned once StoreDisplaySettings returns
                // without throwing.
                return true;

            }
            catch (IXMSDKException ex)
            {
                logger.LogMessage(Logging.LogLevel.Error, $"[{logBuilder}]{Constants.SdkConnectionComponentLoggingType} : ChangeDisplayMenuSettings(bool enableLockMenu) IXM ERROR: {ex}");
                return false;
            }
            catch (Exception ex)
            {
                logger.LogMessage(Logging.LogLevel.Error, $"[{logBuilder}]{Constants.SdkConnectionComponentLoggingType} : ChangeDisplayMenuSettings(bool enableLockMenu) ERROR: {ex}");
                return false;
            }
        }

        /// <summary>
        /// Retrieve Display Menu settings (lock menu, timeout, wallpaper file name)
        /// </summary>
        /// <returns></returns>
        public BiometricsSDK.DisplaySettings RetrieveDisplayMenuSettings()
        {
            logger.LogMessage(Logging.LogLevel.Debug, $"[{logBuilder}]{Constants.SdkConnectionComponentLoggingType} : RetrieveDisplayMenuSettings()");
            try
            {
                // Null is returned here, on SDK errors and on any other error, so a null result
                // alone does not show which of these happened.
                if (IsDeviceOnline != true)
                    return null;

                if (displayManager == null) displayManager = new DisplayManager(m_connection);
                JalviTix.Business.SDK.Commands.IDisplaySettings displaySettings = displayManager.RetrieveDisplaySettings();
                // The raw SDK object is logged before conversion, with the method name as its
                // label.
                LogObject(displaySettings, "RetrieveDisplayMenuSettings()");
                JalviTix.Business.SDK.Commands.IDisplaySettings result_displaySettings = displaySettings;
                // A null from the SDK goes back as null through the cast, which keeps the
                // converting constructor from being called with null. Any other value is wrapped
                // by the BiometricsSDK.DisplaySettings constructor that takes the SDK interface.
                return result_displaySettings == null ? (BiometricsSDK.DisplaySettings)result_displaySettings : new BiometricsSDK.DisplaySettings(result_displaySettings);
            }
            catch (IXMSDKException ex)
            {
                logger.LogMessage(Logging.LogLevel.Error, $"[{logBuilder}]{Constants.SdkConnectionComponentLoggingType} : RetrieveDisplayMenuSettings() IXM ERROR: {ex}");
                return null;
            }
            catch (Exception ex)
            {
                logger.LogMessage(Logging.LogLevel.Error, $"[{logBuilder}]{Constants.SdkConnectionComponentLoggingType} : RetrieveDisplayMenuSettings() ERROR: {ex}");
                return null;
            }
        }
        /// <summary>
        /// This method restore Display Menu settings to default values
        /// </summary>
        /// <returns></returns>
        public bool RestoreDisplayMenuSettings()
        {
            logger.LogMessage(Logging.LogLevel.Debug, $"[{logBuilder}]{Constants.SdkConnectionComponentLoggingType} : RestoreDisplayMenuSettings()");
            try
            {
                if (IsDeviceOnline != true)
                    return false;

                if (displayManager == null) displayManager = new DisplayManager(m_connection);
                // The manager's bool is passed straight back, so false can mean an SDK refusal as
                // well as an offline device or a caught error.
                return displayManager.RestoreDisplaySettings();
            }
            catch (IXMSDKException ex)
            {
                logger.LogMessage(Logging.LogLevel.Error, $"[{logBuilder}]{Constants.SdkConnectionComponentLoggingType} : RestoreDisplayMenuSettings() IXM ERROR: {ex}");
                return false;
            }
            catch (Exception ex)
            {
                logger.LogMessage(Logging.LogLevel.Error, $"[{logBuilder}]{Constants.SdkConnectionComponentLoggingType} : RestoreDisplayMenuSettings() ERROR: {ex}");
                return false;
            }
        }

        /// <summary>
        /// This method restore Telnet settings to default
        /// </summary>
        /// <returns></returns>
        public bool RestoreTelnetSettings()
        {
            logger.LogMessage(Logging.LogLevel.Debug, $"[{logBuilder}]{Constants.SdkConnectionComponentLoggingType} : RestoreTelnetSettings()");
            try
            {
                if (IsDeviceOnline != true)
                    return false;

                // All three telnet methods share this cached deviceInfoManager, created the first
                // time any of them runs while the device is online.
                if (deviceInfoManager == null) deviceInfoManager = new DeviceInfoManager(m_connection);
                return deviceInfoManager.RestoreTelnetSettings();
            }
            catch (IXMSDKException ex)
            {
                logger.LogMessage(Logging.LogLevel.Error, $"[{logBuilder}]{Constants.SdkConnectionComponentLoggingType} : RestoreTelnetSettings() IXM ERROR: {ex}");
                return false;
            }
            catch (Exception ex)
            {
                logger.LogMessage(Logging.LogLevel.Error, $"[{logBuilder}]{Constants.SdkConnectionComponentLoggingType} : RestoreTelnetSettings() ERROR: {ex}");
                return false;
            }
        }

        /// <summary>
        /// This method enables telnet or disables telnet
        /// </summary>
        /// <param name="enableTelnet">bool - defined the Telnet On/Off</param>
        /// <returns></returns>
        public bool EnableTelnetSettings(bool enableTelnet)
        {
            logger.LogMessage(Logging.LogLevel.Debug, $"[{logBuilder}]{Constants.SdkConnectionComponentLoggingType} : EnableTelnetSettings(bool enableTelnet)");
            try
            {
                if (IsDeviceOnline != true)
                    return false;

                if (deviceInfoManager == null) deviceInfoManager = new DeviceInfoManager(m_connection);
                // The local name refers to the same cached manager; no new manager is created
                // here.
                JalviTix.Business.SDK.DeviceInfoManager xmInfoMngr = deviceInfoManager;
                Invixium.Integration.TelnetSettings telnetSettings = new Invixium.Integration.TelnetSettings();
                // True is sent as status byte 1 and false as 0, the same encoding
                // RetrieveTelnetSettings reads back.
                telnetSettings.TelnetStatus = (enableTelnet == true ? (byte)1 : (byte)0);
                JalviTix.Business.SDK.Commands.ITelnetSettings _telnetSettings = telnetSettings;
                bool result = xmInfoMngr.StoreTelnetSettings(_telnetSettings);
                return true;
            }
            catch (IXMSDKException ex)
            {
                logger.LogMessage(Logging.LogLevel.Error, $"[{logBuilder}]{Constants.SdkConnectionComponentLoggingType} : EnableTelnetSettings(bool enableTelnet) IXM ERROR: {ex}");
                return false;
            }
            catch (Exception ex)
            {
                logger.LogMessage(Logging.LogLevel.Error, $"[{logBuilder}]{Constants.SdkConnectionComponentLoggingType} : EnableTelnetSettings(bool enableTelnet) ERROR: {ex}");
                return false;
            }
        }

        /// <summary>
        /// Retrieves Telnet status, to determine whether telnet is enabled or disabled
        /// </summary>
        /// <returns></returns>
        public bool RetrieveTelnetSettings()
        {
            logger.LogMessage(Logging.LogLevel.Debug, $"[{logBuilder}]{Constants.SdkConnectionComponentLoggingType} : RetrieveTelnetSettings()");
            try
            {
                if (IsDeviceOnline != true)
                    return false;

                if (deviceInfoManager == null) deviceInfoManager = new DeviceInfoManager(m_connection);
                JalviTix.Business.SDK.Commands.ITelnetSettings telnetSettings = deviceInfoManager.RetrieveTelnetSettings();
                // The null-conditional read gives null when the SDK returns no settings, and null
                // is not equal to 1, so that case yields false. Status 1 gives true; 0 or any
                // other byte gives false. Offline and error paths also give false, so a false
                // result does not prove telnet is disabled.
                return telnetSettings?.TelnetStatus == 1 ? true : false;
            }
            catch (IXMSDKException ex)
            {
                logger.LogMessage(Logging.LogLevel.Error, $"[{logBuilder}]{Constants.SdkConnectionComponentLoggingType} : RetrieveTelnetSettings() IXM ERROR: {ex}");
                return false;
            }
            catch (Exception ex)
            {
                logger.LogMessage(Logging.LogLevel.Error, $"[{logBuilder}]{Constants.SdkConnectionComponentLoggingType} : RetrieveTelnetSettings() ERROR: {ex}");
                return false;
            }
        }
    }
}
