using System.Collections.Generic;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Interface for List of GPIO Threat levels, definitions and schedules.
    /// </summary>
    public interface IThreatLevelDetails
    {
        /// <summary>
        /// Gets or sets a list of the Threat Level Schedules.
        /// </summary>
        ICollection<IThreatLevelSchedule> ThreatLevelSchedules { get; set; }

        /// <summary>
        /// Gets or sets a list of the GPIO Threat Levels.
        /// </summary>
        ICollection<IGPIOThreatLevel> GPIOThreatLevels { get; set; }

        /// <summary>
        /// Gets or sets a list of the Threat Level Definitions.
        /// </summary>
        ICollection<IThreatLevelDefinition> ThreatLevelDefinitions { get; set; }
    }
}
