using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// IThermalCalibrationSettings object contains all the properties related to thermal calibration settings.
    /// </summary>
    public interface IThermalCalibrationSettings
    {
        #region Properties
        /// <summary>
        /// Gets or sets the of set x co-ordinate of thermal vision.
        /// </summary>
        int Offset_X { get; set; }

        /// <summary>
        /// Gets or sets the of set y co-ordinate of thermal vision.
        /// </summary>
        int Offset_Y { get; set; }

        /// <summary>
        /// Gets or sets the calibration type used in thermal calibration.
        /// </summary>
        ThermalCalibrationType CalibrationType { get; set; }

        /// <summary>
        /// Gets or sets the of set x co-ordinate of optical vision.
        /// </summary>
        int OpticalOffset_X { get; set; }

        /// <summary>
        /// Gets or sets the of set y co-ordinate of optical vision.
        /// </summary>
        int OpticalOffset_Y { get; set; }
        #endregion
    }
}
