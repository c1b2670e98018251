/*
 * Numbers multi-user fields 1 to 9, where UserID is 6, GroupID is 7 and EmployeeIdInList is 9.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum MultiUserPropertyTag
    {
        MultiUserStatus = 1,
        MultiUserWaitTime,
        MultiUserInfoTag,
        MultiUserIndex,
        MultiUserType,
        UserID,
        GroupID,
        IDList,
        EmployeeIdInList
    }
}
