/*
 * Starts at IndexOfTheDay 9. Each of five time slots then takes four consecutive codes: start
 * hour, start minute, end hour and end minute.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum ScheduleDurationPropertyTag
    {   
        IndexOfTheDay = 9,
        FirstScheduleStartHr,
        FirstScheduleStartMin,
        FirstScheduleEndHr,
        FirstScheduleEndMin,
        SecondScheduleStartHr,
        SecondScheduleStartMin,
        SecondScheduleEndHr,
        SecondScheduleEndMin,
        ThirdScheduleStartHr,
        ThirdScheduleStartMin,
        ThirdScheduleEndHr,
        ThirdScheduleEndMin,
        FourthScheduleStartHr,
        FourthScheduleStartMin,
        FourthScheduleEndHr,
        FourthScheduleEndMin,
        /// <summary>
        /// The fifth slot spans 26 to 29, so FifthScheduleEndMin is 29.
        /// </summary>
        FifthScheduleStartHr,
        FifthScheduleStartMin,
        FifthScheduleEndHr,
        FifthScheduleEndMin
    }
}
