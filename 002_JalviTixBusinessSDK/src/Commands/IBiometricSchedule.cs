using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Represents the biometric access hours for one week day. They are given as two windows, each
    /// with a start and end in hours and minutes, for example 9:00 to 12:30 and 13:30 to 17:00.
    /// </summary>
    public interface IBiometricSchedule
    {
        /// <summary>
        /// Gets or sets the week day
        /// </summary>
        WeekDay WeekDay { get; set; }

        /// <summary>
        /// Gets or sets the First Schedule Type start hour
        /// </summary>
        int FirstScheduleStartHr { get; set; }

        /// <summary>
        /// Gets or sets the first schedule type start minute
        /// </summary>
        int FirstScheduleStartMinute { get; set; }

        /// <summary>
        /// Gets or sets the first schedule type end hour
        /// </summary>
        int FirstScheduleEndHr { get; set; }

        /// <summary>
        /// Gets or sets the first schedule type end minute
        /// </summary>
        int FirstScheduleEndMinute { get; set; }

        /// <summary>
        /// Gets or sets the second schedule type start hour
        /// </summary>
        int SecondScheduleStartHr { get; set; }

        /// <summary>
        /// Gets or sets the second schedule type start minute
        /// </summary>
        int SecondScheduleStartMinute { get; set; }

        /// <summary>
        /// Gets or sets the second schedule type end hour
        /// </summary>
        int SecondScheduleEndHr { get; set; }

        /// <summary>
        /// Gets or sets the second schedule type end minute
        /// </summary>
        int SecondScheduleEndMinute { get; set; }

    }
}
