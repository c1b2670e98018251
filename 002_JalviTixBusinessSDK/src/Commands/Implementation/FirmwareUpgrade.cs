/*
 * Builds the TLV payload for a firmware upgrade request from four properties, tagged with
 * FirmwareUpgradePropertyTag values. Every field is optional: null or empty strings and null
 * checksum arrays are left out entirely rather than written empty.
 */
using System;
using System.IO;
using System.Linq;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    public class FirmwareUpgrade : IFirmwareUpgrade
    {
        public string FirmwareVersion { get; set; }
        public string FirmwareDownloadURL { get; set; }
        public byte[] Checksum { get; set; }
        public byte[] SHAChecksum { get; set; }

        /// <summary>
        /// Entries always come in the order version, URL, checksum, SHA checksum. An object with
        /// nothing set yields an empty array, while an empty but non-null checksum array is still
        /// written.
        /// </summary>
        public static byte[] Serialize(IFirmwareUpgrade obj)
        {
            using (var memoryStream = new MemoryStream())
            using (var writer = new BinaryWriter(memoryStream))
            {
                if (!String.IsNullOrEmpty(obj.FirmwareVersion))
                {
                    TLVSerializer.WriteTLV(writer, (byte)FirmwareUpgradePropertyTag.FirmwareVersion, obj.FirmwareVersion);
                }
                if (!String.IsNullOrEmpty(obj.FirmwareDownloadURL))
                {
                    TLVSerializer.WriteTLV(writer, (byte)FirmwareUpgradePropertyTag.FirmwareDownloadURL, obj.FirmwareDownloadURL);
                }
                if (obj.Checksum != null)
                {
                    TLVSerializer.WriteTLV(writer, (byte)FirmwareUpgradePropertyTag.Checksum, obj.Checksum);
                }
                if (obj.SHAChecksum != null)
                {
                    TLVSerializer.WriteTLV(writer, (byte)FirmwareUpgradePropertyTag.SHAChecksum, obj.SHAChecksum);
                }
                return memoryStream.ToArray();
            }
        }
    }
}
