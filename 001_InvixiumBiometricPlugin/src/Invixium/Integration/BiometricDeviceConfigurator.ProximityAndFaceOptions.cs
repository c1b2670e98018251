/*
 * Pushes OSDP serial-port settings to an Invixium device and builds the proximity-sensor and
 * face-access-rule options that a device category supports. ConfigureSerialPort maps each stored
 * OSDP value to its SDK counterpart and sends them all in one UpdateSerialNetworkSettings call,
 * with a debug log before and after. The two option builders pick enum members by category, then
 * fill two dictionaries from the same list: one maps each member to its description, the other to
 * its description plus its numeric value. Each method catches and logs its own exceptions, so
 * callers never see a throw, and the builders then return two empty dictionaries.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Xml;

using Newtonsoft.Json;
using IR.Integration.Util;
using JalviTix.Business.SDK;
using JalviTix.Business.SDK.Data;
using System.Collections.Concurrent;
using InvixiumBiometricPlugin;
using InvixiumBiometricPlugin.Models;
using IR.Logging;

namespace Invixium.Integration
{
    internal partial class BiometricDeviceConfigurator : IDeviceDataSynchronizer
    {
        /// <summary>
        /// Errors from any converter or from the SDK call are logged at ERROR and not rethrown, so
        /// the caller gets no signal that the update failed.
        /// </summary>
        private void ConfigureSerialPort(InvixiumDeviceSdkConnection sdkClient, InvixiumDeviceConfigurationData newConfigurationData)
        {
            try
            {
                // Logs through the class-level logger and deviceName, while the option builders
                // log through the LoggingOracle passed to them.
                logger.Write(LogLevel.DEBUG, string.Format(StringTable.ReadString(58204), deviceName, sdkClient.DeviceIpAddress, StringTable.ReadString(59444), sdkClient.DeviceIpAddress, sdkClient.DeviceTypeDetails.Item2, sdkClient.DeviceTypeDetails.Item1));

                var newSerialMode = InvixiumIntegrationParent.ToSdkSerialMode(newConfigurationData.OSDPSerialMode);
                var newSerialModeBaudRate = InvixiumIntegrationParent.ToSdkBaudRate(newConfigurationData.OSDPBaudRate);
                var newParityBit = InvixiumIntegrationParent.ToSdkParityBit(newConfigurationData.OSDPSerialParity);
                var newStopBits = InvixiumIntegrationParent.ToSdkStopBits(newConfigurationData.OSDPStopbits);
                // The last argument is true only when the converted mode equals SerialMode.RS232,
                // and false for every other mode. The four converters run first, so an exception
                // in any of them means the SDK call is never made.
                var updateSerialSettings = sdkClient.UpdateSerialNetworkSettings(newSerialModeBaudRate, newParityBit, newStopBits, (newSerialMode == SerialMode.RS232));

                logger.Write(LogLevel.DEBUG, string.Format(StringTable.ReadString(58430), deviceName, sdkClient.DeviceIpAddress, StringTable.ReadString(59444), sdkClient.DeviceIpAddress, sdkClient.DeviceTypeDetails.Item2, sdkClient.DeviceTypeDetails.Item1));
            }
            catch (Exception exc)
            {
                logger.Write(LogLevel.ERROR, string.Format(StringTable.ReadString(55470), deviceName, sdkClient.DeviceIpAddress, StringTable.ReadString(59444), exc));
            }
        }
        /// <summary>
        /// Returns a pair of dictionaries keyed by ProximitySensorActionOptions values. Both are
        /// filled from the same list, so they hold the same keys in the same order.
        /// </summary>
        private (XmlDictionary<object, string>, XmlDictionary<object, (string, int)>) BuildProximitySensorOptions(InvixiumDeviceSdkConnection sdkClient, DeviceGroupCategoryName deviceCategory, LoggingOracle loggingOracle)
        {
            try
            {
                var otherOptions = new XmlDictionary<object, string>();
                var intOptions = new XmlDictionary<object, (string, int)>();

                var proximitySensorOptions = new List<ProximitySensorActionOptions>();
                // Rosto gets every action except the default one; Titan and TFace get every
                // action; any other category gets two empty dictionaries.
                if (deviceCategory == DeviceGroupCategoryName.Rosto)
                {
                    // Enum.GetValues returns members sorted by their underlying values, so the
                    // resulting list keeps that order after filtering and projection.
                    proximitySensorOptions = ((ProximitySensorActionOptions[])Enum.GetValues(typeof(ProximitySensorActionOptions))).ToList().Where(DelegateCache.Instance.IsProximityActionNotDefault)?.Select(DelegateCache.Instance.ReturnProximityActionA).ToList();
                }
                else if (deviceCategory == DeviceGroupCategoryName.Titan || deviceCategory == DeviceGroupCategoryName.TFace)
                {
                    proximitySensorOptions = ((ProximitySensorActionOptions[])Enum.GetValues(typeof(ProximitySensorActionOptions))).ToList()?.Select(DelegateCache.Instance.ReturnProximityActionB).ToList();
                }
                proximitySensorOptions?.ForEach(p => otherOptions.Add(p, p.GetDescription()));
                // The second entry pairs the description with the member cast to int. For example,
                // a member whose underlying value is 4 becomes (its description, 4).
                proximitySensorOptions?.ForEach(p => intOptions.Add(p, (p.GetDescription(), (int)p)));

                return (otherOptions, intOptions);
            }
            catch (Exception exc)
            {
                loggingOracle.Write(LogLevel.ERROR, string.Format(StringTable.ReadString(58539), deviceName, sdkClient.DeviceIpAddress, StringTable.ReadString(59563), sdkClient.DeviceIpAddress, sdkClient.DeviceTypeDetails.Item2, sdkClient.DeviceTypeDetails.Item1, exc));
            }
            // Reached only after the catch, because the try block returns on success. Fresh empty
            // dictionaries mean callers never receive null.
            return (new XmlDictionary<object, string>(), new XmlDictionary<object, (string, int)>());
        }
        /// <summary>
        /// Follows the same contract as BuildProximitySensorOptions, keyed by
        /// FaceAccessRuleOptions: two dictionaries with matching keys, or two empty ones if
        /// anything throws.
        /// </summary>
        private (XmlDictionary<object, string>, XmlDictionary<object, (string, int)>) BuildFaceAccessRuleOptions(InvixiumDeviceSdkConnection sdkClient, DeviceGroupCategoryName deviceCategory, LoggingOracle loggingOracle)
        {
            try
            {
                var otherOptions = new XmlDictionary<object, string>();
                var intOptions = new XmlDictionary<object, (string, int)>();

                var faceAccessRuleSupportedOptions = new List<FaceAccessRuleOptions>();

                // Each category allows a fixed subset of modes. The order of the result follows
                // the enum declaration, not the order of the conditions.
                if (deviceCategory == DeviceGroupCategoryName.Mycro)
                {
                    faceAccessRuleSupportedOptions = ((FaceAccessRuleOptions[])Enum.GetValues(typeof(FaceAccessRuleOptions))).ToList().Where(DelegateCache.Instance.IsFaceRuleFiltered)?.Select(DelegateCache.Instance.ReturnFaceRuleA).ToList();
                }
                else if (deviceCategory == DeviceGroupCategoryName.Touch3)
                {
                    faceAccessRuleSupportedOptions = ((FaceAccessRuleOptions[])Enum.GetValues(typeof(FaceAccessRuleOptions))).ToList().Where(DelegateCache.Instance.IsFaceRuleNotMatching)?.Select(DelegateCache.Instance.ReturnFaceRuleB).ToList();
                }
                else if (deviceCategory == DeviceGroupCategoryName.Rosto)
                {
                    faceAccessRuleSupportedOptions = ((FaceAccessRuleOptions[])Enum.GetValues(typeof(FaceAccessRuleOptions))).ToList().Where(DelegateCache.Instance.IsFaceRuleAllowed)?.Select(DelegateCache.Instance.SelectFaceRule).ToList();
                }
                else if (deviceCategory == DeviceGroupCategoryName.Titan || deviceCategory == DeviceGroupCategoryName.TFace)
                {
                    faceAccessRuleSupportedOptions = ((FaceAccessRuleOptions[])Enum.GetValues(typeof(FaceAccessRuleOptions))).ToList().Where(DelegateCache.Instance.IsFaceRuleNotExcluded)?.Select(DelegateCache.Instance.SelectFaceRuleAlternate).ToList();
                }
                else
                {
                    // A category not listed above gets an empty list, which yields two empty
                    // dictionaries rather than null.
                    faceAccessRuleSupportedOptions = new List<FaceAccessRuleOptions>();
                }
                faceAccessRuleSupportedOptions?.ForEach(p => otherOptions.Add(p, p.GetDescription()));
                // The description and the number both come from the same member, so the int in
                // each tuple always equals the underlying value of its key.
                faceAccessRuleSupportedOptions?.ForEach(p => intOptions.Add(p, (p.GetDescription(), (int)p)));

                return (otherOptions, intOptions);
            }
            catch (Exception exc)
            {
                // Uses the same message format as the proximity builder's error log. Only the
                // third string-table entry differs, which tells the two failures apart in the log.
                loggingOracle.Write(LogLevel.ERROR, string.Format(StringTable.ReadString(58539), deviceName, sdkClient.DeviceIpAddress, StringTable.ReadString(59668), sdkClient.DeviceIpAddress, sdkClient.DeviceTypeDetails.Item2, sdkClient.DeviceTypeDetails.Item1, exc));
            }
            return (new XmlDictionary<object, string>(), new XmlDictionary<object, (string, int)>());
        }
    }
}
