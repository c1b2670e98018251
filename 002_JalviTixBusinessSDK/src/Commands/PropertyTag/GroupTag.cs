/*
 * Numbers group fields from GroupIndex 1 up to UsersCountInGroup 6.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum GroupTag
    {
        GroupIndex = 1,
        GroupId,
        GroupName,
        StartIndex,
        EndIndex,
        UsersCountInGroup
    }
}
