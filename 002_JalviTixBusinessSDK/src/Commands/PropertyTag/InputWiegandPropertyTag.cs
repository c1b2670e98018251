/*
 * Every code is explicit and listed out of order: 3, 9, 29 and 1.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum InputWiegandPropertyTag
    {
        WiegandId = 3,
        WiegandInputStatus = 9,
        VerifyFacilityCode = 29,
        ProxCardMode = 1,
    }
}
