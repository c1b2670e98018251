namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// IVerifyBiometricRecord object contains all the properties related to the face record.
    /// </summary>
    public interface IVerifyBiometricRecord
    {
        /// <summary>
        /// Gets or sets the Sensor type as fingerprint / Facial.
        /// </summary>
        int SensorType { get; set; }

        /// <summary>
        /// Gets or sets the biometric length of biometrics records in bytes.
        /// </summary>
        int BiometricRecordLength { get; set; }

        /// <summary>
        /// Gets or sets the Biometric data.
        /// </summary>
        byte[] BiometricRecords { get; set; }
    }
}
