/*
 * Describes one day's timetable: a WeekDay value picks the day, and five numbered windows each
 * carry a start and end time split into separate hour and minute bytes.
 */
using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    public interface IScheduleDuration
    {
        WeekDay IndexOfTheDay { get; set; }

        /// <summary>
        /// Each window uses four byte fields, so a window of 08:30 to 12:00 is stored as start hour
        /// 8, start minute 30, end hour 12 and end minute 0.
        /// </summary>
        byte FirstScheduleStartHr { get; set; }
        byte FirstScheduleStartMin { get; set; }
        byte FirstScheduleEndHr { get; set; }
        byte FirstScheduleEndMin { get; set; }
        byte SecondScheduleStartHr { get; set; }

        byte SecondScheduleStartMin { get; set; }
        byte SecondScheduleEndHr { get; set; }
        byte SecondScheduleEndMin { get; set; }
        byte ThirdScheduleStartHr { get; set; }

        byte ThirdScheduleStartMin { get; set; }
        byte ThirdScheduleEndHr { get; set; }
        byte ThirdScheduleEndMin { get; set; }
        byte FourthScheduleStartHr { get; set; }

        byte FourthScheduleStartMin { get; set; }
        byte FourthScheduleEndHr { get; set; }
        byte FourthScheduleEndMin { get; set; }
        byte FifthScheduleStartHr { get; set; }

        byte FifthScheduleStartMin { get; set; }
        byte FifthScheduleEndHr { get; set; }
        byte FifthScheduleEndMin { get; set; }
    }
}
