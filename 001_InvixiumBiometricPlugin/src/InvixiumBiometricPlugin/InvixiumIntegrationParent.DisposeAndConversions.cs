/*
 * Tears down the integration's runtime resources and converts serial-line settings and device
 * categories between the Integriti database enums and the device SDK enums. Dispose(bool) and
 * ShutdownResources run the same teardown: cancel and dispose the cancellation source, clear the
 * time-sync timer reference, detach handlers from both HTTP listeners, dispose the SDK
 * subscriptions, and empty the shared device caches. The conversion methods are static switches
 * that fall back to a fixed value for anything unmatched. The association methods map device group
 * categories to reader types and back, and ValidateDeviceAddress marks a device offline before
 * throwing on a bad address.
 */
using System;
using System.Collections.Generic;
using Invixium.Integration;
using IR.Integration.Util;
using IR.Integriti.DbObjects;
using InvixiumBiometricPlugin.Models;
using IR.Util;
using DeviceState = IR.Integriti.Integration.Interface.InterfaceTypes.DeviceState;
using LogLevel = IR.Logging.LogLevel;

namespace InvixiumBiometricPlugin
{
    public partial class InvixiumIntegrationParent : IDisposable
    {
        #region Dispose pattern

        /// <summary>
        /// Guarded by isDisposed, so a second call, whether from Dispose() or the finalizer, does
        /// nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!isDisposed)
            {
                logger?.Log(LogLevel.DEBUG, "Disposing InvixiumIntegrationParent");

                // Cancel runs before Dispose because calling Cancel on a disposed
                // CancellationTokenSource throws ObjectDisposedException; cancelling first signals
                // any work still watching the token.
                CancellationTokenSource?.Cancel();
                CancellationTokenSource?.Dispose();

                // Only the reference is cleared here; nothing in this method stops or disposes the
                // timer.
                _timeSynch_timer = null;

                // UnSubscribe device SDK connection events
                UnsubscribeIxmEvents();
                // Both unsubscribe helpers set their listener and subscription fields to null, so
                // running them again finds nothing to detach.
                UnsubscribeHeartBeatEvents();

                // From here on, any later Dispose call skips its body.
                isDisposed = true;

                // The null-conditional calls let teardown finish even if a cache was never
                // created.
                deviceCache?.Clear();
                deviceStatusMap?.Clear();
                activeDeviceIds?.Clear();

                logger?.Log(LogLevel.DEBUG, "Disposing InvixiumIntegrationParent completed");
            }
        }

        /// <summary>
        /// Runs the same teardown as Dispose(bool) but sets isDisposed first and has no guard, so
        /// it does its work on every call; once it has run, Dispose(bool) skips its body because
        /// isDisposed is already true.
        /// </summary>
        internal void ShutdownResources()
        {
            logger?.Log(LogLevel.DEBUG, "[detatchDevice]::Started ");
            
            isDisposed = true;

            CancellationTokenSource?.Cancel();
            CancellationTokenSource?.Dispose();

            _timeSynch_timer = null;

            // UnSubscribe device SDK connection events
            UnsubscribeIxmEvents();
            UnsubscribeHeartBeatEvents();

            deviceCache?.Clear();
            deviceStatusMap?.Clear();
            activeDeviceIds?.Clear();

            logger?.Log(LogLevel.DEBUG, "[detatchDevice]::Completed");
            
        }

        /// <summary>
        /// Detaches this object from the device HTTP listener and releases the UHF SDK
        /// subscription. Each block is skipped when its field is null, and each field is nulled
        /// afterwards, so the method only does work once.
        /// </summary>
        private void UnsubscribeIxmEvents()
        {
            if (InvixiumHttpListener != null)
            {
                //UnSUbcribe to Unassociated UHF Card scan events
                if (ixmReceived != null)
                {
                    // Removing a handler needs the same delegate instance that was added, which is
                    // why the scan handler is kept in a field and nulled once removed.
                    InvixiumHttpListener.OnRalronexEventReceived -= ixmReceived;
                    ixmReceived = null;
                }

                //Unsubscribe event handlers
                InvixiumHttpListener.LogMessage -= GenericSdkConnection_LogMessage;
                // Method-group removals match handlers that were added as method groups, because
                // delegate equality compares target and method, so no stored delegate is needed
                // for these two.
                InvixiumHttpListener.EventMessage -= GenericSdkConnection_EventMessage;

                // Dropping the listener reference makes later calls skip this whole block.
                InvixiumHttpListener = null;
            }

            if (_uhfDeviceSdkSubscription != null)
            {
                // Nulling the field after Dispose keeps a repeat call from disposing the
                // subscription twice.
                _uhfDeviceSdkSubscription.Dispose();
                _uhfDeviceSdkSubscription = null;
            }
        }

        /// <summary>
        /// Mirrors UnsubscribeIxmEvents for the heartbeat listener and the biometric SDK
        /// subscription, with the same null checks and the same field clearing.
        /// </summary>
        private void UnsubscribeHeartBeatEvents()
        {
            if (InvixiumHttpHeartbeatListener != null)
            {
                if (heartBeatHandler != null)
                {
                    InvixiumHttpHeartbeatListener.OnRalronexHeartbeatEventReceived -= heartBeatHandler;
                    heartBeatHandler = null;

                }

                //Unsubscribe event handlers
                InvixiumHttpHeartbeatListener.LogMessage -= GenericSdkConnection_LogMessage;
                InvixiumHttpHeartbeatListener.EventMessage -= GenericSdkConnection_EventMessage;

                InvixiumHttpHeartbeatListener = null;
            }

            if (_biometricDeviceSdkSubscription != null)
            {
                _biometricDeviceSdkSubscription.Dispose();
                _biometricDeviceSdkSubscription = null;
            }
        }

        /// <summary>
        /// Dispose Everything that this class is using!
        /// </summary>
        ~InvixiumIntegrationParent()
        {
            // Passes false, but Dispose(bool) does not branch on the flag, so the finalizer runs
            // the full teardown if it has not already run.
            Dispose(false);
        }

        /// <summary>
        /// Standard Dispose Pattern
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Without this, an explicitly disposed instance would still be queued for
            // finalization; the finalizer would then find isDisposed true and do nothing.
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Convert Baud, Stop, Mode and Parity

        /// <summary>
        /// Each of the eight database rates maps to the SDK rate of the same speed; any other
        /// value, including an integer cast outside the enum, falls back to 115200. Example:
        /// baud9600 gives BR9600, while an unlisted value gives BR115200.
        /// </summary>
        internal static JalviTix.Business.SDK.Data.BaudRate ToSdkBaudRate(
            IR.Integriti.DbObjects.BaudRate baud)
        {
            switch (baud)
            {
                case IR.Integriti.DbObjects.BaudRate.baud2400:
                    return JalviTix.Business.SDK.Data.BaudRate.BR2400;
                case IR.Integriti.DbObjects.BaudRate.baud4800:
                    return JalviTix.Business.SDK.Data.BaudRate.BR4800;
                case IR.Integriti.DbObjects.BaudRate.baud9600:
                    return JalviTix.Business.SDK.Data.BaudRate.BR9600;
                case IR.Integriti.DbObjects.BaudRate.baud19200:
                    return JalviTix.Business.SDK.Data.BaudRate.BR19200;
                case IR.Integriti.DbObjects.BaudRate.baud38400:
                    return JalviTix.Business.SDK.Data.BaudRate.BR38400;
                case IR.Integriti.DbObjects.BaudRate.baud57600:
                    return JalviTix.Business.SDK.Data.BaudRate.BR57600;
                case IR.Integriti.DbObjects.BaudRate.baud115200:
                    return JalviTix.Business.SDK.Data.BaudRate.BR115200;
                case IR.Integriti.DbObjects.BaudRate.baud230400:
                    return JalviTix.Business.SDK.Data.BaudRate.BR230400;
                default:
                    return JalviTix.Business.SDK.Data.BaudRate.BR115200;
            }
        }

        /// <summary>
        /// Inverse of ToSdkBaudRate with the same 115200 fallback, so the eight listed rates
        /// survive a round trip unchanged.
        /// </summary>
        internal static IR.Integriti.DbObjects.BaudRate ToIntegritiBaudRate(JalviTix.Business.SDK.Data.BaudRate baud)
        {
            switch (baud)
            {
                case JalviTix.Business.SDK.Data.BaudRate.BR2400:
                    return IR.Integriti.DbObjects.BaudRate.baud2400;
                case JalviTix.Business.SDK.Data.BaudRate.BR4800:
                    return IR.Integriti.DbObjects.BaudRate.baud4800;
                case JalviTix.Business.SDK.Data.BaudRate.BR9600:
                    return IR.Integriti.DbObjects.BaudRate.baud9600;
                case JalviTix.Business.SDK.Data.BaudRate.BR19200:
                    return IR.Integriti.DbObjects.BaudRate.baud19200;
                case JalviTix.Business.SDK.Data.BaudRate.BR38400:
                    return IR.Integriti.DbObjects.BaudRate.baud38400;
                case JalviTix.Business.SDK.Data.BaudRate.BR57600:
                    return IR.Integriti.DbObjects.BaudRate.baud57600;
                case JalviTix.Business.SDK.Data.BaudRate.BR115200:
                    return IR.Integriti.DbObjects.BaudRate.baud115200;
                case JalviTix.Business.SDK.Data.BaudRate.BR230400:
                    return IR.Integriti.DbObjects.BaudRate.baud230400;
                default:
                    return IR.Integriti.DbObjects.BaudRate.baud115200;
            }
        }

        /// <summary>
        /// Only one and two stop bits are matched; any other database value becomes OneBit.
        /// </summary>
        internal static JalviTix.Business.SDK.Data.StopBits ToSdkStopBits(SerialStopBits stopBits)
        {
            switch (stopBits)
            {
                case SerialStopBits.StopBits_1:
                    return JalviTix.Business.SDK.Data.StopBits.OneBit;
                case SerialStopBits.StopBits_2:
                    return JalviTix.Business.SDK.Data.StopBits.TwoBits;
                default:
                    return JalviTix.Business.SDK.Data.StopBits.OneBit;
            }
        }

        /// <summary>
        /// Unmatched SDK values fall back to one stop bit, matching the fallback in ToSdkStopBits.
        /// </summary>
        internal static IR.Integriti.DbObjects.SerialStopBits ToIntegritiStopBits(
            JalviTix.Business.SDK.Data.StopBits stopBits)
        {
            switch (stopBits)
            {
                case JalviTix.Business.SDK.Data.StopBits.OneBit:
                    return IR.Integriti.DbObjects.SerialStopBits.StopBits_1;
                case JalviTix.Business.SDK.Data.StopBits.TwoBits:
                    return IR.Integriti.DbObjects.SerialStopBits.StopBits_2;
                default:
                    return IR.Integriti.DbObjects.SerialStopBits.StopBits_1;
            }
        }

        /// <summary>
        /// Unmatched modes fall back to RS485, not RS232.
        /// </summary>
        internal static JalviTix.Business.SDK.Data.SerialMode ToSdkSerialMode(OSDPSerialMode mode)
        {
            switch (mode)
            {
                case OSDPSerialMode.RS232:
                    return JalviTix.Business.SDK.Data.SerialMode.RS232;
                case OSDPSerialMode.RS485:
                    return JalviTix.Business.SDK.Data.SerialMode.RS485;
                default:
                    return JalviTix.Business.SDK.Data.SerialMode.RS485;
            }
        }

        /// <summary>
        /// Falls back to RS485, matching ToSdkSerialMode, so RS232 and RS485 survive a round trip.
        /// </summary>
        internal static OSDPSerialMode ToOsdpSerialMode(
            JalviTix.Business.SDK.Data.SerialMode mode)
        {
            switch (mode)
            {
                case JalviTix.Business.SDK.Data.SerialMode.RS232:
                    return OSDPSerialMode.RS232;
                case JalviTix.Business.SDK.Data.SerialMode.RS485:
                    return OSDPSerialMode.RS485;
                default:
                    return OSDPSerialMode.RS485;
            }
        }

        /// <summary>
        /// The SDK enum as used here has no Mark or Space, so Mark is sent as Odd and Space as
        /// Even; anything else unmatched becomes None.
        /// </summary>
        internal static JalviTix.Business.SDK.Data.ParityBit ToSdkParityBit(SerialParity parity)
        {
            switch (parity)
            {
                case SerialParity.None:
                    return JalviTix.Business.SDK.Data.ParityBit.None;
                case SerialParity.Even:
                    return JalviTix.Business.SDK.Data.ParityBit.Even;
                case SerialParity.Odd:
                    return JalviTix.Business.SDK.Data.ParityBit.Odd;
                case SerialParity.Mark:
                    return JalviTix.Business.SDK.Data.ParityBit.Odd;
                case SerialParity.Space:
                    return JalviTix.Business.SDK.Data.ParityBit.Even;
                default:
                    return JalviTix.Business.SDK.Data.ParityBit.None;
            }
        }

        /// <summary>
        /// Only None, Even and Odd come back, so Mark and Space do not survive a round trip.
        /// Example: Mark becomes ParityBit.Odd here and then SerialParity.Odd on return.
        /// </summary>
        internal static IR.Integriti.DbObjects.SerialParity ToIntegritiParity(
            JalviTix.Business.SDK.Data.ParityBit parity)
        {
            switch (parity)
            {
                case JalviTix.Business.SDK.Data.ParityBit.None:
                    return IR.Integriti.DbObjects.SerialParity.None;
                case JalviTix.Business.SDK.Data.ParityBit.Even:
                    return IR.Integriti.DbObjects.SerialParity.Even;
                case JalviTix.Business.SDK.Data.ParityBit.Odd:
                    return IR.Integriti.DbObjects.SerialParity.Odd;
                default:
                    return IR.Integriti.DbObjects.SerialParity.None;
            }
        }

        #endregion

        #region Associated Invixium Types

        /// <summary>
        /// Find the Invixium Biometric reader type to relate to for 
        /// a fingerprint reader category.
        /// </summary>
        /// <param name="deviceGroupCategoryName">The category to associate the connection from.</param>
        /// <returns>The reader type that the Invixium Biometric device user identity will
        /// have it's connection to:
        /// Mycro, Touch3, Titan and TFace to FingerPrint,
        /// TitanV to FingerVein
        /// </returns>
        public static int GetAssociatedFingerprintInvixiumBiometricReaders(int deviceGroupCategoryName)
        {
            // The integer is cast to the category enum without a range check, so any value reaches
            // the switch. Categories with no fingerprint reader, such as Rosto, fall through to
            // the exception. Example: Titan gives FingerPrint, and TitanV gives FingerVein.
            switch ((DeviceGroupCategoryName)deviceGroupCategoryName)
            {
                case DeviceGroupCategoryName.Mycro:
                case DeviceGroupCategoryName.Touch3:
                case DeviceGroupCategoryName.Titan:
                case DeviceGroupCategoryName.TFace:
                    return (int)AssociatedInvixiumBiometricReaders.FingerPrint;

                case DeviceGroupCategoryName.TitanV:
                    return (int)AssociatedInvixiumBiometricReaders.FingerVein;
            }

            // The message says deviceName, but the value shown is the category number that was
            // passed in.
            throw new ArgumentException($"deviceName({deviceGroupCategoryName}) Unknown type specified ");
        }

        /// <summary>
        /// Find the Invixium Biometric reader type to relate to for a face
        /// reader category.
        /// </summary>
        /// <param name="deviceGroupCategoryName">The category to associate the connection from.</param>
        /// <returns>The reader type that the Invixium Biometric device user identity will
        /// have it's connection to:
        /// Rosto to FaceRosto,
        /// Titan, TitanV and TFace to FaceOthers
        /// </returns>
        public static int GetAssociatedFaceInvixiumBiometricReaders(int deviceGroupCategoryName)
        {
            // Titan, TitanV and TFace share FaceOthers, and only Rosto gets FaceRosto;
            // fingerprint-only categories such as Mycro and Touch3 throw.
            switch ((DeviceGroupCategoryName)deviceGroupCategoryName)
            {
                case DeviceGroupCategoryName.Rosto:
                    return (int)AssociatedInvixiumBiometricReaders.FaceRosto;
                case DeviceGroupCategoryName.Titan:
                case DeviceGroupCategoryName.TitanV:
                case DeviceGroupCategoryName.TFace:
                    return (int)AssociatedInvixiumBiometricReaders.FaceOthers;
            }

            throw new ArgumentException($"deviceName({deviceGroupCategoryName}) Unknown type specified ");
        }

        /// <summary>
        /// Find the Invixium Biometric device category to relate to for 
        /// a Fingerprint and Face
        /// </summary>
        /// <param name="associatedInvixiumBiometricReader">The reader type to associate the connection from.</param>
        /// <param name="deviceTypeCategoryIdentifier">The reader category to associate the connection from.</param>
        /// <returns>
        /// true if the device category belongs to the associated reader type
        /// </returns>
        public static bool GetDeviceGroupCategoryNameFromAssociatedInvixiumBiometricReaders(
            int associatedInvixiumBiometricReader, int deviceTypeCategoryIdentifier)
        {
            // Reverse check of the two lookups above: it tells whether a category belongs to a
            // reader type. Titan and TFace belong to both FingerPrint and FaceOthers. Example:
            // FaceOthers with TitanV gives true, while FingerVein with Titan gives false. An
            // unknown reader type throws, but an unknown category only yields false.
            switch ((AssociatedInvixiumBiometricReaders)associatedInvixiumBiometricReader)
            {
                case AssociatedInvixiumBiometricReaders.FingerPrint:
                    return deviceTypeCategoryIdentifier == (int)DeviceGroupCategoryName.Mycro
                                                        || deviceTypeCategoryIdentifier == (int)DeviceGroupCategoryName.Touch3
                                                        || deviceTypeCategoryIdentifier == (int)DeviceGroupCategoryName.Titan
                                                        || deviceTypeCategoryIdentifier == (int)DeviceGroupCategoryName.TFace;
                case AssociatedInvixiumBiometricReaders.FingerVein:
                    return deviceTypeCategoryIdentifier == (int)DeviceGroupCategoryName.TitanV;
                case AssociatedInvixiumBiometricReaders.FaceRosto:
                    return deviceTypeCategoryIdentifier == (int)DeviceGroupCategoryName.Rosto;
                case AssociatedInvixiumBiometricReaders.FaceOthers:
                    return deviceTypeCategoryIdentifier == (int)DeviceGroupCategoryName.Titan
                                                        || deviceTypeCategoryIdentifier == (int)DeviceGroupCategoryName.TitanV
                                                        || deviceTypeCategoryIdentifier == (int)DeviceGroupCategoryName.TFace;
            }

            throw new ArgumentException($"deviceName({associatedInvixiumBiometricReader}) Unknown type specified ");
        }

        #endregion



        /// <summary>
        /// The address is validated by checking the configured IP text. -1 means no error was
        /// found; any other value indexes cardTypeNames for the message pair.
        /// </summary>
        private void ValidateDeviceAddress(Guid deviceIdentifier, InvixiumDeviceConfigurationData deviceInfo)
        {
            int errorStatus = -1;
            //Validate IP address
            if (string.IsNullOrEmpty(deviceInfo.IpAddress)) //missing address
            {
                // A missing address is reported under the Invalid_Port status, not Invalid_IP.
                errorStatus = (int)ErrorStatus.Invalid_Port;
            }
            else
            {
                // TryParse accepts literal IPv4 or IPv6 text, so a host name fails here and is
                // treated as an invalid IP.
                if (!System.Net.IPAddress.TryParse(deviceInfo.IpAddress, out _))
                {
                    errorStatus = (int)ErrorStatus.Invalid_IP;
                }
            }
            if (errorStatus != -1)
            {
                (DateTime, bool) foundValue;
                // TryUpdate only replaces the entry if it still equals the value just read, so a
                // change made by another thread in between is left in place. If the key is absent,
                // TryGetValue yields the default tuple, TryUpdate returns false, and no entry is
                // added. Neither result is used.
                bool _1 = deviceStatusMap.TryGetValue(deviceIdentifier, out foundValue);//try get the value with the key
                bool _2 = deviceStatusMap.TryUpdate(deviceIdentifier, (DateTime.Now, false), foundValue);//update with the new value and the last key

                // Item1 of the tuple becomes the exception message and Item2 serves as both the
                // parameter name and the translated text on the device-state report.
                var deviceErrorMessages = cardTypeNames[errorStatus];
                //Report the error and throw it to display on the label
                logger.ReportInterfaceDeviceState(deviceIdentifier, DeviceState.OfflineOrInactive,
                    (deviceErrorMessages.Item2 ?? "").Translate());
                // Throwing after the offline report stops the caller from going on with a device
                // whose address is unusable.
                throw new ArgumentException(deviceErrorMessages.Item1, deviceErrorMessages.Item2);
            }
        }





        #region Connection Relationship Builder

        /// <summary>
        /// Copy the basic device properties from the provided configuration
        /// into the device SDK connection.
        /// </summary>
        /// <param name="deviceConfiguration">The object holding reader connection information.</param>
        /// <param name="oracleData">The device SDK connection to be populated.</param>
        private void MapConfigurationToConnection(InvixiumDeviceConfigurationData deviceConfiguration,
            InvixiumBiometricPlugin.Models.InvixiumDeviceSdkConnection oracleData)
        {
            // A new BasicDeviceProperties replaces whatever the connection held, so any property
            // not copied below reverts to its default. The passcode is copied in its encrypted
            // form, and the OSDP address becomes DeviceId.
            InvixiumBiometricPlugin.Models.InvixiumDeviceSdkConnection connection = oracleData;
            BasicDeviceProperties device = new BasicDeviceProperties();
            device.Port = deviceConfiguration.Port;
            device.IXM_PassCode = deviceConfiguration.EncryptedReaderPassword;
            device.IXM_ComPort = deviceConfiguration.comPort;
            device.IXM_BaudRate = deviceConfiguration.OSDPBaudRate;
            device.IXM_StopBits = deviceConfiguration.OSDPStopbits;
            device.IXM_SerialMode = deviceConfiguration.OSDPSerialMode;
            device.IXM_ParityBits = deviceConfiguration.OSDPSerialParity;
            device.IXM_EnableOSDP = deviceConfiguration.OSDPStatus;
            device.IXM_EnableWiegand = deviceConfiguration.EnableWiegandInput;
            device.IpAddress = deviceConfiguration.IpAddress;
            device.ReaderSerial = deviceConfiguration.ReaderSerial;
            device.IXM_SdkLicense = deviceConfiguration.sDKLicense;
            device.IXM_EncryptionKey = deviceConfiguration.OSDPSecureKeyString;
            device.DeviceId = deviceConfiguration.OSDPAddress;
            connection.DevicePropertyIdentifiers = device;
        }

        /// <summary>
        /// Copies every entry into an XmlDictionary for the UI. If anything throws, such as a null
        /// input reaching foreach, the error is logged and the entries copied so far are returned,
        /// which for a null input is an empty dictionary.
        /// </summary>
        public XmlDictionary<int, byte[]> GetWiegandValuesForUI(Dictionary<int, byte[]> masterDeviceWiegandValues)
        {
            XmlDictionary<int, byte[]> deviceWiegandValues = new XmlDictionary<int, byte[]>();

            try
            {
                foreach (var wiegandValue in masterDeviceWiegandValues)
                {
                    deviceWiegandValues.Add(wiegandValue.Key, wiegandValue.Value);
                }
            }
            catch (Exception e)
            {
                logger?.Log(LogLevel.ERROR, $"{nameof(InvixiumIntegrationParent)}:{FlowName.BIND_BasNeedsToConfigValues}:{e}");
            }

            return deviceWiegandValues;
        }

        /// <summary>
        /// Copies the other way for sending to the device. An exception, such as a null input or a
        /// key that Dictionary.Add rejects as a duplicate, is logged instead of thrown, and the
        /// partly filled dictionary is returned.
        /// </summary>
        public Dictionary<int, byte[]> GetWiegandValuesForSendingToDevice(XmlDictionary<int, byte[]> masterDeviceWiegandValues)
        {
            Dictionary<int, byte[]> deviceWiegandValues = new Dictionary<int, byte[]>();

            try
            {
                foreach (var wiegandValue in masterDeviceWiegandValues)
                {
                    deviceWiegandValues.Add(wiegandValue.Key, wiegandValue.Value);
                }
            }
            catch (Exception e)
            {
                logger?.Log(LogLevel.ERROR, $"{nameof(InvixiumIntegrationParent)}:{FlowName.SDK_SendWiegandConfiguration}:{e}");
            }

            return deviceWiegandValues;
        }


        #endregion
    }
}
