/*
 * Gives Result code 1 and UserRecordID code 2.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum IdentifyUserRecordPropertyTag
    {
        Result = 1,
        UserRecordID
    }
}
