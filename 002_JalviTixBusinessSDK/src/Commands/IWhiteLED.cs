namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// IWhiteLED returns the status of the LED
    /// </summary>
    public interface IWhiteLED
    {
        /// <summary>
        /// The status of the LED. 0 - Auto ; 1- ON ; 2 - OFF ; 3 - FLASH
        /// </summary>
        int Status { get; set; }
    }
}
