/*
 * Holds threat level schedules, GPIO threat level entries and threat level definitions; each
 * collection stays null until assigned.
 */
using System.Collections.Generic;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class ThreatLevelDetails : IThreatLevelDetails
    {
        public ICollection<IThreatLevelSchedule> ThreatLevelSchedules { get; set; }
        public ICollection<IGPIOThreatLevel> GPIOThreatLevels { get; set; }
        public ICollection<IThreatLevelDefinition> ThreatLevelDefinitions { get; set; }
    }
}
