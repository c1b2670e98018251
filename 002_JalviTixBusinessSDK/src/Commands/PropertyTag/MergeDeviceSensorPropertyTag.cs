/*
 * Numbers sensor fields 1 to 5. The two Next_ members take 1 and 2, and the three U10_ members
 * take 3 to 5.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum MergeDeviceSensorPropertyTag
    {
        Next_ImageMode = 1,
        Next_SensorSensitivity,
        U10_SmartCapture,
        U10_EnrollImageCaptureAreaThreshold,
        U10_VerifyImageCaptureAreaThreshold,
    }
}
