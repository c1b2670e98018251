namespace JalviTix.Business.SDK.Commands
{
    using System.Collections.Generic;

    /// <summary>
    /// Provides interface to access, door open schedule configuration. 
    /// </summary>
    public interface IDoorOpenScheduleConfiguration
    {
        /// <summary>
        /// Gets and sets whether or not to enable the Door open schedule.
        /// </summary>
        uint IsDoorOpenScheduleEnabled { get; set; }

        /// <summary>
        /// Gets and sets the  list of door open schedule.
        /// </summary>
        ICollection<IDoorOpenSchedule> DoorOpenSchedules { get; set; }
    }
}
