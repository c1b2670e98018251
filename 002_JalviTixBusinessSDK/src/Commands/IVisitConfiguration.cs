using System;
using System.Collections.Generic;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// A visit bounded by StartDate and EndDate, with the time of day kept separately as TimeSpan
    /// values. VisitDays lists the days that go with it. VisitType is a bool, so it allows only two
    /// kinds.
    /// </summary>
    public interface IVisitConfiguration
    {
        /// <summary>
        /// Gets or sets the visit id.
        /// </summary>
        long VisitID { get; set; }

        /// <summary>
        /// Gets or sets the start date of visit.
        /// </summary>
        DateTime StartDate { get; set; }

        /// <summary>
        /// Gets or sets the end date of visit.
        /// </summary>
        DateTime EndDate { get; set; }

        /// <summary>
        /// Gets or sets the start time of visit.
        /// </summary>
        TimeSpan StartTime { get; set; }

        /// <summary>
        /// Gets or sets the end time of visit.
        /// </summary>
        TimeSpan EndTime { get; set; }

        /// <summary>
        /// Gets or sets the end visit type.
        /// </summary>
        bool VisitType { get; set; }

        /// <summary>
        /// Gets or sets the days details.
        /// </summary>
        ICollection<IVisitDays> VisitDays { get; set; }

        


    }
}
