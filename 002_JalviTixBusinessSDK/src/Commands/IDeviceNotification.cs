namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Provides interface to get, and set device notification configurations.
    /// </summary>
    public interface IDeviceNotification
    {
        /// <summary>
        /// Gets and sets the indicates whether the notifications will be allowed on a device or not.
        /// </summary>
        bool Status { get; set; }

        /// <summary>
        /// Gets and sets the name of the message file.
        /// </summary>
        string NotifyMessage { get; set; }

        /// <summary>
        /// Gets and sets the name of the image file.
        /// </summary>
        string Image { get; set; }

        /// <summary>
        /// Gets and sets the name of the audio file.
        /// </summary>
        string AudioFile { get; set; }

        /// <summary>
        /// Gets and sets the audio volume in percentage, value 1 indicates lowest and value 100 indicates highest volume.
        /// </summary>
        uint Volume { get; set; }
    }
}
