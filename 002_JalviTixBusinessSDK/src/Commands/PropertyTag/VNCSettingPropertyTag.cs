/*
 * Starts at ActivateVNC 2, so Password is 3.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum VNCSettingPropertyTag
    {
        ActivateVNC = 2,
        Password
    }
}
