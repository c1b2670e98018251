/*
 * Numbers user notification fields 1 to 7, with ImageName last.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum UserNotificationPropertyTag
    {
        IsStatusEnable = 1,
        UserId,
        Duration,
        StartDate,
        EndDate,
        NotificationMessage,
        ImageName
    }
}
