namespace JalviTix.Business.SDK.Commands
{
    using JalviTix.Business.SDK.Data;
    using System.Linq;

    /// <summary>
    /// Provides interface to access, modify a face enrollment record.
    /// </summary>
    public interface IEnrollment
    {
        /// <summary>
        /// Gets and sets the accounting id which uniquely identifies a user record in IXMWeb.
        /// </summary>
        string UserRecordId { get; set; }

        /// <summary>
        /// Gets and sets the face template byte length angainst a user record.
        /// </summary>
        int Biolength { get; set; }

        /// <summary>
        /// Gets and sets the face template bytes.
        /// </summary>
        byte[] BioData { get; set; }

        /// <summary>
        /// Gets and sets the qulity of the face template.
        /// </summary>
        int Quality { get; set; }

        /// <summary>
        /// Gets and sets the face image  byte length.
        /// </summary>
        int ImageLength { get; set; }

        /// <summary>
        /// Gets and sets the face image bytes.
        /// </summary>
        byte[] Image { get; set; }

        /// <summary>
        /// Gets and sets the sensor type of the face template.
        /// </summary>
        int SensorType { get; set; }

        /// <summary>
        /// Gets and sets the biometric type of the face template.
        /// </summary>
        int BiometricType { get; set; }

        /// <summary>
        /// Gets and sets the user record index of the user record.
        /// </summary>
        int UserRecordIndex { get; set; }

        /// <summary>
        /// Gets and sets the face template quality.
        /// </summary>
        int TemplateQuality { get; set; }

        /// <summary>
        /// Gets and sets the face image width.
        /// </summary>
        int ImageWidth { get; set; }

        /// <summary>
        /// Gets and sets the face  iamge height.
        /// </summary>
        int ImageHeight { get; set; }

        /// <summary>
        /// Gets and sets the FaceLiveness type of the face template.
        /// </summary>
        FaceTypes BioFaceLiveness { get; set; }

        /// <summary>
        /// Gets and sets the Interocular Distance of the two eyes.
        /// </summary>
        int FaceIOD { get; set; }

        /// <summary>
        /// Gets and sets the user update flag.
        /// </summary>
        bool UserUpdateFlag { get; set; }

        /// <summary>
        /// Gets and sets the thermal required flag.
        /// </summary>
        bool IsThermalRequired { get; set; }

        /// <summary>
        /// Gets and sets the face temlplate temparature.
        /// </summary>
        int FaceTemperature { get; set; }

        /// <summary>
        /// Gets and sets the face temlplate ambient temparature.
        /// </summary>
        int AmbientTemperature { get; set; }

        /// <summary>
        /// Gets and sets the face temlplate version.
        /// </summary>
        string FaceTempateVersion { get; set; }

        /// <summary>
        /// Gets and sets the mask status.
        /// </summary>
        bool MaskStatus { get; set; }

        /// <summary>
        /// Gets and sets the glass status.
        /// </summary>
        bool GlassStatus { get; set; }

        /// <summary>
        /// Gets and sets the biometric image type from KIOSK.
        /// </summary>
        ImageType ImageType { get; set; }
    }
}
