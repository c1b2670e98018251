/*
 * Serializes and deserializes a user's threat level settings as a flat series of tag-length-value
 * records, one per property. Serialize always writes all five properties in a fixed order.
 * Deserialize accepts the records in any order and ignores unknown tags. Any property whose tag is
 * missing keeps its default: false, 0 or the enum's zero value.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using System;
using System.Linq;
using System.IO;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class ThreatLevelSettings : IThreatLevelSettings
    {
        public bool ThreatLevelStatus { get; set; }
        public bool IsDuressUser { get; set; }
        public bool IsVIPUser { get; set; }
        public byte StaticThreatLevel { get; set; }
        public Data.ThreatLevelMode ThreatLevelMode { get; set; }

        internal static byte[] Serialize(IThreatLevelSettings obj)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    // The three flags go out as UInt32 values 0 or 1 through Convert.ToUInt32, and
                    // ThreatLevelMode goes out as its numeric enum value. StaticThreatLevel is
                    // passed as its byte.
                    TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSettingsPropertyTag.ThreatLevelStatus, Convert.ToUInt32(obj.ThreatLevelStatus));
                    TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSettingsPropertyTag.IsDuressUser, Convert.ToUInt32(obj.IsDuressUser));
                    TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSettingsPropertyTag.IsVIPUser, Convert.ToUInt32(obj.IsVIPUser));
                    TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSettingsPropertyTag.StaticThreatLevel, obj.StaticThreatLevel);
                    TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSettingsPropertyTag.ThreatLevelMode, Convert.ToUInt32(obj.ThreatLevelMode));
                }
                return stream.ToArray();
            }
        }

        internal static IThreatLevelSettings Deserialize(byte[] buffer)
        {
            ThreatLevelSettings settings = new ThreatLevelSettings();
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int payloadLength = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] payloadValue = TLVSerializer.ReadPayLoad(reader, payloadLength);
                        switch ((ThreatLevelSettingsPropertyTag)tag)
                        {
                            case ThreatLevelSettingsPropertyTag.ThreatLevelStatus:
                                // BitConverter.ToBoolean looks only at the byte at index 0 and
                                // returns true for any nonzero value, so the payload must hold at
                                // least one byte. The same rule applies to IsDuressUser and
                                // IsVIPUser below.
                                settings.ThreatLevelStatus = BitConverter.ToBoolean(payloadValue, 0);
                                break;
                            case ThreatLevelSettingsPropertyTag.IsDuressUser:
                                settings.IsDuressUser = BitConverter.ToBoolean(payloadValue, 0);
                                break;
                            case ThreatLevelSettingsPropertyTag.IsVIPUser:
                                settings.IsVIPUser = BitConverter.ToBoolean(payloadValue, 0);
                                break;
                            case ThreatLevelSettingsPropertyTag.StaticThreatLevel:
                                // Only the first payload byte is kept; an empty payload throws.
                                settings.StaticThreatLevel = payloadValue[0];
                                break;
                            case ThreatLevelSettingsPropertyTag.ThreatLevelMode:
                                // BitConverter.ToUInt32 needs at least four payload bytes and
                                // reads them in the host's byte order. The number is cast straight
                                // to ThreatLevelMode, so a value that names no member is kept as
                                // it is.
                                settings.ThreatLevelMode = (Data.ThreatLevelMode)BitConverter.ToUInt32(payloadValue, 0);
                                break;
                        }
                    }
                }
            }
            return settings;
        }
    }
}
