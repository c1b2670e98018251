/*
 * Every code is explicit. PanelFeedbacks is listed fifth yet holds 1, and 11 is not used between
 * Timeout 10 and PanelFeedbackMode 12.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum PanelFeedbackConfigurationPropertyTag
    {
        IsPanelFeedbackEnabled = 9,
        Timeout = 10,
        PanelFeedbackMode = 12,
        PanelFeedbackLedMode = 13,


        PanelFeedbacks = 1,
        EnablePulseProcessing = 14,
        PulseProcessingTime = 15,
        LEDDrivingMode = 16,
        IXMTagPanelFeedbackVisitorStatus = 17
    }
}
