/*
 * Carries the settings of a card-file read layout and converts them to and from a sequence of
 * tag-length-value entries, built with TLVSerializer and MifareDesfireCustomLayoutPropertyTags.
 * Key fields are held as hex text: Serialize packs each one into raw bytes through
 * StringToHexBytes, and Deserializer turns the bytes back into uppercase hex with no separators.
 * Most fields are always written. DiversificationKey, IsASCIINo, Mode and SendASCIINo are written
 * only when set, so after deserializing they stay null when absent. Deserializer accepts entries
 * in any order and ignores tags it has no case for.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class MifareDesfireCustomLayout : IMifareDesfireCustomLayout
    {
        public bool Status { get; set; }
        public int ApplicationId { get; set; }
        public byte FileId { get; set; }
        public int DataReadLength { get; set; }
        public int DataReadOffset { get; set; }
        public string MasterKey { get; set; }

        public MasterKeyEncryption MasterKeyEncryption { get; set; }
        public string ApplicationKey { get; set; }

        public ApplicationKeyEncryption ApplicationKeyEncryption { get; set; }
        public byte ApplicationKeyNumber { get; set; }
        public DataCommunicationMode DataCommunicationMode { get; set; }
        public bool IsWiegandData { get; set; }
        public bool DiversificationStatus { get; set; }
        public string DiversificationKey { get; set; }

        public byte PredefinedDiversification { get; set; }
        /// <summary>
        /// For these nullable members, null means the entry is left out of the serialized buffer
        /// entirely.
        /// </summary>
        public bool? IsASCIINo { get; set; }
        public bool? SendASCIINo { get; set; }
        public MifareDesfireLayoutMode? Mode { get; set; }




        /// <summary>
        /// Parses a hex string two characters at a time into bytes. An odd-length string is first
        /// padded with a leading '0', so "ABC" becomes "0ABC" and yields {0x0A, 0xBC}. Null or
        /// empty input gives an empty array, and a non-hex character makes Convert.ToByte throw a
        /// FormatException.
        /// </summary>
        private static byte[] StringToHexBytes(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return new byte[0];
            }
            // Padding on the left keeps the numeric value the same (0xABC), rather than shifting
            // it to 0xABC0 as padding on the right would.
            if (str.Length % 2 != 0)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("0");
                sb.Append(str);
                str = sb.ToString();
            }
            int length = str.Length;
            byte[] hexBytes = new byte[length / 2];
            // Each pair starting at index i fills byte i/2; for "0ABC", i=0 reads "0A" into byte 0
            // and i=2 reads "BC" into byte 1.
            for (int i = 0; i < length; i += 2)
            {
                hexBytes[i / 2] = Convert.ToByte(str.Substring(i, 2), 16);
            }
            return hexBytes;
        }

        public static byte[] Serialize(IMifareDesfireCustomLayout layout)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    TLVSerializer.WriteTLV(bw, (byte)MifareDesfireCustomLayoutPropertyTags.Status, layout.Status);
                    TLVSerializer.WriteTLV(bw, (byte)MifareDesfireCustomLayoutPropertyTags.ApplicationId, layout.ApplicationId);
                    TLVSerializer.WriteTLV(bw, (byte)MifareDesfireCustomLayoutPropertyTags.FileId, layout.FileId);
                    TLVSerializer.WriteTLV(bw, (byte)MifareDesfireCustomLayoutPropertyTags.DataReadLength, layout.DataReadLength);
                    TLVSerializer.WriteTLV(bw, (byte)MifareDesfireCustomLayoutPropertyTags.DataReadOffset, layout.DataReadOffset);
                    // A null or empty MasterKey becomes an empty array rather than being skipped,
                    // so this entry is always written, unlike DiversificationKey further down.
                    TLVSerializer.WriteTLV(bw, (byte)MifareDesfireCustomLayoutPropertyTags.MasterKey, StringToHexBytes(layout.MasterKey));
                    // Enums are narrowed to one byte here and the reader casts payload[0] straight
                    // back, so only enum values 0 to 255 round-trip.
                    TLVSerializer.WriteTLV(bw, (byte)MifareDesfireCustomLayoutPropertyTags.MasterKeyEncryption, (byte)layout.MasterKeyEncryption);
                    TLVSerializer.WriteTLV(bw, (byte)MifareDesfireCustomLayoutPropertyTags.ApplicationKey, StringToHexBytes(layout.ApplicationKey));
                    TLVSerializer.WriteTLV(bw, (byte)MifareDesfireCustomLayoutPropertyTags.ApplicationKeyEncryption, (byte)layout.ApplicationKeyEncryption);
                    TLVSerializer.WriteTLV(bw, (byte)MifareDesfireCustomLayoutPropertyTags.ApplicationKeyNumber, layout.ApplicationKeyNumber);
                    TLVSerializer.WriteTLV(bw, (byte)MifareDesfireCustomLayoutPropertyTags.DataCommunicationMode, (byte)layout.DataCommunicationMode);
                    TLVSerializer.WriteTLV(bw, (byte)MifareDesfireCustomLayoutPropertyTags.IsWiegandData, layout.IsWiegandData);
                    TLVSerializer.WriteTLV(bw, (byte)MifareDesfireCustomLayoutPropertyTags.DiversificationStatus, layout.DiversificationStatus);
                    // A null or empty DiversificationKey writes nothing, so a deserialized layout
                    // keeps DiversificationKey null in that case.
                    if (!string.IsNullOrEmpty(layout.DiversificationKey))
                    {
                        TLVSerializer.WriteTLV(bw, (byte)MifareDesfireCustomLayoutPropertyTags.DiversificationKey, StringToHexBytes(layout.DiversificationKey));
                    }
                    TLVSerializer.WriteTLV(bw, (byte)MifareDesfireCustomLayoutPropertyTags.PredefinedDiversification, layout.PredefinedDiversification);
                    if (layout.IsASCIINo != null )
                    {
                        TLVSerializer.WriteTLV(bw, (byte)MifareDesfireCustomLayoutPropertyTags.IsASCIINo, layout.IsASCIINo);                    }
                   
                    if (layout.Mode != null )
                    {
                        TLVSerializer.WriteTLV(bw, (byte)MifareDesfireCustomLayoutPropertyTags.Mode, (int)layout.Mode.Value);
                    }
                   if (layout.SendASCIINo != null)
                    {
                        TLVSerializer.WriteTLV(bw, (byte)MifareDesfireCustomLayoutPropertyTags.SendASCIINo, layout.SendASCIINo);
                    }
                    
                }
                return ms.ToArray();
            }
            
        }

        public static IMifareDesfireCustomLayout Deserializer(byte[] buffer)
        {
          
            
                // The class declares no constructor, so entries missing from the buffer leave
                // strings and nullable members null and value-typed fields at zero or false.
                IMifareDesfireCustomLayout layout = new MifareDesfireCustomLayout();
                using (MemoryStream ms = new MemoryStream(buffer))
                {
                    using (BinaryReader br = new BinaryReader(ms))
                    {
                        // Each pass reads one tag, its length and its payload. A tag with no case
                        // below is read and dropped, and a repeated tag overwrites the earlier
                        // value.
                        while (br.BaseStream.Position != br.BaseStream.Length)
                        {
                            byte tag = TLVSerializer.ReadTag(br);
                            var payloadLength = TLVSerializer.ReadPayLoadLength(br);
                            var payload = TLVSerializer.ReadPayLoad(br, payloadLength);
                            switch ((MifareDesfireCustomLayoutPropertyTags)tag)
                            {
                                case MifareDesfireCustomLayoutPropertyTags.Status:
                                    layout.Status = Convert.ToBoolean(payload[0]);
                                    break;
                              case MifareDesfireCustomLayoutPropertyTags.ApplicationId:
                                    // Four-byte integers are read in host byte order from the
                                    // start of the payload; for example, bytes 01 00 00 00 give 1
                                    // on a little-endian host.
                                    layout.ApplicationId = BitConverter.ToInt32(payload, 0);
                                    break;
                                case MifareDesfireCustomLayoutPropertyTags.FileId:
                                    layout.FileId = payload[0];
                                    break;
                                case MifareDesfireCustomLayoutPropertyTags.DataReadLength:
                                    layout.DataReadLength = BitConverter.ToInt32(payload, 0);
                                    break;
                                case MifareDesfireCustomLayoutPropertyTags.DataReadOffset:
                                    layout.DataReadOffset = BitConverter.ToInt32(payload, 0);
                                    break;
                                case MifareDesfireCustomLayoutPropertyTags.MasterKey:
                                    
                                // BitConverter.ToString gives "0A-BC" for {0x0A, 0xBC}, and
                                // removing the dashes leaves "0ABC". A key set as "abc" therefore
                                // reads back as "0ABC", and an empty payload reads back as an
                                // empty string.
                                layout.MasterKey = BitConverter.ToString(payload).Replace("-", "");
                                  break;
                                case MifareDesfireCustomLayoutPropertyTags.MasterKeyEncryption:
                                    layout.MasterKeyEncryption = (MasterKeyEncryption)payload[0];
                                    break;


                            case MifareDesfireCustomLayoutPropertyTags.ApplicationKey:

                                layout.ApplicationKey = BitConverter.ToString(payload).Replace("-", "");
                                break;
                            case MifareDesfireCustomLayoutPropertyTags.ApplicationKeyEncryption:
                                    layout.ApplicationKeyEncryption = (ApplicationKeyEncryption)payload[0];
                                    break;

                                case MifareDesfireCustomLayoutPropertyTags.ApplicationKeyNumber:
                                    layout.ApplicationKeyNumber = payload[0];
                                    break;
                                case MifareDesfireCustomLayoutPropertyTags.DataCommunicationMode:
                                    layout.DataCommunicationMode = (DataCommunicationMode)payload[0];
                                    break;
                                case MifareDesfireCustomLayoutPropertyTags.IsWiegandData:
                                    layout.IsWiegandData = Convert.ToBoolean(payload[0]);
                                    break;
                                case MifareDesfireCustomLayoutPropertyTags.DiversificationStatus:
                                    layout.DiversificationStatus = Convert.ToBoolean(payload[0]);
                                    break;
                              case MifareDesfireCustomLayoutPropertyTags.DiversificationKey:

                                layout.DiversificationKey = BitConverter.ToString(payload).Replace("-", "");
                                break;
                          
                            case MifareDesfireCustomLayoutPropertyTags.PredefinedDiversification:
                                    layout.PredefinedDiversification = payload[0];
                                    break;
                                case MifareDesfireCustomLayoutPropertyTags.IsASCIINo:
                                    layout.IsASCIINo = Convert.ToBoolean(payload[0]);
                                    break;
                                case MifareDesfireCustomLayoutPropertyTags.Mode:
                                    layout.Mode = (MifareDesfireLayoutMode)Convert.ToInt32(payload[0]);
                                    break;
                                case MifareDesfireCustomLayoutPropertyTags.SendASCIINo:
                                    layout.SendASCIINo = Convert.ToBoolean(payload[0]);
                                    break;
                            }


                        }
                        // The return sits inside both using blocks, and the reader and stream are
                        // still disposed on the way out.
                        return layout;
                    }
                }
            
        }
    }
}
