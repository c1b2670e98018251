/*
 * Writes and reads a vital sign license (a key, an on/off status and optional start and end
 * values) as tag-length-value records. Serialize always emits Status and Key and adds StartDate or
 * EndDate only when it has a value. Deserialize leaves any missing date null, so an unset date
 * survives a round trip as null rather than 0.
 */
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;
using System.Linq;
using System.Text;
using JalviTix.Business.SDK.Commands.PropertyTag;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class VitalSignLicense : IVitalSignLicense
    {
        public string Key { get; set; }
        public bool Status { get; set; }
        public int? StartDate { get; set; }
        public int? EndDate { get; set; }

        public static byte[] Serialize(IVitalSignLicense license)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    TLVSerializer.WriteTLV(writer, (byte)VitalSignLicensePropertyTag.Status, license.Status);
                    TLVSerializer.WriteTLV(writer, (byte)VitalSignLicensePropertyTag.Key, license.Key);
                    // With StartDate null and EndDate set, the output holds three records: Status,
                    // Key and EndDate. Deserializing it gives StartDate null and EndDate set.
                    if (license.StartDate.HasValue)
                    {
                        TLVSerializer.WriteTLV(writer, (byte)VitalSignLicensePropertyTag.StartDate, license.StartDate);
                    }
                    if (license.EndDate.HasValue)
                    {
                        TLVSerializer.WriteTLV(writer, (byte)VitalSignLicensePropertyTag.EndDate, license.EndDate);
                    }
                }
                return stream.ToArray();
            }
        }
        public static IVitalSignLicense Deserialize(byte[] buffer)
        {
            IVitalSignLicense license = new VitalSignLicense();
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        // The reader does not depend on record order, so Status written before Key
                        // is not required for decoding.
                        VitalSignLicensePropertyTag tag = (VitalSignLicensePropertyTag)TLVSerializer.ReadTag(reader);
                        int payloadLength = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] payloadValue = TLVSerializer.ReadPayLoad(reader, payloadLength);
                        switch (tag)
                        {
                            case VitalSignLicensePropertyTag.Key:
                                // The key bytes are decoded as UTF-8, and an empty payload gives
                                // an empty string. If the Key record is absent, Key stays null.
                                license.Key = System.Text.Encoding.UTF8.GetString(payloadValue);
                                break;
                            case VitalSignLicensePropertyTag.Status:
                                // Status depends only on whether the first payload byte is
                                // nonzero.
                                license.Status = BitConverter.ToBoolean(payloadValue, 0);
                                break;
                            case VitalSignLicensePropertyTag.StartDate:
                                // The dates are plain 32-bit integers read with ToInt32, which
                                // needs at least four payload bytes.
                                license.StartDate = BitConverter.ToInt32(payloadValue, 0);
                                break;
                            case VitalSignLicensePropertyTag.EndDate:
                                license.EndDate = BitConverter.ToInt32(payloadValue, 0);
                                break;
                        }
                    }
                }
            }
            return license;
        }
    }
}
