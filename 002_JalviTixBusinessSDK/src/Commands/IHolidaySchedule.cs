namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// One holiday entry: a day/month date range plus a daily time window. The year is not stored.
    /// A whole-year, whole-day entry is 1/1 to 31/12 with hours 0:00 to 23:59.
    /// </summary>
    public interface IHolidaySchedule
    {
        /// <summary>
        /// Index location of the holiday data
        /// </summary>
        int HolidayNo { get; set; }

        /// <summary>
        /// Holiday schedule name
        /// </summary>
        string HolidayName { get; set; }

        /// <summary>
        /// Holiday schedule start day (e.g., 1)
        /// </summary>        
        int HolidayStartDay { get; set; }

        /// <summary>
        /// Holiday schedule start month (e.g., 1)
        /// </summary>
        int HolidayStartMonth { get; set; }

        /// <summary>
        /// Holiday schedule end day (e.g., 31)
        /// </summary>
        int HolidayEndDay { get; set; }

        /// <summary>
        /// Holiday schedule end month (e.g., 12) 
        /// </summary>
        int HolidayEndMonth { get; set; }

        /// <summary>
        /// Schedule start hours (e.g., 0)
        /// </summary>
        int ScheduleStartHr { get; set; }

        /// <summary>
        /// Schedule start minutes (e.g., 0)
        /// </summary>
        int ScheduleStartMinute { get; set; }

        /// <summary>
        /// Schedule end hours (e.g., 23)
        /// </summary>
        int ScheduleEndHr { get; set; }

        /// <summary>
        /// Schedule end minutes (e.g., 59)
        /// </summary>
        int ScheduleEndMinute { get; set; }

        /// <summary>
        /// 1-Enable; 0-Disable
        /// </summary>
        bool DayStatus { get; set; }
    }
}
