using JalviTix.Business.SDK.Data;
using System.Collections.Generic;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// This command only for IXM Vital device
    /// </summary>
    public interface IIXMVital
    {
        /// <summary>
        /// IXM Vital feature status
        /// 1- Enabled; 0- Disabled
        /// </summary>
        bool Status { get; set; }

        /// <summary>
        /// IXM Vital authentication mode
        /// </summary>
        IXMVitalAuthenticationMode AuthenticationMode { get; set; }

        /// <summary>
        /// Sends wiegand on check in.
        /// </summary>
        bool Wiegand { get; set; }

        /// <summary>
        /// Raise emergency events or not.
        /// </summary>
        bool DuressStatus { get; set; }

        /// <summary>
        /// Capture user image upon check in.
        /// </summary>
        bool CaptureImage { get; set; }

        /// <summary>
        /// List of vital sign options for a device
        /// </summary>
        List<IVitalSignOption> VitalSigns { get; set; }

        /// <summary>
        /// Capture mode 
        /// </summary>
        MeasureMode MeasureMode { get; set; }

        /// <summary>
        /// How long will the QR code be available for in Manual and Guest Measurement
        /// </summary>
        int QRCodeTimeDuration { get; set; }

        /// <summary>
        /// Enable data logging for face measurement results.
        /// </summary>
        bool DataLogging { get; set; }

        /// <summary>
        /// Display IXM Vital's result is displayed on device or not.
        /// </summary>
        bool DisplayResultOnScreen { get; set; }

        /// <summary>
        /// IXM Vital measurement timeout
        /// </summary>
        int CalculationTimeout { get; set; }

        /// <summary>
        /// Enable or Disable user declaration for IXM vital critiria
        /// </summary>
        bool EnableUserDeclaration { get; set; }

        /// <summary>
        /// Customize user declaration questions
        /// </summary>
        List<IUserDeclaration> UserDeclarations { get; set; }

        /// <summary>
        /// Message on recall IXM vital measurement
        /// </summary>
        string NotInRangeMessage { get; set; }

        /// <summary>
        /// IXM Vital message display timeout
        /// </summary>
        byte NotInRangeMsgTimeout { get; set; }

        /// <summary>
        /// Visitor mode on and off
        /// </summary>
        bool VisitorMode { get; set; }

        /// <summary>
        /// Visitor Mode message
        /// </summary>
        string CustomMsgForVisitor { get; set; }

        /// <summary>
        /// Visitor Mode message on the screen
        /// </summary>
        byte CustomMsgTimeout { get; set; }

        /// <summary>
        /// Vitals not in range message for visitor
        /// </summary>
        string NotInRangeForVisitor { get; set; }

        /// <summary>
        /// Remove Mask Warning Message
        /// </summary>
        string RemoveMaskWarningMsg { get; set; }

        /// <summary>
        /// Remove Mask Warning Message Timeout
        /// </summary>
        byte RemoveMaskWarningMsgTimeout { get; set; }
                
        /// <summary>
        /// Advanced Authentication settings for Units verion 1.6.6 and later FW. This setting introduces
        /// Vitals only or Mask and Vitals or Both for Mask and Vitals
        /// </summary>
        AdvancedAuthenticationMode AdvancedAuthenticationMode { get; set; }
    }
}
