namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// IVOIPSetting object contains all the properties related to VOIP Setting.
    /// </summary>
    public interface IVOIPSetting
    {
        /// <summary>
        /// Gets or sets the VOIP Status.
        /// </summary>
        bool VOIPStatus { get; set; }

        /// <summary>
        /// Gets or sets the Server URI for VOIP.
        /// </summary>
        string ServerURI { get; set; }

        /// <summary>
        /// Gets or sets the VOIP ID.
        /// </summary>
        string VOIPID { get; set; }

        /// <summary>
        /// Gets or sets the VOIP Display Name.
        /// </summary>
        string DisplayName { get; set; }
        /// <summary>
        /// The password is held as plain text in this contract, so keep it out of logs.
        /// </summary>
        string Password { get; set; }
        /// <summary>
        /// Registered is reported as a flag alongside the configured values.
        /// </summary>
        bool Registered { get; set; }

        /// <summary>
        /// Gets or sets the VOIP Call Type.
        /// </summary>
        int CallType { get; set; }

        /// <summary>
        /// Gets or sets the value whether Remote Video should be displayed.
        /// </summary>
        int RemoteVideo { get; set; }

        /// <summary>
        /// Gets or sets the VOIP Authentication.
        /// </summary>
        string VOIPAuthentication { get; set; }
    }
}
