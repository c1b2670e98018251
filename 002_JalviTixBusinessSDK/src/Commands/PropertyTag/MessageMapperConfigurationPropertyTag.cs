/*
 * Numbers message mapper fields 1 to 6, from Status to ServerPort.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum MessageMapperConfigurationPropertyTag
    {
        Status = 1,
        DisplayMessageTime,
        Events,
        Event,
        Message,
        ServerPort
    }
}
