using JalviTix.Business.SDK.Data;
using System.Collections.Generic;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// The SP output event list, plus the status of each of the three output pins.
    /// </summary>
    public interface ISPOutput
    {
        /// <summary>
        /// SP output events
        /// </summary>
        ICollection<ISPOutEvent> SPOutEvents { get; set; }

        /// <summary>
        /// Device first out pin status
        /// </summary>
        SPOutPinStatus SPOutPinStatus1 { get; set; }

        /// <summary>
        /// Device second out pin status
        /// </summary>
        SPOutPinStatus SPOutPinStatus2 { get; set; }

        /// <summary>
        /// Device third out pin status
        /// </summary>
        SPOutPinStatus SPOutPinStatus3 { get; set; }
    }
}
