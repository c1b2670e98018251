namespace Invixium.Integration
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using IR.Integration.Util;
    using InvixiumBiometricPlugin;
    using IR.Integriti.DbObjects;
    using IR.Logging;
    using InvixiumBiometricPlugin.Models;
    using InvixiumBiometricPlugin.Models.BiometricsSDK;
    using IR.Integriti.Common;
    using JalviTix.Business.SDK.Data;
    using Newtonsoft.Json;
    using System.Collections.Concurrent;
    using JalviTix.Business.SDK.Commands;

    internal partial class BiometricDeviceConfigurator : IDeviceDataSynchronizer
    {
        /// <summary>
        /// Puts the reader's serial line on fixed defaults: RS485, 115200 baud, no parity and the
        /// one stop bit, each mapped through InvixiumIntegrationParent into the form the
        /// control system stores. The four false values are written first, on the same object that
        /// Holder94 returns from systemData. Nothing comes back to the caller, so a failure shows
        /// up only in the log.
        /// </summary>
        private void ConfigureSerialSettings(InvixiumSystemData systemData, InvixiumDeviceSdkConnection connection)
        {
            // Any exception from these calls is logged and swallowed. If one call throws, the
            // calls after it are skipped, and the settings may be left partly applied.
            try
            {
                DriftAnchor.Invoke(Holder94.Invoke(systemData), false);
                InstanceHolder1052.Invoke(Holder94.Invoke(systemData), false);
                WizardToken.Invoke(Holder94.Invoke(systemData), false);
                Sentinel54.Invoke(Holder94.Invoke(systemData), false);
                // RS485 is the only serial mode this method ever writes, whatever the reader was
                // set to before.
                InstanceHolder0352.Invoke(Holder94.Invoke(systemData), InvixiumIntegrationParent.ToOsdpSerialMode(SerialMode.RS485));
                TulipGrid.Invoke(Holder94.Invoke(systemData), InvixiumIntegrationParent.ToIntegritiBaudRate(JalviTix.Business.SDK.Data.BaudRate.BR115200));
                SelfInstanceHolder021.Invoke(Holder94.Invoke(systemData), InvixiumIntegrationParent.ToIntegritiParity(ParityBit.None));
                RoselitePort.Invoke(Holder94.Invoke(systemData), InvixiumIntegrationParent.ToIntegritiStopBits(StopBits.OneBit));

            }
            catch (Exception ex)
            {
                // The arguments do not line up with the labels. The "Device Name" slot gets the IP
                // address, "Type Name" gets Item2 and the last slot gets Item1. The exception is
                // never formatted, because the string has no slot for a seventh argument.
                InstanceHolder0402.Write(logger, LogLevel.ERROR, string.Format("RS485 NAME: {0} - IP: {1} - {2} - Device Name: {3} - Type Name: {4} - {5}", deviceName, Sentinel21.Invoke(connection), "Error in SetSerialModes", connection.DeviceIpAddress, InstanceHolder1262.Invoke(connection).Item2, InstanceHolder1262.Invoke(connection).Item1, ex));
            }
        }


        /// <summary>
        /// Returns true only when the guard on the configuration passes and the call to the
        /// connection itself returns true. It returns false when the guard fails or when anything
        /// throws.
        /// </summary>
        private bool TryApplyDeviceConfiguration(InvixiumDeviceSdkConnection connection, InvixiumDeviceConfigurationData deviceConfiguration)
        {
            try
            {
                // The last value is cast to int before it is passed on. Only the value that comes
                // back from the call under this guard is returned.
                if (SingletonHolder038.Invoke(deviceConfiguration))
                    return InstanceHolder072.Invoke(connection,
                        InstanceHolder1202.Invoke(deviceConfiguration),
                        SelfInstanceHolder075.Invoke(deviceConfiguration),
                        (int)Holder102.Invoke(deviceConfiguration));
            }
            catch (Exception ex)
            {
                InstanceHolder0402.Write(logger, LogLevel.ERROR, string.Format("RS485 Name :{0} - IP:{1} - ({2}) - Exception: {3}",
                    deviceName, Sentinel21.Invoke(connection),
                    "Error In SetOsdpMode", ex));
            }

            return false;
        }

        /// <summary>
        /// Looks up only the first door in the list. An empty list makes First() throw, and then
        /// the method logs the error and returns null. A null return also covers a failed lookup,
        /// so callers must check for null.
        /// </summary>
        private ControlModule FindControlModuleForDoor(List<long> doorIds)
        {
            try
            {
                // The session is disposed when the block ends, even on the return path. The
                // returned ControlModule was loaded through this session, and the session is
                // closed by the time the caller gets it.
                using (var session = SelfInstanceHolder108.Invoke(Holder110.Invoke(Holder66.Call())))
                {
                    // The value taken from the door is narrowed to ushort before it is combined
                    // with EntityType.CONTROLMODULE and 1u, so any bits above 16 are dropped.
                    var controlModuleId =
                        Holder05.Call(
                            (ushort)SharedInstanceHolder42.Invoke(
                                session.GetObject<Door>(doorIds.First())), EntityType.CONTROLMODULE, 1u);

                    return session.GetObject<ControlModule>(controlModuleId);
                }
            }
            catch (Exception ex)
            {
                InstanceHolder0402.Write(logger, LogLevel.ERROR, string.Format("RS485 Name: {0} - {1} - {2}", deviceName, "Error In GetControlModuleByDoorId", ex));
            }

            return null;
        }

        /// <summary>
        /// Reads the secure-channel base key from its hex text; characters that are not hex
        /// digits (quotes, braces) are skipped.
        /// </summary>
        internal static byte[] HexKeyToBytes(string key)
        {
            string hex = new string(key.Where(Uri.IsHexDigit).ToArray());
            return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
        }

        /// <summary>
        /// Sends the reader one RS485 configuration that holds its secure-channel key, general
        /// options, four event behaviours and offline options. Errors are logged and not rethrown,
        /// so the caller cannot tell whether the device accepted the configuration.
        /// </summary>
        private void ConfigureOsdpDevice(InvixiumDeviceSdkConnection connection, InvixiumDeviceConfigurationData deviceConfiguration, string secureChannelBaseKey)
        {
            try
            {
                // If neither key source has a value, the configuration is sent with an empty key.
                byte[] scbKeyInByteArray = Array.Empty<byte>();

                //first try and get the SCBK from the updated value of InvixiumDevice.SecureChannelBaseKey
                if (!string.IsNullOrEmpty(secureChannelBaseKey))
                {
                    InstanceHolder0402.Write(logger, LogLevel.DEBUG, string.Format("RS485 Name: {0} - IP:{1} - Secure Channel Base Key is not Invixium default: SCBK ({2})", deviceName, Sentinel21.Invoke(connection), "ConfigurePDWithCustomPropertyValues"));

                    // An explicit key passed in always wins over the key stored in the
                    // SmartConnect data.
                    scbKeyInByteArray = Holder16.Call(secureChannelBaseKey);
                }

                //so if the InvixiumDevice.SecureChannelBaseKey is NOT populated try again with the SmartConnect value
                if (string.IsNullOrEmpty(secureChannelBaseKey))
                {
                    if (!string.IsNullOrEmpty(AnimationToken.Invoke(deviceConfiguration)))
                    {
                        InstanceHolder0402.Write(logger, LogLevel.DEBUG, string.Format("RS485 Name: {0} - IP:{1} - Secure Channel Base Key is Invixium Default: SCBK ({2})", this.deviceName, Sentinel21.Invoke(connection), "ConfigurePDWithCustomPropertyValues"));

                        var smartConnectData = AnimationToken.Invoke(deviceConfiguration);
                        // Only the leading {"SCBK":" text is removed. Any closing quote and brace
                        // stay in the string handed to Holder16, so that parser has to accept or
                        // ignore them.
                        var smartConnectDataToReplace = "{\"SCBK\":\"";
                        var subscStr = smartConnectData.Replace(smartConnectDataToReplace, "");
                        scbKeyInByteArray = Holder16.Call(subscStr);
                    }
                }

                //create a new RS485 hareware configutation
                var rs485 = Sentinel28.Call();

                VineHatch.Invoke(rs485,
                    SingletonHolder038.Invoke(deviceConfiguration));
                SelfInstanceHolder004.Invoke(rs485,
                    Sentinel128.Invoke(deviceConfiguration));
                InstanceHolder126.Invoke(rs485,
                    InstanceHolder044.Invoke(deviceConfiguration));
                //populate the SCBK
                SelfInstanceHolder070.Invoke(rs485, scbKeyInByteArray);

                Sentinel63.Invoke(rs485,
                    SelfInstanceHolder082.Invoke(deviceConfiguration));

                Sentinel032.Invoke(rs485,
                    TooltipToken.Invoke(deviceConfiguration));

                Holder53.Invoke(rs485,
                    SharedInstanceHolder37.Invoke(deviceConfiguration));

                FallbackToken.Invoke(rs485,
                    InstanceHolder104.Invoke(deviceConfiguration));

                // Each of the four events below is filled the same way: its type first, then five
                // values taken from the configuration in the same order. When adding an event,
                // keep that order and raise the list capacity to match.
                var osdpEvents = new List<JalviTix.Business.SDK.Commands.IOSDPEvents>(4);

                var unauthorizedCardEvent = SelfInstanceHolder063.Call();
                Holder35.Invoke(unauthorizedCardEvent, OSDPEvents.AccessDenied);
                SelfInstanceHolder046.Invoke(unauthorizedCardEvent, InstanceHolder065.Invoke(deviceConfiguration));
                SharedInstanceHolder05.Invoke(unauthorizedCardEvent, SpruceDial.Invoke(deviceConfiguration));
                InstanceHolder0622.Invoke(unauthorizedCardEvent, SharedInstanceHolder49.Invoke(deviceConfiguration));
                SharedInstanceHolder17.Invoke(unauthorizedCardEvent, Sentinel1010.Invoke(deviceConfiguration));
                CoquimbiteDisk.Invoke(unauthorizedCardEvent, Sentinel33.Invoke(deviceConfiguration));
                osdpEvents.Add(unauthorizedCardEvent);

                var authorizedCardEvent = SelfInstanceHolder063.Call();
                Holder35.Invoke(authorizedCardEvent, OSDPEvents.AccessGranted);
                SelfInstanceHolder046.Invoke(authorizedCardEvent, SingletonHolder123.Invoke(deviceConfiguration));
                SharedInstanceHolder05.Invoke(authorizedCardEvent, Holder73.Invoke(deviceConfiguration));
                InstanceHolder0622.Invoke(authorizedCardEvent, SingletonHolder091.Invoke(deviceConfiguration));
                SharedInstanceHolder17.Invoke(authorizedCardEvent, SelfInstanceHolder040.Invoke(deviceConfiguration));
                CoquimbiteDisk.Invoke(authorizedCardEvent, InstanceHolder1252.Invoke(deviceConfiguration));
                osdpEvents.Add(authorizedCardEvent);

                var deviceSuccessEvent = SelfInstanceHolder063.Call();
                Holder35.Invoke(deviceSuccessEvent, OSDPEvents.EnterPin);
                SelfInstanceHolder046.Invoke(deviceSuccessEvent, SelfInstanceHolder098.Invoke(deviceConfiguration));
                SharedInstanceHolder05.Invoke(deviceSuccessEvent, InstanceHolder073.Invoke(deviceConfiguration));
                InstanceHolder0622.Invoke(deviceSuccessEvent, InstanceHolder069.Invoke(deviceConfiguration));
                SharedInstanceHolder17.Invoke(deviceSuccessEvent, SingletonHolder118.Invoke(deviceConfiguration));
                CoquimbiteDisk.Invoke(deviceSuccessEvent, InstanceHolder0812.Invoke(deviceConfiguration));
                osdpEvents.Add(deviceSuccessEvent);

                var deviceFailureEvent = SelfInstanceHolder063.Call();
                Holder35.Invoke(deviceFailureEvent, OSDPEvents.DualAuthentication);
                SelfInstanceHolder046.Invoke(deviceFailureEvent, InstanceHolder130.Invoke(deviceConfiguration));
                SharedInstanceHolder05.Invoke(deviceFailureEvent, KnotSpindle.Invoke(deviceConfiguration));
                InstanceHolder0622.Invoke(deviceFailureEvent, SliderToken.Invoke(deviceConfiguration));
                SharedInstanceHolder17.Invoke(deviceFailureEvent, Sentinel71.Invoke(deviceConfiguration));
                CoquimbiteDisk.Invoke(deviceFailureEvent, SharedInstanceHolder73.Invoke(deviceConfiguration));
                osdpEvents.Add(deviceFailureEvent);

                SingletonHolder040.Invoke(rs485, osdpEvents);

                InstanceHolder043.Invoke(rs485, InstanceHolder122.Invoke(deviceConfiguration));

                Holder65.Invoke(rs485, Sentinel412.Invoke(deviceConfiguration));

                // The result is stored but never checked, so a rejected configuration is not
                // logged here.
                var value = InstanceHolder0562.Invoke(connection, rs485);
            }
            catch (Exception ex)
            {
                InstanceHolder0402.Write(logger, LogLevel.ERROR, string.Format("RS485 Name :{0} - IP:{1} - ({2}) - Exception: {3}", deviceName, Sentinel21.Invoke(connection), "ConfigurePDWithCustomPropertyValues", ex));
            }
        }
    }
}
