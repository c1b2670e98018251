/*
 * Converts SEOS configuration settings, which are three raw byte arrays, to and from a
 * tag-length-value byte stream. Serialize chooses the fields to write by reflecting over the
 * object's runtime properties and matching each property name to a member of
 * SEOSConfigSettingsPropertyTag. Deserialize switches on each record's tag and stores the payload
 * bytes unchanged.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using System.IO;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    public class SEOSConfigSettings : ISEOSConfigSettings
    {
        public byte[] ADFOID { get; set; }
        public byte[] TotalTag { get; set; }
        public byte[] Tag { get; set; }
        internal static byte[] SerializeSEOSConfigSettings(ISEOSConfigSettings obj)
        {
            // Properties come from the runtime type, so an implementation writes only those
            // properties whose names match a tag member. Record order follows what reflection
            // returns, which the tag-driven reader does not depend on.
            var properties = obj.GetType().GetProperties();
            using (var ms = new MemoryStream())
            {
                using (var bw = new BinaryWriter(ms))
                {
                    foreach (var item in properties)
                    {
                        // A property whose name is not a member of the enum is skipped, so
                        // renaming a property or an enum member drops that field from the output
                        // with no error.
                        if (System.Enum.IsDefined(typeof(SEOSConfigSettingsPropertyTag), item.Name))
                        {
                            // Enum.Parse maps the name to its member, so a property named ADFOID
                            // yields the ADFOID tag, and its array is written under that tag's
                            // byte value.
                            var tag = (SEOSConfigSettingsPropertyTag)System.Enum.Parse(typeof(SEOSConfigSettingsPropertyTag), item.Name);
                            switch (tag)
                            {
                                case SEOSConfigSettingsPropertyTag.ADFOID:
                                    TLVSerializer.WriteTLV(bw, (byte)SEOSConfigSettingsPropertyTag.ADFOID, obj.ADFOID);
                                    break;
                                case SEOSConfigSettingsPropertyTag.TotalTag:
                                    TLVSerializer.WriteTLV(bw, (byte)SEOSConfigSettingsPropertyTag.TotalTag, obj.TotalTag);
                                    break;
                                case SEOSConfigSettingsPropertyTag.Tag:
                                    TLVSerializer.WriteTLV(bw, (byte)SEOSConfigSettingsPropertyTag.Tag, obj.Tag);
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
                return ms.ToArray();
            }
        }
        /// <summary>
        /// Reads records until the buffer ends, so a buffer holding more records than
        /// SEOSConfigSettings has properties is read in full.
        /// </summary>
        internal static ISEOSConfigSettings DeserializeSEOSConfigSettings(byte[] buffer)
        {
            var result = new SEOSConfigSettings();
            using (var ms = new MemoryStream(buffer))
            {
                using (var br = new BinaryReader(ms))
                {
                    // The tag read from the buffer decides which field is set.
                    while (true)
                    {
                        if (br.BaseStream.Length == br.BaseStream.Position)
                        {
                            break;
                        }
                        byte tag;
                        int payloadLength;
                        byte[] payload;

                        tag = TLVSerializer.ReadTag(br);
                        payloadLength = TLVSerializer.ReadPayLoadLength(br);
                        // The payload is read whatever the tag is, which keeps the reader
                        // positioned on the next record even when the tag is skipped below.
                        payload = TLVSerializer.ReadPayLoad(br, payloadLength);

                        switch ((SEOSConfigSettingsPropertyTag)tag)
                        {
                            case SEOSConfigSettingsPropertyTag.ADFOID:
                                // Each field takes the payload array as ReadPayLoad returned it;
                                // an empty buffer leaves all three fields null, and a repeated tag
                                // keeps the last payload.
                                result.ADFOID = payload;
                                break;
                            case SEOSConfigSettingsPropertyTag.TotalTag:
                                result.TotalTag = payload;
                                break;
                            case SEOSConfigSettingsPropertyTag.Tag:
                                result.Tag = payload;
                                break;
                            // Unknown tags are consumed and ignored.
                            default:
                                break;
                        }

                    }
                }
            }
            return result;
        }
    }
}
