/*
 * Holds reader configuration text and serializes it into tag-length-value bytes by reflecting over
 * the object's runtime properties. Each public property whose name matches a member of
 * ReaderConfigurationPropertyTag is mapped to that tag. Only ConfigData has a case here that
 * writes an entry.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.Linq;
using System.Text;
namespace JalviTix.Business.SDK.Commands.Implementation
{
    public class ReaderConfiguration : IReaderConfiguration
    {
        public string ConfigData { get; set; }


        internal static byte[] SerializeReaderConfigurationSettings(IReaderConfiguration obj)
        {
            // GetType() returns the runtime type, so the properties of the concrete implementation
            // are examined, not only those declared on IReaderConfiguration.
            var properties = obj.GetType().GetProperties();

            using (var ms = new System.IO.MemoryStream())
            {
                using (var bw = new System.IO.BinaryWriter(ms))
                {
                    foreach (var propertyInfo in properties)
                    {
                        // Enum.IsDefined with a string compares names exactly and
                        // case-sensitively. A property whose name is not an enum member is
                        // skipped, and a matching name with no case below writes nothing.
                        if (System.Enum.IsDefined(typeof(ReaderConfigurationPropertyTag), propertyInfo.Name) == true)
                        {
                            var eProperty = (ReaderConfigurationPropertyTag)Enum.Parse(typeof(ReaderConfigurationPropertyTag), propertyInfo.Name);
                            switch (eProperty)
                            {
                                case ReaderConfigurationPropertyTag.ConfigData:
                                    TLVSerializer.WriteTLV(bw, (byte)ReaderConfigurationPropertyTag.ConfigData, obj.ConfigData);
                                    break;

                            }
                        }

                    }
                }
                return ms.ToArray();
            }
        }


        private static byte[] StringToHexBytes(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return new byte[0];
            }
            if (str.Length % 2 != 0)
            {
                var sb = new System.Text.StringBuilder();
                sb.Append("0");
                sb.Append(str);
                str = sb.ToString();
            }
            int len = str.Length;
            byte[] hexBytes = new byte[len / 2];
            for (int i = 0; i < len; i += 2)
            {
                hexBytes[i / 2] = System.Convert.ToByte(str.Substring(i, 2), 16);
            }
            return hexBytes;
        }
    }
}
