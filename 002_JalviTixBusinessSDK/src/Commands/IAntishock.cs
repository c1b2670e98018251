using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Represents antishock properties
    /// </summary>
    public interface IAntishock
    {
        /// <summary>
        /// Gets or sets antishock enable status
        /// </summary>
        bool EnableAntishock { get; set; }

        /// <summary>
        /// Gets or sets erase database option
        /// </summary>
        bool EraseDatabase { get; set; }

        /// <summary>
        /// Gets or sets disable biometric option
        /// </summary>
        bool DisableBiometric { get; set; }

        /// <summary>
        /// Gets or sets send wiegand option
        /// </summary>
        bool SendWiegand { get; set; }
        
        /// <summary>
        /// Gets or sets enable audio alert
        /// </summary>
        bool EnableAudioAlert { get; set; }

        /// <summary>
        /// Gets or sets enable led alert
        /// </summary>
        bool EnableLEDAlert { get; set; }

        /// <summary>
        /// Gets or sets clear and re enable option
        /// </summary>
        bool ClearAndReEnable { get; set; }

        /// <summary>
        /// Gets or sets antishock level
        /// </summary>
        AntishockLevel AntishockLevel { get; set; }

    }
}
