/*
 * Carries a device's biometric access and security settings as a plain class implementing
 * IBiometricConfiguration. The copy constructor takes all seventeen properties from another
 * implementation, so a configuration from elsewhere can be held and changed as this concrete type.
 * ToString writes all seventeen as one name=value line for logging. Unlike the other properties,
 * FingerWaitTime starts at 5 instead of its type's default.
 */
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Data;

namespace InvixiumBiometricPlugin.Models.BiometricsSDK
{
    public class BiometricConfiguration : IBiometricConfiguration
    {
        public bool AccessScheduleInDuress { get; set; }
        public IdAccessRule IdAccessRule { get; set; }
        public BiometricAccessRule BiometricAccessRule { get; set; }
        public CardAccessRule CardAccessRule { get; set; }
        public FaceAccessRule FaceAccessRule { get; set; }
        public bool EnablePrivateAuthentication { get; set; }
        /// <summary>
        /// The initializer runs before either constructor body, so 5 survives when the copy
        /// constructor gets null or the parameterless constructor is used; a non-null source
        /// overwrites it, even with 0.
        /// </summary>
        public int FingerWaitTime { get; set; } = 5;
        public DeviceMode DeviceMode { get; set; }
        public GlobalSecurityLevel VerifySecurityLevel { get; set; }
        public GlobalSecurityLevel IdentifySecurityLevel { get; set; }
        public SpoofLevel SpoofLevel { get; set; }
        public bool DisableBiometricVerification { get; set; }
        public bool DisablePinVerification { get; set; }
        public bool DisableIdentification { get; set; }
        public FaceSecurityLevel FaceVerificationLevel { get; set; }
        public FaceSecurityLevel FaceIdentificationLevel { get; set; }
        public FaceAuthenticationMode FaceAuthenticationMode { get; set; }
        public BiometricConfiguration() { }
        public BiometricConfiguration(IBiometricConfiguration bioConfig)
        {
            // With a null source no property is set. Booleans stay false, the rule, level and mode
            // properties stay at their default values and FingerWaitTime stays 5, so the result is
            // an object rather than an exception.
            if (bioConfig != null)
            {
                AccessScheduleInDuress = bioConfig.AccessScheduleInDuress;
                IdAccessRule = bioConfig.IdAccessRule;
                BiometricAccessRule = bioConfig.BiometricAccessRule;
                CardAccessRule = bioConfig.CardAccessRule;
                FaceAccessRule = bioConfig.FaceAccessRule;
                EnablePrivateAuthentication = bioConfig.EnablePrivateAuthentication;
                FingerWaitTime = bioConfig.FingerWaitTime;
                DeviceMode = bioConfig.DeviceMode;
                VerifySecurityLevel = bioConfig.VerifySecurityLevel;
                IdentifySecurityLevel = bioConfig.IdentifySecurityLevel;
                SpoofLevel = bioConfig.SpoofLevel;
                DisableBiometricVerification = bioConfig.DisableBiometricVerification;
                DisablePinVerification = bioConfig.DisablePinVerification;
                DisableIdentification = bioConfig.DisableIdentification;
                FaceVerificationLevel = bioConfig.FaceVerificationLevel;
                FaceIdentificationLevel = bioConfig.FaceIdentificationLevel;
                FaceAuthenticationMode = bioConfig.FaceAuthenticationMode;
            }
        }
        public override string ToString()
        {
            // Each rule, level and mode property is formatted by its own ToString. Any that is
            // null appears as an empty value after its equals sign, because string interpolation
            // writes null as nothing.
            return $"BiometricConfiguration: " +
                $"AccessScheduleInDuress={AccessScheduleInDuress}, " +
                $"IdAccessRule={IdAccessRule}, " +
                $"BiometricAccessRule={BiometricAccessRule}, " +
                $"CardAccessRule={CardAccessRule}, " +
                $"FaceAccessRule={FaceAccessRule}, " +
                $"EnablePrivateAuthentication={EnablePrivateAuthentication}, " +
                $"FingerWaitTime={FingerWaitTime}, " +
                $"DeviceMode={DeviceMode}, " +
                $"VerifySecurityLevel={VerifySecurityLevel}, " +
                $"IdentifySecurityLevel={IdentifySecurityLevel}, " +
                $"SpoofLevel={SpoofLevel}, " +
                $"DisableBiometricVerification={DisableBiometricVerification}, " +
                $"DisablePinVerification={DisablePinVerification}, " +
                $"DisableIdentification={DisableIdentification}, " +
                $"FaceVerificationLevel={FaceVerificationLevel}, " +
                $"FaceIdentificationLevel={FaceIdentificationLevel}, " +
                $"FaceAuthenticationMode={FaceAuthenticationMode}";
        }
    }
}
