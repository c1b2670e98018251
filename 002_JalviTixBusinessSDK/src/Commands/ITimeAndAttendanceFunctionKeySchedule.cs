using JalviTix.Business.SDK.Data;
using System;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// ITimeAndAttendanceFunctionKeySchedule object contains all the properties related to the feature.
    /// </summary>
    public interface ITimeAndAttendanceFunctionKeySchedule
    {
        #region Properties

        /// <summary>
        /// Gets or sets the Function Key.
        /// </summary>
        FunctionKey FuntionKeySchedule { get; set; }

        /// <summary>
        /// Gets or sets the Start Hour.
        /// </summary>
        byte StartHour { get; set; }

        /// <summary>
        /// Gets or sets the Start Minute.
        /// </summary>
        byte StartMinute { get; set; }

        /// <summary>
        /// Gets or sets the End Hour.
        /// </summary>
        byte EndHour { get; set; }

        /// <summary>
        /// Gets or sets the End Minute.
        /// </summary>
        byte EndMinute { get; set; }

        /// <summary>
        /// Gets or sets the StartTime.
        /// </summary>
        DateTime StartTime { get; set; }

        /// <summary>
        /// Gets or sets the EndTime.
        /// </summary>
        DateTime EndTime { get; set; }

        #endregion Properties
    }
}
