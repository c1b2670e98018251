/*
 * Reads a biometric device's current configuration over its SDK connection and copies it into the
 * DeviceData of the given system data object. Four rule groups (finger, card, ID and face) each
 * come from a builder that returns a pair: the mapped option list is stored as-is, and the second
 * collection is filtered by a matcher predicate to pick the currently selected rule. The remaining
 * scalar settings are copied straight from the retrieved configuration. Any failure is logged
 * rather than thrown to the caller.
 */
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
		  /// Fills systemData.DeviceData in place and returns nothing. Fields are assigned in order
		  /// inside one try block, so an exception leaves the fields written before it populated
		  /// and the rest unchanged. Finger wait time is clamped to the range 5 to 60: 3 becomes 5,
		  /// 90 becomes 60, and 20 stays 20.
		  /// </summary>
		  public void ResetSystemData(InvixiumSystemData systemData, InvixiumDeviceSdkConnection deviceSdkConnection)
		  {
				try
				{
					 // A single matcher holds the retrieved configuration, which is later read for
					 // the private authentication, wait time, mode, security level and face
					 // settings.
					 var matcher = new BiometricConfigurationMatcher();
					 this.logger.AddToLog(LogLevel.DEBUG, $"{this.deviceName} - Getting Device System Data for device {deviceSdkConnection.DevicePropertyIdentifiers}{StringTable.ReadString(66026)}{deviceSdkConnection.DeviceIpAddress} (type: {deviceSdkConnection.DeviceTypeDetails.Item2} - group: {deviceSdkConnection.DeviceTypeDetails.Item1})");

					 //Biometric Configuration
					 matcher.Configuration = deviceSdkConnection.RetrieveBiometricConfiguration();

					 //Biometric Rules
					 var biometricRules = BuildBiometricRules(deviceSdkConnection, deviceSdkConnection.DeviceTypeDetails.Item2, this.logger);
					 // Item1 of the builder's pair is stored unchanged as the option list. The
					 // selected rule is the Key of the first Item2 entry accepted by the matcher's
					 // first predicate, converted to a string.
					 systemData.DeviceData.MappedBiometricAccessRuleSettingsOptions = biometricRules.Item1;
					 systemData.DeviceData.FingerBiometricAccessRule = biometricRules.Item2.Where(matcher.MatchesConfigurationName1)?.FirstOrDefault().Key?.ToString();

					 //Card Rules
					 var cardRules = BuildCardRules(deviceSdkConnection, deviceSdkConnection.DeviceTypeDetails.Item2, this.logger);
					 systemData.DeviceData.MappedCardAccessRuleSettingsOptions = cardRules.Item1;
					 // Card, ID and face rules follow the same pattern as finger rules, each with
					 // its own matcher predicate (2, 3 and 4).
					 systemData.DeviceData.CardAccessRule = cardRules.Item2.Where(matcher.MatchesConfigurationName2)?.FirstOrDefault().Key?.ToString();

					 //Device Data
					 var deviceData = BuildDeviceData(deviceSdkConnection, deviceSdkConnection.DeviceTypeDetails.Item2, this.logger);
					 systemData.DeviceData.MappedIdAccessRuleSettingsOptions = deviceData.Item1;
					 systemData.DeviceData.IdAccessRule = deviceData.Item2.Where(matcher.MatchesConfigurationName3)?.FirstOrDefault().Key?.ToString();

					 //Face Access Rules
					 var faceAccessRuleOptions = BuildFaceAccessRuleOptions(deviceSdkConnection, deviceSdkConnection.DeviceTypeDetails.Item2, this.logger);
					 systemData.DeviceData.MappedFaceAccessRuleSettingsOptions = faceAccessRuleOptions.Item1;
					 systemData.DeviceData.FaceAccessRule = faceAccessRuleOptions.Item2.Where(matcher.MatchesConfigurationName4)?.FirstOrDefault().Key?.ToString();

					 //Private Authentication
					 systemData.DeviceData.EnablePrivateAuthentication = matcher.Configuration.EnablePrivateAuthentication;

					 //Finger wait time, kept between 5 and 60
					 systemData.DeviceData.BiometricWaitTime = matcher.Configuration.FingerWaitTime >= 5 ? (matcher.Configuration.FingerWaitTime <= 60 ? matcher.Configuration.FingerWaitTime : 60) : 5;

					 //Device Mode
					 systemData.DeviceData.BiometricDeviceMode = (BiometricDeviceModeOptions)matcher.Configuration.DeviceMode;

					 //Verify Security Level
					 systemData.DeviceData.VerifyFingerSecurityLevel = matcher.Configuration.VerifySecurityLevel;

					 //Identify Security Level
					 systemData.DeviceData.IdentifyFingerSecurityLevel = matcher.Configuration.IdentifySecurityLevel;

					 //Spoof Level
					 systemData.DeviceData.SpoofLevel = matcher.Configuration.SpoofLevel;

					 //Disable Biometric Verification
					 systemData.DeviceData.DisableBiometricVerification = matcher.Configuration.DisableBiometricVerification;

					 //Disable Pin Verification
					 systemData.DeviceData.DisablePinVerification = matcher.Configuration.DisablePinVerification;

					 //Disable Identification
					 systemData.DeviceData.DisableIdentification = matcher.Configuration.DisableIdentification;

					 //Face Verification Level
					 systemData.DeviceData.FaceVerificationLevel = matcher.Configuration.FaceVerificationLevel;

					 //Face Identification Level
					 systemData.DeviceData.FaceIdentificationLevel = matcher.Configuration.FaceIdentificationLevel;

					 //Face Authentication Mode
					 systemData.DeviceData.FaceAuthenticationMode = matcher.Configuration.FaceAuthenticationMode;
				}
				catch (Exception ex)
				{
					 // The exception is swallowed here, so callers get no signal of failure apart
					 // from this log entry.
					 this.logger.AddToLog(LogLevel.ERROR, $"{this.deviceName} - An error occured trying to Get System Data for device {deviceSdkConnection.DevicePropertyIdentifiers}{StringTable.ReadString(66026)}{deviceSdkConnection.DeviceIpAddress} (type: {deviceSdkConnection.DeviceTypeDetails.Item2} - group: {deviceSdkConnection.DeviceTypeDetails.Item1}): {ex}");
				}

				// Runs after the try/catch whether or not an error was logged.
				this.logger.AddToLog(LogLevel.DEBUG, $"{this.deviceName} - Getting Device System Data for device {deviceSdkConnection.DevicePropertyIdentifiers}{StringTable.ReadString(66026)}{deviceSdkConnection.DeviceIpAddress} (type: {deviceSdkConnection.DeviceTypeDetails.Item2} - group: {deviceSdkConnection.DeviceTypeDetails.Item1})");
		  }
	 }
}
