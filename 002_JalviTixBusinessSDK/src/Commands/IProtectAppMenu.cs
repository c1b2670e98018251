namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// When Status is true, a passcode is required to open the app menu.
    /// </summary>
    public interface IProtectAppMenu
    {
        /// <summary>
        /// protect app menu status
        /// True - app menu protected with passcode; False - no passcode protection on the app menu
        /// </summary>
        bool Status { get; set; }
    }
}
