using JalviTix.Business.SDK.Data;
namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Threat level schedule for one weekday, split into up to five slots. Slot N uses the Nth
    /// threat level together with its Nth start and end hour and minute. Times are stored as bytes,
    /// so nothing here stops an hour above 23 or a minute above 59. Check the values before sending
    /// them. For example, a first slot from 08:00 to 12:30 at level 2 sets FirstThreatLevel = 2,
    /// FirstStartHour = 8, FirstStartMin = 0, FirstEndHour = 12 and FirstEndMin = 30. Each slot
    /// level is a byte, like the Id in the threat level definitions.
    /// </summary>
    public interface IThreatLevelSchedule
    {
        /// <summary>
        /// Gets or sets a list of the valid weekday.
        /// </summary>
        WeekDay WeekDay { get; set; }

        /// <summary>
        /// Gets or sets the scheduled Threat Level ID for first slot of the day
        /// </summary>
        byte FirstThreatLevel { get; set; }

        /// <summary>
        /// Gets or sets the scheduled Threat Level ID for second slot of the day
        /// </summary>
        byte SecondThreatLevel { get; set; }

        /// <summary>
        /// Gets or sets the scheduled Threat Level ID for third slot of the day
        /// </summary>
        byte ThirdThreatLevel { get; set; }

        /// <summary>
        /// Gets or sets the scheduled Threat Level ID for fourth slot of the day
        /// </summary>
        byte FourthThreatLevel { get; set; }

        /// <summary>
        /// Gets or sets the scheduled Threat Level ID for fifth slot of the day
        /// </summary>
        byte FifthThreatLevel { get; set; }

        /// <summary>
        /// Gets or sets the Start Time Hour for the first slot.
        /// </summary>
        byte FirstStartHour { get; set; }

        /// <summary>
        /// Gets or sets the Start Time Minute for the first slot.
        /// </summary>
        byte FirstStartMin { get; set; }

        /// <summary>
        /// Gets or sets the End Time Hour for the first slot.
        /// </summary>
        byte FirstEndHour { get; set; }

        /// <summary>
        /// Gets or sets the End Time Minute for the first slot.
        /// </summary>
        byte FirstEndMin { get; set; }

        /// <summary>
        /// Gets or sets the Start Time Hour for the second slot.
        /// </summary>
        byte SecondStartHour { get; set; }

        /// <summary>
        /// Gets or sets the Start Time Minute for the second slot.
        /// </summary>
        byte SecondStartMin { get; set; }

        /// <summary>
        /// Gets or sets the End Time Hour for the second slot.
        /// </summary>
        byte SecondEndHour { get; set; }

        /// <summary>
        /// Gets or sets the End Time Minute for the second slot.
        /// </summary>
        byte SecondEndMin { get; set; }

        /// <summary>
        /// Gets or sets the Start Time Hour for the third slot.
        /// </summary>
        byte ThirdStartHour { get; set; }

        /// <summary>
        /// Gets or sets the Start Time Minute for the third slot.
        /// </summary>
        byte ThirdStartMin { get; set; }

        /// <summary>
        /// Gets or sets the End Time Hour for the third slot.
        /// </summary>
        byte ThirdEndHour { get; set; }

        /// <summary>
        /// Gets or sets the End Time Minute for the third slot.
        /// </summary>
        byte ThirdEndMin { get; set; }

        /// <summary>
        /// Gets or sets the Start Time Hour for the fourth slot.
        /// </summary>
        byte FourthStartHour { get; set; }

        /// <summary>
        /// Gets or sets the Start Time Minute for the fourth slot.
        /// </summary>
        byte FourthStartMin { get; set; }

        /// <summary>
        /// Gets or sets the End Time Hour for the fourth slot.
        /// </summary>
        byte FourthEndHour { get; set; }

        /// <summary>
        /// Gets or sets the End Time Minute for the fourth slot.
        /// </summary>
        byte FourthEndMin { get; set; }

        /// <summary>
        /// Gets or sets the Start Time Hour for the fifth slot.
        /// </summary>
        byte FifthStartHour { get; set; }

        /// <summary>
        /// Gets or sets the Start Time Minute for the fifth slot.
        /// </summary>
        byte FifthStartMin { get; set; }

        /// <summary>
        /// Gets or sets the End Time Hour for the fifth slot.
        /// </summary>
        byte FifthEndHour { get; set; }

        /// <summary>
        /// Gets or sets the End Time Minute for the fifth slot.
        /// </summary>
        byte FifthEndMin { get; set; }
    }
}
