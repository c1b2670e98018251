namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Pairs one pin number with one threat level id. Both are bytes, so 0 to 255.
    /// </summary>
    public interface IGPIOThreatLevel
    {
        /// <summary>
        /// Gets and sets pin number of gpiothreatlevel.
        /// </summary>
        byte Number { get; set; }

        /// <summary>
        /// Gets and sets threat level id of gpiothreatlevel.
        /// </summary>
        byte ThreatLevelId { get; set; }
    }
}
