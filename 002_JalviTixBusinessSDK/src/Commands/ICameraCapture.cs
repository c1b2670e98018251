namespace JalviTix.Business.SDK.Commands
{
    using JalviTix.Business.SDK.Data;

    /// <summary>
    /// Provides interface to request a user image capture and match over IXM WEB.
    /// </summary>
    public interface ICameraCapture
    {
        /// <summary>
        /// Gets and sets Camera wave capture request values.
        /// </summary>
        CameraCaptureRequest CaptureRequest { get; set; }

        /// <summary>
        /// Gets and sets Camera notify device as json content type.
        /// </summary>
        bool NotifyDevice { get; set; }
    }
}
