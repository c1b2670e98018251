using JalviTix.Business.SDK.Data;
namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Threat level settings for a user. StaticThreatLevel is a byte, like the definition Id.
    /// According to the mode comment, it applies only when ThreatLevelMode is Static.
    /// </summary>
    public interface IThreatLevelSettings
    {
        /// <summary>
        /// Gets or sets the Threat Level status.
        /// </summary>
        bool ThreatLevelStatus { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the user is a duress user.
        /// </summary>
        bool IsDuressUser { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the user is a vip user.
        /// </summary>
        bool IsVIPUser { get; set; }

        /// <summary>
        /// Gets or sets the static Threat Level.
        /// </summary>
        byte StaticThreatLevel { get; set; }

        /// <summary>
        /// Gets or sets the mode (Static/Dynamic); when the mode is Static tha Static threat level is applicable.
        /// </summary>
        ThreatLevelMode ThreatLevelMode { get; set; }
    }
}
