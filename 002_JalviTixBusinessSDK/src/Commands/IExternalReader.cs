namespace JalviTix.Business.SDK.Commands
{
    using JalviTix.Business.SDK.Data;

    /// <summary>
    /// Provides interface to access JIST custom format configuration on IXM Web.
    /// </summary>
    public interface IExternalReader
    {
        /// <summary>
        /// Gets and sets JIST custom status 
        /// </summary>
        bool Status { get; set; }

        /// <summary>
        /// Gets and sets JIST mode
        /// </summary>
        ExternalWiegandReaderMode Mode { get; set; }
    }
}
