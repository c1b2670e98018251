using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Data;

namespace InvixiumBiometricPlugin.Models.BiometricsSDK
{
    public class EnrollmentRecord : IEnrollment
    {
        #region Implemementation of IEnrollment

        /// <summary>
        /// The unique Id of the Integriti record that this enrollment strictly belongs to.
        /// </summary>
        public string UserRecordId { get; set; }

        /// <summary>
        /// Length of BioData in bytes
        /// </summary>
        public int Biolength { get; set; }

        /// <summary>
        /// Bio-data in Bytes
        /// </summary>
        public byte[] BioData { get; set; }

        /// <summary>
        /// Finger print quality index
        /// </summary>
        public int Quality { get; set; }

        /// <summary>
        /// Length of Image in bytes. Or Length of the file
        /// </summary>
        public int ImageLength { get; set; }

        /// <summary>
        /// Image Data in bytes
        /// </summary>
        public byte[] Image { get; set; }

        /// <summary>
        /// Biometric Sensor Type used to acquire the Bio Data.
        /// </summary>
        public int SensorType { get; set; }

        /// <summary>
        /// Bio-Data type - Finger Print, Face ID, Eye etc..
        /// </summary>
        public int BiometricType { get; set; }

        /// <summary>
        /// Index number of the finger assocoated with the finger print. This field can also be used to differentiate multiple similar templates associated with a person.
        /// </summary>
        public int UserRecordIndex { get; set; }

        /// <summary>
        /// Quality of the template
        /// </summary>
        public int TemplateQuality { get; set; }

        /// <summary>
        /// Width of the image (if applicable for the image provided for enrollment)
        /// </summary>
        public int ImageWidth { get; set; }

        /// <summary>
        /// Height of the image (if available for the image provided for enrollment)
        /// </summary>
        public int ImageHeight { get; set; }

        /// <summary>
        /// Face Liveliness detection
        /// </summary>
        public FaceTypes BioFaceLiveness { get; set; }

        /// <summary>
        /// Inter ocular distance of the face associated with the Image ID.
        /// </summary>
        public int FaceIOD { get; set; }

        /// <summary>
        /// Set to true if an existing user is to update the current enrollment record. Default is set to false
        /// </summary>
        public bool UserUpdateFlag { get; set; }
        public bool IsThermalRequired { get; set; }
        public int FaceTemperature { get; set; }
        public int AmbientTemperature { get; set; }
        public string FaceTempateVersion { get; set; }
        public bool MaskStatus { get; set; }
        public bool GlassStatus { get; set; }
        public ImageType ImageType { get; set; }

        #endregion

        #region Constructors

        public EnrollmentRecord()
        {

        }

        /// <summary>
        /// Shallow copy: BioData and Image keep the same arrays as the source, so changing their
        /// bytes through either object changes both.
        /// </summary>
        public EnrollmentRecord(IEnrollment enrollment)
        {
            // A null source gives an empty record with all numbers zero and all references null,
            // not an exception.
            if (enrollment != null)
            {
                this.UserRecordId = enrollment.UserRecordId;
                this.Biolength = enrollment.Biolength;
                this.BioData = enrollment.BioData;
                this.Quality = enrollment.Quality;
                this.ImageLength = enrollment.ImageLength;
                this.Image = enrollment.Image;
                this.SensorType = enrollment.SensorType;
                this.BiometricType = enrollment.BiometricType;
                this.UserRecordIndex = enrollment.UserRecordIndex;
                this.TemplateQuality = enrollment.TemplateQuality;
                this.ImageWidth = enrollment.ImageWidth;
                this.ImageHeight = enrollment.ImageHeight;
                this.BioFaceLiveness = enrollment.BioFaceLiveness;
                this.FaceIOD = enrollment.FaceIOD;
                this.UserUpdateFlag = enrollment.UserUpdateFlag;
                this.IsThermalRequired = enrollment.IsThermalRequired;
                this.FaceTemperature = enrollment.FaceTemperature;
                this.AmbientTemperature = enrollment.AmbientTemperature;
                this.FaceTempateVersion = enrollment.FaceTempateVersion;
                this.MaskStatus = enrollment.MaskStatus;
                this.GlassStatus = enrollment.GlassStatus;
                this.ImageType = enrollment.ImageType;
            }
        }

        /// <summary>
        /// Unlike the IEnrollment constructor, this one does not check for null, so a null record
        /// throws when BiometricData is read.
        /// </summary>
        public EnrollmentRecord(IBiometricRecord biometricRecord)
        {
            // Only the template fields are copied; UserRecordId, the image fields, the lengths and
            // the thermal, mask and glasses fields keep their defaults and must be set by the
            // caller.
            this.BioData = biometricRecord.BiometricData;
            this.Quality = biometricRecord.Quality;
            this.SensorType = biometricRecord.SensorType;
            this.BiometricType = biometricRecord.BiometricType;
            // The SDK biometric index becomes the record index, which tells apart several
            // templates of one person, such as different fingers.
            this.UserRecordIndex = biometricRecord.BiometricIndex;
            this.TemplateQuality = biometricRecord.TemplateQuality;
            // Cast from the record's face type; a value with no matching FaceTypes member is kept
            // as a bare number, not rejected.
            this.BioFaceLiveness = (FaceTypes)biometricRecord.FaceType;
        }

        #endregion
    }
}
