using System.Collections.Generic;
using System.Linq;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Represents access schedule defined in the device
    /// </summary>
    public interface IAccessScheduleConfiguration
    {

        /// <summary>
        /// Get/sets IsEnableScheduleStatus whether it is enabled or not
        /// </summary>
        bool? IsEnableScheduleStatus { get; set; }

        /// <summary>
        /// Tollerance time in the range from 1 to 180 seconds after the end time
        /// </summary>
        byte? ToleranceTime { get; set; }

        /// <summary>
        /// a collection of <see cref="IAccessSchedule"/>
        /// </summary>
        ICollection<IAccessSchedule> AccessSchedules { get; set; }
    }

}
