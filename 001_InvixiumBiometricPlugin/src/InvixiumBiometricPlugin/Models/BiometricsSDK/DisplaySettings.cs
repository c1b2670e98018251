/*
 * Holds a display timeout, wallpaper file name and menu-lock flag, and can copy them from any
 * IDisplaySettings. ToString renders all three as one line of text.
 */
using JalviTix.Business.SDK.Commands;

namespace InvixiumBiometricPlugin.Models.BiometricsSDK
{
    public class DisplaySettings : IDisplaySettings
    {
        //Get or Set the Timeout
        public int DisplayTimeOut { get; set; }

        //Wall paper file Path
        public string WallpaperFileName { get; set; }
        
        public bool LockMenuSetting { get; set; }

        public DisplaySettings() : base()
        {
        }

        /// <summary>
        /// A null source keeps the defaults: timeout 0, wallpaper null, lock false.
        /// </summary>
        public DisplaySettings(IDisplaySettings displaySettings): this () 
        {
            if (displaySettings != null)
            {
                this.DisplayTimeOut = displaySettings.DisplayTimeOut;
                this.LockMenuSetting = displaySettings.LockMenuSetting;
                this.WallpaperFileName = displaySettings.WallpaperFileName;
            }
        }

        public override string ToString()
        {
            // For example, timeout 30, no wallpaper and locked gives "DisplayTimeout:30,
            // WallpaperFilename:, LockMenu:True".
            return string.Format("DisplayTimeout:{0}, WallpaperFilename:{1}, LockMenu:{2}", DisplayTimeOut, WallpaperFileName, LockMenuSetting);
        }
    }
}
