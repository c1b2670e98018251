namespace JalviTix.Business.SDK.Commands
{
    using System;

    /// <summary>
    /// Provides interface to access, update the firmware on schedule basis.
    /// </summary>
    public interface IFirmwareUpgradeSchedule
    {
        /// <summary>
        /// Gets and sets when the device will be schedule for firmware upgradation.
        /// </summary>
        bool IsSchedule { get; set; }

        /// <summary>
        /// Gets and sets the schedule to upgrade the firmware on device. 
        /// </summary>
        DateTime ScheduleDateTime { get; set; }
    }
}
