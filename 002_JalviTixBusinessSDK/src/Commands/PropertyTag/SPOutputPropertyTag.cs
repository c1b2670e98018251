/*
 * Numbers output fields 1 to 9, with the three pin status members ending the range at 7, 8 and 9.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum SPOutputPropertyTag
    {
        SPOut = 1,   
        SPOutEvent,
        SPOutOnTime,
        SPOutOffTime,
        SPOutCount,
        SPOutNo,
        SPOutPinStatus1,
        SPOutPinStatus2,
        SPOutPinStatus3,
    }
}
