namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Provides interface to access DoorStrike Power  setting on device and its various 
    /// peoperties 
    /// </summary>
    public interface IDoorStrikePower
    {
        /// <summary>
        /// Gets and sets DoorStrike Power status
        /// </summary>
        bool Status { get; set; }

        /// <summary>
        /// Gets and sets Mode
        /// </summary>
        uint Mode { get; set; }
    }
}
