using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Sends a raw biometric image for enrollment. ImageWidth and ImageHeight describe the layout
    /// of the bytes in Image, so all three must match. IsUserUpdate marks the request as an update
    /// to an existing user rather than a new enrollment.
    /// </summary>
    public interface IImageEnrollment
    {
        /// <summary>
        /// The string pattern identifying an inidividual user
        /// </summary>
        string UserRecordId { get; set; }

        /// <summary>
        /// index number or location of the user template
        /// </summary>
        int UserRecordIndex { get; set; }

        /// <summary>
        /// Biometric type ID
        /// </summary>
        int BiometricType { get; set; }

        /// <summary>
        /// Image value of the sample biometric that needs to be stored
        /// </summary>
        byte[] Image { get; set; }

        /// <summary>
        /// Image width value 
        /// </summary>
        int ImageWidth { get; set; }

        /// <summary>
        /// Image height value
        /// </summary>
        int ImageHeight { get; set; }

        /// <summary>
        /// Flag to determine if the enrolled user data needs to be updated
        /// </summary>
        bool IsUserUpdate { get; set; }

        /// <summary>
        /// Image type for Vein and Iris authentication
        /// </summary>
        ImageType ImageType { get; set; }
    }
}
