/*
 * Holds the modes of two SPIO input lines and converts them to and from tag-length-value bytes
 * through TLVSerializer. Serialize always writes both lines as uint values under their
 * SPIOModePropertyTag tags. Deserialize reads entries until the buffer ends and assigns only the
 * two known tags.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.Linq;

namespace JalviTix.Business.SDK.Commands.Implementation
{
        internal class SPIOMode : ISPIOMode
        {
        public SPIOLineOne SPIOInput1 { get; set; }
        public SPIOLineTwo SPIOInput2 { get; set; }

        internal static byte[] Serialize(ISPIOMode obj)
        {
          
            using (var ms = new System.IO.MemoryStream())
            {
                using (var bw = new System.IO.BinaryWriter(ms))
                {
                    // The uint casts match the BitConverter.ToUInt32 reads in Deserialize; both
                    // entries are written whatever the enum values are.
                    TLVSerializer.WriteTLV(bw, (byte)SPIOModePropertyTag.SPIOLineOne, (uint)obj.SPIOInput1);
                        TLVSerializer.WriteTLV(bw, (byte)SPIOModePropertyTag.SPIOLineTwo, (uint)obj.SPIOInput2);
                    
                    
                }
                return ms.ToArray();
            }
        }

        internal static ISPIOMode Deserialize( byte[] buffer)
        {
            // A line whose tag is absent from the buffer keeps its enum's zero value.
            SPIOMode settings = new SPIOMode();
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
            {
                using (System.IO.BinaryReader br = new System.IO.BinaryReader(ms))
                {
                    // Stops when the position equals the length. An unknown tag matches no case,
                    // and a repeated tag keeps the later value.
                    while (br.BaseStream.Length != br.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(br);
                        var payloadLength = TLVSerializer.ReadPayLoadLength(br);
                        var payload = TLVSerializer.ReadPayLoad(br, payloadLength);
                        switch ((SPIOModePropertyTag)tag)
                        {
                            case SPIOModePropertyTag.SPIOLineOne:
                                // The cast does not validate, so any uint is accepted here,
                                // including values with no named member in SPIOLineOne.
                                settings.SPIOInput1 =(SPIOLineOne)( System.BitConverter.ToUInt32(payload, 0));
                                break;
                            case SPIOModePropertyTag.SPIOLineTwo:
                            settings.SPIOInput2 = (SPIOLineTwo)(System.BitConverter.ToUInt32(payload, 0));
                            break;

                            
                        }

                    }
                }
            }
            return settings;
            
        }
    }
}
