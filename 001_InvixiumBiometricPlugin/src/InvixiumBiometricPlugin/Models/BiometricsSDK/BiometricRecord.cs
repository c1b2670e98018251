/*
 * Holds one biometric template and its metadata as a plain class implementing IBiometricRecord,
 * filled either from another record or from an enrollment result. AsBiometricRecord hands the same
 * object back typed as the interface.
 */
using JalviTix.Business.SDK.Commands;

namespace InvixiumBiometricPlugin.Models.BiometricsSDK
{
    public class BiometricRecord : IBiometricRecord
    {
        public int BiometricIndex { get; set; }
        public bool DuressFinger { get; set; }
        public int SensorType { get; set; }
        public int BiometricType { get; set; }
        public byte[] BiometricData { get; set; }
        public int Quality { get; set; }
        public int TemplateQuality { get; set; }
        public int FaceType { get; set; }
        public byte[] SmartCardBiometricDataForTouch2 { get; set; }
        public string FaceTemplateVersion { get; set; }
        public BiometricRecord() { }
        public BiometricRecord(IBiometricRecord biometricRecord)
        {
            // A null source leaves every property at its default: zero numbers, false
            // DuressFinger, and null arrays and strings.
            if (biometricRecord != null)
            {
                BiometricIndex = biometricRecord.BiometricIndex;
                DuressFinger = biometricRecord.DuressFinger;
                SensorType = biometricRecord.SensorType;
                BiometricType = biometricRecord.BiometricType;
                BiometricData = biometricRecord.BiometricData;
                Quality = biometricRecord.Quality;
                TemplateQuality = biometricRecord.TemplateQuality;
                FaceType = biometricRecord.FaceType;
                SmartCardBiometricDataForTouch2 = biometricRecord.SmartCardBiometricDataForTouch2;
                FaceTemplateVersion = biometricRecord.FaceTemplateVersion;
            }
        }
        /// <summary>
        /// Maps an enrollment onto record fields: UserRecordIndex becomes BiometricIndex and
        /// BioData becomes BiometricData. DuressFinger and SmartCardBiometricDataForTouch2 are
        /// never set here, so they stay false and null.
        /// </summary>
        public BiometricRecord(IEnrollment biometricEnrollmentRecord)
        {
            BiometricIndex = biometricEnrollmentRecord.UserRecordIndex;
            SensorType = biometricEnrollmentRecord.SensorType;
            BiometricType = biometricEnrollmentRecord.BiometricType;
            BiometricData = biometricEnrollmentRecord.BioData;
            Quality = biometricEnrollmentRecord.Quality;
            TemplateQuality = biometricEnrollmentRecord.TemplateQuality;
            // The face liveness value is stored as its underlying integer in FaceType.
            FaceType = (int)biometricEnrollmentRecord.BioFaceLiveness;
            FaceTemplateVersion = biometricEnrollmentRecord.FaceTempateVersion;
        }
        internal IBiometricRecord AsBiometricRecord()
        {
            // No copy is made; callers get this instance, so later changes to it show through the
            // returned reference.
            return this;
        }
    }
}
