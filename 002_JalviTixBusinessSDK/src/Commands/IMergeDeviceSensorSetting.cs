using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Merge device sensor settings command
    /// Supports setting Image Mode, Sensor Sensitivity, Smart Capture Status
    /// CaptureAreaThreshold for enroll,CaptureAreaThresholdforverify
    /// Note : Get command not supported this command can be used for both U10 and Next
    /// U10 Specific :Smart Capture Status, enroll & verify CaptureAreaThreshold
    /// Next Specific : Image Mode, Sensor Sensitivity
    /// </summary> 
    public interface IMergeDeviceSensorSetting
    {
        /// <summary>
        /// Image Mode        
        /// </summary>
        ImageMode Next_ImageMode { get; set; }

        /// <summary>
        /// Sensor Sensitivity 
        /// </summary>
        FingerSensitivity Next_SensorSensitivity { get; set; }

        /// <summary>
        /// Smart Capture Status
        /// </summary>
        bool U10_SmartCaptureStatus { get; set; }

        /// <summary>
        /// Capture Area Threshold for Enrollment
        /// </summary>
        byte U10_EnrollImageCaptureAreThreshold { get; set; }

        /// <summary>
        /// Capture Area Threshold for Verification
        /// </summary>
        byte U10_VerifyImageCaptureAreaThreshold { get; set; }
    }
}
