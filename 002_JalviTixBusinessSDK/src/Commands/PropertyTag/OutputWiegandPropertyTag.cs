/*
 * Codes come in three runs. The status and event ID members take 10 to 18. The ID value members
 * take 26 to 30, with 29 skipped. The screening members ThermalAuthentication through
 * InvalidAttestation take 38 to 41.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum OutputWiegandPropertyTag
    {
        WiegandOutputStatus = 10,
        HeartBeatId,
        HeartBeatInterval,  
        VerificationPassId,
        VerificationFailId,
        IdentificationPassId,
        IdentificationFailId,
        DuressId,
        Antishock,

        OutputWiegandId = 26,
        HeartBeartIdValue,
        AntiShockIdValue,
        CardNotFoundIdValue = 30,

        ThermalAuthentication = 38,
        MaskNotDetected,
        VitalsNotInRange,
        InvalidAttestation,
    }
}
