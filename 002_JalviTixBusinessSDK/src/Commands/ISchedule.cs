using System;
using System.Collections.Generic;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// A schedule that rotates shifts from StartDate onward. ErrorCode reports a per-item result.
    /// </summary>
    public interface ISchedule
    {
        int ScheduleId { get; set; }
        string ScheduleName { get; set; }
        DateTime StartDate { get; set; }
        int ErrorCode { get; set; }

        /// <summary>
        /// The shifts in this schedule, in order.
        /// </summary>
        ICollection<IShiftSchedule> Shifts { get; set; }
        /// <summary>
        /// The first weekly day off.
        /// </summary>
        int DayOff1 { get; set; }
        /// <summary>
        /// The second weekly day off.
        /// </summary>
        int DayOff2 { get; set; }

        /*Week1,Week2,Week3,Week4,Week5,Last
         * true - Day Off ;false - Not a day off
         */

        bool Week1 { get; set; } 
        /// <summary>
        /// Like Week1: true makes the day off apply in week 2 of the month.
        /// </summary>
        bool Week2 { get; set; }
        bool Week3 { get; set; }
        bool Week4 { get; set; }
        bool Week5 { get; set; }
        /// <summary>
        /// True makes the day off apply in the last week of the month.
        /// </summary>
        bool Last { get; set; }

        /*DenyOnWeekoff,DenyOnHoliday*/
        /*True - Deny on Week Off/Holiday ; False - Allow on Week off/Holiday*/
        bool DenyOnWeekoff { get; set; }
        /// <summary>
        /// True denies access on holidays, and false allows it.
        /// </summary>
        bool DenyOnHoliday { get; set; }
    }
}
