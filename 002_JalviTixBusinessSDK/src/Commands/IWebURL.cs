namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Web Url address on a web broswer screen
    /// </summary>
    public interface IWebURL
    {
        /// <summary>
        /// Gets or sets the web Url address on a web broswer screen.
        /// </summary>
        string WebUrl { get; set; }
    }
}
