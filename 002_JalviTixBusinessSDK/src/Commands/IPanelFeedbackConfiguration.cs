using JalviTix.Business.SDK.Data;
using System.Collections.Generic;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Panel feedback setup. IsPanelFeedbackEnabled is an int, not a flag. PulseProcessingTime
    /// applies only when EnablePulseProcessing is true. In LEDDrivingMode, 0 selects OUT4 and 1
    /// selects OUT5.
    /// </summary>
    public interface IPanelFeedbackConfiguration
    {
        /// <summary>
        /// Enable/Disable Panel Feedback Feature
        /// If TimeAttendanceLedFeatureStatus is enabled, always behavior like PF_REQUEST
        /// </summary>
        int IsPanelFeedbackEnabled { get; set; }

        /// <summary>
        /// Panel feedback response timeout value
        /// </summary>
        int Timeout { get; set; }

        /// <summary>
        /// Panel feedback mode
        /// </summary>
        int PanelFeedbackMode { get; set; }

        /// <summary>
        /// Panel feedback mode
        /// </summary>
        int PanelFeedbackLedMode { get; set; }

        /// <summary>
        /// Option to enable pulse processing function
        /// </summary>
        bool EnablePulseProcessing { get; set; }

        /// <summary>
        /// Specifies that the option is displayed when EnablePulse Processing is set to true
        /// </summary>
        int PulseProcessingTime { get; set; }

        /// <summary>
        /// Model : T20, T10(SDK:above 2.8.2), NGT, S20, B10/B20/C10/H10/M10, G10 / G20, G40, IXM-FastCard / TCMAX, U10, IXM+
        /// Display LED driven mode 
        /// 0: OUT4 ; 1: OUT5
        /// </summary>
        LEDDrivingMode LEDDrivingMode { get; set; }      

        /// <summary>
        /// Lists the panel feedback events 
        /// </summary>
        ICollection<IPanelFeedback> PanelFeedbacks { get; set; }

        /// <summary>
        /// This is option setting only appylies for devices with Mask Authentication mode.
        /// 1 - Enabled; 0 - Disabled.
        /// </summary>
        bool VisitorStatus { get; set; }

    }
}
