/*
 * Numbers serial settings 1 to 4, from SerialMode to StopBit.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum SerialNetworkSettingPropertyTag
    {
        SerialMode = 1,
        BaudRate,
        ParityBit,
        StopBit
    }
}
