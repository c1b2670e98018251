/*
 * Numbers mask detection settings 1 to 20, with only Status explicit. The visitor screening
 * members take 13 to 17, and RemoveMaskWarningMessageTimeout ends the range at 20.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum MaskAuthenticationPropertyTag
    {
        Status = 1,
        FullFaceAuthentication,
        AuthenticationMode,
        SendWiegand,
        DuressStatus,
        CaptureImageOnMaskNotDetected,
        MaskNotDetectedDisplayMessage,
        MaskNotDetectedMessageTimeout,
        DisplayBorderOnMaskDetection,
        EnableMaskDetectionStatusLogging,
        CustomEyeGlassMessage,
        CustomEyeGlassMessageTime,
        EnableVisitorScreening,
        VisitorScreeningDisplayMessage,
        VisitorScreeningDisplayMessageTime,
        VisitorScreeningDisplayMessageOnMaskNotDetected,
        VisitorDoorControl,
        /// <summary>
        /// EyeGlassDetectionStatus is 18, after the visitor members, so its value holds only while
        /// all seventeen members above keep their order.
        /// </summary>
        EyeGlassDetectionStatus,
        RemoveMaskWarningMessage,
        RemoveMaskWarningMessageTimeout
    }
}
