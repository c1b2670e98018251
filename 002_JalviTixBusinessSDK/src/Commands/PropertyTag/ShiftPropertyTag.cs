/*
 * Codes run 4 to 9 for ShiftId to EndMin. Then come ShiftRecord 14, ErrorCode 16 and the two
 * allowances at 17 and 18.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum ShiftPropertyTag
    {
        ShiftId = 4,
        ShiftName,
        StartHours,
        StartMin,
        EndHours,
        EndMin,
        ShiftRecord = 14,
        ErrorCode = 16,
        MaxEarlyInAllowed,
        MaxLateOutAllowed
    }
}
