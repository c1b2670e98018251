/*
 * Codes are 1, then 4 and 5, then 7 to 9, so 2, 3 and 6 are unused.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum SensorTag
    {
        SecugenSensorStatus = 1,
        ProximitySensorEventAction = 4,
        ProximitySensorStatus,
        IsSmartCapture = 7,
        ProximityLevel,
        CameraCloseTimeout
    }
}
