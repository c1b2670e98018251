/*
 * Codes 1 to 6 and 8 to 17 run in sequence, leaving 7 unused. VisitorMode is set to 19, skipping
 * 18.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum OSDPTag
    {
        Status = 1,
        SecureChannelEnable,
        SecureChannelKeyType,
        SecureChannelKey,
        EventList,
        OSDPEvent,
        ONColor = 8,
        OFFColor,
        ONTime,
        OFFTime,
        EnableLog,
        SmardcardPassthru,
        EnableRalronexMessage,
        EnableBiometrics,
        EnablePanelLogs,
        Timeout,
        VisitorMode = 19
    }
}
