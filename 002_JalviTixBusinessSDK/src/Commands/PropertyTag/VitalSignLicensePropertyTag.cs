/*
 * Numbers license fields 1 to 4, from Key to EndDate.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum VitalSignLicensePropertyTag
    {
        Key = 1,
        Status,
        StartDate,
        EndDate
    }
}
