namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// A single server URL as text.
    /// </summary>
    public interface IServerUrl
    {
        /// <summary>
        /// URL address
        /// </summary>
        string Url { get; set; }
    }
}
