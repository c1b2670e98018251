/*
 * Numbers calibration fields 1 to 5, with the optical offsets last at 4 and 5.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum ThermalCalibrationPropertyTag
    {
        Offset_X = 1,
        Offset_Y,
        CalibrationType,
        OpticalOffset_X,
        OpticalOffset_Y
    }
}
