namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Carries a single on/off flag for HID mobile access.
    /// </summary>
    public interface IHIDMobileAccess
    {
        /// <summary>
        /// 0 -Disable;1- Enable
        /// </summary>
        bool Status { get; set; }
    }
}
