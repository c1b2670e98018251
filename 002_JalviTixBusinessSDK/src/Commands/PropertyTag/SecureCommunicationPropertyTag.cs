/*
 * Numbers secure communication fields 1 to 4, ending with IsdefaultKey.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum SecureCommunicationPropertyTag
    {
        Status = 1,
        DefaultCommunicationKey,
        UserDefinedCommunicationkey,
        IsdefaultKey
    }
}
