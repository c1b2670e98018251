using System.Collections.Generic;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Represents access schedule defined in the device
    /// </summary>
    public interface IAccessSchedule
    {
        /// <summary>
        /// Gets or sets the schedule number. It is a byte, so values range from 0 to 255.
        /// </summary>
        byte ScheduleNo { get; set; }

        /// <summary>
        /// Gets or sets the status of the schedule
        /// </summary>
        bool ScheduleStatus { get; set; }

        /// <summary>
        /// Gets or sets the name of the schedule
        /// </summary>
        string ScheduleName { get; set; }

        /// <summary>
        /// Gets or sets the holiday scedule schudulle number.
        /// </summary>
        byte HolidayScheduleNo { get; set; }

        /// <summary>
        /// Gets or sets the schudule durations.
        /// </summary>
        ICollection<IScheduleDuration> ScheduleDurations { get; set; }
    }
}
