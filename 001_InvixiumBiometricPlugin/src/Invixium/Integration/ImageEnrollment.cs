/*
 * Internal settable holder for IImageEnrollment data. It carries the image bytes with their width,
 * height and ImageType, tagged with a user record id and index, a biometric type and an update
 * flag. No property is validated or derived from another.
 */
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Data;

namespace Invixium.Integration
{
    internal class ImageEnrollment : IImageEnrollment
    {
        public string UserRecordId { get; set; }

        public int UserRecordIndex { get; set; }

        public int BiometricType { get; set; }

        public byte[] Image { get; set; }

        public int ImageWidth { get; set; }

        public int ImageHeight { get; set; }

        public bool IsUserUpdate { get; set; }

        public ImageType ImageType { get; set; }
    }
}
