using System.Collections.Generic;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Groups holiday entries under one schedule index. ScheduleNo is a byte, so it ranges from 0
    /// to 255.
    /// </summary>
    public interface IHolidayScheduleConfiguration
    {
        /// <summary>
        /// The schedule index number
        /// </summary>
        byte ScheduleNo { get; set; }

        /// <summary>
        /// Schedule enable status 1-Enable; 0-Disable;
        /// </summary>
        bool ScheduleStatus { get; set; }

        /// <summary>
        /// The name of the holiday schedule
        /// </summary>
        string ScheduleName { get; set; }

        /// <summary>
        /// List of holiday schedules
        /// </summary>
        ICollection<IHolidaySchedule> HolidaySchedules { get; set; }
    }
}
