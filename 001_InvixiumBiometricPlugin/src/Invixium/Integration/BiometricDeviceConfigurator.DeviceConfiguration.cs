/*
 * Builds per-category ID access rule option dictionaries and runs configuration steps against a
 * device connection. Each public method wraps its steps in one try block. An exception from an
 * earlier step therefore skips the later ones and is logged with a message code for that
 * operation; it is never rethrown to the caller. Media upload and template sending only write a
 * debug log entry. The reset path logs first and returns early for child-device refreshes.
 * Otherwise it takes the OSDP key from the parent control module of the associated doors, then
 * runs a final apply step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using IR.Integration.Util;
using IR.Integriti.Common;
using IR.Integriti.DbObjects;
using IR.Logging;
using InvixiumBiometricPlugin;
using InvixiumBiometricPlugin.Models;
using InvixiumBiometricPlugin.Codes;

namespace Invixium.Integration
{
    internal partial class BiometricDeviceConfigurator : IDeviceDataSynchronizer
    {
        /// <summary>
        /// Returns two dictionaries keyed by the same ID access rule values. The first maps each
        /// rule to its Description attribute text with whitespace removed. The second maps it to
        /// that text paired with the fixed number 30. The category decides which filter and
        /// projection from DelegateCache.Instance run over the full list of enum values. Titan and
        /// TFace use a projection with no filter, and any other category ends with two empty
        /// dictionaries.
        /// </summary>
        protected (XmlDictionary<object, string>, XmlDictionary<object, (string, int)>) BuildDeviceData(
            global::InvixiumBiometricPlugin.Models.InvixiumDeviceSdkConnection deviceSdkConnection,
            global::InvixiumBiometricPlugin.Models.DeviceGroupCategoryName categoryName,
            LoggingOracle loggingOracle)
        {
            try
            {
                // @formatter:off
                XmlDictionary<object, string> optionNames = new XmlDictionary<object, string>();
                XmlDictionary<object, (string, int)> optionValues = new XmlDictionary<object, (string, int)>();

                List<IdAccessRuleOptions> idAccessRules = new List<IdAccessRuleOptions>();

        #region RuleOptions
                // This is the default ID Access rules for controller
                if (categoryName == DeviceGroupCategoryName.Mycro)
                    idAccessRules = Enum.GetValues(typeof(IdAccessRuleOptions)).Cast<IdAccessRuleOptions>().ToList().Where(DelegateCache.Instance.IsIdRuleAllowed).Select(DelegateCache.Instance.SelectIdRule).ToList();

                // TouchClaim - CLAIM3 specifc rules
                else if (categoryName == DeviceGroupCategoryName.Touch3)
                    idAccessRules = Enum.GetValues(typeof(IdAccessRuleOptions)).Cast<IdAccessRuleOptions>().ToList().Where(DelegateCache.Instance.IsIdRuleNotExcluded).Select(DelegateCache.Instance.SelectIdRuleAlternate).ToList();

                else if (categoryName == DeviceGroupCategoryName.Rosto)
                    idAccessRules = Enum.GetValues(typeof(IdAccessRuleOptions)).Cast<IdAccessRuleOptions>().ToList().Where(DelegateCache.Instance.IsIdRuleNotDisabled).Select(DelegateCache.Instance.SelectIdRuleSecond).ToList();
                else if (categoryName == DeviceGroupCategoryName.Titan || categoryName == DeviceGroupCategoryName.TFace)
                    idAccessRules = Enum.GetValues(typeof(IdAccessRuleOptions)).Cast<IdAccessRuleOptions>().ToList().Select(DelegateCache.Instance.SelectIdRuleThird).ToList();
                else
                    idAccessRules = new List<IdAccessRuleOptions>();

                // Both loops walk the same list in the same order, so the two dictionaries hold
                // identical keys. The pattern \s+ strips every run of whitespace, so a description
                // written as "Card Or Pin" would be stored as "CardOrPin".
                idAccessRules?.ForEach(idAccessState =>
                {
                    string v = Regex.Replace(idAccessState.GetDescription<DescriptionAttribute>().Description, @"\s+", "");
                    optionNames.Add(idAccessState, v);
                });
                idAccessRules?.ForEach(idAccessState =>
                {
                    var v = (Regex.Replace(idAccessState.GetDescription<DescriptionAttribute>().Description, @"\s+", ""), 30);
                    optionValues.Add(idAccessState, v);
                });
        #endregion RuleOptions
                // @formatter:on

                return (optionNames, optionValues);
            }
            catch (Exception e)
            {
                // The log uses the device type name pair.
                loggingOracle.Log(LogLevel.ERROR, string.Format(Code.Message.FunctionError__, deviceName, deviceSdkConnection.DeviceTypeName, Code.Message.GetConfigData, $"{deviceSdkConnection.DeviceIpAddress} {deviceSdkConnection.DeviceTypeDetails.Item2} {deviceSdkConnection.DeviceTypeDetails.Item1} {e}"));
            }
            // Reached only after the catch has logged. Any partly filled dictionaries are dropped,
            // and the caller gets two empty ones instead of an exception. A failure therefore
            // looks like a category with no rules, except in the error log.
            return (new XmlDictionary<object, string>(), new XmlDictionary<object, (string, int)>());
        }
        /// <summary>
        /// Runs three steps in a fixed order on the same connection and configuration. forceApply
        /// reaches only the second step. If the first step throws, neither of the later ones runs,
        /// and the error is logged rather than passed on.
        /// </summary>
        public void ApplyDeviceConfiguration(
            global::InvixiumBiometricPlugin.Models.InvixiumDeviceSdkConnection deviceSdkConnection,
            InvixiumDeviceConfigurationData deviceConfiguration,
            bool forceApply = false)
        {
            try
            {
                // Set Device Identifier
                CheckDeviceConnection(deviceSdkConnection, deviceConfiguration);
                
                // Set OSDP (Secure Channel-SC) Properties
                LogDeviceConnection(deviceSdkConnection, deviceConfiguration, forceApply);
                
                // Set General Device Options
                CheckDeviceSettings(deviceSdkConnection, deviceConfiguration);
            }
            catch (Exception e)
            {
                logger.Log(LogLevel.ERROR, string.Format(Code.Message.FunctionError__, deviceName, deviceSdkConnection.DeviceTypeName, Code.Message.SetDeviceOffline, e));
            }
        }

        public void SaveConfiguration(
            InvixiumBiometricPlugin.Models.InvixiumDeviceSdkConnection deviceSdkConnection, InvixiumDeviceConfigurationData deviceConfiguration)
        {
            try
            {
                // If the media folder does not exist, nothing is uploaded and nothing is logged,
                // so a wrong path shows no trace.
                if (Directory.Exists(deviceConfiguration.MediaFileFullPath))
                {
                    // The switch has only a default branch, so every device type reaches
                    // UploadMediaFiles. The banner message is passed along, but UploadMediaFiles
                    // writes only the folder to its debug entry.
                    switch (deviceSdkConnection.DeviceTypeDetails.Item2)
                    {
                        // @formatter:off
                        default:
                            UploadMediaFiles(deviceSdkConnection, deviceConfiguration.MediaFileFullPath, deviceConfiguration.BannerMessage);
                            break;
                        // @formatter:on
                    }
                }
            }
            catch (Exception e)
            {
                logger.Log(LogLevel.ERROR, string.Format(Code.Message.FunctionError__, deviceName, deviceSdkConnection.DeviceTypeName, Code.Message.SetCardMediaMsg, e));
            }
        }

        public void PushDeviceConfiguration(InvixiumBiometricPlugin.Models.InvixiumDeviceSdkConnection deviceSdkConnection, InvixiumDeviceConfigurationData deviceConfiguration)
        {
            try
            {
                // SendTemplateToDevice as shown only writes a debug entry and returns false. The
                // catch therefore handles only failures raised while reading the template or
                // writing that log entry.
                bool result = SendTemplateToDevice(deviceSdkConnection, deviceConfiguration.Template);
            }
            catch (Exception e)
            {
                logger.Log(LogLevel.ERROR, string.Format(Code.Message.FunctionError__, deviceName, deviceSdkConnection.DeviceTypeName, Code.Message.SetTemplate, e));
            }
        }
        
        
        /// <summary>
        /// The SDK has no command for uploading media files or a banner, so nothing is sent.
        /// </summary>
        private void UploadMediaFiles(InvixiumBiometricPlugin.Models.InvixiumDeviceSdkConnection deviceSdkConnection, string mediaFolder, string bannerMessage)
        {
            logger.Log(LogLevel.DEBUG, $"{deviceName}: Device {deviceSdkConnection.DeviceTypeName} ({deviceSdkConnection.DeviceIpAddress}) media in {mediaFolder} not sent, the SDK has no command for it.");
        }

        /// <summary>
        /// The SDK has no command for sending a template, so nothing is sent and false is returned.
        /// </summary>
        private bool SendTemplateToDevice(InvixiumBiometricPlugin.Models.InvixiumDeviceSdkConnection deviceSdkConnection, string template)
        {
            logger.Log(LogLevel.DEBUG, $"{deviceName}: Device {deviceSdkConnection.DeviceTypeName} ({deviceSdkConnection.DeviceIpAddress}) template not sent, the SDK has no command for it.");
            return false;
        }

        public void ReadDeviceConfiguration(InvixiumBiometricPlugin.Models.InvixiumDeviceSdkConnection deviceSdkConnection, InvixiumDeviceConfigurationData deviceConfiguration)
        {
            // The second step runs only if the first one returns without throwing. An exception
            // from either step is logged under the Register message code.
            try
            {
                //Register Device To Service
                ApplyWiegandConfiguration(deviceSdkConnection, deviceConfiguration);

                // Register Device To Controller
                ApplyWiegandSettings(deviceSdkConnection, deviceConfiguration);
            }
            catch (Exception e)
            {
                logger.Log(LogLevel.ERROR, string.Format(Code.Message.FunctionError__, deviceName, deviceSdkConnection.DeviceTypeName, Code.Message.Register, e));
            }
        }

        /// <summary>
        /// Refreshing child devices ends after logging. Otherwise, with associated doors, secure
        /// channel mode follows the parent controller; with none, the OSDP device is configured
        /// with no key.
        /// </summary>
        public void ResetDeviceConfiguration(InvixiumBiometricPlugin.Models.InvixiumDeviceSdkConnection deviceSdkConnection, InvixiumDeviceConfigurationData deviceConfiguration)
        {
            try
            {
                // This log call comes before the early return, so refresh operations are still
                // recorded. The operation count falls back to 0 when IsAny reports that the
                // client-friendly list has no items.
                LogProcessor.Log(logger,
                    LogLevel.DEBUG,
                    string.Format(
                        Code.Message.FunctionError__,
                        deviceName,
                        deviceSdkConnection.DeviceTypeName,
                        Code.Message.OperationName,
                        deviceSdkConnection.ConnectionTypes,
                        deviceSdkConnection.SDKOperationName.GetDescription(),
                        deviceSdkConnection.SdkOperationNameListClientFriendly.IsAny() ? deviceSdkConnection.SdkOperationNameListClientFriendly.Count : 0,
                        string.Join(",", deviceConfiguration.AssociatedEntityIds).GetDescription(), deviceSdkConnection.DeviceTypeDetails));

                // Return as soon as we have refreshed the child devices attached to the controllers OSDP bus - nothing else to process
                if (SDKOperationNames.RefreshChildDevices == deviceSdkConnection.SDKOperationName)
                    return;

                // Set OSDP (SC) Secure Channel Mode Based On Child Devices
                if (deviceConfiguration.AssociatedEntityIds.IsAny())
                {
                    // The lookup is tried first. The API is only queried when it yields no module,
                    // which saves opening a session in the common case.
                    ControlModule controlModule = FindControlModuleForDoor(deviceConfiguration.AssociatedEntityIds);

                    // Get device from integriti access it's parent controller
                    if (controlModule == null)
                    // @formatter:off
                    {
                        // The session is disposed by the using block as soon as the module has
                        // been read, even if GetObject throws.
                        using (IR.Integriti.Common.IApiSession apiSession = ApiSessionFactory.Create(PluginContext.Instance.ApiConnectionSettings))
                        {
                            // Only the first associated door is read. Its ModuleAddress is
                            // narrowed to ushort and combined with EntityType.ControlModule and 1u
                            // to form the control module's object id. Every other associated door
                            // is assumed to sit on the same module.
                            var controlModuleId = Transform.BuildObjectId((ushort)apiSession.GetObject<Door>(deviceConfiguration.AssociatedEntityIds.First()).ModuleAddress, EntityType.ControlModule, 1u);
                            controlModule = apiSession.GetObject<ControlModule>(controlModuleId);
                        }
                    }
                    // @formatter:on

                    LogProcessor.Log(logger,
                        LogLevel.DEBUG,
                        string.Format(
                           Code.Message.FunctionError__,
                            deviceName,
                            deviceSdkConnection.DeviceTypeName,
                            Code.Message.OperationName,
                            deviceSdkConnection.ConnectionTypes,
                            deviceSdkConnection.SDKOperationName.GetDescription(),
                            deviceSdkConnection.SdkOperationNameListClientFriendly.IsAny() ? deviceSdkConnection.SdkOperationNameListClientFriendly.Count : 0,
                            string.Join(",", deviceConfiguration.AssociatedEntityIds).GetDescription(),
                            deviceSdkConnection.DeviceTypeDetails,
                            controlModule?.EncryptionMode,
                            string.IsNullOrEmpty(controlModule?.EncryptionProtocolKey)));

                    // Because && binds tighter than ||, this holds when the module exists and
                    // either encryption is Disabled, or it is Enabled with a non-empty key. A null
                    // module, Enabled with no key, or any other mode takes the warning branch
                    // instead.
                    if (controlModule != null && (controlModule.EncryptionMode == OSDPCryptMode.Disabled || controlModule.EncryptionMode == OSDPCryptMode.Enabled && !string.IsNullOrEmpty(controlModule.EncryptionProtocolKey)))
                    {
                        ConfigureSerialPort(deviceSdkConnection, deviceConfiguration);
                        // The serial port is configured before the OSDP device. When encryption is
                        // Disabled the key passed here may be null or empty.
                        ConfigureOsdpDevice(deviceSdkConnection, deviceConfiguration, controlModule.EncryptionProtocolKey); 
                    }
                    else
                        logger.Log(LogLevel.WARNING, Code.Message.ENCRYPTION_MODE_GT_ONE_USING_SAME_KEY + controlModule?.EncryptionMode + Code.Message.PLEASE_REFER_TO_SDK_DOCUMENTATION);
                }
                else
                    ConfigureOsdpDevice(deviceSdkConnection, deviceConfiguration, null);
                    

                // Runs after every branch above, including the warning branch where no OSDP setup
                // happened. It is skipped only by the early refresh return or by an exception.
                bool apiResponse = TryApplyDeviceConfiguration(deviceSdkConnection, deviceConfiguration);
            }
            catch (Exception e)
            {
                logger.Log(LogLevel.ERROR, string.Format(Code.Message.FunctionError__, deviceName, deviceSdkConnection.DeviceTypeName, Code.Message.OperationName, e));
            }
        }
        
    }
}
