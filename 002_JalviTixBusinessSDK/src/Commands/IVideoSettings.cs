using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// IVideoSettings object contains all the properties related to VideoSettings.
    /// </summary>
    public interface IVideoSettings
    {
        /// <summary>
        /// Gets or sets the value whether VideoStreamStatus.
        /// </summary>
        bool VideoStreamStatus { get; set; }

        /// <summary>
        /// Gets or sets the VideoStreamPort.
        /// </summary>
        int VideoStreamPort { get; set; }
        /// <summary>
        /// Gets or sets the VideoStreamType.
        /// </summary>
        VideoStreamingProtocol VideoStreamType { get; set; }

        /// <summary>
        /// Gets or sets the VideoStreamFormat.
        /// </summary>
        VideoStreamFormat VideoStreamFormat { get; set; }

        /// <summary>
        /// Gets or sets the VideoStreamResolution.
        /// </summary>
        VideoStreamResolution VideoStreamResolution { get; set; }
        /// <summary>
        /// Gets or sets the VideoStreamFeature.
        /// </summary>
        int VideoStreamFeature { get; set; }

        /// <summary>
        /// Gets or sets the value whether FramePerSecond for the image.
        /// </summary>
        int FramePerSecond { get; set; }
    }
}
