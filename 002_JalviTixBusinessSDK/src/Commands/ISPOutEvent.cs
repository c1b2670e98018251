using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Output behavior for one SP event. The pulse repeats SPOutCount times, which is at most 255.
    /// The three Enable flags choose which pins are driven.
    /// </summary>
    public interface ISPOutEvent
    {
        /// <summary>
        /// SP out event
        /// </summary>
        SPOutputEvent Event { get; set; }

        /// <summary>
        /// SP out on time
        /// </summary>
        uint SPOutOnTime { get; set; }

        /// <summary>
        /// SP out off time
        /// </summary>
        uint SPOutOffTime { get; set; }

        /// <summary>
        /// SP out counter
        /// </summary>
        byte SPOutCount { get; set; }

        /// <summary>
        /// SP out pin one status 
        /// </summary>
        bool EnableSPOutOne { get; set; }

        /// <summary>
        /// SP out pin two status 
        /// </summary>
        bool EnableSPOutTwo { get; set; }

        /// <summary>
        /// SP out pin three status 
        /// </summary>
        bool EnableSPOutThree { get; set; }
    }
}
