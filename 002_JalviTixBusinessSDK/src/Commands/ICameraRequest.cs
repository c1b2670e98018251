namespace JalviTix.Business.SDK.Commands
{
    using JalviTix.Business.SDK.Data;

    /// <summary>
    /// Provides interface to request a user image capture and match over IXM WEB.
    /// </summary>
    public interface ICameraRequest
    {
        /// <summary>
        /// Gets and sets Camera wave capture request values.
        /// </summary>
        CameraCaptureRequest CaptureRequest { get; set; }

        /// <summary>
        /// Gets and sets show captured image on device LCD setting.
        /// </summary>
        bool LCDNotification { get; set; }

        /// <summary>
        ///  Gets and sets set capture RAW image to False.
        /// </summary>
        bool CaptureRAWImage { get; set; }
    }
}
