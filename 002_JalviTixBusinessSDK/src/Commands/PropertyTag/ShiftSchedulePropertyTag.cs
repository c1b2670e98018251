/*
 * Every code is explicit and listed out of order: 4, 10, 13 and 5.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum ShiftSchedulePropertyTag
    {
        ShiftId = 4,
        Rotation = 10,
        ShiftOrder = 13,
        ShiftCode = 5,
    }

}
