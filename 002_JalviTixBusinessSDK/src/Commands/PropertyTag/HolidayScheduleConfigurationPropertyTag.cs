/*
 * Numbers holiday schedule configuration fields 1 to 5, with HolidaySchedules last at 5.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum HolidayScheduleConfigurationPropertyTag
    {
        HolidayScheduleConfigurationTag = 1,
        ScheduleNo,
        ScheduleStatus,
        ScheduleName,
        HolidaySchedules
    }
}
