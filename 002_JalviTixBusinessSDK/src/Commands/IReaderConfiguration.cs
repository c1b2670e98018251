namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Reader configuration data
    /// </summary>
    public interface IReaderConfiguration
    {
        /// <summary>
        /// Reader configuration data in a string value
        /// </summary>
        string ConfigData { get; set; }
    }
}
