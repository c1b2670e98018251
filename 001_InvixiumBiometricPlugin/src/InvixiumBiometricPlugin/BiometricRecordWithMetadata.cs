/*
 * Bundles the metadata stored alongside a biometric template (device serial and type, duress flag,
 * image size and type, algorithm and firmware versions) with the BiometricRecord itself, and
 * renders it as a multi-line text summary. The properties are plain settable values with no
 * validation, and ToString prints most of them but leaves out OriginalImageStoredGuid and
 * BiometricRecordDetails.
 */
using InvixiumBiometricPlugin.Models.BiometricsSDK;
using System;

namespace InvixiumBiometricPlugin
{
    /// <summary>
    /// A class to package up the data into one object to provide easy accessto data once stored in the database.
    /// </summary>
    public class BiometricRecordWithMetadata
    {
        public string DeviceSerialNumber { get; set; }
        public int Biolength { get; set; }
        public bool IsDuressFinger { get; set; }
        public int DeviceTypeCategoryIdentifier { get; set; }
        public string DeviceTypeNameIdentifier { get; set; }
        /// <summary>
        /// Kept as a string, so its format is whatever the caller assigned, and ToString prints it
        /// unchanged.
        /// </summary>
        public string TimeStampOfRecord { get; set; }
        public Guid OriginalImageStoredGuid { get; set; }
        public BiometricRecord BiometricRecordDetails { get; set; }
        public int imageTypeStored { get; set; }
        public int imageHeight { get; set; }
        public int imageWidth { get; set; }
        public string AlgoVersion { get; set; }
        public string DeviceFirmwareVersion { get; set; }

        /// <summary>
        /// Returns a string representing the data contained in the object
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            var sbVal = "";

            sbVal += "Biometric Metadata\n";
            // A null string property prints as empty text, because concatenation treats null as
            // empty.
            sbVal += "DeviceSerial: " + DeviceSerialNumber + "\n";
            sbVal += "Biolength: " + Biolength + "\n";
            sbVal += "isDuress: " + IsDuressFinger + "\n";
            sbVal += "DeviceTypeCategoryId: " + DeviceTypeCategoryIdentifier + "\n";
            sbVal += "DeviceTypeName: " + DeviceTypeNameIdentifier + "\n";
            sbVal += "Record Timestamp: " + TimeStampOfRecord + "\n";
            sbVal += string.Format("ImageWidth[{0}B] ImageHeight[{1}B] ImageType[{2}]\n", imageWidth, imageHeight, imageTypeStored);
            // This last line has no trailing newline.
            sbVal += string.Format("AlgoVersion [{0}] Firmware[{1}]", AlgoVersion, DeviceFirmwareVersion);

            return sbVal;
        }
    }
}
