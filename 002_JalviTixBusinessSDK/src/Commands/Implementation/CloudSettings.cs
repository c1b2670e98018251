/*
 * Converts cloud connection settings, the URL, port, SSL flag and certificate choices, to and from
 * TLV byte payloads through TLVSerializer. Serialize writes most fields on every call but includes
 * the selected certificate only when the default certificate is off and the password only when it
 * is non-empty. Deserialize reads whatever records are present by tag, so a field whose record is
 * absent keeps its default of false, 0 or null. Boolean flags are written as ints and read back
 * from their first byte.
 */
using System;
using System.IO;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using System.Text;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    public class CloudSettings : ICloudSettings
    {
        public bool CloudStatus { get; set; }
        public string CloudUrl { get; set; }
        public int Port { get; set; }
        public bool SSLStatus { get; set; }
        public bool DefaultCertificate { get; set; }
        public string SelectedCertificate { get; set; }
        public string CertificatePassword { get; set; }

        internal static byte[] Serialize(ICloudSettings obj)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(stream))
                {
                    // Bool flags go out as ints via Convert.ToInt32, 1 for true and 0 for false;
                    // the reader uses BitConverter.ToBoolean, which checks only the first payload
                    // byte.
                    TLVSerializer.WriteTLV(writer, (byte)CloudSettingsTag.CloudStatus, Convert.ToInt32(obj.CloudStatus));
                    // Passed as a string; Deserialize decodes this payload as UTF-8.
                    TLVSerializer.WriteTLV(writer, (byte)CloudSettingsTag.CloudUrl, obj.CloudUrl);
                    TLVSerializer.WriteTLV(writer, (byte)CloudSettingsTag.Port, obj.Port);
                    TLVSerializer.WriteTLV(writer, (byte)CloudSettingsTag.SSLStatus, Convert.ToInt32(obj.SSLStatus));                    
                    // The selected certificate name is sent only when DefaultCertificate is false,
                    // and it is written ahead of the DefaultCertificate record; Deserialize does
                    // not rely on that order.
                    if(!obj.DefaultCertificate)
                        TLVSerializer.WriteTLV(writer, (byte)CloudSettingsTag.SelectedCertificate, obj.SelectedCertificate);
                    TLVSerializer.WriteTLV(writer, (byte)CloudSettingsTag.DefaultCertificate, Convert.ToInt32(obj.DefaultCertificate));
                    // A null or empty password produces no record, so after a round trip
                    // CertificatePassword comes back null rather than empty.
                    if (!string.IsNullOrEmpty(obj.CertificatePassword))
                    {
                        TLVSerializer.WriteTLV(writer, (byte)CloudSettingsTag.CertificatePassword, obj.CertificatePassword);
                    }
                }
                return stream.ToArray();
            }
        }

        internal static ICloudSettings Deserialize(byte[] buffer)
        {
            CloudSettings cloudSettings = new CloudSettings();

            using (var stream = new MemoryStream(buffer))
            {
                using (var reader = new BinaryReader(stream))
                {                    
                    // Each pass consumes one full record; unknown tags are skipped because their
                    // payload is read before the switch, and an empty buffer yields settings with
                    // every field at its default.
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        var tag = TLVSerializer.ReadTag(reader);
                        var payloadLength = TLVSerializer.ReadPayLoadLength(reader);
                        var buf = TLVSerializer.ReadPayLoad(reader, payloadLength);

                        // The CertificatePassword record is read back like the other strings.
                        switch ((CloudSettingsTag)tag)
                        {
                            case CloudSettingsTag.CloudStatus:
                                cloudSettings.CloudStatus = BitConverter.ToBoolean(buf, 0);
                                break;
                            case CloudSettingsTag.CloudUrl:
                                // Decodes the whole payload as UTF-8; a zero-length payload yields
                                // an empty string.
                                cloudSettings.CloudUrl = Encoding.UTF8.GetString(buf);
                                break;
                            case CloudSettingsTag.Port:
                                cloudSettings.Port = BitConverter.ToInt32(buf, 0);
                                break;
                            case CloudSettingsTag.SSLStatus:
                                cloudSettings.SSLStatus = BitConverter.ToBoolean(buf, 0);
                                break;                            
                            case CloudSettingsTag.DefaultCertificate:
                                cloudSettings.DefaultCertificate = BitConverter.ToBoolean(buf, 0);
                                break;
                            case CloudSettingsTag.SelectedCertificate:
                                cloudSettings.SelectedCertificate = Encoding.UTF8.GetString(buf);
                                break;
                            case CloudSettingsTag.CertificatePassword:
                                cloudSettings.CertificatePassword = Encoding.UTF8.GetString(buf);
                                break;
                        }
                    }
                }
            }
            return cloudSettings;
        }
    }
}
