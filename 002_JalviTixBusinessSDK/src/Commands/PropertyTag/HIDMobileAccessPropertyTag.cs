/*
 * Holds one tag, Status, fixed at code 1 for HID mobile access.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum HIDMobileAccessPropertyTag
    {
        Status = 1
    }
}
