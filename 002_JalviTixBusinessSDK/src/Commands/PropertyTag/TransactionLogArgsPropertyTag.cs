/*
 * Counts from None 0 up to Count 6, with no explicit values.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum TransactionLogArgsPropertyTag
    {
        None,
        Log,
        StartCounter,
        EndCounter,
        StartDate,
        EndDate,
        Count
    }
}
