/*
 * Gives Result code 1 and, by increment, Score code 2.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum VerifyUserRecordPropertyTag
    {
        Result = 1,
        Score
    }
}
