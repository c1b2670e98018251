using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Represents the required properties for antipass back functionality
    /// </summary>
    public interface IAntiPassback
    {
        /// <summary>
        /// Gets or sets the status of the antipass back feature
        /// </summary>
        AntiPassbackStatus Status { get; set; }

        /// <summary>
        /// Gets or sets the antipassback mode
        /// </summary>
        AntipassbackMode Mode { get; set; }

        /// <summary>
        /// Gets or sets the repeat transaction delay flag
        /// </summary>
        int RepeatTransactionDelay { get; set; }

        /// <summary>
        /// Gets or sets the forgiveness status flag
        /// </summary>
        bool ForgivenessStatus { get; set; }

        /// <summary>
        /// Gets or sets the starting hour of forgiveness duration
        /// </summary>
        byte ForgivenessStartHour { get; set; }

        /// <summary>
        /// Gets or sets the ending hour of forgiveness duration
        /// </summary>
        byte ForgivenessEndHour { get; set; }

        /// <summary>
        /// Gets or sets the beggining minute of forgiveness duration
        /// </summary>
        byte ForgivenessStartMinute { get; set; }

        /// <summary>
        /// Gets or sets the ending minute of forgiveness duration
        /// </summary>
        byte ForgivenessEndMinute { get; set; }

        /// <summary>
        /// Gets or sets the flag of antipassback duress status
        /// </summary>

        bool AnitpassbackDuressStatus { get; set; }
    }
}
