namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Provides interface to access, modify device status infromation of various parameters.
    /// </summary>
    public interface IDeviceStatus
    {
        /// <summary>
        /// Gets and sets the serial number.
        /// </summary>
        string SerialNo { get; set; }

        /// <summary>
        ///  Gets and sets whether the device busy or not.
        /// </summary>
        bool IsDeviceBusy { get; set; }

        /// <summary>
        /// Gets and sets whether anti shock alarm is enabled or disabled.
        /// </summary>
        bool EnableAntishockAlarm { get; set; }

        /// <summary>
        /// Gets and sets whether fire alarm is enabled or disabled.
        /// </summary>
        bool EnableFireAlarm { get; set; }

        /// <summary>
        /// Gets and sets whether door long open is enabled or disabled.
        /// </summary>
        bool EnableDoorLongOpen { get; set; }

        /// <summary>
        /// Gets and sets whether door forcefully open is enabled or disabled.
        /// </summary>
        bool EnableDoorForcefullyOpen { get; set; }

        /// <summary>
        /// Gets and sets weather device is busy or not.
        /// </summary>
        bool InProcess { get; set; }

        /// <summary>
        ///  Gets and sets door open schedule status.
        /// </summary>
        bool DoorOpenScheduleApply { get; set; }

        /// <summary>
        /// Gets and sets weather finger print sensor status have any error.
        /// </summary>
        bool FingerPrintSensorError { get; set; }

        /// <summary>
        /// Gets and sets weather firmware upgrade status have any error.
        /// </summary>
        bool FirmwareUpgradeError { get; set; }

        /// <summary>
        ///  Gets and sets weather changed status of device has any error.
        /// </summary>
        bool HasSettingsChanged { get; set; }

        /// <summary>
        /// Gets and sets weather device wait is activated.
        /// </summary>
        bool Wait { get; set; }

        /// <summary>
        ///  Gets and sets weather DeviceOnBattery is activated.
        /// </summary>
        bool DeviceOnBattery { get; set; }

        /// <summary>
        /// Gets and sets  weather low battery is activated.
        /// </summary>
        bool LowBattery { get; set; }

        /// <summary>
        /// Gets and sets weather critical battery is activated.
        /// </summary>
        bool CriticalBattery { get; set; }

        /// <summary>
        /// Gets and sets weather Keep door open is set or not.
        /// </summary>
        bool DoorOpenTime { get; set; }
    }
}
