/*
 * Numbers thermal screening settings 1 to 22, with only Status explicit. The second-trial members
 * take 11 to 14, the visitor screening members take 15 to 18, and OpenDoorForVisitor ends the
 * range at 22.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum ThermalPropertyTag
    {
        Status = 1,
        AuthenticatinMode,
        TresholdTemperature,
        SendWiegand,
        DuressStatus,
        DisplayTemperature,
        TemperatureUnit,
        CaptureImageOnEBT,
        EBTDisplayMessage,
        EBTDisplayMessageTime,
        IsSecondTrial,
        SecondTrialWaitTime,
        SecondTrialDisplayMessage,
        SecondTrialDisplayMessageTime,
        EnableVisitorScreening,
        VisitorScreeningMessage,
        VisitorScreeningMessageDisplayTime,
        VisitorScreeningMessageDisplayOnEBT,
        ThermalCameraSensitivity,
        TemperatureLogging,
        ThermalOnVoIPCall,
        OpenDoorForVisitor
    }
}
