/*
 * Counts None 0, Result 1 and Score 2 implicitly.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum VerifyEnrollmentPropertyTag
    {
        None,
        Result,
        Score
    }
}
