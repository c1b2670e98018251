/*
 * Converts VPN profiles, VPN status, certificate lists and certificate install or uninstall
 * requests to and from TLV byte buffers, all keyed by VPNSettingPropertyTag. SerializeVPNProfile
 * and DeserializeVPNProfile carry a whole profile, while SerializeVPNName,
 * SerializeInstallCertificate and SerializeUnInstallCertificate build small request buffers from
 * plain strings. DeserializeVPNStatus fills only the connection fields of a profile. The two
 * certificate-list readers unwrap CertificateListMainTag entries and hand each inner buffer to
 * DeserializeCACertificate or DeserializeUserCertificate, which pull out a single string. Every
 * reader loops until the stream position reaches the buffer's length.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Collections.Generic;
using JalviTix.Business.SDK.Helper;
using System.Linq;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    class VPNProfileSetting : IVPNProfileSetting
    {
        public string VPNName { get; set; }

        /// <summary>
        /// Sent as its int value through Convert.ToInt32 and restored by casting the int read from
        /// the payload, so the numeric values of VPNType have to agree on both ends.
        /// </summary>
        public JalviTix.Business.SDK.Data.VPNType VPNType { get; set; }

        public string ServerName { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string DNSServer { get; set; }

        public string SearchDomain { get; set; }

        public string RouteGateway { get; set; }

        public bool MPPEEncryption { get; set; }

        public string L2TPSecret { get; set; }

        public string IPSECIdentifier { get; set; }

        public string IPSECSecret { get; set; }

        public string UserCertificate { get; set; }

        public string CACertificate { get; set; }

        public string ServerCertificate { get; set; }

        public bool IsVPNEnable { get; set; }

        /// <summary>
        /// Set only by DeserializeVPNStatus, from the VPNConnected tag; SerializeVPNProfile has no
        /// case that writes it.
        /// </summary>
        public bool IsVPNConnected { get; set; }

        /// <summary>
        /// Set only by DeserializeVPNStatus, as the string form of what
        /// TLVSerializer.ParseToIPAddress returns for a four-byte unsigned value.
        /// </summary>
        public string VPNIPAddress { get; set; }

        public string CertificateFileName { get; set; }

        /// <summary>
        /// None of the methods here reads CertificateFileName or CertificatePassword;
        /// SerializeInstallCertificate takes the file name and password as arguments instead.
        /// </summary>
        public string CertificatePassword { get; set; }

        /// <summary>
        /// Drives output by reflection: each public property of the object's runtime type whose
        /// name exactly matches a VPNSettingPropertyTag member is passed to the switch, and other
        /// properties are ignored. Renaming a property or an enum member therefore drops that field
        /// without an error. Entries appear in the order GetProperties returns them, which .NET
        /// does not guarantee.
        /// </summary>
        internal static byte[] SerializeVPNProfile(IVPNProfileSetting obj)
        {
            var properties = obj.GetType().GetProperties();
            using (var ms = new MemoryStream())
            {
                using (var tw = new BinaryWriter(ms))
                {
                    foreach (var property in properties)
                    {
                        // Enum.IsDefined with a string compares names case-sensitively, so only
                        // exact matches go on to Enum.Parse, which then always finds the name.
                        if (Enum.IsDefined(typeof(VPNSettingPropertyTag), property.Name))
                        {
                            var tag = (VPNSettingPropertyTag)Enum.Parse(typeof(VPNSettingPropertyTag), property.Name);
                            // VPNIPAddress, CertificateFileName and CertificatePassword are tag
                            // names with no case below, so those properties write nothing and a
                            // profile buffer never carries them.
                            switch (tag)
                            {
                                // VPNName, VPNType, ServerName, MPPEEncryption, UserName, Password
                                // and IsVPNEnable are written without any emptiness check. The
                                // optional strings further down are left out when null or empty.
                                case VPNSettingPropertyTag.VPNName:
                                    TLVSerializer.WriteTLV(tw, (Byte)VPNSettingPropertyTag.VPNName, obj.VPNName);
                                    break;
                                case VPNSettingPropertyTag.VPNType:
                                    TLVSerializer.WriteTLV(tw, (Byte)VPNSettingPropertyTag.VPNType, Convert.ToInt32(obj.VPNType));
                                    break;
                                case VPNSettingPropertyTag.ServerName:
                                    TLVSerializer.WriteTLV(tw, (Byte)VPNSettingPropertyTag.ServerName, obj.ServerName);
                                    break;
                                case VPNSettingPropertyTag.MPPEEncryption:
                                    // Booleans go out as the int 1 or 0. DeserializeVPNProfile
                                    // reads them back with BitConverter.ToBoolean, which looks
                                    // only at the first payload byte.
                                    int mppe_encryptionvalue = obj.MPPEEncryption ? 1 : 0;
                                    TLVSerializer.WriteTLV(tw, (Byte)VPNSettingPropertyTag.MPPEEncryption, mppe_encryptionvalue);
                                    break;
                                case VPNSettingPropertyTag.UserName:
                                    TLVSerializer.WriteTLV(tw, (Byte)VPNSettingPropertyTag.UserName, obj.UserName);
                                    break;
                                case VPNSettingPropertyTag.Password:
                                    TLVSerializer.WriteTLV(tw, (Byte)VPNSettingPropertyTag.Password, obj.Password);
                                    break;
                                case VPNSettingPropertyTag.IsVPNEnable:
                                    int vpnenable = obj.IsVPNEnable ? 1 : 0;
                                    TLVSerializer.WriteTLV(tw, (byte)VPNSettingPropertyTag.IsVPNEnable, vpnenable);
                                    break;
                                //Optional attributes
                                case VPNSettingPropertyTag.DNSServer:
                                    // When an empty optional value is dropped, the reader leaves
                                    // that property null, so an empty string does not survive a
                                    // round trip.
                                    if (!String.IsNullOrEmpty(obj.DNSServer))
                                        TLVSerializer.WriteTLV(tw, (Byte)VPNSettingPropertyTag.DNSServer, obj.DNSServer);
                                    break;
                                case VPNSettingPropertyTag.SearchDomain:
                                    if (!String.IsNullOrEmpty(obj.SearchDomain))
                                        TLVSerializer.WriteTLV(tw, (Byte)VPNSettingPropertyTag.SearchDomain, obj.SearchDomain);
                                    break;
                                case VPNSettingPropertyTag.RouteGateway:
                                    if (!String.IsNullOrEmpty(obj.RouteGateway))
                                        TLVSerializer.WriteTLV(tw, (Byte)VPNSettingPropertyTag.RouteGateway, obj.RouteGateway);
                                    break;
                                case VPNSettingPropertyTag.L2TPSecret:
                                    if (!String.IsNullOrEmpty(obj.L2TPSecret))
                                        TLVSerializer.WriteTLV(tw, (Byte)VPNSettingPropertyTag.L2TPSecret, obj.L2TPSecret);
                                    break;
                                case VPNSettingPropertyTag.IPSECIdentifier:
                                    if (!String.IsNullOrEmpty(obj.IPSECIdentifier))
                                        TLVSerializer.WriteTLV(tw, (Byte)VPNSettingPropertyTag.IPSECIdentifier, obj.IPSECIdentifier);
                                    break;
                                case VPNSettingPropertyTag.IPSECSecret:
                                    if (!String.IsNullOrEmpty(obj.IPSECSecret))
                                        TLVSerializer.WriteTLV(tw, (Byte)VPNSettingPropertyTag.IPSECSecret, obj.IPSECSecret);
                                    break;
                                case VPNSettingPropertyTag.UserCertificate:
                                    if (!String.IsNullOrEmpty(obj.UserCertificate))
                                        TLVSerializer.WriteTLV(tw, (Byte)VPNSettingPropertyTag.UserCertificate, obj.UserCertificate);
                                    break;
                                case VPNSettingPropertyTag.CACertificate:
                                    if (!String.IsNullOrEmpty(obj.CACertificate))
                                        TLVSerializer.WriteTLV(tw, (Byte)VPNSettingPropertyTag.CACertificate, obj.CACertificate);
                                    break;
                                case VPNSettingPropertyTag.ServerCertificate:
                                    if (!String.IsNullOrEmpty(obj.ServerCertificate))
                                        TLVSerializer.WriteTLV(tw, (Byte)VPNSettingPropertyTag.ServerCertificate, obj.ServerCertificate);
                                    break;
                            }
                        }
                    }
                }
                // The writer is disposed before ToArray, so all its output is in the stream.
                // ToArray still works after the MemoryStream has been closed.
                return ms.ToArray();
            }
        }

        internal static IVPNProfileSetting DeserializeVPNProfile(byte[] buffer)
        {
            // Tags are matched in whatever order they arrive, and a repeated tag overwrites the
            // earlier value. Absent tags leave null strings, false flags and the default VPNType.
            var result = new VPNProfileSetting();
            using (var ms = new MemoryStream(buffer))
            {
                using (var tr = new BinaryReader(ms))
                {
                    while (tr.BaseStream.Length != tr.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(tr);
                        int payloadLength = TLVSerializer.ReadPayLoadLength(tr);
                        // The payload is read before the switch, so tags without a case, such as
                        // the status and certificate-request tags, are passed over while the
                        // reader stays on the next entry.
                        byte[] payload = TLVSerializer.ReadPayLoad(tr, payloadLength);
                        switch ((VPNSettingPropertyTag)tag)
                        {
                            case VPNSettingPropertyTag.VPNName:
                                result.VPNName = Encoding.UTF8.GetString(payload);
                                break;
                            case VPNSettingPropertyTag.VPNType:
                                // Needs at least four payload bytes. Any int is accepted by the
                                // cast, whether or not VPNType defines it.
                                result.VPNType = (JalviTix.Business.SDK.Data.VPNType)BitConverter.ToInt32(payload, 0);
                                break;
                            case VPNSettingPropertyTag.ServerName:
                                result.ServerName = Encoding.UTF8.GetString(payload);
                                break;
                            case VPNSettingPropertyTag.MPPEEncryption:
                                result.MPPEEncryption = BitConverter.ToBoolean(payload, 0);
                                break;
                            case VPNSettingPropertyTag.DNSServer:
                                result.DNSServer = Encoding.UTF8.GetString(payload);
                                break;
                            case VPNSettingPropertyTag.SearchDomain:
                                result.SearchDomain = Encoding.UTF8.GetString(payload);
                                break;
                            case VPNSettingPropertyTag.RouteGateway:
                                result.RouteGateway = Encoding.UTF8.GetString(payload);
                                break;
                            case VPNSettingPropertyTag.L2TPSecret:
                                result.L2TPSecret = Encoding.UTF8.GetString(payload);
                                break;
                            case VPNSettingPropertyTag.IPSECIdentifier:
                                result.IPSECIdentifier = Encoding.UTF8.GetString(payload);
                                break;
                            case VPNSettingPropertyTag.IPSECSecret:
                                result.IPSECSecret = Encoding.UTF8.GetString(payload);
                                break;
                            case VPNSettingPropertyTag.UserCertificate:
                                result.UserCertificate = Encoding.UTF8.GetString(payload);
                                break;
                            case VPNSettingPropertyTag.CACertificate:
                                result.CACertificate = Encoding.UTF8.GetString(payload);
                                break;
                            case VPNSettingPropertyTag.ServerCertificate:
                                result.ServerCertificate = Encoding.UTF8.GetString(payload);
                                break;
                            case VPNSettingPropertyTag.IsVPNEnable:
                                result.IsVPNEnable = BitConverter.ToBoolean(payload, 0);
                                break;
                            case VPNSettingPropertyTag.UserName:
                                result.UserName = Encoding.UTF8.GetString(payload);
                                break;
                            case VPNSettingPropertyTag.Password:
                                result.Password = Encoding.UTF8.GetString(payload);
                                break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Builds a buffer holding just the VPNName entry, or an empty array when the name is null
        /// or empty.
        /// </summary>
        internal static byte[] SerializeVPNName(string vpnName)
        {
            using (var ms = new MemoryStream())
            {
                using (var tw = new BinaryWriter(ms))
                {

                    if (!String.IsNullOrEmpty(vpnName))
                        TLVSerializer.WriteTLV(tw, (Byte)VPNSettingPropertyTag.VPNName, vpnName);
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Returns a profile in which only IsVPNConnected and VPNIPAddress can be filled; every
        /// other tag in the buffer is read and ignored.
        /// </summary>
        internal static IVPNProfileSetting DeserializeVPNStatus(byte[] buffer)
        {
            var result = new VPNProfileSetting();
            using (var ms = new MemoryStream(buffer))
            {
                using (var tr = new BinaryReader(ms))
                {
                    // An empty buffer yields a profile with IsVPNConnected false and VPNIPAddress
                    // null.
                    while (tr.BaseStream.Length != tr.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(tr);
                        int payloadLength = TLVSerializer.ReadPayLoadLength(tr);
                        byte[] payload = TLVSerializer.ReadPayLoad(tr, payloadLength);
                        switch ((VPNSettingPropertyTag)tag)
                        {
                            case VPNSettingPropertyTag.VPNConnected:
                                // Only the first payload byte is tested, and any nonzero byte
                                // means connected.
                                result.IsVPNConnected = BitConverter.ToBoolean(payload, 0);
                                break;
                            case VPNSettingPropertyTag.VPNIPAddress:
                                // ToUInt32 takes the first four payload bytes and throws on a
                                // shorter payload.
                                result.VPNIPAddress = TLVSerializer.ParseToIPAddress(BitConverter.ToUInt32(payload, 0)).ToString();
                                break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Uses a throwaway VPNProfileSetting only as a holder and returns its CACertificate. The
        /// result is null when the buffer has no CACertificate entry, and it is the last such entry
        /// when there are several.
        /// </summary>
        internal static string DeserializeCACertificate(byte[] buffer)
        {
            var result = new VPNProfileSetting();
            using (var ms = new MemoryStream(buffer))
            {
                using (var tr = new BinaryReader(ms))
                {
                    while (tr.BaseStream.Length != tr.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(tr);
                        int payloadLength = TLVSerializer.ReadPayLoadLength(tr);
                        byte[] payload = TLVSerializer.ReadPayLoad(tr, payloadLength);
                        switch ((VPNSettingPropertyTag)tag)
                        {
                            case VPNSettingPropertyTag.CACertificate:
                                result.CACertificate = Encoding.UTF8.GetString(payload);
                                break;
                        }
                    }
                }
            }
            return result.CACertificate;
        }

        /// <summary>
        /// Follows the same pattern as DeserializeCACertificate for the UserCertificate tag, and
        /// returns null when that entry is absent.
        /// </summary>
        internal static string DeserializeUserCertificate(byte[] buffer)
        {
            var result = new VPNProfileSetting();
            using (var ms = new MemoryStream(buffer))
            {
                using (var tr = new BinaryReader(ms))
                {
                    while (tr.BaseStream.Length != tr.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(tr);
                        int payloadLength = TLVSerializer.ReadPayLoadLength(tr);
                        byte[] payload = TLVSerializer.ReadPayLoad(tr, payloadLength);
                        switch ((VPNSettingPropertyTag)tag)
                        {
                            case VPNSettingPropertyTag.UserCertificate:
                                result.UserCertificate = Encoding.UTF8.GetString(payload);
                                break;
                        }
                    }
                }
            }
            return result.UserCertificate;
        }

        /// <summary>
        /// Expects a sequence of CertificateListMainTag entries, each wrapping a buffer that
        /// DeserializeCACertificate reduces to one string. Example: a buffer with three such
        /// entries yields a three-item list. An entry whose inner buffer lacks a CACertificate tag
        /// adds null rather than being dropped.
        /// </summary>
        internal static List<string> DeserializeListOfCACertificate(byte[] buffer)
        {
            // An empty buffer gives an empty list, and items keep the order their entries had in
            // the buffer.
            var result = new List<string>();
            using (var ms = new MemoryStream(buffer))
            {
                using (var tr = new BinaryReader(ms))
                {
                    while (tr.BaseStream.Length != tr.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(tr);
                        //If the device's preferences is added the new profile properties but the SDK is not upgraded
                        //Handle the unknow tag
                        if (!Enum.IsDefined(typeof(VPNSettingPropertyTag), (int)tag))
                        {
                            // The unknown payload is skipped by reading only its length and
                            // advancing Position by that many bytes, so the next tag is read in
                            // place.
                            var unknownLength = TLVSerializer.ReadPayLoadLength(tr);
                            tr.BaseStream.Position = tr.BaseStream.Position + unknownLength;
                            continue;
                        }
                        // A defined tag other than VPNCACertificates has its payload skipped by
                        // length, so the next entry is read at the right position.
                        switch ((VPNSettingPropertyTag)tag)
                        {
                            case VPNSettingPropertyTag.CertificateListMainTag:
                                // The length is read inside each branch because ReadTag above
                                // consumed only the tag.
                                int payloadLength = TLVSerializer.ReadPayLoadLength(tr);
                                var cacertificates = DeserializeCACertificate(TLVSerializer.ReadPayLoad(tr, payloadLength));
                                result.Add(cacertificates);
                                break;
                            default:
                                int skipLength = TLVSerializer.ReadPayLoadLength(tr);
                                tr.BaseStream.Position = tr.BaseStream.Position + skipLength;
                                break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Mirrors DeserializeListOfCACertificate, but each CertificateListMainTag payload goes to
        /// DeserializeUserCertificate. The list therefore holds user certificate strings, with null
        /// for an entry that lacks the UserCertificate tag.
        /// </summary>
        internal static List<string> DeserializeListOfUserCertificate(byte[] buffer)
        {
            var result = new List<string>();
            using (var ms = new MemoryStream(buffer))
            {
                using (var tr = new BinaryReader(ms))
                {
                    while (tr.BaseStream.Length != tr.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(tr);
                        //If the device's preferences is added the new profile properties but the SDK is not upgraded
                        //Handle the unknow tag
                        if (!Enum.IsDefined(typeof(VPNSettingPropertyTag), (int)tag))
                        {
                            var unknownLength = TLVSerializer.ReadPayLoadLength(tr);
                            tr.BaseStream.Position = tr.BaseStream.Position + unknownLength;
                            continue;
                        }
                        switch ((VPNSettingPropertyTag)tag)
                        {
                            case VPNSettingPropertyTag.CertificateListMainTag:
                                int payloadLength = TLVSerializer.ReadPayLoadLength(tr);
                                var cacertificates = DeserializeUserCertificate(TLVSerializer.ReadPayLoad(tr, payloadLength));
                                result.Add(cacertificates);
                                break;
                            default:
                                // Any other defined tag is stepped over by its length, so the loop
                                // lands on the next entry.
                                int skipLength = TLVSerializer.ReadPayLoadLength(tr);
                                tr.BaseStream.Position = tr.BaseStream.Position + skipLength;
                                break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Writes the CertificateFileName entry and then the CertificatePassword entry, each only
        /// when non-empty. With both empty, the result is an empty array.
        /// </summary>
        internal static byte[] SerializeInstallCertificate(string certificateFileName, string password)
        {
            using (var ms = new MemoryStream())
            {
                using (var tw = new BinaryWriter(ms))
                {
                    if (!String.IsNullOrEmpty(certificateFileName))
                        TLVSerializer.WriteTLV(tw, (Byte)VPNSettingPropertyTag.CertificateFileName, certificateFileName);
                    if (!String.IsNullOrEmpty(password))
                        TLVSerializer.WriteTLV(tw, (Byte)VPNSettingPropertyTag.CertificatePassword, password);
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Carries the file names under the UserCertificate and CACertificate tags, user first.
        /// Either name may be left out, and both empty gives an empty array.
        /// </summary>
        internal static byte[] SerializeUnInstallCertificate(string userCertificateFileName, string caCertificateFileName)
        {
            using (var ms = new MemoryStream())
            {
                using (var tw = new BinaryWriter(ms))
                {
                    if (!String.IsNullOrEmpty(userCertificateFileName))
                        TLVSerializer.WriteTLV(tw, (Byte)VPNSettingPropertyTag.UserCertificate, userCertificateFileName);
                    if (!String.IsNullOrEmpty(caCertificateFileName))
                        TLVSerializer.WriteTLV(tw, (Byte)VPNSettingPropertyTag.CACertificate, caCertificateFileName);
                }
                return ms.ToArray();
            }
        }
    }
}
