namespace JalviTix.Business.SDK.Commands
{
    using JalviTix.Business.SDK.Data;

    /// <summary>
    /// Provides interface to access, modify a Door Open Schedule. 
    /// </summary>
    public interface IDoorOpenSchedule
    {
        /// <summary>
        ///  Gets and sets the week day.
        /// </summary>
        WeekDay WeekDay { get; set; }

        /// <summary>
        /// Gets and sets the first schedule start hr.
        /// </summary>
        int FirstScheduleStartHr { get; set; }

        /// <summary>
        /// Gets and sets the first schedule start minute.
        /// </summary>
        int FirstScheduleStartMinute { get; set; }

        /// <summary>
        /// Gets and sets the first schedule end hr.
        /// </summary>
        int FirstScheduleEndHr { get; set; }

        /// <summary>
        /// Gets and sets the first schedule end minute.
        /// </summary>
        int FirstScheduleEndMinute { get; set; }

        /// <summary>
        /// Gets and sets the second schedule start hr.
        /// </summary>
        int SecondScheduleStartHr { get; set; }

        /// <summary>
        /// Gets and sets the second schedule start minute.
        /// </summary>
        int SecondScheduleStartMinute { get; set; }

        /// <summary>
        /// Gets and sets the second schedule end hr.
        /// </summary>
        int SecondScheduleEndHr { get; set; }

        /// <summary>
        /// Gets and sets the second schedule end minute.
        /// </summary>
        int SecondScheduleEndMinute { get; set; }
    }
}
