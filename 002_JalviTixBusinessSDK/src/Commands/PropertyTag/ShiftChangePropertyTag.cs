/*
 * Numbers shift change fields 1 to 6, ending with ErrorCode.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum ShiftChangePropertyTag
    {
        ChangedDate = 1,
        UserId,
        OldShift,
        NewShift,
        ShiftList,
        ErrorCode
    }
}
