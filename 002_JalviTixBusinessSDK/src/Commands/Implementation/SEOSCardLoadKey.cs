/*
 * Carries three key byte arrays and converts them to and from TLV bytes. SerializeSEOSCardLoadKey
 * finds the runtime type's properties by reflection and writes a record for each one whose name is
 * a member of SEOSCardLoadKeyPropertyTag, so record order follows reflection order.
 * DeserializeSEOSCardLoadKey maps the tags back onto the three arrays.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    public class SEOSCardLoadKey:ISEOSCardLoadKey
    {
        #region ISEOSCardLoadKey Members

        public byte[] EncKey
        {
            get;
            set;
        }

        public byte[] MacKey
        {
            get;
            set;
        }

        public byte[] AuthKey
        {
            get;
            set;
        }
        #endregion

        internal static byte[] SerializeSEOSCardLoadKey(ISEOSCardLoadKey obj)
        {
            // GetType() returns the runtime type, so an implementation with extra properties still
            // writes only EncKey, MacKey and AuthKey, because only names defined in the tag enum
            // pass the check.
            PropertyInfo[] propertyList = obj.GetType().GetProperties();
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    foreach (PropertyInfo property in propertyList)
                    {
                        // The name check is exact and case-sensitive; Enum.Parse is reached only
                        // for names that passed it, so it cannot throw here.
                        if (Enum.IsDefined(typeof(SEOSCardLoadKeyPropertyTag), property.Name))
                            switch ((SEOSCardLoadKeyPropertyTag)Enum.Parse(typeof(SEOSCardLoadKeyPropertyTag), property.Name))
                            {
                                case SEOSCardLoadKeyPropertyTag.EncKey:
                                    // The value comes from the interface property, not from the
                                    // reflected PropertyInfo, which only decides which record is
                                    // written.
                                    TLVSerializer.WriteTLV<byte[]>(writer, (byte)SEOSCardLoadKeyPropertyTag.EncKey, obj.EncKey);
                                    break;
                                case SEOSCardLoadKeyPropertyTag.MacKey:
                                    TLVSerializer.WriteTLV<byte[]>(writer, (byte)SEOSCardLoadKeyPropertyTag.MacKey, obj.MacKey);
                                    break;
                                case SEOSCardLoadKeyPropertyTag.AuthKey:
                                    TLVSerializer.WriteTLV<byte[]>(writer, (byte)SEOSCardLoadKeyPropertyTag.AuthKey, obj.AuthKey);
                                    break;
                            }

                    }
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Reads records until the buffer ends; a repeated key tag keeps the last value.
        /// </summary>
        internal static ISEOSCardLoadKey DeserializeSEOSCardLoadKey(byte[] buffer)
        {
            // Keys missing from the buffer stay null, so an empty buffer yields an object with all
            // three keys null.
            SEOSCardLoadKey seosKeys = new SEOSCardLoadKey();
            using (MemoryStream mem = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(mem))
                {
                    while (true)
                    {
                        if (reader.BaseStream.Length == reader.BaseStream.Position)
                            break;
                        byte tag = TLVSerializer.ReadTag(reader);
                        int length = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] data = TLVSerializer.ReadPayLoad(reader, length);
                        // The raw tag byte is cast straight to the enum, so a byte with no
                        // matching case leaves all three keys untouched.
                        switch ((SEOSCardLoadKeyPropertyTag)tag)
                        {
                            case SEOSCardLoadKeyPropertyTag.EncKey:
                                // The key arrays are kept as returned by the reader; unknown tags
                                // are read and ignored.
                                seosKeys.EncKey = data;
                                break;
                            case SEOSCardLoadKeyPropertyTag.MacKey:
                                seosKeys.MacKey = data;
                                break;
                            case SEOSCardLoadKeyPropertyTag.AuthKey:
                                seosKeys.AuthKey = data;
                                break;
                        }
                    }
                }
                return seosKeys;
            }
        }
    }
}
