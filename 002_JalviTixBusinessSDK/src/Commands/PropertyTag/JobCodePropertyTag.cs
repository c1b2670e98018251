/*
 * Starts at 16, so JobCodeId is 17 and JobCodeName is 18.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum JobCodePropertyTag
    {
        JobCodeMainTag = 16,
        JobCodeId,
        JobCodeName
    }
}
