/*
 * Numbers store QR settings 1 to 5, from Status to TimeOut.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum SmartStoreQRSettingPropertyTag
    {
        Status = 1,
        APIUrl,
        UseName,
        Password,
        TimeOut
    }
}
