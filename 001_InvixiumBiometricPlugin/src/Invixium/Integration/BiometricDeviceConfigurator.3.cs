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
        /// Builds a fresh CameraSettings from the site configuration, copies across the values the
        /// site does not set from the reader's current settings, and pushes the result. Any failure
        /// is logged as an error and not rethrown, so the other settings groups still get applied.
        /// </summary>
        protected virtual void ApplyCameraSettings(InvixiumBiometricPlugin.Models.InvixiumDeviceSdkConnection connection, InvixiumBiometricPlugin.InvixiumDeviceConfigurationData configuration)
        {
            try
            {
                // Read before building so reader-owned values survive the push.
                CameraSettings current = SharedInstanceHolder24.Invoke(connection);
                CameraSettings settings = NickelBasin.Call();
                SelfInstanceHolder058.Invoke(settings, new int?((int)Sentinel392.Invoke(configuration)));
                SingletonHolder122.Invoke(settings, new bool?(SingletonHolder024.Invoke(configuration)));
                // Fields fed from current keep the reader's own value; when the reader returned
                // nothing they are left null rather than defaulted.
                InstanceHolder0092.Invoke(settings, current == null ? default(bool?) : KyanitePress.Call(current));
                VanthoffiteAxle.Invoke(settings, new bool?(SingletonHolder045.Invoke(configuration)));
                SelfInstanceHolder016.Invoke(settings, new bool?(Holder72.Invoke(configuration)));
                SingletonHolder130.Invoke(settings, current == null ? default(int?) : Holder31.Call(current));
                SingletonHolder041.Invoke(settings, new int?(Sentinel58.Invoke(configuration)));
                SelfInstanceHolder133.Invoke(settings, new bool?(Sentinel212.Invoke(configuration)));
                OlivineKey.Invoke(settings, new bool?(SharedInstanceHolder55.Invoke(configuration)));
                // This flag is always sent as false, whatever the site or the reader holds.
                Holder18.Invoke(settings, new bool?(false));
                SharedInstanceHolder70.Invoke(settings, new bool?(SingletonHolder051.Invoke(configuration)));
                Sentinel27.Invoke(settings, current == null ? default(bool?) : InstanceHolder100.Call(current));
                SelfInstanceHolder020.Invoke(settings, new bool?(SelfInstanceHolder105.Invoke(configuration)));
                BannerToken.Invoke(settings, current == null ? default(bool?) : SelfInstanceHolder061.Call(current));
                InstanceHolder0572.Invoke(settings, current == null ? default(LivenessAlgorithm?) : SelfInstanceHolder096.Call(current));
                Sentinel262.Invoke(settings, current == null ? default(FaceDetectionAlgorithm?) : SharedInstanceHolder78.Call(current));
                FaceDetectionMode? faceDetectionMode = current == null ? default(FaceDetectionMode?) : Sentinel59.Call(current);
                Holder17.Invoke(settings, faceDetectionMode);
                SingletonHolder071.Invoke(settings, SingletonHolder089.Invoke(configuration));
                SharedInstanceHolder48.Invoke(settings, current == null ? default(CaptureRequest?) : CinnabarHub.Call(current));
                // Unlike the other configuration reads, this one is guarded against a null
                // configuration and sends null instead of throwing.
                Sentinel452.Invoke(settings, configuration == null ? default(int?) : Sentinel98.Call(configuration));
                // Logged before the push so the intended values are on record even if the call
                // throws.
                InstanceHolder0402.Write(logger, IR.Logging.LogLevel.Info, string.Format(StringTable.ReadString(55168), new object[]
                {
                    deviceName,
                    Sentinel21.Invoke(connection),
                    StringTable.ReadString(55909),
                    settings
                }));
                // A false result is only logged, not treated as an error.
                bool applied = DockToken.Invoke(connection, settings);
                InstanceHolder0402.Write(logger, IR.Logging.LogLevel.Info, string.Format(StringTable.ReadString(55984), new object[]
                {
                    deviceName,
                    Sentinel21.Invoke(connection),
                    StringTable.ReadString(55909),
                    applied,
                    settings
                }));
            }
            catch (Exception ex)
            {
                InstanceHolder0402.Write(logger, IR.Logging.LogLevel.Error, string.Format(StringTable.ReadString(55470), new object[]
                {
                    deviceName,
                    Sentinel21.Invoke(connection),
                    StringTable.ReadString(55909),
                    ex
                }));
            }
        }

        /// <summary>
        /// Same pattern as the camera settings: site values where the configuration has them, the
        /// reader's current values elsewhere, and errors logged and swallowed.
        /// </summary>
        protected void ApplyBarcodeSettings(InvixiumBiometricPlugin.Models.InvixiumDeviceSdkConnection connection, InvixiumBiometricPlugin.InvixiumDeviceConfigurationData configuration)
        {
            try
            {
                BarcodeAuthentication current = TransitionToken.Invoke(connection);
                BarcodeAuthentication settings = InstanceHolder0492.Call();
                ToolbarToken.Invoke(settings, Sentinel88.Invoke(configuration));
                InstanceHolder081.Invoke(settings, InstanceHolder0172.Invoke(configuration));
                // The scanning type is always reset to the enum's default value.
                HintToken.Invoke(settings, default(QRCodeScanningTypeEnum));
                // When the reader returns no barcode settings, this value is left unset.
                if (current != null)
                {
                    InstanceHolder114.Invoke(settings, SelfInstanceHolder047.Invoke(current));
                }
                // The same configuration value feeds two separate settings.
                SingletonHolder066.Invoke(settings, SingletonHolder005.Invoke(configuration));
                EmberSpill.Invoke(settings, SingletonHolder005.Invoke(configuration));
                QuarrySlot.Invoke(settings, current == null ? null : SharedInstanceHolder79.Call(current));
                InstanceHolder0042.Invoke(settings, current != null ? InstanceHolder0362.Call(current) : null);
                InstanceHolder0402.Write(logger, IR.Logging.LogLevel.Info, string.Format(StringTable.ReadString(55579), new object[]
                {
                    deviceName,
                    Sentinel21.Invoke(connection),
                    StringTable.ReadString(56120),
                    settings
                }));
                bool applied = Sentinel74.Invoke(connection, settings);
                InstanceHolder0402.Write(logger, IR.Logging.LogLevel.Info, string.Format(StringTable.ReadString(56195), new object[]
                {
                    deviceName,
                    Sentinel21.Invoke(connection),
                    StringTable.ReadString(56120),
                    applied,
                    settings
                }));
            }
            catch (Exception ex)
            {
                InstanceHolder0402.Write(logger, IR.Logging.LogLevel.Error, string.Format(StringTable.ReadString(55470), new object[]
                {
                    deviceName,
                    Sentinel21.Invoke(connection),
                    StringTable.ReadString(56120),
                    ex
                }));
            }
        }

        /// <summary>
        /// Maps the site's configured Wiegand ids onto the formats the reader reports, then pushes
        /// the accepted inputs together with the pass-through choice.
        /// </summary>
        private void ApplyWiegandSettings(InvixiumBiometricPlugin.Models.InvixiumDeviceSdkConnection connection, InvixiumBiometricPlugin.InvixiumDeviceConfigurationData configuration)
        {
            // The context is built outside the try so the catch can still use its connection for
            // logging.
            BiometricDeviceConfigurator.WiegandContext context = new BiometricDeviceConfigurator.WiegandContext();
            context.DeviceConfiguration = configuration;
            context.Mapper = this;
            context.Connection = connection;
            try
            {
                BiometricDeviceConfigurator.WiegandLogContext logContext = new BiometricDeviceConfigurator.WiegandLogContext();
                logContext.Context = context;
                List<WiegandValues> available = SingletonHolder060.Invoke(context.Connection);
                SingletonHolder102.Invoke(context.DeviceConfiguration);
                string ids = SelfInstanceHolder111.Invoke(context.DeviceConfiguration);
                // Empty entries are removed, so doubled or trailing separators add no ids.
                // Duplicate ids are not removed and would add the same input twice.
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
                    // Each configured id keeps only the first matching entry the reader reports;
                    // ids the reader does not list are dropped without a log line, so the pushed
                    // input list can be shorter than the configured one.
                    WiegandValues match = available?.Where(new Func<WiegandValues, bool>(matcher.MatchesExpectedValue))?.FirstOrDefault();
                    if (match != null)
                    {
                        logContext.WiegandIds.Add(Holder33.Invoke(match));
                    }
                }
                // Inputs are built from matched reader ids only, in configuration order.
                List<JalviTix.Business.SDK.Commands.IInputWiegand> inputs = logContext.WiegandIds?.Select(new Func<sbyte, JalviTix.Business.SDK.Commands.IInputWiegand>(context.CreateInputWiegand))?.ToList();
                inputs?.ForEach(new Action<JalviTix.Business.SDK.Commands.IInputWiegand>(logContext.LogWiegandValues));
                InputWiegandConfiguration wiegandConfiguration = Holder29.Call();
                SortToken.Invoke(wiegandConfiguration, Holder67.Invoke(context.DeviceConfiguration) ? 1 : 0);
                // Card pass-through and Wiegand pass-through come from one enum value, so at most
                // one of the two flags is ever true.
                InstanceHolder0222.Invoke(wiegandConfiguration, CardToken.Invoke(context.DeviceConfiguration) == InvixiumBiometricPlugin.WiegandInputPassThruType.CardPassThru);
                Holder47.Invoke(wiegandConfiguration, CardToken.Invoke(context.DeviceConfiguration) == InvixiumBiometricPlugin.WiegandInputPassThruType.WiegandPassThru);
                SelfInstanceHolder080.Invoke(wiegandConfiguration, inputs);
                bool applied = Sentinel37.Invoke(context.Connection, wiegandConfiguration);
                InstanceHolder0402.Write(logger, IR.Logging.LogLevel.Info, string.Format(StringTable.ReadString(56333), new object[]
                {
                    deviceName,
                    Sentinel21.Invoke(context.Connection),
                    StringTable.ReadString(56489),
                    applied,
                    wiegandConfiguration
                }));
            }
            catch (Exception ex)
            {
                InstanceHolder0402.Write(logger, IR.Logging.LogLevel.Error, string.Format(StringTable.ReadString(55470), new object[]
                {
                    deviceName,
                    Sentinel21.Invoke(context.Connection),
                    StringTable.ReadString(56489),
                    ex
                }));
            }
        }
    }
}
