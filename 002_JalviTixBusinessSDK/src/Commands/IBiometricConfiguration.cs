using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Represents the basic Biometric Configuration
    /// </summary>
    public interface IBiometricConfiguration
    {
       
        /// <summary>
        /// Gets or sets accessScheculeInDuress
        /// </summary>
        bool AccessScheduleInDuress { get; set; }

        /// <summary>
        /// Gets or sets the IdAccessRule
        /// </summary>
        IdAccessRule IdAccessRule { get; set; }

        /// <summary>
        /// Gets or sets the BiometricAccessRule
        /// </summary>
        BiometricAccessRule BiometricAccessRule { get; set; }

        /// <summary>
        /// Gets or sets the CardAccessRule
        /// </summary>
        CardAccessRule CardAccessRule { get; set; }


        /// <summary>
        /// Gets or sets the Face Access rule
        /// </summary>
        FaceAccessRule FaceAccessRule { get; set; }

        /// <summary>
        /// Gets or sets the EnablePrivateAuthentication
        /// </summary>
        bool EnablePrivateAuthentication { get; set; }

        /// <summary>
        /// Gets or sets the fingerWaitTime
        /// </summary>
        int FingerWaitTime { get; set; }

        /// <summary>
        /// Gets or sets the device operating mode - server, off line and time attendance mode
        /// </summary>
        DeviceMode DeviceMode { get; set; }
               

        /// <summary>
        /// Gets or sets the verify security level 
        /// </summary>
        GlobalSecurityLevel VerifySecurityLevel { get; set; }

        /// <summary>
        /// Gets or sets the identify security levell
        /// </summary>
        GlobalSecurityLevel IdentifySecurityLevel { get; set; }

        /// <summary>
        /// Gets or sets the spoof detection status
        /// enable, disable auto
        /// </summary>
        SpoofLevel SpoofLevel { get; set; }

        /// <summary>
        /// Gets or sets disable biometirc verification
        /// </summary>
        bool DisableBiometricVerification { get; set; }

        /// <summary>
        /// Gets or sets disable pin verification
        /// </summary>
        bool DisablePinVerification { get; set; }

        /// <summary>
        /// Gets or sets disable identification
        /// </summary>
        bool DisableIdentification { get; set; }

        /// <summary>
        /// Get or sets FaceVerification level
        /// </summary>
        FaceSecurityLevel FaceVerificationLevel { get; set; }

        /// <summary>
        /// Get or sets FaceIdentification level
        /// </summary>
        FaceSecurityLevel FaceIdentificationLevel { get; set; }

        /// <summary>
        /// Gets or sets FaceAuthenticationMode
        /// </summary>
        FaceAuthenticationMode FaceAuthenticationMode { get; set; }


    }
}
