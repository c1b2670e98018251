using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Screen caster settings
    /// </summary>
    public interface IScreenCast
    {
        /// <summary>
        /// Enable/Disable screen caster
        /// </summary>
        bool Status { get; set; }

        /// <summary>
        /// Port number of screen cast port
        /// </summary>
        int Port { get; set; }

        /// <summary>
        /// Content streaming protocol type
        /// </summary>
        VideoStreamingProtocol Type { get; set; }

        /// <summary>
        /// Content stream resolution
        /// </summary>
        ScreenCastResolution Resolution { get; set; }
    }
}
