/*
 * Numbers network security fields 1 to 5. Each address main tag sits directly below its value: 2
 * and 3, then 4 and 5.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum NetworkSecurityPropertyTag
    {
        Status = 1,
        MainIPAddressTag,
        IPAddress,
        MainMacAddressTag,
        MACAddress
    }
}
