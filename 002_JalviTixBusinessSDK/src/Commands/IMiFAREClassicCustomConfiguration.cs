namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// MIFARE Classic 1K custom read. DataToRead must be between 1 and 16, even though the byte
    /// type would allow more.
    /// </summary>
    public interface IMiFAREClassicCustomConfiguration
    {
        /// <summary>
        /// Mifare 1K custom status
        /// 1- Enabled; 0- Disabled
        /// </summary>
        bool Status { get; set; }

        /// <summary>
        /// Data to read from 1K MiFARE card
        /// 1~16
        /// </summary>
        byte DataToRead { get; set; }

        /// <summary>
        /// Wiegand data with PACs
        /// </summary>
        bool HasWiegandData { get; set; }
    }
}
