namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// RIO Synergis link. The server, credentials, channel, interface and reader index together
    /// identify the reader on the Gallagher side.
    /// </summary>
    public interface IRIOSynergis
    {
        /// <summary>
        /// True - Enable RIO Synergis, False - Disable RIO Synergis
        /// </summary>
        bool EnableRio { get;set; }

        /// <summary>
        /// Gallagher Command Center server name
        /// </summary>
        string ServerUri { get; set; }

        /// <summary>
        /// RIO instance unique name
        /// </summary>
        string UserName { get; set; }

        /// <summary>
        /// Secret key for RIO instance
        /// </summary>
        string Password { get; set; }

        /// <summary>
        /// Gallagher controller Serial Port Settings
        /// </summary>
        string Channel { get; set; }

        /// <summary>
        /// Gallagher controller Reader Settings
        /// </summary>
        string Interface { get; set; }

        /// <summary>
        /// Reader index related to the channel and interface
        /// </summary>
        int ReaderIndex { get; set; }
    }
}
