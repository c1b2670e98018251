using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// This command only for Mask Authentication device
    /// </summary>
    public interface IMaskAuthenticationSettings
    {
        /// <summary>
        /// Mask Authentication status
        /// 1- Enabled; 0- Disabled
        /// </summary>
        bool Status { get; set; }

        /// <summary>
        /// Mask Authentication status
        /// true- Full face    
        /// false- Quick Mode
        /// </summary>
        bool FullFaceAuthentication { get; set; }

        /// <summary>
        /// Mask Authentication Mode
        ///  1:MaskMode
        ///  2:UnmaskMode
        ///  4:MaskIDeyeGlass  
        /// </summary>
        MaskAuthenticationMode AuthenticationMode { get; set; }

        /// <summary>
        /// Sends wiegand on check in.
        /// </summary>
        bool SendWiegand { get; set; }

        /// <summary>
        /// Raise emergency events or not.
        /// </summary>
        bool DuressStatus { get; set; }
               
        /// <summary>
        /// Capture image on mask not detected
        /// </summary>
        bool CaptureImageOnMaskNotDetected { get; set; }
        
        /// <summary>
        /// Message to be displayed on Mask not detcted
        /// </summary>
        string MaskNotDetectedDisplayMessage { get; set; }

        /// <summary>
        /// Display timeout of the mask not detected message
        /// </summary>
        byte MaskNotDetectedMessageTimeout { get; set; }

        /// <summary>
        /// Display border on mask detection
        /// </summary>
        bool DisplayBorderOnMaskDetection { get; set; }

        /// <summary>
        /// Log mask detection status
        /// </summary>
        bool EnableMaskDetectionStatusLogging { get; set; }

        /// <summary>
        /// Eye glass detection status
        /// </summary>
        bool EyeGlassDetectionStatus { get; set; }

        /// <summary>
        /// Wearing glass message configured value is eye glass detection detection status is enabled
        /// </summary>
        string CustomEyeGlassMessage { get; set; }

        /// <summary>
        /// Wear Glass message timeout
        /// </summary>
        byte CustomEyeGlassMessageTime { get; set; }

        /// <summary>
        /// True - Enable Visitor Screening 
        /// False - Disable Visitor Screening
        /// </summary>
        bool EnableVisitorScreening { get; set; }

        /// <summary>
        /// Maximum length supported: 159 Bytes or 76 Chinese Characters
        /// </summary>
        string VisitorScreeningDisplayMessage { get; set; }

        /// <summary>
        /// Visitor screening display message timeout
        /// 1 - 255 seconds timeout
        /// </summary>
        byte VisitorScreeningDisplayMessageTime { get; set; }

        /// <summary>
        /// Visitor Screening Display Message On Mask not detected
        /// Maximum length supported: 159 Bytes or 76 Chinese Characters
        /// </summary>
        string VisitorScreeningDisplayMessageOnMaskNotDetected { get; set; }

        /// <summary>
        /// Visitor door control
        /// Options: 
        /// TRUE - Door will be opened
	    /// FALSE - Door will not be opened
        /// </summary>
        bool VisitorDoorControl { get; set; }

        /// <summary>
        /// Remove Mask Warning Message
        /// Maximum length supported: 255 Bytes
        /// </summary>
        string RemoveMaskWarningMessage { get; set; }

        /// <summary>
        /// Remove Mask Warning Message Timeout
        /// Client config
        /// </summary>
        byte RemoveMaskWarningMessageTimeout { get; set; }    
    }
}
