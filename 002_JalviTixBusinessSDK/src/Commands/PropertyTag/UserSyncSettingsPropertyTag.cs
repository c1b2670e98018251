/*
 * Numbers user sync settings 1 to 4, with AutoSync first.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum UserSyncSettingsPropertyTag
    {
        AutoSync = 1,
        Server,
        UserName,
        Password
    }
}
