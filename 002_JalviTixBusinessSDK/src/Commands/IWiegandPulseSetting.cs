namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// IWiegandPulseSetting object contains all the properties related to Wiegand Pulse Settings.
    /// </summary>
    public interface IWiegandPulseSetting
    {
        /// <summary>
        /// Gets or sets the PulseWidth of the Pulse Config.
        /// </summary>
        byte PulseWidth { get; set; }

        /// <summary>
        /// Gets or sets the PulseInterval.
        /// </summary>
        ushort PulseInterval { get; set; }
    }
}
