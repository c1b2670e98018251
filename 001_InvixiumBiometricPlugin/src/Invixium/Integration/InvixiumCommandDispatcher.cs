/*
 * Runs a command against an Invixium biometric terminal over its SDK connection, choosing the
 * operation by command type. ExecuteCommand deserializes the device's stored SystemData and picks
 * the branch for the command type. Every branch except the firmware upgrade hands a lambda to
 * PerformActionOnDevice, which builds a connection, fills its properties from the stored
 * configuration, runs the lambda and disposes the connection. Configuration pushes and restores
 * then call SaveDeviceState, which reads the device's settings back and saves them to the
 * integrated device record through an API session. Failures inside a lambda are logged in detail
 * and rethrown as a translated exception, and success is reported as true.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Xml.Serialization;
using IR.Integration.Util;
using IR.Integriti.Common;
using IR.Integriti.DbObjects;
using IR.Integriti.Integration.Interface;
using static IR.Integriti.Integration.Interface.InterfaceTypes;
using IR.Logging;
using IR.Util;
using IntegritiSDK;
using InvixiumBiometricPlugin;
using InvixiumBiometricPlugin.Commands.DeviceCommands;
using InvixiumBiometricPlugin.Models;
using InvixiumBiometricPlugin.Models.BiometricsSDK;

namespace Invixium.Integration
{
   /// <summary>
   /// The functionality of the Invixium biometric device is due to go here.
   /// </summary>
   internal class InvixiumCommandDispatcher
   {
       /// <summary>
       /// Executes an intercommunication command to the Invixium biometric device
       /// </summary>
       public static bool ExecuteCommand(DeviceInfo deviceInfo, InvixiumCommandType commandType, BaseCommand command, IIntegrationSummary integrationSummary)
       {
          // Logging is initialised on every call with the plug-in's required version and the
          // summary's logger, before any command runs.
          ExceptionLoggingHelper.Initialise(InvixiumBiometricPluginDescription.REQUIRED_VERSION_NUMBER, integrationSummary.Logger, false);
          // SystemData is deserialized here for every command type, so unreadable data throws
          // before any branch runs; only the firmware upgrade branch uses this copy.
          var configurationData = SerializeHelper.DeserializeItem<InvixiumSystemData>(deviceInfo.SystemData).DeviceData;
          // The plugin name comes from casting the summary to IPluginDescription, so the object
          // passed in must also implement that interface or the cast throws.
          LoggingOracle logger = new LoggingOracle(integrationSummary.LogWriter, InvixiumBiometricPluginDescription.REQUIRED_VERSION_NUMBER, ((IPluginDescription)integrationSummary).PluginName);

          // Every handled case returns true, so failures reach the caller as exceptions rather
          // than as false; an unlisted type falls to the default branch, which throws.
          switch (commandType)
          {
             case InvixiumCommandType.DeleteAllLogs:
                logger.IntegratedDeviceDebug(deviceInfo, commandType.ToString(), "");
                // The lambda runs inside PerformActionOnDevice, which owns and disposes the
                // connection; a null connection makes the lambda return silently, and the command
                // still reports true.
                PerformActionOnDevice(logger, deviceInfo, (sdkConnection) =>
                {
                   try
                   {
                      if (sdkConnection == null)
                         return;

                      sdkConnection.DeleteAllTransactionLogs();
                   }
                   catch (Exception exp)
                   {
                      logger.LogDebugInformation("Plugin Core: InvixiumPluginCore - SendCommand Delete all logs exception", exp);
                      // The original exception goes only to the debug log; the caller receives a
                      // new exception carrying just the translated message, with no inner
                      // exception attached.
                      throw new Exception(LanguageHelper.Translate("GetPayload - Failed to execute - DeleteAllLogs Command"));
                   }
                });
                return true;

             case InvixiumCommandType.RebootDevice:
                logger.IntegratedDeviceDebug(deviceInfo, commandType.ToString(), "");
                PerformActionOnDevice(logger, deviceInfo, (sdkConnection) =>
                {
                   try
                   {
                      if (sdkConnection == null)
                         return;

                      // Nothing here waits for the device to restart; once this call returns, the
                      // connection is disposed and true is returned.
                      sdkConnection.RebootDeviceGracefully();
                   }
                   catch (Exception exp)
                   {
                      logger.LogDebugInformation("Plugin Core: InvixiumPluginCore - SendCommand Restart Device exception", exp);
                      throw new Exception(LanguageHelper.Translate("GetPayload - Failed to execute - RebootDevice Command"));
                   }
                });
                return true;

             case InvixiumCommandType.SetTime:
                // The command must be a BiometricTimeCommandData, because the as-cast yields null
                // for any other type.
                var timeCommand = command as BiometricTimeCommandData;

                // When ForceTimeFromIntegriti is set, the server's local time at dispatch, taken
                // before connecting, replaces RequiredTime; for example, a request for 09:00 sent
                // at 10:15 with the flag set pushes 10:15.
                DateTime commandTime = timeCommand.ForceTimeFromIntegriti ? DateTime.Now : timeCommand.RequiredTime;

                logger.IntegratedDeviceDebug(deviceInfo, commandType.ToString(), string.Format("SetTime - {0}, Timezone: {1}", commandTime, timeCommand.TimeZone));
                PerformActionOnDevice(logger, deviceInfo, (sdkConnection) =>
                {
                   const string missingTimeZoneMessage = "SetTime - No timezone has been selected for the device";

                   try
                   {
                      // A time zone of zero means none was chosen; the check runs before the
                      // connection null test, so it fails even when no connection is available.
                      if (timeCommand.TimeZone == 0)
                         throw new ArgumentException(missingTimeZoneMessage);

                      // Time zone names are looked up by the number's decimal text, so TimeZone 12
                      // looks up key "12"; the resulting name, not the number, is what the device
                      // receives.
                      string timeZoneName = IntegritiSDKHelper.Instance.GetTimeZoneNames()[string.Format("{0}", timeCommand.TimeZone)];
                      logger.Write(LogLevel.Debug, string.Format("{0}: {1} - ({2}) SetTime - {3}, Timezone: {4} ({5})",
                                                                 "Plugin Core",
                                                                 "InvixiumPluginCore",
                                                                 commandType.ToString(),
                                                                 commandTime,
                                                                 timeCommand.TimeZone,
                                                                 timeZoneName));

                      if (sdkConnection != null)
                      {
                         // Date, time and zone name travel together in one Clock object, which is
                         // stored in a single call.
                         Clock clock = new Clock();
                         clock.DateTime = commandTime;
                         clock.TimeZone = timeZoneName;
                         sdkConnection.StoreClockSettings(clock);
                      }
                   }
                   catch (Exception exp)
                   {
                      logger.LogDebugInformation("Plugin Core: InvixiumPluginCore - SendCommand - SetTime Exception", exp);
                      // The catch tells the two failures apart by message text: the zero-zone
                      // ArgumentException maps to the specific translated message, and anything
                      // else, such as a lookup or device error, maps to the generic one. Both the
                      // throw and this check use the same constant, so they stay in step.
                      if (exp.Message.Contains(missingTimeZoneMessage))
                         throw new Exception(LanguageHelper.Translate("SendCommand - Failed to execute - SetTime Command - No timezone selected"));

                      throw new Exception(LanguageHelper.Translate("SendCommand - Failed to execute - SetTime Command"));
                   }
                });
                return true;

             case InvixiumCommandType.FullFactoryReset:
                logger.IntegratedDeviceDebug(deviceInfo, commandType.ToString(), "");
                PerformActionOnDevice(logger, deviceInfo, (sdkConnection) =>
                {
                   try
                   {
                      if (sdkConnection == null)
                         return;

                      // FactoryReset is called without SaveDeviceState, so the stored SystemData
                      // is not refreshed after the reset.
                      sdkConnection.FactoryReset();
                   }
                   catch (Exception exp)
                   {
                      logger.LogDebugInformation("Plugin Core: InvixiumPluginCore - SendCommand - Factory Reset", exp);
                      throw new Exception(LanguageHelper.Translate("SendCommand - Failed to execute - FullFactoryReset Command"));
                   }
                });
                return true;

             case InvixiumCommandType.DeleteAllUsers:
                logger.IntegratedDeviceDebug(deviceInfo, commandType.ToString(), "");
                PerformActionOnDevice(logger, deviceInfo, (sdkConnection) =>
                {
                   try
                   {
                      if (sdkConnection == null)
                         return;

                      sdkConnection.DeleteAllUserFromDevice();
                   }
                   catch (Exception exp)
                   {
                      logger.LogDebugInformation("Plugin Core: InvixiumPluginCore - SendCommand - DeleteAllUsers Exception", exp);
                      throw new Exception(LanguageHelper.Translate("SendCommand - Failed to execute - DeleteAllUsers Command"));
                   }
                });
                return true;

             case InvixiumCommandType.PushConfiguration:
                logger.IntegratedDeviceDebug(deviceInfo, commandType.ToString(), "");
                PerformActionOnDevice(logger, deviceInfo, (sdkConnection) =>
                {
                   try
                   {
                      // SystemData is deserialized again inside the action, so the configuration
                      // pushed is the stored one, not anything carried in the command argument.
                      var deviceConfiguration = SerializeHelper.DeserializeItem<InvixiumSystemData>(deviceInfo.SystemData).DeviceData;
                      logger.Write(LogLevel.Debug, string.Format("{0}: {1} - PushConfiguration - {2} push configuration to device.",
                                                                 "Plugin Core",
                                                                 "InvixiumPluginCore",
                                                                 IntegritiSDKHelper.Instance.CurrentIntegritiUsername));

                      // The handler is chosen by the second element of the connection's
                      // DeviceTypeDetails tuple and writes the stored configuration to the device
                      // through that same connection.
                      DeviceGroupHandlerFactory.CreateHandler(logger, sdkConnection.DeviceTypeDetails.Item2).ApplyConfiguration(sdkConnection, deviceConfiguration);
                      // Reading back after the push brings the stored SystemData in line with the
                      // device; SaveDeviceState logs and swallows its own errors, so a failed save
                      // still leaves the command reporting true.
                      SaveDeviceState(deviceInfo, sdkConnection, logger);
                   }
                   catch (Exception exp)
                   {
                      logger.LogDebugInformation("Plugin Core: InvixiumPluginCore - SendCommand - PushConfiguration Exception", exp);
                      throw new Exception(LanguageHelper.Translate("SendCommand - Failed to execute - PushConfiguration Command"));
                   }
                });
                return true;

             case InvixiumCommandType.PushEnableTenetConfiguration:
                var enableTenetCommand = command as BiometricDeviceTelnetEnableCommandData;
                logger.IntegratedDeviceDebug(deviceInfo, commandType.ToString(), "");
                PerformActionOnDevice(logger, deviceInfo, (sdkConnection) =>
                {
                   try
                   {
                      var deviceConfiguration = SerializeHelper.DeserializeItem<InvixiumSystemData>(deviceInfo.SystemData).DeviceData;
                      // Only the EnableTelnet flag from the command is sent to the device.
                      var success = sdkConnection.EnableTelnetSettings(enableTenetCommand.EnableTelnet);
                   }
                   catch (Exception exp)
                   {
                      logger.LogDebugInformation("Plugin Core: InvixiumPluginCore - SendCommand - PushEnableTenetConfiguration Exception", exp);
                      throw new Exception(LanguageHelper.Translate("SendCommand - Failed to execute - PushEnableTenetConfiguration Command"));
                   }
                });
                return true;

             case InvixiumCommandType.DownloadDeviceLogs:
                var logCommand = command as BiometricDeviceDownloadDeviceLogsCommandData;
                logger.IntegratedDeviceDebug(deviceInfo, commandType.ToString(), "");
                PerformActionOnDevice(logger, deviceInfo, (sdkConnection) =>
                {
                   try
                   {
                      var deviceConfiguration = SerializeHelper.DeserializeItem<InvixiumSystemData>(deviceInfo.SystemData).DeviceData;

                      // The path given in the command takes priority. Otherwise the configured
                      // download path is used. If neither directory exists, only a warning is
                      // logged and the command still returns true.
                      if (Directory.Exists(logCommand.SpecificDownloadFilePath))
                      {
                         sdkConnection.DownloadDeviceLogs(logCommand.SpecificDownloadFilePath,
                                                         deviceConfiguration.DeviceName);
                      }
                      else if (Directory.Exists(deviceConfiguration.FolderPathToDownloadDeviceLogs))
                      {
                         sdkConnection.DownloadDeviceLogs(deviceConfiguration.FolderPathToDownloadDeviceLogs, deviceConfiguration.DeviceName);
                      }
                      else
                      {
                         logger.Write(LogLevel.Warning, "Plugin Core: InvixiumPluginCore - DownloadDeviceLogs - Download directory is missing");
                      }
                   }
                   catch (Exception exp)
                   {
                      logger.LogDebugInformation("Plugin Core: InvixiumPluginCore - SendCommand - DownloadDeviceLogs Exception", exp);
                      throw new Exception(LanguageHelper.Translate("SendCommand - Failed to execute - DownloadDeviceLogs Command"));
                   }
                });
                return true;

             case InvixiumCommandType.UpgradeFirmware:
                var iCommand = command as BiometricDeviceUpgradeFirmwareCommandData;
                logger.IntegratedDeviceDebug(deviceInfo, commandType.ToString(), "");

                // Firmware files are copied through the shared integration parent instance, using
                // the configuration read at the top; this branch opens no device connection of its
                // own.
                InvixiumIntegrationParent.GetInstance().DoCopyFirmwareFiles(configurationData, iCommand.FirmwareFilePath);

                // The calling thread blocks synchronously for 110 seconds after the copy, and then
                // true is returned.
                Task.Delay(TimeSpan.FromSeconds(110)).Wait();

                return true;

             case InvixiumCommandType.RestoreDeviceConfigurationToDefault:
                var restoreCommand = command as BiometricDeviceRestoreToDefaultConfigurationCommandData;
                logger.IntegratedDeviceDebug(deviceInfo, commandType.ToString(), "");
                PerformActionOnDevice(logger, deviceInfo, (sdkConnection) =>
                {
                   try
                   {
                      var deviceConfiguration = SerializeHelper.DeserializeItem<InvixiumSystemData>(deviceInfo.SystemData).DeviceData;

                      // ResetAll runs all thirteen restore calls in the same order the individual
                      // flags below use, and the other flags are ignored.
                      if (restoreCommand.ResetAll)
                      {
                         sdkConnection.RestoreEthernetNetworkSettings();
                         sdkConnection.RestoreSerialNetworkSettings();
                         sdkConnection.FactoryResetExceptNetwork();
                         sdkConnection.RestoreToFullFactoryDefaults();
                         sdkConnection.RestoreAccessControlDefaultSetting();
                         sdkConnection.RestoreBiometricConfiguration();
                         sdkConnection.RestoreInputWiegandCardFormats();
                         sdkConnection.RestoreOutputWiegandCardFormats();
                         sdkConnection.RestoreSmartCardDefaultSetting();
                         sdkConnection.RestoreDisplayMenuSettings();
                         sdkConnection.RestoreHolidayDefaultSetting();
                         sdkConnection.RestoreScheduleDefaultSetting();
                         sdkConnection.RestoreTimeZoneDefaultSetting();
                      }
                      else
                      {
                         // Without ResetAll, each flag adds its own group of calls; with every
                         // flag false nothing is restored, but the device state is still read back
                         // and saved.
                         if (restoreCommand.ResetDeviceConfiguration)
                         {
                            sdkConnection.RestoreEthernetNetworkSettings();
                            sdkConnection.RestoreSerialNetworkSettings();
                            // The device configuration group is four calls: Ethernet and serial
                            // network settings, then the reset that keeps network settings, then
                            // full factory defaults.
                            sdkConnection.FactoryResetExceptNetwork();
                            sdkConnection.RestoreToFullFactoryDefaults();
                         }

                         if (restoreCommand.ResetAccessControl)
                         {
                            sdkConnection.RestoreAccessControlDefaultSetting();
                         }

                         if (restoreCommand.ResetBioConfigurationData)
                         {
                            sdkConnection.RestoreBiometricConfiguration();
                         }

                         if (restoreCommand.ResetWiegandData)
                         {
                            sdkConnection.RestoreInputWiegandCardFormats();
                         }

                         if (restoreCommand.ResetWiegandManagementDataSettings)
                         {
                            sdkConnection.RestoreOutputWiegandCardFormats();
                         }

                         if (restoreCommand.ResetSmartCardData)
                         {
                            sdkConnection.RestoreSmartCardDefaultSetting();
                         }

                         if (restoreCommand.ResetThemeData)
                         {
                            sdkConnection.RestoreDisplayMenuSettings();
                         }

                         if (restoreCommand.ResetHolidayData)
                         {
                            sdkConnection.RestoreHolidayDefaultSetting();
                         }

                         // The schedule flag restores both schedule and time zone defaults; no
                         // separate flag exists for time zones.
                         if (restoreCommand.ResetScheduleData)
                         {
                            sdkConnection.RestoreScheduleDefaultSetting();
                            sdkConnection.RestoreTimeZoneDefaultSetting();
                         }
                      }

                      // This runs after whichever restores were chosen, so the stored SystemData
                      // reflects the device's defaults.
                      SaveDeviceState(deviceInfo, sdkConnection, logger);
                   }
                   catch (Exception exp)
                   {
                      logger.LogDebugInformation("Plugin Core: InvixiumPluginCore - SendCommand - RestoreDeviceConfigurationToDefault Exception", exp);
                      throw new Exception(LanguageHelper.Translate("SendCommand - Failed to execute - RestoreDeviceConfigurationToDefault Command"));
                   }
                });
                return true;

             default:
                // The command type's name is appended directly to the message text.
                throw new Exception("An unhandled type has been received by the Invixium plugin" + commandType);
          }
       }

       /// <summary>
       /// Reads the current state back from the device and stores it against the integrated device
       /// </summary>
       private static void SaveDeviceState(DeviceInfo deviceInfo, InvixiumDeviceSdkConnection sdkConnection, LoggingOracle logger)
       {
          // Failures in reading or saving are logged as warnings and swallowed, so callers never
          // see an exception from this method.
          try
          {
             logger?.Write(LogLevel.Trace, "Plugin Core: InvixiumPluginCore - SaveDeviceState - Start saving device state.");

             // A fresh copy of SystemData is deserialized, so the timestamps and read-back values
             // build on the latest stored data rather than on an earlier copy.
             var systemData = SerializeHelper.DeserializeItem<InvixiumSystemData>(deviceInfo.SystemData);
             // Both timestamps are formatted with PluginLabel, the plug-in's date and time format.
             systemData.DeviceData.RefreshDeviceDateTimeUpdated = DateTime.Now.ToString(InvixiumBiometricPluginDescription.PluginLabel);
             // Both the refresh and the push timestamps are set to the current local time, even
             // after a restore where no configuration was pushed.
             systemData.DeviceData.PushDeviceDateTimeUpdated = DateTime.Now.ToString(InvixiumBiometricPluginDescription.PluginLabel);

             // The handler for the device family receives systemData and returns the new
             // serialized SystemData, which replaces deviceInfo.SystemData in memory before the
             // database write; if the write then fails, the in-memory copy still holds the new
             // data.
             deviceInfo.SystemData = DeviceGroupHandlerFactory.CreateHandler(logger, sdkConnection.DeviceTypeDetails.Item2).ReadSystemInfo(sdkConnection, systemData);

             // A new API session loads the integrated device by its ID, sets its SystemData and
             // saves it, and the using block disposes the session afterwards.
             using (IApiSession session = IntegritiSDKHelper.Instance.SessionProvider.CreateSession())
             {
                IntegratedDevice integratedDevice = session.GetObject<IntegratedDevice>(deviceInfo.ID);
                integratedDevice.SystemData = deviceInfo.SystemData;
                session.SaveObject(integratedDevice);
             }

             logger?.Write(LogLevel.Trace, "Plugin Core: InvixiumPluginCore - SaveDeviceState - End saving device state.");
          }
          catch (Exception exp)
          {
             logger?.Write(LogLevel.Warning, string.Format("{0}: {1} - {2}", "Plugin Core", "InvixiumPluginCore - SaveDeviceState", exp));
          }
       }

       /// <summary>
       /// Execute the required action on the device
       /// </summary>
       private static void PerformActionOnDevice(LoggingOracle logger, DeviceInfo deviceInfo, Action<InvixiumDeviceSdkConnection> action)
       {
          // Connection details are read from the device's SystemData for each call.
          var configData = SerializeHelper.DeserializeItem<InvixiumSystemData>(deviceInfo.SystemData).DeviceData;

          // The port is passed to the connection as text, and the connection is tagged with the
          // ExecuteAction operation name.
          var sdkConnection = new InvixiumDeviceSdkConnection(logger, configData.IpAddress, configData.Port.ToString(),
                                                               SDKOperationNames.ExecuteAction);
          try
          {
             // The stored configuration is copied onto the connection's properties before the
             // action runs, with the OSDP address becoming the DeviceId.
             sdkConnection.DeviceProperties = new BasicDeviceProperties
             {
                DeviceId = configData.OSDPAddress,
                DeviceModel = configData.DeviceModel,
                CardType = configData.CardType,
                CommunicationPassword = configData.CommunicationPassword,
                DNSAddress = configData.DNSAddress,
                DNSAlternateAddress = configData.DNSAlternateAddress,
                BioSecurityThreshold = configData.BioSecurityThreshold,
                BioSpoofSetting = configData.BioSpoofSetting,
                DeviceName = configData.DeviceName,
                IpAddress = configData.IpAddress,
                Port = configData.Port,
                FarNormal = configData.FarNormal,
                FarHigh = configData.FarHigh,
                IsDhcp = configData.IsDhcp
             };

             // The start and executed debug entries bracket the action, so a start entry without
             // an executed entry in the log means the action threw.
             logger.DebugActionStart(deviceInfo);

             action(sdkConnection);

             logger.DebugActionExecuted(deviceInfo);
          }
          finally
          {
             // The connection is disposed whether the action succeeds or throws.
             sdkConnection?.Dispose();
          }

          // This line is reached only when the action returns normally; if the action throws, the
          // exception leaves after disposal and no end entry is logged.
          logger.DebugActionEnd(deviceInfo);
       }
    }
}
