namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Maps a threat level Id to a display name and an access rule. Both ids are bytes, so they
    /// range from 0 to 255.
    /// </summary>
    public interface IThreatLevelDefinition
    {
        /// <summary>
        /// Threat Level unique ID.
        /// </summary>
        byte Id { get; set; }

        /// <summary>
        /// Friendly name for the threat level.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// 'Modality' object which represents the unique access rule ID.
        /// </summary>
        byte AccessRuleId { get; set; } 
    }
}
