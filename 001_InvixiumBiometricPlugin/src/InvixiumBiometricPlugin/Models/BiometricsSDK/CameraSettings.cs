/*
 * Holds twenty camera options, each nullable so it can be left unset rather than forced to false
 * or zero, and exposes them through plain get/set properties. The parameterless constructor gives
 * an empty set apart from a reopen time of 8. The second constructor copies every option from any
 * ICamera, overwriting that default too. ToString renders the options as labelled "Name: value"
 * pairs in a fixed order, and prints nothing after the label for an option that is null.
 */
using System;

using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Data;

namespace InvixiumBiometricPlugin.Models.BiometricsSDK
{
    public class CameraSettings : ICamera
    {
        #region Fields

        /// <summary>
        /// Each field backs the property of the same name; none is checked or clamped, so whatever
        /// a setter receives, including out-of-range numbers, is kept as given.
        /// </summary>
        private Int32? flashStatus;
        private bool? faceDetection;
        private bool? pushNotificationImage;
        private bool? faceIdentification;
        private bool? liveFace;
        private Int32? livenessLevel;
        private Int32? shutterVolume;
        private bool? multipleFaceDetection;
        private bool? autoExposure;
        private bool? shortcutIcons;
        private bool? captureOnTouch;
        private bool? faceDetectionOnAccessDenied;
        private bool? fusionLiveness;
        private bool? autoFocusWithPresenceDetect;
        private LivenessAlgorithm? livenessAlgorithm;
        private FaceDetectionAlgorithm? faceDetectionAlgorithm;
        private FaceDetectionMode? faceDetectionMode;
        /// <summary>
        /// This is the only field with a starting value: a new CameraSettings() reports
        /// CameraReopenTime 8 while every other option reads null.
        /// </summary>
        private Int32? cameraReopenTime = 8;
        private Int32? cameraContinuousAuthDelay;
        private CaptureRequest? captureRequest;

        #endregion Fields

        #region Constructor

        public CameraSettings()
        {
        }

        /// <summary>
        /// Copies all twenty options from the given ICamera through the setters, in field order; a
        /// null camera throws NullReferenceException on the first read. Every option is a nullable
        /// value type or nullable enum, so the copy holds its own values and later changes to the
        /// source do not reach it.
        /// </summary>
        public CameraSettings(ICamera camera)
        {
            FlashStatus = camera.FlashStatus;
            FaceDetection = camera.FaceDetection;
            PushNotificationImage = camera.PushNotificationImage;
            FaceIdentification = camera.FaceIdentification;
            LiveFace = camera.LiveFace;
            LivenessLevel = camera.LivenessLevel;
            ShutterVolume = camera.ShutterVolume;
            MultipleFaceDetection = camera.MultipleFaceDetection;
            AutoExposure = camera.AutoExposure;
            ShortcutIcons = camera.ShortcutIcons;
            CaptureOnTouch = camera.CaptureOnTouch;
            FaceDetectionOnAccessDenied = camera.FaceDetectionOnAccessDenied;
            FusionLiveness = camera.FusionLiveness;
            AutoFocusWithPresenceDetect = camera.AutoFocusWithPresenceDetect;
            LivenessAlgorithm = camera.LivenessAlgorithm;
            FaceDetectionAlgorithm = camera.FaceDetectionAlgorithm;
            FaceDetectionMode = camera.FaceDetectionMode;
            // This overwrites the default of 8, so a source whose reopen time is null yields null
            // here, not 8.
            CameraReopenTime = camera.CameraReopenTime;
            CameraContinuousAuthDelay = camera.CameraContinuousAuthDelay;
            CaptureRequest = camera.CaptureRequest;
        }

        #endregion Constructor

        #region Properties

        public Int32? FlashStatus
        {
            get { return flashStatus; }
            set { flashStatus = value; }
        }
        public bool? FaceDetection
        {
            get { return faceDetection; }
            set { faceDetection = value; }
        }
        public bool? PushNotificationImage
        {
            get { return pushNotificationImage; }
            set { pushNotificationImage = value; }
        }
        public bool? FaceIdentification
        {
            get { return faceIdentification; }
            set { faceIdentification = value; }
        }
        public bool? LiveFace
        {
            get { return liveFace; }
            set { liveFace = value; }
        }
        public Int32? LivenessLevel
        {
            get { return livenessLevel; }
            set { livenessLevel = value; }
        }
        public Int32? ShutterVolume
        {
            get { return shutterVolume; }
            set { shutterVolume = value; }
        }
        public bool? MultipleFaceDetection
        {
            get { return multipleFaceDetection; }
            set { multipleFaceDetection = value; }
        }
        public bool? AutoExposure
        {
            get { return autoExposure; }
            set { autoExposure = value; }
        }
        public bool? ShortcutIcons
        {
            get { return shortcutIcons; }
            set { shortcutIcons = value; }
        }
        public bool? CaptureOnTouch
        {
            get { return captureOnTouch; }
            set { captureOnTouch = value; }
        }
        public bool? FaceDetectionOnAccessDenied
        {
            get { return faceDetectionOnAccessDenied; }
            set { faceDetectionOnAccessDenied = value; }
        }
        public bool? FusionLiveness
        {
            get { return fusionLiveness; }
            set { fusionLiveness = value; }
        }
        public bool? AutoFocusWithPresenceDetect
        {
            get { return autoFocusWithPresenceDetect; }
            set { autoFocusWithPresenceDetect = value; }
        }
        public LivenessAlgorithm? LivenessAlgorithm
        {
            get { return livenessAlgorithm; }
            set { livenessAlgorithm = value; }
        }
        public FaceDetectionAlgorithm? FaceDetectionAlgorithm
        {
            get { return faceDetectionAlgorithm; }
            set { faceDetectionAlgorithm = value; }
        }
        public FaceDetectionMode? FaceDetectionMode
        {
            get { return faceDetectionMode; }
            set { faceDetectionMode = value; }
        }
        /// <summary>
        /// The setter works like the others, so setting null here removes the default of 8 rather
        /// than restoring it.
        /// </summary>
        public Int32? CameraReopenTime
        {
            get { return cameraReopenTime; }
            set { cameraReopenTime = value; }
        }
        public Int32? CameraContinuousAuthDelay
        {
            get { return cameraContinuousAuthDelay; }
            set { cameraContinuousAuthDelay = value; }
        }
        public CaptureRequest? CaptureRequest
        {
            get { return captureRequest; }
            set { captureRequest = value; }
        }

        #endregion Properties

        /// <summary>
        /// Builds the text from seven string.Format calls joined in sequence, each filling its
        /// placeholders by position; adding a placeholder without a matching argument would throw
        /// FormatException whenever ToString runs.
        /// </summary>
        public override string ToString()
        {
            // A null option formats as an empty string, so FaceDetection null gives "Face
            // Detection: " with nothing after it, false gives "Face Detection: False", and a
            // default instance shows "Camera Reopen Time: 8".
            return string.Format(@"Flash Status: {0}\rFace Detection: {1}\r", FlashStatus, FaceDetection)
                + string.Format(@"Push Notification Image: {0}\rFace Identification: {1}\rLive Face: {2}\r", PushNotificationImage, FaceIdentification, LiveFace)
                + string.Format(@"Liveness Level: {0}\rShutter Volume: {1}\rMultiple Face Detection: {2}\r", LivenessLevel, ShutterVolume, MultipleFaceDetection)
                + string.Format(@"Auto Exposure: {0}\rShortcut Icons: {1}\rCapture On Touch: {2}\rFace Detection On Access Denied: {3}\rFusion Liveness: {4}\r", AutoExposure, ShortcutIcons, CaptureOnTouch, FaceDetectionOnAccessDenied, FusionLiveness)
                + string.Format(@"Auto Focus With Presence Detect: {0}\r", AutoFocusWithPresenceDetect)
                + string.Format(@"Liveness Algorithm: {0}\rFace Detection Algorithm: {1}\rFace Detection Mode: {2}\rCamera Reopen Time: {3}\r", LivenessAlgorithm, FaceDetectionAlgorithm, FaceDetectionMode, CameraReopenTime)
                + string.Format(@"Camera Continuous Auth Delay: {0}\rCapture Request: {1}\r", CameraContinuousAuthDelay, CaptureRequest);
        }
    }
}
