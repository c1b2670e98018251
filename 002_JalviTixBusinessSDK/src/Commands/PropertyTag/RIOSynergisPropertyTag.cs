/*
 * Numbers RIO settings 1 to 7. Unlike most tag enums here, this one is public.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    public enum RIOSynergisPropertyTag
    {
        EnableRio = 1,
        ServerUri,
        UserName,
        Password,
        Channel,
        Interface,
        ReaderIndex,
    }
}
