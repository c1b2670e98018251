using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IR.Integriti.Integration.Interface;
using IR.Util;
using InvixiumBiometricPlugin.Commands.DeviceCommands;
using InvixiumBiometricPlugin.Models.BiometricsSDK;
using JalviTix.Business.SDK;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Data;
using Invixium.Integration;
using Reader;
using Xunit;
using static IR.Integriti.Integration.Interface.InterfaceTypes;

namespace InvixiumBiometricPlugin.Tests
{
    public class DeviceCommandTests : PluginTest
    {
        /// <summary>
        /// Without data, a plain `BaseCommand` is sent. Without a device, the shared reader is
        /// used. The command id is passed as its numeric value.
        /// </summary>
        bool Invoke(InvixiumCommandType id, BaseCommand data = null, DeviceInfo device = null) =>
            Description.InvokeCommand(device ?? ReaderDevice(), (long)id, SerializeHelper.SerializeItem(data ?? new BaseCommand()));


        [Fact]
        public void CommandsAreListedForAReaderWithTheirData()
        {
            var commands = Description.GetCommands(ReaderDevice());
            // Exactly ten commands, with ids 0 to 9 in order.
            Assert.Equal(Enumerable.Range(0, 10).Select(i => (long)i), commands.Select(c => c.Id));
            Assert.Equal(typeof(BiometricTimeCommandData), Description.RetrieveCommandEditorType((long)InvixiumCommandType.SetTime));
            // A command without an editor type, such as reboot, yields null, so it takes no data.
            Assert.Null(Description.RetrieveCommandEditorType((long)InvixiumCommandType.RebootDevice));
            var time = new BiometricTimeCommandData { RequiredTime = new DateTime(2024, 2, 3, 4, 5, 6), TimeZone = 7 };
            // Data serialized and read back through `GetCommand` keeps both the time and the zone.
            var got = Assert.IsType<BiometricTimeCommandData>(Description.GetCommand((long)InvixiumCommandType.SetTime, SerializeHelper.SerializeItem(time)));
            Assert.Equal((time.RequiredTime, 7), (got.RequiredTime, got.TimeZone));
            // Data of another command's type is refused.
            Assert.Null(Description.GetCommand((long)InvixiumCommandType.SetTime, SerializeHelper.SerializeItem(new BiometricDeviceTelnetEnableCommandData())));
        }

        [Fact]
        public void PushConfigurationStoresTheSettingsOnTheReader()
        {
            // `configure` sets the device's setting before the device is built, so the pushed
            // configuration carries face detection on.
            Assert.True(Invoke(InvixiumCommandType.PushConfiguration, device: ReaderDevice(configure: d => d.CameraSettingsEnableFaceDetection = true)));
            Assert.True(new CameraManager(Sdk()).RetrieveConfiguration().FaceDetection);
        }

        [Fact]
        public void SetTimeSetsTheReadersClock()
        {
            var when = new DateTime(2023, 11, 28, 14, 5, 9);
            // A zone of 1 is given; leaving it at its default is the failing case tested next.
            Assert.True(Invoke(InvixiumCommandType.SetTime, new BiometricTimeCommandData { RequiredTime = when, TimeZone = 1 }));
            Assert.Equal(when, new ClockManager(Sdk()).RetrieveDateTime().DateTime);
        }

        [Fact]
        public void SetTimeWithoutATimeZoneFails()
        {
            // The exact message is checked, including the reason after the command name.
            var e = Assert.Throws<Exception>(() => Invoke(InvixiumCommandType.SetTime, new BiometricTimeCommandData { RequiredTime = DateTime.Now }));
            Assert.Equal("SendCommand - Failed to execute - SetTime Command - No timezone selected", e.Message);
        }

        [Fact]
        public void DeleteAllUsersEmptiesTheReader()
        {
            // More users than the command reads in one page of 100.
            var users = new UserRecordManager(Sdk());
            // 150 users leave a second page of 50 after the first page. A count of 0 afterwards
            // shows both pages were deleted.
            users.SaveUserRecordListOnDevice(Enumerable.Range(1, 150)
                .Select(i => (IDeviceUserRecord)new DeviceUserRecord { UserRecordId = "U" + i, FirstName = "N" + i }).ToList());
            Assert.Equal(150, users.RetrieveUserRecordCount());
            Assert.True(Invoke(InvixiumCommandType.DeleteAllUsers));
            Assert.Equal(0, users.RetrieveUserRecordCount());
        }

        [Fact]
        public void DeleteAllLogsEmptiesTheReadersLog()
        {
            Reader.Logs.Add(new ReaderLog { Id = 1, When = DateTime.Now, UserId = "U1" });
            Assert.True(Invoke(InvixiumCommandType.DeleteAllLogs));
            Assert.Equal(0, new TransactionLogManager(Sdk()).GetAllTransactionLogCount());
        }

        [Fact]
        public void RebootRestartsTheReader()
        {
            Assert.True(Invoke(InvixiumCommandType.RebootDevice));
            Assert.Equal(1, Reader.Reboots);
        }

        [Fact]
        public void RestoreDefaultsForgetsOnlyTheFlaggedSettings()
        {
            var sdk = Sdk();
            var bio = new BiometricConfigurationManager(sdk);
            var display = new DisplayManager(sdk);
            bio.StoreBiometricConfiguration(new BiometricConfiguration { AccessScheduleInDuress = true });
            display.StoreDisplaySettings(new DisplaySettings { DisplayTimeOut = 40 });
            Assert.True(bio.RetrieveBiometricConfiguration().AccessScheduleInDuress);
            // Only the biometric group is flagged: the duress flag returns to false, while the
            // display timeout of 40 survives.
            Assert.True(Invoke(InvixiumCommandType.RestoreDeviceConfigurationToDefault,
                new BiometricDeviceRestoreToDefaultConfigurationCommandData { ResetBioConfigurationData = true }));
            Assert.False(bio.RetrieveBiometricConfiguration().AccessScheduleInDuress);
            Assert.Equal(40, display.RetrieveDisplaySettings().DisplayTimeOut);
            // ResetAll restores every group, the display's too, to the reader's factory settings.
            Assert.True(Invoke(InvixiumCommandType.RestoreDeviceConfigurationToDefault,
                new BiometricDeviceRestoreToDefaultConfigurationCommandData { ResetAll = true }));
            // The factory timeout is not known here, so the test only checks that 40 is gone.
            Assert.NotEqual(40, display.RetrieveDisplaySettings().DisplayTimeOut);
        }

        [Fact]
        public void FactoryResetWipesTheReader()
        {
            new UserRecordManager(Sdk()).SaveUserRecordListOnDevice(new List<IDeviceUserRecord> { new DeviceUserRecord { UserRecordId = "U1" } });
            Reader.Logs.Add(new ReaderLog { Id = 1, When = DateTime.Now });
            Assert.True(Invoke(InvixiumCommandType.FullFactoryReset));
            Assert.Equal(0, new UserRecordManager(Sdk()).RetrieveUserRecordCount());
            Assert.Empty(Reader.Logs);
        }

        [Fact]
        public void TelnetIsTurnedOnAndOff()
        {
            Assert.True(Invoke(InvixiumCommandType.PushEnableTenetConfiguration, new BiometricDeviceTelnetEnableCommandData { EnableTelnet = true }));
            var info = new DeviceInfoManager(Sdk());
            // The status reads 1 when telnet is enabled and 0 when disabled.
            Assert.Equal(1, info.RetrieveTelnetSettings().TelnetStatus);
            Assert.True(Invoke(InvixiumCommandType.PushEnableTenetConfiguration, new BiometricDeviceTelnetEnableCommandData { EnableTelnet = false }));
            Assert.Equal(0, info.RetrieveTelnetSettings().TelnetStatus);
        }

        [Fact]
        public void DownloadDeviceLogsWritesTheReadersLogToTheFolder()
        {
            Reader.DebugLog = new byte[] { 1, 2, 3, 4 };
            // A fresh GUID-named folder, removed with its contents in `finally` even when an
            // assert fails.
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            try
            {
                Assert.True(Invoke(InvixiumCommandType.DownloadDeviceLogs, new BiometricDeviceDownloadDeviceLogsCommandData { SpecificDownloadFilePath = folder },
                    ReaderDevice(configure: d => d.DeviceName = "Door")));
                var file = Assert.Single(Directory.GetFiles(folder));
                // The single file's name includes the device name followed by `_LOGS_`.
                Assert.Contains("Door_LOGS_", file);
                Assert.Equal(Reader.DebugLog, File.ReadAllBytes(file));
            }
            finally { Directory.Delete(folder, true); }
        }

        // The UpgradeFirmware command waits a fixed 110 s after the upload; this runs the upload it rests on.
        [Fact]
        public void FirmwareUploadStoresTheFileOnTheReader()
        {
            var path = Path.GetTempFileName();
            File.WriteAllBytes(path, new byte[] { 9, 8, 7 });
            try
            {
                // The device settings come from the device's `SystemData`. The upload is called
                // directly on the shared integration instance, which skips the command's wait.
                var settings = ReaderDevice().SystemData.DeserializeItem<InvixiumSystemData>().DeviceData;
                InvixiumIntegrationParent.GetInstance().DoCopyFirmwareFiles(settings, path);
                // The file is looked up by firmware type and bare file name, without the temp
                // folder path.
                var file = new IxmFileManager(Sdk()).RetrieveFile(new BiometricFileRecord { FileType = IxmFileType.Firmware, FileName = Path.GetFileName(path) });
                Assert.Equal(new byte[] { 9, 8, 7 }, file.FileData);
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void PushConfigurationToAnUnreachableReaderFails()
        {
            var device = ReaderDevice();
            // The device is built while the reader is up, then the reader is stopped, so the
            // command fails to connect. The message carries no reason, unlike SetTime's.
            Reader.Stop();
            var e = Assert.Throws<Exception>(() => Invoke(InvixiumCommandType.PushConfiguration, device: device));
            Assert.Equal("SendCommand - Failed to execute - PushConfiguration Command", e.Message);
        }
    }
}
