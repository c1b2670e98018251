using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// This interface supplies various event codes to LED and Speaker settings in OSDP communication
    /// </summary>
    public interface IOSDPEvents
    {
        /// <summary>
        /// OSDP LED events
        /// </summary>
        OSDPEvents Event { get; set; }

        /// <summary>
        /// LED is light color of the OSDP event
        /// </summary>
        OSDPLEDColor ONColor { get; set; }

        /// <summary>
        /// LED is off color of the OSDP event
        /// </summary>
        OSDPLEDColor OFFColor { get; set; }

        /// <summary>
        /// LED light time of the OSDP event
        /// </summary>
        int ONTime { get; set; }

        /// <summary>
        /// LED off time of the OSDP event
        /// </summary>
        int OFFTime { get; set; }

        /// <summary>
        /// OSDP message is shown in terminal or not
        /// </summary>
        bool EnableRalronexMessage { get; set; }
    }
}
