using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Represents the buzzer configuration
    /// </summary>
    public interface IBuzzerConfiguration
    {
        /// <summary>
        /// Gets or sets the buzzer status in the device
        /// </summary>
        bool BuzzerStatus { get; set; }

        /// <summary>
        /// Gets or sets the buzzer event properties such as 
        /// Access Granted etc.,
        /// </summary>
        BuzzerEvent BuzzerEvent { get; set; }

        /// <summary>
        /// Gets or sets the buzzer mode 1
        /// </summary>
        BuzzerMode BuzzerModeOne { get; set; }

        /// <summary>
        /// Gets or sets the buzzer mode 2
        /// </summary>
        BuzzerMode BuzzerModeTwo { get; set; }

        /// <summary>
        /// Gets or sets the buzzer mode 3
        /// </summary>
        BuzzerMode BuzzerModeThree { get; set; }

        /// <summary>
        /// Gets or sets the buzzer duration one
        /// </summary>
        int BuzzerDurationOne { get; set; }

        /// <summary>
        /// Gets or sets the buzzer duration 2
        /// </summary>
        int BuzzerDurationTwo { get; set; }

        /// <summary>
        /// Gets or sets the buzzer duration 3
        /// </summary>
        int BuzzerDurationThree { get; set; }

        /// <summary>
        /// Gets or sets the buzzer interval 1 
        /// </summary>
        int BuzzerIntervalOne { get; set; }

        /// <summary>
        /// Gets or sets the buzzer interval 2
        /// </summary>
        int BuzzerIntervalTwo { get; set; }

        /// <summary>
        /// Gets or sets the buzzer interval 3
        /// </summary>
        int BuzzerIntervalThree { get; set; }

        /// <summary>
        /// Gets or sets the buzzer counter
        /// </summary>
        int BuzzerCounter { get; set; }
    }
}
