/*
 * Numbers per-holiday fields from 6 upward, ending with DayStatus at 16.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum HolidaySchedulePropertyTag
    {
        /// <summary>
        /// Starts at 6, not 1, and every later member counts on from here.
        /// </summary>
        HolidayNo = 6,
        HolidayName,
        HolidayStartDay,
        HolidayStartMonth,
        HolidayEndDay,
        HolidayEndMonth,
        ScheduleStartHr,
        ScheduleStartMinute,
        ScheduleEndHr,
        ScheduleEndMinute,
        DayStatus
    }
}
