namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// IUserSyncSettings object contains all the properties related to the Database Settings.
    /// </summary>
    public interface IUserSyncSettings
    {
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether User Sync setting should to be processed as AutoSync.
        /// </summary>
        bool AutoSync { get; set; }

        /// <summary>
        /// Gets or sets a value asshowns for DB Server.
        /// </summary>
        string Server { get; set; }

        /// <summary>
        /// Gets or sets a value asshowns for DB UserName.
        /// </summary>
        string UserName { get; set; }

        /// <summary>
        /// Gets or sets a value asshowns for DB Password.
        /// </summary>
        string Password { get; set; }

        #endregion Properties
    }
}
