using System;
using IR.Integriti.Integration.Interface;

namespace InvixiumBiometricPlugin.Commands.DeviceCommands
{
    /// <summary>
    /// Data of the SetTime command: the server's time or the given one, and the host's time zone id.
    /// </summary>
    public class BiometricTimeCommandData : BaseCommand
    {
        public bool ForceTimeFromIntegriti { get; set; }
        public DateTime RequiredTime { get; set; }
        public int TimeZone { get; set; }
    }

    /// <summary>
    /// Data of the PushEnableTenetConfiguration command.
    /// </summary>
    public class BiometricDeviceTelnetEnableCommandData : BaseCommand
    {
        public bool EnableTelnet { get; set; }
    }

    /// <summary>
    /// Data of the DownloadDeviceLogs command: the folder to write the log to.
    /// </summary>
    public class BiometricDeviceDownloadDeviceLogsCommandData : BaseCommand
    {
        public string SpecificDownloadFilePath { get; set; }
    }

    /// <summary>
    /// Data of the UpgradeFirmware command: the firmware file to upload.
    /// </summary>
    public class BiometricDeviceUpgradeFirmwareCommandData : BaseCommand
    {
        public string FirmwareFilePath { get; set; }
    }

    /// <summary>
    /// Data of the RestoreDeviceConfigurationToDefault command: which settings groups go back to
    /// their defaults.
    /// </summary>
    public class BiometricDeviceRestoreToDefaultConfigurationCommandData : BaseCommand
    {
        public bool ResetAll { get; set; }
        public bool ResetDeviceConfiguration { get; set; }
        public bool ResetAccessControl { get; set; }
        public bool ResetBioConfigurationData { get; set; }
        public bool ResetWiegandData { get; set; }
        public bool ResetWiegandManagementDataSettings { get; set; }
        public bool ResetSmartCardData { get; set; }
        public bool ResetThemeData { get; set; }
        public bool ResetHolidayData { get; set; }
        public bool ResetScheduleData { get; set; }
    }
}
