namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Provides interface to access destop setting on device and its various 
    /// peoperties 
    /// </summary> 
    public interface IDisplaySettings
    {
        /// <summary>
        /// Gets and sets display time out
        /// </summary>
        int DisplayTimeOut { get; set; }

        /// <summary>
        /// Gets and sets wall paper file name
        /// </summary>
        string WallpaperFileName { get; set; }

        /// <summary>
        /// Gets and sets lock menu setting
        /// </summary>
        bool LockMenuSetting { get; set; }
    }
}
