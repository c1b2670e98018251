namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Status is a percentage, not a flag. 0 stops the IR LED test, and 50 lights it at 50%
    /// brightness.
    /// </summary>
    public interface IIRLED
    {
        /// <summary>
        /// If call test IR LED operation, 0 means stop test, other value greater than 0: light IR LED in xx% brightness
        /// </summary>
        int Status { get; set; }
    }
}
