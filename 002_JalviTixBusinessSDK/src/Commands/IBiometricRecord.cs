namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Represents the biometric record properties
    /// </summary>
    public interface IBiometricRecord
    {
        /// <summary>
        /// Gets or sets BiometricIndex
        /// </summary>
        int BiometricIndex { get; set; }

        /// <summary>
        /// Gets or sets the duress finger
        /// </summary>
        bool DuressFinger { get; set; }

        /// <summary>
        /// Gets or sets the sensor type
        /// </summary>
        int SensorType { get; set; }

        /// <summary>
        /// Gets or sets the biometric type
        /// </summary>
        int BiometricType { get; set; }

        /// <summary>
        /// Gets or sets the biometric data
        /// </summary>
        byte[] BiometricData { get; set; }

        /// <summary>
        /// Gets or sets the quality score of the Image captured and processed by the device.
        /// </summary>
        int Quality { get; set; }

        /// <summary>
        /// Gets or sets the quality score of the final template created.
        /// </summary>
        int TemplateQuality { get; set; }

        /// <summary>
        /// Gets or sets the format type of the template uploaded to the device. 
        /// For face only.
        /// </summary>
        int FaceType { get; set; }

        /// <summary>
        /// Gets or sets the biometric data for touch 
        /// For face only
        /// </summary>
        byte[] SmartCardBiometricDataForTouch2 { get; set; }

        /// <summary>
        /// Gets or sets the face template version
        /// </summary>
        string FaceTemplateVersion { get; set; }
    }
}
