/*
 * Pushes three groups of reader settings (camera, barcode authentication and Wiegand input) from a
 * plugin configuration object onto a connected device. Each method builds a fresh settings object.
 * Values the configuration controls come from the configuration, and other values are carried over
 * from the device's current read where one is made. Each method logs the object, stores it through
 * the connection, and logs the boolean result. Any exception inside a method is caught and logged
 * at error level with the device name and identifiers, so one failing group does not stop the
 * caller from applying the next. All three share the class's logger and deviceName fields.
 */
using Invixium.Integration;
using IR.Integration.Util;
using JalviTix.Business.SDK;
using JalviTix.Business.SDK.Data;
using InvixiumBiometricPlugin.Models.BiometricsSDK;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace Invixium.Integration
{
    internal partial class BiometricDeviceConfigurator : IDeviceDataSynchronizer
    {
        /// <summary>
        /// Builds a whole CameraSettings object instead of editing the one read from the device.
        /// Fields the configuration does not supply are copied from that read, so the stored object
        /// keeps the device's existing values for them. If the read returns null, those fields stay
        /// null. Exceptions from reading, storing or logging are caught below and not rethrown.
        /// </summary>
        protected virtual void ApplyCameraSettings(InvixiumBiometricPlugin.Models.InvixiumDeviceSdkConnection connection, InvixiumBiometricPlugin.InvixiumDeviceConfigurationData configuration)
        {
            try
            {
                // Read first because several fields below are copied from it.
                CameraSettings current = connection.RetrieveCameraSettings();
                CameraSettings settings = new CameraSettings();
                // The flash setting from configuration is cast to its integer value, because the
                // device object holds it as int.
                settings.FlashStatus = (int)configuration.CameraSettingsFlash;
                settings.FaceDetection = configuration.CameraSettingsEnableFaceDetection;
                // When current is null this yields a null bool?. Otherwise the device's value
                // passes through unchanged, and the same pattern repeats for each carried-over
                // field below.
                settings.PushNotificationImage = current == null ? default(bool?) : current.PushNotificationImage;
                settings.FaceIdentification = configuration.CameraSettingsEnableFaceIdentification;
                settings.LiveFace = configuration.CameraSettingsEnabledLiveFaceDetection;
                settings.LivenessLevel = current == null ? default(int?) : current.LivenessLevel;
                settings.ShutterVolume = configuration.CameraSettingsShutterVolume;
                settings.MultipleFaceDetection = configuration.CameraSettingsEnabledMultipleFaceDetection;
                settings.AutoExposure = configuration.CameraSettingsAutoExposure;
                // Always set to false, whatever the configuration holds.
                settings.ShortcutIcons = false;
                settings.CaptureOnTouch = configuration.CameraSettingsCaptureOnTouch;
                settings.FaceDetectionOnAccessDenied = current == null ? default(bool?) : current.FaceDetectionOnAccessDenied;
                settings.FusionLiveness = configuration.CameraSettingsAutoFocusWithPresenceDetect;
                settings.AutoFocusWithPresenceDetect = current == null ? default(bool?) : current.AutoFocusWithPresenceDetect;
                settings.LivenessAlgorithm = current == null ? default(LivenessAlgorithm?) : current.LivenessAlgorithm;
                settings.FaceDetectionAlgorithm = current == null ? default(FaceDetectionAlgorithm?) : current.FaceDetectionAlgorithm;
                FaceDetectionMode? faceDetectionMode = current == null ? default(FaceDetectionMode?) : current.FaceDetectionMode;
                settings.FaceDetectionMode = faceDetectionMode;
                settings.CameraReopenTime = configuration.CameraSettingsPreviewResumeTime;
                settings.CaptureRequest = current == null ? default(CaptureRequest?) : current.CaptureRequest;
                settings.CameraContinuousAuthDelay = configuration == null ? default(int?) : configuration.CameraSettingsCaptureRequestWaitTime;
                // Logs the full object before the store call, so the log shows what was sent even
                // if the store throws.
                logger.Log(IR.Logging.LogLevel.Info, string.Format(StringTable.ReadString(55168), new object[]
                {
                    deviceName,
                    connection.DevicePropertyIdentifiers,
                    StringTable.ReadString(55909),
                    settings
                }));
                // The result is only logged. A false return raises nothing and is not retried.
                bool applied = connection.StoreCameraSettings(settings);
                logger.Log(IR.Logging.LogLevel.Info, string.Format(StringTable.ReadString(55984), new object[]
                {
                    deviceName,
                    connection.DevicePropertyIdentifiers,
                    StringTable.ReadString(55909),
                    applied,
                    settings
                }));
            }
            catch (Exception ex)
            {
                // The same error template serves all three methods, and the third argument names
                // the settings group.
                logger.Log(IR.Logging.LogLevel.Error, string.Format(StringTable.ReadString(55470), new object[]
                {
                    deviceName,
                    connection.DevicePropertyIdentifiers,
                    StringTable.ReadString(55909),
                    ex
                }));
            }
        }

        /// <summary>
        /// Status, auto-on and the only-QR flag come from configuration. The timeout and both keys
        /// are carried from the device's current barcode settings when the read returns one.
        /// </summary>
        protected void ApplyBarcodeSettings(InvixiumBiometricPlugin.Models.InvixiumDeviceSdkConnection connection, InvixiumBiometricPlugin.InvixiumDeviceConfigurationData configuration)
        {
            try
            {
                BarcodeAuthentication current = connection.RetrieveQRCodeAuthentication();
                BarcodeAuthentication settings = new BarcodeAuthentication();
                settings.Status = configuration.QrCodeStatus;
                settings.AutoOn = configuration.QrCodeAutoOn;
                // Set to the enum's default value, not taken from configuration.
                settings.ScanningType = default(QRCodeScanningTypeEnum);
                // When the reader returns no barcode settings, this value is left unset.
                if (current != null)
                {
                    settings.DynamicQRCodeTimeout = current.DynamicQRCodeTimeout;
                }
                settings.OnlyQRScan = configuration.QrCodeOnlyQRScan;
                // Both flags take the same configuration value.
                settings.isOnlyQRScanSupport = configuration.QrCodeOnlyQRScan;
                // Both keys are carried over from the device so the stored object keeps them. They
                // are null when the read returned null.
                settings.DynamicQREncryptionKey = current == null ? null : current.DynamicQREncryptionKey;
                settings.IDCKey = current != null ? current.IDCKey : null;
                logger.Log(IR.Logging.LogLevel.Info, string.Format(StringTable.ReadString(55579), new object[]
                {
                    deviceName,
                    connection.DevicePropertyIdentifiers,
                    StringTable.ReadString(56120),
                    settings
                }));
                // The result is only logged, as with the camera store.
                bool applied = connection.EnableQRCodeAuthentication(settings);
                logger.Log(IR.Logging.LogLevel.Info, string.Format(StringTable.ReadString(56195), new object[]
                {
                    deviceName,
                    connection.DevicePropertyIdentifiers,
                    StringTable.ReadString(56120),
                    applied,
                    settings
                }));
            }
            catch (Exception ex)
            {
                logger.Log(IR.Logging.LogLevel.Error, string.Format(StringTable.ReadString(55470), new object[]
                {
                    deviceName,
                    connection.DevicePropertyIdentifiers,
                    StringTable.ReadString(56120),
                    ex
                }));
            }
        }

        /// <summary>
        /// The context bundles configuration, this instance and the connection so that the matcher,
        /// factory and logging delegates below can reach them.
        /// </summary>
        private void ApplyWiegandSettings(InvixiumBiometricPlugin.Models.InvixiumDeviceSdkConnection connection, InvixiumBiometricPlugin.InvixiumDeviceConfigurationData configuration)
        {
            // Created outside the try block so the catch block can still read context.Connection
            // for its error log.
            BiometricDeviceConfigurator.WiegandContext context = new BiometricDeviceConfigurator.WiegandContext();
            context.DeviceConfiguration = configuration;
            context.Mapper = this;
            context.Connection = connection;
            try
            {
                BiometricDeviceConfigurator.WiegandLogContext logContext = new BiometricDeviceConfigurator.WiegandLogContext();
                logContext.Context = context;
                // The device's own list of formats, which the configured ids are matched against.
                List<WiegandValues> available = context.Connection.RetrieveAllWiegandCardFormatsInputAndOutput();
                _ = context.DeviceConfiguration.EnableWiegandInput;
                string ids = context.DeviceConfiguration.SelectWiegandInputCardFormat;
                // Pieces left empty by adjacent or trailing separators are dropped by
                // RemoveEmptyEntries, so "a", separator, separator, "b" gives ["a", "b"]. A null
                // id string gives a null list.
                List<string> idList = ids?.Split(new string[]
                {
                    StringTable.ReadString(33750)
                }, StringSplitOptions.RemoveEmptyEntries)?.ToList();
                logContext.WiegandIds = new List<sbyte>();
                // If the configuration yields no id string, idList is null and no ids are added.
                foreach (string id in idList ?? new List<string>())
                {
                    BiometricDeviceConfigurator.WiegandMatcher matcher = new BiometricDeviceConfigurator.WiegandMatcher();
                    matcher.ExpectedValue = id;
                    // Takes the first device format the matcher accepts for this id. Ids with no
                    // match are dropped silently, and a null device list also yields no match. A
                    // repeated id adds its format twice, and the output keeps the configuration's
                    // order.
                    WiegandValues match = available?.Where(new Func<WiegandValues, bool>(matcher.MatchesExpectedValue))?.FirstOrDefault();
                    if (match != null)
                    {
                        logContext.WiegandIds.Add(match.Id);
                    }
                }
                // Each matched id becomes an IInputWiegand through the context's factory, in the
                // same order.
                List<JalviTix.Business.SDK.Commands.IInputWiegand> inputs = logContext.WiegandIds?.Select(new Func<sbyte, JalviTix.Business.SDK.Commands.IInputWiegand>(context.CreateInputWiegand))?.ToList();
                inputs?.ForEach(new Action<JalviTix.Business.SDK.Commands.IInputWiegand>(logContext.LogWiegandValues));
                InputWiegandConfiguration wiegandConfiguration = new InputWiegandConfiguration();
                // The enabled flag is stored as 1 or 0.
                wiegandConfiguration.IsWiegandEnabled = context.DeviceConfiguration.EnableWiegandInput ? 1 : 0;
                // The single pass-through setting maps onto two booleans. At most one of them is
                // true, and both are false for any other value.
                wiegandConfiguration.CardPassthruStatus = context.DeviceConfiguration.SelectWiegandInputPassthruStatus == InvixiumBiometricPlugin.WiegandInputPassThruType.CardPassThru;
                wiegandConfiguration.WiegandPassthruStatus = context.DeviceConfiguration.SelectWiegandInputPassthruStatus == InvixiumBiometricPlugin.WiegandInputPassThruType.WiegandPassThru;
                wiegandConfiguration.InputWiegands = inputs;
                // The store result is logged below and not acted on.
                bool applied = context.Connection.StoreInputWiegandFormatConfig(wiegandConfiguration);
                logger.Log(IR.Logging.LogLevel.Info, string.Format(StringTable.ReadString(56333), new object[]
                {
                    deviceName,
                    context.Connection.DevicePropertyIdentifiers,
                    StringTable.ReadString(56489),
                    applied,
                    wiegandConfiguration
                }));
            }
            catch (Exception ex)
            {
                // Uses the context's connection, which was assigned before the try block began.
                logger.Log(IR.Logging.LogLevel.Error, string.Format(StringTable.ReadString(55470), new object[]
                {
                    deviceName,
                    context.Connection.DevicePropertyIdentifiers,
                    StringTable.ReadString(56489),
                    ex
                }));
            }
        }
    }
}
