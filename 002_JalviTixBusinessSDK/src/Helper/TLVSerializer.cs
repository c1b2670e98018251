/*
 * Encodes and decodes tag-length-value records: one tag byte, a length in short or long form, then
 * the value bytes. WriteTLV chooses the value encoding from the runtime type of the value and
 * calls WritePayLoadLength for the length. ReadTag, ReadPayLoadLength and ReadPayLoad must be
 * called in that order on the same reader, and ReadSingleTLV combines them for one record. The
 * Prepare methods unpack 4-byte date and time values, and the IP helpers convert between dotted
 * addresses and 32-bit integers with the first octet in the high byte.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using JalviTix.Business.SDK.IXMException;

namespace JalviTix.Business.SDK.Helper
{
    /// <summary>
    /// A helper class which converts TLV object into bytes and vice versa.
    /// </summary>
    internal static class TLVSerializer
    {
        internal static uint ParseIPAddressToInt(string address)
        {
            byte[] _address = IPAddress.Parse(address).GetAddressBytes();
            return ((uint)(_address[0]) << 24) + ((uint)(_address[1]) << 16) + ((uint)(_address[2]) << 8) + _address[3];
        }

        internal static string ParseIntToIPAddress(int ipaddress)
        {
            byte[] _address = new byte[4];
            _address[0] = (byte)(ipaddress >> 24);
            _address[1] = (byte)(ipaddress >> 16);
            _address[2] = (byte)(ipaddress >> 8);
            _address[3] = (byte)(ipaddress);

            string address = _address[0].ToString() + "." + _address[1].ToString() + "." + _address[2].ToString() + "." + _address[3].ToString();
            return address;
        }

        /// <summary>
        /// The cast to int keeps the bit pattern, and each shifted value is cut to its low byte, so
        /// the round trip through text gives the same address.
        /// </summary>
        internal static IPAddress ParseToIPAddress(uint ipaddress)
        {
            string _ipAddress = TLVSerializer.ParseIntToIPAddress((int)ipaddress);
            return IPAddress.Parse(_ipAddress);
        }

        #region StreamUtilities
        /// <summary>
        /// Writes nothing at all, not even the tag, when value or writer is null. Numeric values go
        /// through BitConverter, so they are in machine byte order, while multi-byte lengths are
        /// written most significant byte first.
        /// </summary>
        internal static void WriteTLV<T>(BinaryWriter writer, byte tag, T value)
        {
            if (value == null || writer == null)
            {
                return;
            }
            writer.Write(tag);
            // Guid and string values are written as UTF-8 text, with the UTF-8 byte count as the
            // length; a Guid's default text is 36 characters.
            if (value is Guid)
            {
                WritePayLoadLength(writer, Encoding.UTF8.GetBytes(value.ToString()).Length);
                byte[] data = Encoding.UTF8.GetBytes(value.ToString());
                writer.Write(data);
            }

            else if (value is UInt16)
            {   
                    WritePayLoadLength(writer, sizeof(UInt16));                
                UInt16 num = Convert.ToUInt16(value);
                writer.Write(BitConverter.GetBytes(num));
            }
            
            else if (value is Int16)
            {
                WritePayLoadLength(writer, sizeof(Int16));                
                Int16 num = Convert.ToInt16(value);
                writer.Write(BitConverter.GetBytes(num));
            }

            else if (value is UInt32)
            {
                WritePayLoadLength(writer, sizeof(UInt32));                
                UInt32 num = Convert.ToUInt32(value);
                writer.Write(BitConverter.GetBytes(num));
            }

            else if (value is Int32)
            {
                WritePayLoadLength(writer, sizeof(Int32));                
                Int32 num = Convert.ToInt32(value);
                writer.Write(BitConverter.GetBytes(num));
            }

            else if (value is Int64)
            {
                WritePayLoadLength(writer, sizeof(Int64));                
                Int64 num = Convert.ToInt64(value);
                writer.Write(BitConverter.GetBytes(num));
            }

            else if (value is decimal)
            {
                // A decimal is converted to an 8-byte double, so digits beyond double precision
                // are lost.
                WritePayLoadLength(writer, sizeof(double));
                double num = Convert.ToDouble(value);
                writer.Write(BitConverter.GetBytes(num));
            }

            else if (value is byte)
            {
                WritePayLoadLength(writer, sizeof(byte));                
                byte num = Convert.ToByte(value);
                writer.Write(num);
            }

            else if (value is sbyte)
            {
                WritePayLoadLength(writer, sizeof(sbyte));                
                sbyte num = Convert.ToSByte(value);
                writer.Write(num);
            }

            else if (value is byte[])
            {
                byte[] num = value as byte[];
                WritePayLoadLength(writer, num.Length);                
                writer.Write(num);                
            }
            else if (value is bool)
            {
                WritePayLoadLength(writer, sizeof(bool));                
                bool num = Convert.ToBoolean(value);
                writer.Write(num);
            }
            else if (value is DateTime)
            {
                // Dates take 4 bytes: day, month, then the year as a little-endian 16-bit value.
                // Read back as an int this is year << 16 | month << 8 | day, which
                // PrepareDateTimeValue unpacks.
                WritePayLoadLength(writer, sizeof(int));                
                DateTime date = Convert.ToDateTime(value);
                byte day = (byte)date.Day;
                byte month = (byte)date.Month;
                short year = (short)date.Year;
                writer.Write(day);
                writer.Write(month);
                writer.Write(year);                
            }

            else if (value is string)
            {
                WritePayLoadLength(writer, System.Text.Encoding.UTF8.GetBytes(value.ToString()).Length);
                byte[] data = System.Text.Encoding.UTF8.GetBytes(value.ToString());
                writer.Write(data);
            }

            else if (value is char[])
            {
                char[] num = value as char[];
                WritePayLoadLength(writer, num.Length);
                byte[] data = Encoding.UTF8.GetBytes(num);                
                writer.Write(data);                
            }
            else if (value is TimeSpan)
            {
                // Times take 4 bytes: seconds, minutes, hours and a zero byte, which
                // PrepareTimeSpan reads back. 13:45:30 becomes 1E 2D 0D 00, and the Days part of
                // the TimeSpan is not written.
                WritePayLoadLength(writer, sizeof(int));
                byte hr, min, sec;
                GetTime(value, out hr, out min, out sec);
                writer.Write(sec);
                writer.Write(min);
                writer.Write(hr);
                writer.Write((byte)0x0);

            }
            else if (value is Dictionary<int, List<int>>)
            {
                // The dictionary is serialized with BinaryFormatter, and the resulting bytes are
                // written as an ordinary length-prefixed value.
                byte[] _data = null;
                using (var ms = new MemoryStream())
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Serialize(ms, value as Dictionary<int,List<int>>);                  
                    _data = ms.ToArray();
                }

                WritePayLoadLength(writer, _data.Length);
                writer.Write(_data);
            }
        }

        /// <summary>
        /// Returns one encoded record as a separate array. The writer is disposed first so its
        /// buffered bytes reach the stream, and MemoryStream.ToArray still works after disposal.
        /// </summary>
        internal static byte[] WriteTLV<T>(T data, byte tag)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(stream))
                {
                    WriteTLV(writer, tag, data);
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// At the end of the stream ReadByte throws EndOfStreamException.
        /// </summary>
        internal static byte ReadTag(BinaryReader reader)
        {
            CheckRawData(reader);            
            return reader.ReadByte();
        }

        /// <summary>
        /// Returns 0 at the end of the stream. A first byte below 0x80 is the length itself;
        /// otherwise its low four bits give how many following bytes hold the length, most
        /// significant first. So 0x82 0x01 0x2C reads as 300.
        /// </summary>
        internal static int ReadPayLoadLength(BinaryReader reader)
        {            
            if (reader.BaseStream.Position == reader.BaseStream.Length)
            {
                return 0;
            }
            CheckRawData(reader);

            int len = 0;  // 0 < len < 0xFFFFFFFF ( =2^32)
            int b = reader.ReadByte();
            len = b;
            if ((b & (0x80)) == 0x80)
            {
                int n = (b & (0x0F)); // number of bytes to read
                 byte[] read = reader.ReadBytes(n);
                len = (int)BytesToInt(read, 0, read.Length);
            }
            return len;
        }

        /// <summary>
        /// A length of zero or less returns an empty array without reading; a stream that ends
        /// before length bytes makes it throw rather than return a short array.
        /// </summary>
        internal static byte[] ReadPayLoad(BinaryReader reader, int length)
        {
            CheckRawData(reader);
            if (length <= 0)
            {
                return new byte[0];
            }

            var payload = reader.ReadBytes(length);
            if (payload.Length != length)
            {
                throw new IXMSDKException(
                    "Insufficient buffer to read payload as per the requested payload length");
            }
            return payload;
        }

        /// <summary>
        /// Looks only at the first record in payLoad. It returns that record's value when the tag
        /// equals enumTag, and null when the tag differs or payLoad is empty.
        /// </summary>
        internal static byte[] ReadSingleTLV(byte[] payLoad, byte enumTag)
        {
            using (var stream = new MemoryStream(payLoad))
            {
                using (var reader = new BinaryReader(stream))
                {
                    if (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        var _byte = TLVSerializer.ReadTag(reader);
                        if (_byte == enumTag)
                        {
                            var length = TLVSerializer.ReadPayLoadLength(reader);
                            return TLVSerializer.ReadPayLoad(reader, length);
                        }
                    }
                }
            }
            return null;
        }
        #endregion

        #region SecondaryPayloadUtilities

        /// <summary>
        /// Reads the 4 bytes as an int in machine byte order and takes the year from bits 16 and
        /// up, the month from bits 8-15 and the day from the low byte, reversing WriteTLV's layout.
        /// Null or empty input returns null; an invalid date makes the DateTime constructor throw.
        /// </summary>
        internal static DateTime? PrepareDateTimeValue(byte[] date)
        {
            if (date == null || date.Length == 0) return null;
            int td = BitConverter.ToInt32(date, 0);
            int y = (td >> 16);
            int m = (td >> 8) & 0xFF;
            int d = (td) & 0xFF;
            return new DateTime(y, m, d);
        }

        /// <summary>
        /// Unpacks hour, minute and second the same way as PrepareDateTimeValue, on a fixed
        /// calendar day so only the time part carries data. Null or empty input throws instead of
        /// returning null.
        /// </summary>
        internal static DateTime? PrepareTimeValue(byte[] date)
        {
            if (date == null || date.Length == 0)
            {
                throw new IXMSDKException("Invalid Argument.Unable to parse value to datetime");
            }
            int td = BitConverter.ToInt32(date, 0);
            int h = (td >> 16);
            int m = (td >> 8) & 0xFF;
            int s = (td) & 0xFF;
            return new DateTime(2012, 1, 1, h, m, s, DateTimeKind.Unspecified);
        }

        /// <summary>
        /// Hours come from bits 16 and up, minutes from bits 8-15 and seconds from the low byte.
        /// The bytes 1E 2D 0D 00 give 0x000D2D1E, which is 13:45:30.
        /// </summary>
        internal static TimeSpan PrepareTimeSpan(byte[] time)
        {
            if (time == null || time.Length == 0)
            {
                throw new IXMSDKException("Invalid Argument.Unable to parse value to timespan");
            }
            int tt = BitConverter.ToInt32(time, 0);
            int h = (tt >> 0x10);
            int m = (tt >> 8) & 0xFF;
            int s = (tt) & 0xFF;
            return new TimeSpan(h, m, s);
        }

        #endregion

        #region UtilityMethods

        /// <summary>
        /// This method gets the time part from passed <description>TimeSpan object</description>
        /// </summary>
        /// <param name="timespan">The TimeSpan Object to be operated upon</param>
        /// <param name="hr">out parameter->Hour part of the TimeSpan object</param>
        /// <param name="min">out parameter->Minute part of the TimeSpan object</param>
        /// <param name="sec">out parameter->Second part of the TimeSpan object</param>
        private static void GetTime(object timespan, out byte hr, out byte min, out byte sec)
        {
            TimeSpan time = (TimeSpan)timespan;
            // Hours run 0-23 and minutes and seconds 0-59, so the byte casts never truncate; whole
            // days are dropped.
            hr = (byte)time.Hours;
            min = (byte)time.Minutes;
            sec = (byte)time.Seconds;
        }

        /// <summary>
        /// The method writes the payload length into the stream
        /// </summary>      
        /// <param name="writer">The stream variable which also tracks the positions to be written into the stream</param>
        /// <param name="payloadLength">The lenngth of the payload which is to be written</param>
        private static void WritePayLoadLength(BinaryWriter writer, int payloadLength)
        {            
            // Lengths below 128 take one byte. Larger lengths write a marker byte (0x80 plus the
            // number of length bytes), then those bytes most significant first: 200 gives 81 C8,
            // 300 gives 82 01 2C and 70000 gives 84 00 01 11 70. Picking bytes from IntBytes by
            // index relies on BitConverter's little-endian layout.
            byte[] IntBytes = BitConverter.GetBytes(payloadLength);

            if (payloadLength < 0x0080)
            {                
                writer.Write((byte)payloadLength);
            }
            else if (payloadLength < 0x0100)
            {                
                writer.Write((byte)0x81);    /*1000 0001*/
                writer.Write((byte)(payloadLength)); // 1 byte
            }
            else if (payloadLength < 0x00010000)    // 2^(8*2)
            {                
                writer.Write((byte)0x82);    /*1000 0010b*/
                writer.Write(IntBytes[1]);    /*Msb MS 2 bytes*/
                writer.Write(IntBytes[0]);    /*MSB LS 2 bytes*/
            }
            else
            {                
                writer.Write((byte)132);    /*1000 0100b*/
                writer.Write(IntBytes[3]);    /*MSB MS 4 bytes*/
                writer.Write(IntBytes[2]);    /*MSB MS 4 bytes*/
                writer.Write(IntBytes[1]);    /*MSB LS 4 bytes*/
                writer.Write(IntBytes[0]);    /*MSB LS 4 bytes*/
            }

        }

        /// <summary>
        /// Throws before any read when there is no readable stream, so readers fail with an SDK
        /// exception instead of a null reference.
        /// </summary>
        private static void CheckRawData(BinaryReader reader)
        {            
            if (reader == null || reader.BaseStream == null || !reader.BaseStream.CanRead)
            {
                throw new IXMSDKException(
                    $"TLVSerializer: Unable to read tag from the stream.\nEither stream is empty or does not supports read operation");
            }
        }

        /// <summary>
        /// Folds the bytes most significant first, so {0x01, 0x2C} becomes 300. With four bytes and
        /// the top bit set, the result is negative.
        /// </summary>
        private static int BytesToInt(byte[] data, int offset, int length)
        {
            int ret = 0;
            for (int i = 0; i < length; i++)
            {
                ret = (ret << 8) | data[offset + i];
            }
            return ret;
        }
        #endregion
    }
}
