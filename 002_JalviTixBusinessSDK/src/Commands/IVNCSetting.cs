namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// IVNCSetting object contains all the properties related to VNC.
    /// </summary>
    public interface IVNCSetting
    {
        #region Properties
        /// <summary>
        /// Gets or sets the ActivateVNC.
        /// </summary>
        bool ActivateVNC { get; set; }

        /// <summary>
        /// Gets or sets the VNCPassword for remote VNC connection.
        /// </summary>
        string Password { get; set; }
        #endregion
    }
}
