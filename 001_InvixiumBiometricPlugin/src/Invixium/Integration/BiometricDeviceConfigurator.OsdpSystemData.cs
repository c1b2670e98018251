/*
 * Copies the OSDP reader settings of a connected device into the DeviceData section of an
 * InvixiumSystemData object. ApplyConnectionSettings reads the settings once through the
 * connection and copies the scalar options. It then walks the event list and fills LED colors,
 * on/off times and message flags for four event kinds, using fixed defaults when an event reports
 * both times as zero. Debug log entries bracket the work. Any exception is logged as an error and
 * not rethrown, so the caller gets no failure signal and systemData may be left partly filled.
 */
using System;

using IR.Logging;
using InvixiumBiometricPlugin;

using InvixiumDeviceSdkConnection = InvixiumBiometricPlugin.Models.InvixiumDeviceSdkConnection;
namespace Invixium.Integration
{
    internal partial class BiometricDeviceConfigurator : IDeviceDataSynchronizer
    {
        /// <summary>
        /// Fills systemData in place and returns nothing. The connection must be able to answer
        /// RetrieveOSDPSettings. The deviceName and logger members come from the rest of the
        /// partial class.
        /// </summary>
        private void ApplyConnectionSettings(InvixiumSystemData systemData, InvixiumDeviceSdkConnection connection)
        {
            try
            {
                // Logs the start of the copy with the device name, property identifiers, IP
                // address and both parts of the type details tuple.
                logger.Log(LogLevel.LogLevelDebug, string.Format(StringTable.ReadString(58204), deviceName, connection.DevicePropertyIdentifiers, StringTable.ReadString(58689), connection.DeviceIpAddress, connection.DeviceTypeDetails.Item2, connection.DeviceTypeDetails.Item1));

                // Settings are fetched once, and every field below comes from this single snapshot
                // rather than from repeated device reads.
                var osdp = connection.RetrieveOSDPSettings();
                systemData.DeviceData.OSDPStatus = osdp.Status;
                // An integer-to-enum cast in C# does not check range, so a key type the enum does
                // not define is stored as an unnamed value without an error.
                systemData.DeviceData.OSDPSecureKeyType = (SecureChannelKeyTypeOptions)osdp.SecureKeyType;
                systemData.DeviceData.OSDPSecureKeyString = osdp.SecureKeyString;
                systemData.DeviceData.OSDPEnableLog = osdp.EnableLog;
                systemData.DeviceData.OSDPEnableSmartCardPassThru = osdp.SmartcardPassthru;
                systemData.DeviceData.OSDPEnableBiometrics = osdp.EnableBiometrics;
                systemData.DeviceData.OSDPEnablePanelLogs = osdp.EnablePanelLogs;
                // If Events is null, the foreach throws, and the catch block swallows it after the
                // scalar fields above were already written.
                var eventset = osdp.Events;
                foreach (var eve in eventset)
                {
                    // Event kinds other than these four fall through the switch, which has no
                    // default. If one kind appears more than once, the last entry wins.
                    switch (eve.Event)
                    {
                        case JalviTix.Business.SDK.Data.OSDPEvents.AccessGranted:
                            {
                                systemData.DeviceData.OSDPEventAccessGrantedOnColor = (OSDPLEDColorOptions)eve.ONColor;
                                systemData.DeviceData.OSDPEventAccessGrantedOffColor = (OSDPLEDColorOptions)eve.OFFColor;
                                systemData.DeviceData.OSDPEventAccessGrantedOnTime = eve.ONTime;
                                systemData.DeviceData.OSDPEventAccessGrantedOffTime = eve.OFFTime;
                                systemData.DeviceData.OSDPEventAccessGrantedDisplayMessage = eve.EnableRalronexMessage;
                                // Both times being zero is treated as "not configured", and the
                                // colors and times are replaced with fixed defaults. For example,
                                // ON 0 and OFF 0 become On None, Off Green, 200 on and 500 off.
                                // The display message flag set just above keeps the device's
                                // value.
                                if (eve.ONTime == 0 && eve.OFFTime == 0)
                                {
                                    systemData.DeviceData.OSDPEventAccessGrantedOnColor = OSDPLEDColorOptions.None;
                                    systemData.DeviceData.OSDPEventAccessGrantedOffColor = OSDPLEDColorOptions.Green;
                                    systemData.DeviceData.OSDPEventAccessGrantedOnTime = Convert.ToUInt16(200);
                                    systemData.DeviceData.OSDPEventAccessGrantedOffTime = Convert.ToUInt16(500);
                                }
                                break;
                            }

                        case JalviTix.Business.SDK.Data.OSDPEvents.AccessDenied:
                            {
                                systemData.DeviceData.OSDPEventAccessDeniedOnColor = (OSDPLEDColorOptions)eve.ONColor;
                                systemData.DeviceData.OSDPEventAccessDeniedOffColor = (OSDPLEDColorOptions)eve.OFFColor;
                                systemData.DeviceData.OSDPEventAccessDeniedOnTime = eve.ONTime;
                                systemData.DeviceData.OSDPEventAccessDeniedOffTime = eve.OFFTime;
                                systemData.DeviceData.OSDPEventAccessDeniedDisplayMessage = eve.EnableRalronexMessage;
                                // Same zero-time rule as for access granted, with defaults of On
                                // None, Off RED and 200 for both times.
                                if (eve.ONTime == 0 && eve.OFFTime == 0)
                                {
                                    systemData.DeviceData.OSDPEventAccessDeniedOnColor = OSDPLEDColorOptions.None;
                                    systemData.DeviceData.OSDPEventAccessDeniedOffColor = OSDPLEDColorOptions.RED;
                                    systemData.DeviceData.OSDPEventAccessDeniedOnTime = Convert.ToUInt16(200);
                                    systemData.DeviceData.OSDPEventAccessDeniedOffTime = Convert.ToUInt16(200);
                                }
                                break;
                            }

                        case JalviTix.Business.SDK.Data.OSDPEvents.EnterPin:
                            {
                                systemData.DeviceData.OSDPEventEnterPinOnColor = (OSDPLEDColorOptions)eve.ONColor;
                                systemData.DeviceData.OSDPEventEnterPinOffColor = (OSDPLEDColorOptions)eve.OFFColor;
                                systemData.DeviceData.OSDPEventEnterPinOnTime = eve.ONTime;
                                systemData.DeviceData.OSDPEventEnterPinOffTime = eve.OFFTime;
                                systemData.DeviceData.OSDPEventEnterPinDisplayMessage = eve.EnableRalronexMessage;
                                // With both times zero, both colors become None and both times
                                // become 600.
                                if (eve.ONTime == 0 && eve.OFFTime == 0)
                                {
                                    systemData.DeviceData.OSDPEventEnterPinOnColor = OSDPLEDColorOptions.None;
                                    systemData.DeviceData.OSDPEventEnterPinOffColor = OSDPLEDColorOptions.None;
                                    systemData.DeviceData.OSDPEventEnterPinOnTime = Convert.ToUInt16(600);
                                    systemData.DeviceData.OSDPEventEnterPinOffTime = Convert.ToUInt16(600);
                                }
                                break;
                            }

                        case JalviTix.Business.SDK.Data.OSDPEvents.DualAuthentication:
                            {
                                systemData.DeviceData.OSDPEventDualAuthenticationOnColor = (OSDPLEDColorOptions)eve.ONColor;
                                systemData.DeviceData.OSDPEventDualAuthenticationOffColor = (OSDPLEDColorOptions)eve.OFFColor;
                                systemData.DeviceData.OSDPEventDualAuthenticationOnTime = eve.ONTime;
                                systemData.DeviceData.OSDPEventDualAuthenticationOffTime = eve.OFFTime;
                                systemData.DeviceData.OSDPEventDualAuthenticationDisplayMessage = eve.EnableRalronexMessage;
                                // With both times zero, both colors become None and both times
                                // become 880. As in the other cases, a nonzero ON or OFF time
                                // keeps every device value as is.
                                if (eve.ONTime == 0 && eve.OFFTime == 0)
                                {
                                    systemData.DeviceData.OSDPEventDualAuthenticationOnColor = OSDPLEDColorOptions.None;
                                    systemData.DeviceData.OSDPEventDualAuthenticationOffColor = OSDPLEDColorOptions.None;
                                    systemData.DeviceData.OSDPEventDualAuthenticationOnTime = Convert.ToUInt16(880);
                                    systemData.DeviceData.OSDPEventDualAuthenticationOffTime = Convert.ToUInt16(880);
                                }
                                break;
                            }
                    }
                }
                systemData.DeviceData.OSDPTimeout = osdp.Timeout;
                // VisitorMode is nullable, and a missing value becomes the default of its
                // underlying type instead of throwing.
                systemData.DeviceData.OSDPVisitorMode = osdp.VisitorMode.GetValueOrDefault();

                // The completion entry is written only when every step above finished without an
                // exception.
                logger.Log(LogLevel.LogLevelDebug, string.Format(StringTable.ReadString(58430), deviceName, connection.DevicePropertyIdentifiers, StringTable.ReadString(58689), connection.DeviceIpAddress, connection.DeviceTypeDetails.Item2, connection.DeviceTypeDetails.Item1));
            }
            catch (Exception ex)
            {
                // The exception object is passed as the last format argument, so its text appears
                // in the error entry, and the method then returns normally.
                logger.Log(LogLevel.LogLevelError, string.Format(StringTable.ReadString(58539), deviceName, connection.DevicePropertyIdentifiers, StringTable.ReadString(58689), connection.DeviceIpAddress, connection.DeviceTypeDetails.Item2, connection.DeviceTypeDetails.Item1, ex));
            }
        }
    }
}
