using System.Collections.Generic;
using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// ITimeAndAttendanceConfiguration object contains all the properties related to the feature.
    /// </summary>
    public interface ITimeAndAttendanceConfiguration
    {
        #region Properties

        /// <summary>
        /// Gets or sets the Time and Attendance status.
        /// </summary>
        bool Status { get; set; }

        /// <summary>
        /// Gets or sets the Time and Attendance Mode.
        /// </summary>
        TimeAndAttendanceModeType TimeAndAttendanceModeType { get; set; }

        /// <summary>
        /// Gets or sets the Time and Attendance FunctionKey.
        /// </summary>
        ICollection<ITimeAndAttendanceFunctionKey> FunctionKeyList { get; set; }

        /// <summary>
        /// Gets or sets the Time and Attendance FKeySchedule.
        /// </summary>
        ICollection<ITimeAndAttendanceFunctionKeySchedule> FKeyScheduleList { get; set; }

        /// <summary>
        /// Gets or sets the Hard Soft Status.
        /// </summary>
        bool HardSoftStatus { get; set; }

        /// <summary>
        /// Gets or sets the Intelligent FKeys Status.
        /// </summary>
        bool IntelligentFKeysStatus { get; set; }

        /// <summary>
        /// Gets or sets the Check Out ResetHours.
        /// </summary>
        int CheckOutResetHours { get; set; }

        /// <summary>
        /// Gets or sets the Break Out ResetHours.
        /// </summary>
        int BreakOutResetHours { get; set; }

        /// <summary>
        /// Gets or sets the TnA Pages.
        /// </summary>
        bool TnAPages { get; set; }

        /// <summary>
        /// Gets or sets the Strict JobCode.
        /// </summary>
        bool StrictJobCode { get; set; }

        #endregion Properties
    }
}
