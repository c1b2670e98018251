/*
 * Copies a device's QR-code authentication settings into plugin system data, and runs a fixed
 * sequence of connection and serial-setting steps for a device. Both public methods write start,
 * error and completion entries to the log. Each entry formats the device name, property
 * identifiers, IP address and both parts of the device type details; SaveSystemData and
 * SyncSystemData pass different operation labels. Exceptions are logged and swallowed, so callers
 * never see a failure from either method. The nested DelegateCache keeps a single shared instance
 * whose small instance methods are identity functions, a Wiegand bit test and selector, a
 * proximity-action test and face-rule tests. These methods serve as delegate targets.
 */
using IR.Integration.Util;
using System;
using System.Collections.Generic;
using System.Numerics;

namespace Invixium.Integration
{
    internal partial class BiometricDeviceConfigurator : IDeviceDataSynchronizer
    {
        /// <summary>
        /// Fills five QR-code fields of systemData.DeviceData from the connection's barcode
        /// authentication object. The connection must be non-null, because the catch block's
        /// logging also dereferences it.
        /// </summary>
        public void SaveSystemData(InvixiumBiometricPlugin.InvixiumSystemData systemData, InvixiumBiometricPlugin.Models.InvixiumDeviceSdkConnection connection)
        {
            try
            {
                logger.Log(IR.Logging.LogLevel.Information, string.Format(StringTable.ReadString(58204), deviceName, connection.DevicePropertyIdentifiers, StringTable.ReadString(66133), connection.DeviceIpAddress, connection.DeviceTypeDetails.Item2, connection.DeviceTypeDetails.Item1));
                // If this call throws, or returns null so that the next line throws, none of the
                // QR fields are changed and control goes straight to the error log.
                InvixiumBiometricPlugin.Models.BiometricsSDK.BarcodeAuthentication barcodeAuthentication = connection.RetrieveQRCodeAuthentication();
                systemData.DeviceData.QrCodeStatus = barcodeAuthentication.Status;
                systemData.DeviceData.QrCodeAutoOn = barcodeAuthentication.AutoOn;
                systemData.DeviceData.QrCodeOnlyQRScan = barcodeAuthentication.OnlyQRScan;
                // Converts the scanning type by a plain enum cast. C# does not check that the
                // number is a defined member, so an unexpected value passes through unchanged.
                systemData.DeviceData.QrCodeScanningType = (InvixiumBiometricPlugin.QRCodeScanningTypeEnumOptions)barcodeAuthentication.ScanningType;
                systemData.DeviceData.QrCodeDynamicQRCodeTimeout = barcodeAuthentication.DynamicQRCodeTimeout;
            }
            catch (System.Exception ex)
            {
                // The exception is passed as a seventh format argument after the six used in the
                // other entries. The method then continues normally.
                logger.Log(IR.Logging.LogLevel.Error, string.Format(StringTable.ReadString(58539), deviceName, connection.DevicePropertyIdentifiers, StringTable.ReadString(66133), connection.DeviceIpAddress, connection.DeviceTypeDetails.Item2, connection.DeviceTypeDetails.Item1, ex));
            }
            // Runs after both success and a caught exception, so this completion entry is written
            // whatever happened in the try block.
            logger.Log(IR.Logging.LogLevel.Information, string.Format(StringTable.ReadString(58430), deviceName, connection.DevicePropertyIdentifiers, StringTable.ReadString(66133), connection.DeviceIpAddress, connection.DeviceTypeDetails.Item2, connection.DeviceTypeDetails.Item1));
        }

        /// <summary>
        /// Runs three steps on the same systemData and connection, in a fixed order. It uses its
        /// own operation label, so these log entries can be told apart from those of
        /// SaveSystemData.
        /// </summary>
        public void SyncSystemData(InvixiumBiometricPlugin.InvixiumSystemData systemData, InvixiumBiometricPlugin.Models.InvixiumDeviceSdkConnection connection)
        {
            try
            {
                logger.Log(IR.Logging.LogLevel.Information, string.Format(StringTable.ReadString(58204), deviceName, connection.DevicePropertyIdentifiers, StringTable.ReadString(66216), connection.DeviceIpAddress, connection.DeviceTypeDetails.Item2, connection.DeviceTypeDetails.Item1));
                // The three calls run in this order. An exception in any of them skips the
                // remaining ones and the in-try completion log, and jumps to the catch.
                ApplyConnectionSettings(systemData, connection);
                LogSerialSettings(systemData, connection);
                ConfigureSerialSettings(systemData, connection);
                logger.Log(IR.Logging.LogLevel.Information, string.Format(StringTable.ReadString(58430), deviceName, connection.DevicePropertyIdentifiers, StringTable.ReadString(66216), connection.DeviceIpAddress, connection.DeviceTypeDetails.Item2, connection.DeviceTypeDetails.Item1));
            }
            catch (System.Exception ex)
            {
                logger.Log(IR.Logging.LogLevel.Error, string.Format(StringTable.ReadString(58539), deviceName, connection.DevicePropertyIdentifiers, StringTable.ReadString(66216), connection.DeviceIpAddress, connection.DeviceTypeDetails.Item2, connection.DeviceTypeDetails.Item1, ex));
            }
            // Runs unconditionally after the try/catch, so a successful run also writes the
            // completion entry from the end of the try block.
            logger.Log(IR.Logging.LogLevel.Information, string.Format(StringTable.ReadString(58430), deviceName, connection.DevicePropertyIdentifiers, StringTable.ReadString(66216), connection.DeviceIpAddress, connection.DeviceTypeDetails.Item2, connection.DeviceTypeDetails.Item1));
        }

        [Serializable]
        internal sealed partial class DelegateCache
        {
            /// <summary>
            /// None of the static delegate fields has an initializer here. Each holds whatever is
            /// assigned to it and is null otherwise. The five pair fields share one signature that
            /// maps a key/value pair to a pair of the same type.
            /// </summary>
            public static Func<KeyValuePair<object, (string, int)>, KeyValuePair<object, (string, int)>> PairIdentityOne;

            public static Func<KeyValuePair<object, (string, int)>, KeyValuePair<object, (string, int)>> PairIdentityTwo;

            public static Func<KeyValuePair<object, (string, int)>, KeyValuePair<object, (string, int)>> PairIdentityThree;

            public static Func<KeyValuePair<object, (string, int)>, KeyValuePair<object, (string, int)>> PairIdentityFour;

            public static Func<KeyValuePair<object, (string, int)>, KeyValuePair<object, (string, int)>> PairIdentityFive;

            /// <summary>
            /// Delegate slots typed to match HasWiegandBits and GetWiegandBitCount below.
            /// </summary>
            public static Func<InvixiumBiometricPlugin.Models.BiometricsSDK.WiegandValues, bool> WiegandHasBitsPredicate;

            public static Func<InvixiumBiometricPlugin.Models.BiometricsSDK.WiegandValues, sbyte> WiegandBitCountSelector;

            public static Func<InvixiumBiometricPlugin.ProximitySensorActionOptions, bool> ProximityActionPredicate;

            public static Func<InvixiumBiometricPlugin.ProximitySensorActionOptions, InvixiumBiometricPlugin.ProximitySensorActionOptions> ProximityActionIdentityA;

            public static Func<InvixiumBiometricPlugin.ProximitySensorActionOptions, InvixiumBiometricPlugin.ProximitySensorActionOptions> ProximityActionIdentityB;

            public static Func<InvixiumBiometricPlugin.FaceAccessRuleOptions, bool> FaceRuleAllowedPredicate;

            public static Func<InvixiumBiometricPlugin.FaceAccessRuleOptions, InvixiumBiometricPlugin.FaceAccessRuleOptions> FaceRuleIdentityA;

            public static Func<InvixiumBiometricPlugin.FaceAccessRuleOptions, bool> FaceRuleDeniedPredicate;

            public static Func<InvixiumBiometricPlugin.FaceAccessRuleOptions, InvixiumBiometricPlugin.FaceAccessRuleOptions> FaceRuleIdentityB;

            public static Func<InvixiumBiometricPlugin.FaceAccessRuleOptions, bool> FaceRuleActivePredicate;

            public static Func<InvixiumBiometricPlugin.FaceAccessRuleOptions, InvixiumBiometricPlugin.FaceAccessRuleOptions> FaceRuleIdentityC;

            public static Func<InvixiumBiometricPlugin.FaceAccessRuleOptions, bool> FaceRuleEnabledPredicate;

            public static Func<InvixiumBiometricPlugin.FaceAccessRuleOptions, InvixiumBiometricPlugin.FaceAccessRuleOptions> FaceRuleIdentityD;

            public static Func<InvixiumBiometricPlugin.BiometricAccessRuleOptions, bool> BiometricRulePredicateA;

            public static Func<InvixiumBiometricPlugin.BiometricAccessRuleOptions, InvixiumBiometricPlugin.BiometricAccessRuleOptions> BiometricRuleIdentityA;

            public static Func<InvixiumBiometricPlugin.BiometricAccessRuleOptions, bool> BiometricRulePredicateB;

            public static Func<InvixiumBiometricPlugin.BiometricAccessRuleOptions, InvixiumBiometricPlugin.BiometricAccessRuleOptions> BiometricRuleIdentityB;

            public static Func<InvixiumBiometricPlugin.BiometricAccessRuleOptions, bool> BiometricRulePredicateC;

            public static Func<InvixiumBiometricPlugin.BiometricAccessRuleOptions, InvixiumBiometricPlugin.BiometricAccessRuleOptions> BiometricRuleIdentityC;

            public static Func<InvixiumBiometricPlugin.BiometricAccessRuleOptions, bool> BiometricRulePredicateD;

            public static Func<InvixiumBiometricPlugin.BiometricAccessRuleOptions, InvixiumBiometricPlugin.BiometricAccessRuleOptions> BiometricRuleIdentityD;

            public static Func<InvixiumBiometricPlugin.CardAccessRuleOptions, bool> CardRulePredicateA;

            public static Func<InvixiumBiometricPlugin.CardAccessRuleOptions, InvixiumBiometricPlugin.CardAccessRuleOptions> CardRuleIdentityA;

            public static Func<InvixiumBiometricPlugin.CardAccessRuleOptions, bool> CardRulePredicateB;

            public static Func<InvixiumBiometricPlugin.CardAccessRuleOptions, InvixiumBiometricPlugin.CardAccessRuleOptions> CardRuleIdentityB;

            public static Func<InvixiumBiometricPlugin.CardAccessRuleOptions, bool> CardRulePredicateC;

            public static Func<InvixiumBiometricPlugin.CardAccessRuleOptions, InvixiumBiometricPlugin.CardAccessRuleOptions> CardRuleIdentityC;

            public static Func<InvixiumBiometricPlugin.CardAccessRuleOptions, bool> CardRulePredicateD;

            public static Func<InvixiumBiometricPlugin.CardAccessRuleOptions, InvixiumBiometricPlugin.CardAccessRuleOptions> CardRuleIdentityD;

            public static Func<InvixiumBiometricPlugin.IdAccessRuleOptions, bool> IdRulePredicateA;

            public static Func<InvixiumBiometricPlugin.IdAccessRuleOptions, InvixiumBiometricPlugin.IdAccessRuleOptions> IdRuleIdentityA;

            public static Func<InvixiumBiometricPlugin.IdAccessRuleOptions, bool> IdRulePredicateB;

            public static Func<InvixiumBiometricPlugin.IdAccessRuleOptions, InvixiumBiometricPlugin.IdAccessRuleOptions> IdRuleIdentityB;

            public static Func<InvixiumBiometricPlugin.IdAccessRuleOptions, bool> IdRulePredicateC;

            public static Func<InvixiumBiometricPlugin.IdAccessRuleOptions, InvixiumBiometricPlugin.IdAccessRuleOptions> IdRuleIdentityC;

            public static Func<InvixiumBiometricPlugin.IdAccessRuleOptions, InvixiumBiometricPlugin.IdAccessRuleOptions> IdRuleIdentityD;

            /// <summary>
            /// Converts between the SDK's WiegandValues and the UI store type in both directions;
            /// the conversion bodies are not in this file.
            /// </summary>
            public static Func<InvixiumBiometricPlugin.Models.BiometricsSDK.WiegandValues, InvixiumBiometricPlugin.WiegandValuesUIStore> WiegandToUiStoreSelector;

            public static Func<InvixiumBiometricPlugin.WiegandValuesUIStore, InvixiumBiometricPlugin.Models.BiometricsSDK.WiegandValues> UiStoreToWiegandSelector;

            public static Func<JalviTix.Business.SDK.Commands.IInputWiegand, bool> InputWiegandPredicate;

            public static Func<InvixiumBiometricPlugin.Models.BiometricsSDK.WiegandValues, string> WiegandToStringSelector;

            /// <summary>
            /// A single static read-only instance, created once, that the instance methods below
            /// can be bound to when building delegates.
            /// </summary>
            public static readonly DelegateCache Instance = new Invixium.Integration.BiometricDeviceConfigurator.DelegateCache();

            public DelegateCache()
            {
            }

            /// <summary>
            /// Returns its argument unchanged. KeyValuePair is a struct, so the caller receives a
            /// copy of the pair, but the object key it holds is the same reference.
            /// </summary>
            internal KeyValuePair<object, (string, int)> ReturnPairOne(KeyValuePair<object, (string, int)> value)
            {
                return value;
            }

            internal KeyValuePair<object, (string, int)> ReturnPairTwo(KeyValuePair<object, (string, int)> value)
            {
                return value;
            }

            internal KeyValuePair<object, (string, int)> ReturnPairThree(KeyValuePair<object, (string, int)> value)
            {
                return value;
            }

            internal KeyValuePair<object, (string, int)> ReturnPairFour(KeyValuePair<object, (string, int)> value)
            {
                return value;
            }

            internal KeyValuePair<object, (string, int)> ReturnPairFive(KeyValuePair<object, (string, int)> value)
            {
                return value;
            }

            /// <summary>
            /// True only for a strictly positive Id. Because Id is an sbyte, 26 gives true, while 0
            /// and any negative value such as -1 give false.
            /// </summary>
            internal bool HasWiegandBits(InvixiumBiometricPlugin.Models.BiometricsSDK.WiegandValues value)
            {
                return value.Id > 0;
            }

            /// <summary>
            /// Returns Id unchanged as an sbyte, so a value passed by HasWiegandBits lies in 1 to
            /// 127.
            /// </summary>
            internal sbyte GetWiegandBitCount(InvixiumBiometricPlugin.Models.BiometricsSDK.WiegandValues values)
            {
                return values.Id;
            }

            /// <summary>
            /// Uses ordinal, case-sensitive string inequality. Any option whose description differs
            /// from the table entry, even only in letter case, counts as not default.
            /// </summary>
            internal bool IsProximityActionNotDefault(InvixiumBiometricPlugin.ProximitySensorActionOptions value)
            {
                return value.GetDescription() != StringTable.ReadString(94337);
            }

            internal InvixiumBiometricPlugin.ProximitySensorActionOptions ReturnProximityActionA(InvixiumBiometricPlugin.ProximitySensorActionOptions value)
            {
                return value;
            }

            internal InvixiumBiometricPlugin.ProximitySensorActionOptions ReturnProximityActionB(InvixiumBiometricPlugin.ProximitySensorActionOptions value)
            {
                return value;
            }

            /// <summary>
            /// Returns true only when the lower-cased description contains neither string-table
            /// entry. If the first entry is found, it returns false without checking the second.
            /// </summary>
            internal bool IsFaceRuleFiltered(InvixiumBiometricPlugin.FaceAccessRuleOptions value)
            {
                // ToLower uses the current culture while Contains compares ordinally, so a table
                // entry can match only if it is already lower case.
                if (!value.GetDescription().ToLower().Contains(StringTable.ReadString(94346)))
                {
                    return !value.GetDescription().ToLower().Contains(StringTable.ReadString(94355));
                }

                return false;
            }

            /// <summary>
            /// Identity selector for face-rule options; it returns the value unchanged.
            /// </summary>
            internal InvixiumBiometricPlugin.FaceAccessRuleOptions ReturnFaceRuleA(InvixiumBiometricPlugin.FaceAccessRuleOptions value)
            {
                return value;
            }

            /// <summary>
            /// Performs the same first-entry test as IsFaceRuleFiltered without the second check.
            /// It is true whenever the lower-cased description lacks the first table entry.
            /// </summary>
            internal bool IsFaceRuleNotMatching(InvixiumBiometricPlugin.FaceAccessRuleOptions value)
            {
                return !value.GetDescription().ToLower().Contains(StringTable.ReadString(94346));
            }

            internal InvixiumBiometricPlugin.FaceAccessRuleOptions ReturnFaceRuleB(InvixiumBiometricPlugin.FaceAccessRuleOptions value)
            {
                return value;
            }
        }
    }
}
