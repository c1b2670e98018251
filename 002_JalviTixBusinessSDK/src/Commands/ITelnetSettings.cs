namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// ITelnetSettings object contains all the properties related to get Telnet status.
    /// </summary>
    public interface ITelnetSettings
    {
        #region Properties
        /// <summary>
        /// Gets or sets the Telnet status.
        /// </summary>
        int TelnetStatus { get; set; }
        #endregion
    }
}
