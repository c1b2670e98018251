/*
 * Holds the antishock settings and converts them to and from tag-length-value bytes. Serialize
 * always writes all eight properties, booleans as 0 or 1 and the level as its numeric value, each
 * as a 32-bit unsigned integer. Deserialize starts from a fresh object whose flags are false and
 * whose level has its zero value, then overwrites each property whose tag appears, so missing
 * entries keep those defaults.
 */
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;
using static System.Collections.Specialized.BitVector32;
using JalviTix.Business.SDK.Commands.PropertyTag;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    class Antishock : IAntishock
    {
        #region Properties
        public bool EnableAntishock { get; set; }
        public bool EraseDatabase { get; set; }
        public bool DisableBiometric { get; set; }
        public bool SendWiegand { get; set; }
        public bool EnableAudioAlert { get; set; }
        public bool EnableLEDAlert { get; set; }
        public bool ClearAndReEnable { get; set; }
        public AntishockLevel AntishockLevel { get; set; }
        #endregion

        #region Functions

        /// <summary>
        /// The order of the writes is the order of entries in the output; Deserialize matches by
        /// tag, so it does not depend on that order.
        /// </summary>
        internal static byte[] Serialize(IAntishock obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    // Convert.ToUInt32 turns true into 1 and false into 0.
                    TLVSerializer.WriteTLV(bw, (byte)(AntishockPropertyTag.EnableAntishock), Convert.ToUInt32(obj.EnableAntishock));
                    TLVSerializer.WriteTLV(bw, (byte)(AntishockPropertyTag.EraseDatabase), Convert.ToUInt32(obj.EraseDatabase));
                    TLVSerializer.WriteTLV(bw, (byte)(AntishockPropertyTag.DisableBiometric), Convert.ToUInt32(obj.DisableBiometric));
                    TLVSerializer.WriteTLV(bw, (byte)(AntishockPropertyTag.SendWiegand), Convert.ToUInt32(obj.SendWiegand));
                    TLVSerializer.WriteTLV(bw, (byte)(AntishockPropertyTag.EnableAudioAlert), Convert.ToUInt32(obj.EnableAudioAlert));
                    TLVSerializer.WriteTLV(bw, (byte)(AntishockPropertyTag.EnableLEDAlert), Convert.ToUInt32(obj.EnableLEDAlert));
                    TLVSerializer.WriteTLV(bw, (byte)(AntishockPropertyTag.ClearAndReEnable), Convert.ToUInt32(obj.ClearAndReEnable));
                    // The enum is written by its numeric value, so a level value with no named
                    // member is written unchanged.
                    TLVSerializer.WriteTLV(bw, (byte)(AntishockPropertyTag.AntishockLevel), Convert.ToUInt32(obj.AntishockLevel));

                }

                // Disposing the writer has already flushed its bytes into ms, and
                // MemoryStream.ToArray still returns them after the stream is closed.
                return ms.ToArray();
            }
        }

        internal static IAntishock Deserialize(byte[] buffer)
        {
            Antishock obj = new Antishock();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    // The whole payload of every entry is read before the tag is examined, which
                    // keeps the reader aligned even for tags that hit the default case.
                    while (br.BaseStream.Length != br.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(br);

                        int length = TLVSerializer.ReadPayLoadLength(br);

                        byte[] payload = TLVSerializer.ReadPayLoad(br, length);

                        AntishockPropertyTag type = (AntishockPropertyTag)tag;

                        switch (type)
                        {
                            case AntishockPropertyTag.ClearAndReEnable:
                                // ToBoolean looks only at the first payload byte: zero gives
                                // false, anything else true.
                                obj.ClearAndReEnable = BitConverter.ToBoolean(payload, 0);
                                break;

                            case AntishockPropertyTag.EnableAntishock:
                                obj.EnableAntishock = BitConverter.ToBoolean(payload, 0);
                                break;

                            case AntishockPropertyTag.EraseDatabase:
                                obj.EraseDatabase = BitConverter.ToBoolean(payload, 0);
                                break;

                            case AntishockPropertyTag.DisableBiometric:
                                obj.DisableBiometric = BitConverter.ToBoolean(payload, 0);
                                break;
                            case AntishockPropertyTag.SendWiegand:
                                obj.SendWiegand = BitConverter.ToBoolean(payload, 0);
                                break;
                            case AntishockPropertyTag.EnableAudioAlert:
                                obj.EnableAudioAlert = BitConverter.ToBoolean(payload, 0);
                                break;
                            case AntishockPropertyTag.EnableLEDAlert:
                                obj.EnableLEDAlert = BitConverter.ToBoolean(payload, 0);
                                break;
                            case AntishockPropertyTag.AntishockLevel:
                                // ToUInt32 needs at least four payload bytes; the cast accepts any
                                // value, named in AntishockLevel or not.
                                obj.AntishockLevel = (AntishockLevel)BitConverter.ToUInt32(payload, 0);
                                break;

                            // Unknown tags are ignored; repeated tags leave the last value read.
                            default:
                                break;
                        }
                    }

                    return obj;
                }
            }
        }
        #endregion

    }
}
