/*
 * Codes are mixed. ScheduleId to StartDate take 1 to 3, then Shifts is 14, ErrorCode 10 and
 * ScheduleRecord 15, and DayOff1 to DenyOnHoliday run 17 to 26.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum SchedulePropertyTag
    {
        ScheduleId = 1,
        ScheduleName,
        StartDate,
        Shifts = 14,

        ErrorCode = 10,

        ScheduleRecord = 15,
        DayOff1 = 17,
        DayOff2,
        Week1,
        Week2,
        Week3,
        Week4,
        Week5,
        Last,
        DenyOnWeekoff,
        DenyOnHoliday
    }
}
