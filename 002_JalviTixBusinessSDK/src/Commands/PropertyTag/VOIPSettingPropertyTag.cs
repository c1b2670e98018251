/*
 * Codes 1 to 5 run implicitly and 6 is unused. Registered restarts the count at 7, running through
 * VOIPAuthentication 10.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum VOIPSettingPropertyTag
    {
        VOIPStatus = 1,
        ServerURI,
        VOIPID,
        DisplayName,
        Password, 
        Registered = 7,
        CallType,
        RemoteVideo,
        VOIPAuthentication
    }
}
