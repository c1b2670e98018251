using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    public interface IThermalSetting
    {
        /// <summary>
        /// Thermal Status, Thermal Authenticaion Mode, Threshold Temperature, Duress Status, Send Wiegand, 
        /// Display Temperature, Temperature Unit, Force Capture Image on EBT 
        /// </summary>
        bool Status { get; set; }

        ThermalAuthenticationMode AuthenticationMode { get; set; }

        /// <summary>
        /// The threshold is an integer and should be read together with TemperatureUnit.
        /// </summary>
        int ThresholdTemperature { get; set; }

        bool SendWiegand { get; set; }

        bool DuressStatus { get; set; }

        bool DisplayTemperature { get; set; }

        TemperatureUnit TemperatureUnit { get; set; }

        bool CaptureImageOnEBT { get; set; }

        string EBTDisplayMessage { get; set; }

        /// <summary>
        /// Display and wait times are plain ints, and the type gives no unit. Keep every caller
        /// using the same unit.
        /// </summary>
        int EBTDisplayMessageTime { get; set; }

        bool IsSecondTrial { get; set; }
        
        /// <summary>
        /// The second-trial members go together with IsSecondTrial.
        /// </summary>
        int SecondTrialWaitTime { get; set; }

        string SecondTrialDisplayMessage { get; set; }
        
        int SecondTrialDisplayMessageTime { get; set; }

        bool EnableVisitorScreening { get; set; }

        string VisitorScreeningMessage { get; set; }

        int VisitorScreeningMessageDisplayTime { get; set; }

        ThermalCameraSensitivity ThermalCameraSensitivity { get; set; }

        string VisitorScreeningMessageDisplayOnEBT { get; set; }

        bool ThermalOnVoIPCall { get; set; }

        bool TemperatureLogging { get; set; }

        /// <summary>
        /// Open a door even when user authenticaiton is fail for a Visitor.
        /// </summary>
        bool OpenDoorForVisitor {  get; set; }
    }
}
