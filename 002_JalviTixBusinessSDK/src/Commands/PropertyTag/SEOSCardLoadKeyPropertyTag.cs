/*
 * Numbers the three key fields 1 to 3: EncKey, MacKey, AuthKey.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum SEOSCardLoadKeyPropertyTag
    {
        EncKey = 1,
        MacKey,
        AuthKey
    }
}
