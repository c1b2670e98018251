/*
 * Codes run 31 to 34: InputWiegands is listed last but set to 31, below the other three.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum InputWiegandConfogurationPropertyTag
    {
        IsWiegandEnabled = 32,
        WiegandPassthruStatus,
        CardPassthruStatus,
        InputWiegands = 31,
    }
}
