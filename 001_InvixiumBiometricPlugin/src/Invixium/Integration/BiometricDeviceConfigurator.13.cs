using IR.Integration.Util;
using IR.Logging;
using JalviTix.Business.SDK.Data;
using InvixiumBiometricPlugin;
using InvixiumBiometricPlugin.Models;
using System;
using System.Linq;

namespace Invixium.Integration
{
	 internal partial class BiometricDeviceConfigurator : IDeviceDataSynchronizer
	 {
		  /// <summary>
		  /// Fills systemData's config record from the reader connection: four rule lists each get
		  /// their options plus a default picked by the matcher, then scalar settings are copied.
		  /// Any exception is logged and swallowed, so fields set before the failure stay set and
		  /// the rest keep their prior values.
		  /// </summary>
		  public void ResetSystemData(InvixiumSystemData systemData, InvixiumDeviceSdkConnection deviceSdkConnection)
		  {
				// Everything, including the first log line, sits inside the try so that a fault
				// while reading the connection is logged instead of escaping to the caller.
				try
				{
					 // The matcher must hold the connection's configuration before any
					 // MatchesConfigurationName call, because every default pick and every copied
					 // setting below reads matcher.Configuration.
					 var matcher = new BiometricConfigurationMatcher();
					 this.logger.AddToLog(LogLevel.DEBUG, $"{this.deviceName} - Getting Device System Data for device {deviceSdkConnection.BasicDevicePropertyIdentifiers}{StringTable.ReadString(66026)}{deviceSdkConnection.DeviceIpAddress} (type: {deviceSdkConnection.DeviceGroupCategoryNameWithName.Item2} - group: {deviceSdkConnection.DeviceGroupCategoryNameWithName.Item1})");

					 //Biometric Configuration
					 matcher.Configuration = deviceSdkConnection.BiometricConfigurationObject;

					 //Biometric Rules
					 var biometricRules = BuildBiometricRules(deviceSdkConnection, deviceSdkConnection.DeviceGroupCategoryNameWithName.Item2, this.logger);
					 systemData.deviceConfigSchemaSetting.Value.BiometricRuleOptions = biometricRules.Item1;
					 // The default is the key of the first pair the matcher accepts. The ?. after
					 // Where never triggers, since Where returns a sequence. If nothing matches,
					 // FirstOrDefault yields a default pair and Key?.ToString() gives null rather
					 // than throwing, provided the key type is a reference type.
					 systemData.deviceConfigSchemaSetting.Value.BiometricRule = biometricRules.Item2.Where(matcher.MatchesConfigurationName1)?.FirstOrDefault().Key?.ToString();

					 //Card Rules
					 var cardRules = BuildCardRules(deviceSdkConnection, deviceSdkConnection.DeviceGroupCategoryNameWithName.Item2, this.logger);
					 systemData.deviceConfigSchemaSetting.Value.CardRuleOptions = cardRules.Item1;
					 systemData.deviceConfigSchemaSetting.Value.CardRule = cardRules.Item2.Where(matcher.MatchesConfigurationName2)?.FirstOrDefault().Key?.ToString();

					 //Device Data
					 var deviceData = BuildDeviceData(deviceSdkConnection, deviceSdkConnection.DeviceGroupCategoryNameWithName.Item2, this.logger);
					 systemData.deviceConfigSchemaSetting.Value.DeviceDataOptions = deviceData.Item1;
					 systemData.deviceConfigSchemaSetting.Value.DeviceData = deviceData.Item2.Where(matcher.MatchesConfigurationName3)?.FirstOrDefault().Key?.ToString();

					 //Face Access Rules
					 var faceAccessRuleOptions = BuildFaceAccessRuleOptions(deviceSdkConnection, deviceSdkConnection.DeviceGroupCategoryNameWithName.Item2, this.logger);
					 systemData.deviceConfigSchemaSetting.Value.FaceAccessRuleOptions = faceAccessRuleOptions.Item1;
					 systemData.deviceConfigSchemaSetting.Value.FaceAccessRule = faceAccessRuleOptions.Item2.Where(matcher.MatchesConfigurationName4)?.FirstOrDefault().Key?.ToString();

					 //Enable Flash Writing
					 systemData.deviceConfigSchemaSetting.Value.EnableFlashWriting = matcher.Configuration.EnableFlashWriting;

					 //Timeout, kept between 5 and 60
					 systemData.deviceConfigSchemaSetting.Value.TimeoutSeconds = matcher.Configuration.TimeoutSeconds >= 5 ? (matcher.Configuration.TimeoutSeconds <= 60 ? matcher.Configuration.TimeoutSeconds : 60) : 5;

					 //Device Mode
					 systemData.deviceConfigSchemaSetting.Value.DeviceMode = matcher.Configuration.DeviceMode;

					 //Device Threshold Matching Level
					 systemData.deviceConfigSchemaSetting.Value.DeviceThresholdMatchingLevel = matcher.Configuration.DeviceThresholdMatchingLevel;

					 //FAR Setting
					 systemData.deviceConfigSchemaSetting.Value.FarSetting = matcher.Configuration.FarSetting;

					 //Spoof Detection Level
					 systemData.deviceConfigSchemaSetting.Value.SpoofDetectionLevel = matcher.Configuration.SpoofDetectionLevel;

					 //Perform Deduplication
					 systemData.deviceConfigSchemaSetting.Value.PerformDeduplication = matcher.Configuration.PerformDeduplication;

					 //Use Fail Open On Network
					 systemData.deviceConfigSchemaSetting.Value.UseFailOpenOnNetwork = matcher.Configuration.UseFailOpenOnNetwork;

					 //Demo Mode
					 systemData.deviceConfigSchemaSetting.Value.DemoMode = matcher.Configuration.DemoMode;

					 //Face Security Level
					 systemData.deviceConfigSchemaSetting.Value.FaceSecurityLevel = matcher.Configuration.FaceSecurityLevel;

					 //Inner Face Security Level
					 systemData.deviceConfigSchemaSetting.Value.InnerFaceSecurityLevel = matcher.Configuration.InnerFaceSecurityLevel;

					 //Face Authentication Mode
					 systemData.deviceConfigSchemaSetting.Value.FaceAuthenticationMode = matcher.Configuration.FaceAuthenticationMode;
				}
				catch (Exception ex)
				{
					 // The whole exception, including its stack trace, goes into the log through
					 // its ToString form.
					 this.logger.AddToLog(LogLevel.ERROR, $"{this.deviceName} - An error occured trying to Get System Data for device {deviceSdkConnection.BasicDevicePropertyIdentifiers}{StringTable.ReadString(66026)}{deviceSdkConnection.DeviceIpAddress} (type: {deviceSdkConnection.DeviceGroupCategoryNameWithName.Item2} - group: {deviceSdkConnection.DeviceGroupCategoryNameWithName.Item1}): {ex}");
				}

				// Runs on both success and failure paths, after the catch, so every call ends with
				// this entry.
				this.logger.AddToLog(LogLevel.DEBUG, $"{this.deviceName} - Getting Device System Data for device {deviceSdkConnection.BasicDevicePropertyIdentifiers}{StringTable.ReadString(66026)}{deviceSdkConnection.DeviceIpAddress} (type: {deviceSdkConnection.DeviceGroupCategoryNameWithName.Item2} - group: {deviceSdkConnection.DeviceGroupCategoryNameWithName.Item1})");
		  }
	 }
}
