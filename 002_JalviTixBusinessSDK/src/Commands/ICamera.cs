namespace JalviTix.Business.SDK.Commands
{
    using JalviTix.Business.SDK.Data;

    /// <summary>
    /// Provides interface to access, modify the camera setting of device of various 
    /// peoperties 
    /// </summary>
    public interface ICamera
    {
        /// <summary>
        /// Gets or sets flash status of camera.
        /// </summary>
        int? FlashStatus { get; set; }

        /// <summary>
        /// Gets or sets face detection status of camera.
        /// </summary>
        bool? FaceDetection { get; set; }

        /// <summary>
        ///  Gets or sets push notification image.
        /// </summary>
        bool? PushNotificationImage { get; set; }

        /// <summary>
        /// Gets or sets face identification status of camera.
        /// </summary>
        bool? FaceIdentification { get; set; }

        /// <summary>
        /// Gets or sets the liveface status of camera.
        /// </summary>
        bool? LiveFace { get; set; }

        /// <summary>
        ///  Gets or sets liveness level of camera.
        /// </summary>
        int? LivenessLevel { get; set; }

        /// <summary>
        /// Gets or sets the shutter volume of camera.
        /// </summary>
        int? ShutterVolume { get; set; }

        /// <summary>
        /// Gets or sets multipleface detection status of camera.
        /// </summary>
        bool? MultipleFaceDetection { get; set; }

        /// <summary>
        ///  Gets or sets auto exposure status of camera.
        /// </summary>
        bool? AutoExposure { get; set; }

        /// <summary>
        ///  Gets or sets shortcut icons status of camera.
        /// </summary>
        bool? ShortcutIcons { get; set; }

        /// <summary>
        /// Gets or sets capture on touch status of camera.
        /// </summary>
        bool? CaptureOnTouch { get; set; }

        /// <summary>
        /// Gets or sets face detection on accessdenied status of camera.
        /// </summary>
        bool? FaceDetectionOnAccessDenied { get; set; }

        /// <summary>
        /// Gets or sets fusion liveness status of camera.
        /// </summary>
        bool? FusionLiveness { get; set; }

        /// <summary>
        ///  Gets or sets auto focuswith presence detect status of camera.
        /// </summary>
        bool? AutoFocusWithPresenceDetect { get; set; }

        /// <summary>
        ///  Gets or sets lieness Algorithm  of camera.
        /// </summary>
        LivenessAlgorithm? LivenessAlgorithm { get; set; }

        /// <summary>
        ///  Gets or sets face detection Algorithm  of camera.
        /// </summary>
        FaceDetectionAlgorithm? FaceDetectionAlgorithm { get; set; }

        /// <summary>
        ///  Gets or sets  face detection mode of camera.
        /// </summary>
        FaceDetectionMode? FaceDetectionMode { get; set; }

        /// <summary>
        ///  Gets or sets cameareopen time.
        /// </summary>
        int? CameraReopenTime { get; set; }

        /// <summary>
        ///  Gets or sets camera continuous authentication delay.
        /// </summary>
        int? CameraContinuousAuthDelay { get; set; }

        /// <summary>
        /// Gets or sets capture request
        /// </summary>
        CaptureRequest? CaptureRequest { get; set; }
    }
}
