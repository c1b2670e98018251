/*
 * Converts the match-on-server notification setting to and from three tag-length-value records.
 * The two flags are written as 32-bit integers 1 or 0 and read back by testing only the first
 * payload byte. The URL is read back as UTF-8 text.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;
using System.Text;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class MatchOnServer : IMatchOnServer
    {
        public bool NotificationStatus { get; set; }

        public string NotifyUrl { get; set; }

        public bool RetrieveUserRecord { get; set; }

        public static byte[] Serialize(IMatchOnServer obj)
        {
            using (MemoryStream memStream = new MemoryStream())
            {
                using (BinaryWriter binWriter = new BinaryWriter(memStream))
                {
                    TLVSerializer.WriteTLV(binWriter, (byte)MatchOnServerPropertyTag.NotificationStatus, Convert.ToInt32(obj.NotificationStatus));
                    // NotifyUrl is written under the NotifyPort tag, and Deserialize reads that
                    // same tag into NotifyUrl, so the round trip stays consistent.
                    TLVSerializer.WriteTLV(binWriter, (byte)MatchOnServerPropertyTag.NotifyPort, obj.NotifyUrl);
                    TLVSerializer.WriteTLV(binWriter, (byte)MatchOnServerPropertyTag.RetrieveUserRecord, Convert.ToInt32(obj.RetrieveUserRecord));
                }
                return memStream.ToArray();
            }
        }

        public static IMatchOnServer Deserialize(byte[] buffer)
        {
            var obj = new MatchOnServer();
            using (MemoryStream memStream = new MemoryStream(buffer))
            {
                using (BinaryReader binReader = new BinaryReader(memStream))
                {
                    // Missing records leave both flags false and NotifyUrl null. Records with
                    // unrecognised tags are read past and dropped.
                    while (binReader.BaseStream.Length != binReader.BaseStream.Position)
                    {
                        var _tag = TLVSerializer.ReadTag(binReader);
                        int _payloadLength = TLVSerializer.ReadPayLoadLength(binReader);
                        var buf = TLVSerializer.ReadPayLoad(binReader, _payloadLength);
                        switch (_tag)
                        {
                            case (byte)MatchOnServerPropertyTag.NotificationStatus:
                                // ToBoolean examines only buf[0], and an empty payload makes it
                                // throw.
                                obj.NotificationStatus = BitConverter.ToBoolean(buf, 0);
                                break;
                            case (byte)MatchOnServerPropertyTag.NotifyPort:
                                obj.NotifyUrl = Encoding.UTF8.GetString(buf);
                                break;
                            case (byte)MatchOnServerPropertyTag.RetrieveUserRecord:
                                obj.RetrieveUserRecord = BitConverter.ToBoolean(buf, 0);
                                break;
                        }
                    }

                }
                return obj;
            }
        }
    }



}
