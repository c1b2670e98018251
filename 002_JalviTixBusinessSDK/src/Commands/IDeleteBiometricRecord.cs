namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Provides interface to access, modify a user's face template stored in device.
    /// </summary>
    public interface IDeleteBiometricRecord
    {
        /// <summary>
        /// Gets and sets the accounting id which uniquely identifies a user record in IXMWeb.
        /// </summary>
        string UserRecordId { get; set; }

        /// <summary>
        /// Gets and sets the biometric index which uniquely identifies a user's face template for a user record in IXMWeb.
        /// </summary>
        byte[] BiometricIndex { get; set; }
    }
}
