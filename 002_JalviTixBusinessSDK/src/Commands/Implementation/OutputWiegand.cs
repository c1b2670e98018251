/*
 * Converts Wiegand output settings to and from a flat run of tag-length-payload records built with
 * TLVSerializer, one record per property, keyed by OutputWiegandPropertyTag. Serialize writes the
 * records into a MemoryStream through a BinaryWriter and returns the bytes. Deserialize walks a
 * buffer record by record and copies each known tag's payload into a new instance. The two methods
 * share no state, but they must agree on each tag's payload type: single-byte values are read from
 * payload[0], the status with BitConverter.ToBoolean and the ID enum as a four-byte int. The two
 * nullable properties are written only when they hold a value.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// OutputWiegand implementation class. This is where you add 
    /// reading &amp; writing properties from different ways and also serialize and deserialize object 
    /// </summary>
    internal class OutputWiegand : IOutputWiegand
    {
        #region Properties

        /// <summary>
        /// Gets or sets OutputWiegandStatus.
        /// </summary>
        public bool WiegandOutputStatus { get; set; }

        /// <summary>
        /// Gets or sets HeartBeatId.
        /// </summary>
        public sbyte HeartBeatId { get; set; }

        /// <summary>
        /// Gets or sets HeartBeatInterval.
        /// </summary>
        public byte HeartBeatInterval { get; set; }

        /// <summary>
        /// Gets or sets VerificationFailId.
        /// </summary>
        public byte VerificationFailId { get; set; }

        /// <summary>
        /// Gets or sets VerificationPassId.
        /// </summary>
        public byte VerificationPassId { get; set; }

        /// <summary>
        /// Gets or sets IdentificationPassId.
        /// </summary>
        public byte IdentificationPassId { get; set; }

        /// <summary>
        /// Gets or sets IdentificationFailId.
        /// </summary>
        public byte IdentificationFailId { get; set; }

        /// <summary>
        /// Gets or sets DuressId.
        /// </summary>
        public sbyte DuressId { get; set; }

        /// <summary>
        /// Gets or sets AntishockId.
        /// </summary>
        public sbyte AntishockId { get; set; }

        /// <summary>
        /// Gets or sets OutputWiegandId.
        /// </summary>
        public OutputWiegandID OutputWiegandId { get; set; }

        /// <summary>
        /// Gets or sets HeartBeatIdValue.
        /// </summary>
        public WiegandIdBitValue HeartBeatIdValue { get; set; }

        /// <summary>
        /// Gets or sets AntiShockIdValue.
        /// </summary>
        public WiegandIdBitValue AntiShockIdValue { get; set; }

        /// <summary>
        /// Gets or sets CardNotFoundIdValue.
        /// </summary>
        public byte CardNotFoundIdValue { get; set; }

        /// <summary>
        /// Gets or sets ThermalAuthentication.
        /// </summary>
        public byte? ThermalAuthentication { get; set; }

        /// <summary>
        /// Gets or sets MaskNotDetected.
        /// </summary>
        public byte MaskNotDetected { get; set; }

        /// <summary>
        /// Gets or sets VitalsNotInRange.
        /// </summary>
        public byte? VitalsNotInRange { get; set; }

        /// <summary>
        /// Gets or sets InvalidAttestation.
        /// </summary>
        public byte InvalidAttestation { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Serialize Method for the OutputWiegand instance.
        /// </summary>
        /// <param name="obj">OutputWiegand instance</param>
        /// <returns>returns byte array</returns>
        public static byte[] Serialize(IOutputWiegand obj)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // The writer is disposed before ToArray runs below, so its output is flushed
                // first; MemoryStream.ToArray still returns the bytes after the writer has closed
                // the stream.
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    // Each tag is cast to byte because it is written as a single byte and read
                    // back by ReadTag as a byte. The generic argument on each call must match how
                    // Deserialize decodes that tag: payload[0] for byte and sbyte, ToBoolean for
                    // bool, ToInt32 for int.
                    TLVSerializer.WriteTLV<bool>(writer, (byte)OutputWiegandPropertyTag.WiegandOutputStatus, obj.WiegandOutputStatus);
                    TLVSerializer.WriteTLV<sbyte>(writer, (byte)OutputWiegandPropertyTag.HeartBeatId, obj.HeartBeatId);
                    TLVSerializer.WriteTLV<byte>(writer, (byte)OutputWiegandPropertyTag.HeartBeatInterval, obj.HeartBeatInterval);
                    // Pass is written before Fail, unlike the property declaration order; record
                    // order does not matter because Deserialize dispatches on the tag, not the
                    // position.
                    TLVSerializer.WriteTLV<byte>(writer, (byte)OutputWiegandPropertyTag.VerificationPassId, obj.VerificationPassId);
                    TLVSerializer.WriteTLV<byte>(writer, (byte)OutputWiegandPropertyTag.VerificationFailId, obj.VerificationFailId);
                    TLVSerializer.WriteTLV<byte>(writer, (byte)OutputWiegandPropertyTag.IdentificationPassId, obj.IdentificationPassId);
                    TLVSerializer.WriteTLV<byte>(writer, (byte)OutputWiegandPropertyTag.IdentificationFailId, obj.IdentificationFailId);
                    TLVSerializer.WriteTLV<sbyte>(writer, (byte)OutputWiegandPropertyTag.DuressId, obj.DuressId);
                    TLVSerializer.WriteTLV<sbyte>(writer, (byte)OutputWiegandPropertyTag.Antishock, obj.AntishockId);
                    // The enum is widened to int and read back with BitConverter.ToInt32, which
                    // needs at least four payload bytes.
                    TLVSerializer.WriteTLV<int>(writer, (byte)OutputWiegandPropertyTag.OutputWiegandId, (int)obj.OutputWiegandId);
                    // This enum is narrowed to one byte, and Deserialize casts payload[0] back to
                    // WiegandIdBitValue.
                    TLVSerializer.WriteTLV<byte>(writer, (byte)OutputWiegandPropertyTag.HeartBeartIdValue, (byte)obj.HeartBeatIdValue);
                    TLVSerializer.WriteTLV<byte>(writer, (byte)OutputWiegandPropertyTag.AntiShockIdValue, (byte)obj.AntiShockIdValue);
                    TLVSerializer.WriteTLV<byte>(writer, (byte)OutputWiegandPropertyTag.CardNotFoundIdValue, obj.CardNotFoundIdValue);
                    // When ThermalAuthentication is null, no record is written, so Deserialize
                    // leaves the property null. A value such as 7 is written as one byte and comes
                    // back as 7.
                    if (obj.ThermalAuthentication != null)
                    {
                        TLVSerializer.WriteTLV<byte>(writer, (byte)OutputWiegandPropertyTag.ThermalAuthentication, obj.ThermalAuthentication.Value);
                    }
                    TLVSerializer.WriteTLV<byte>(writer, (byte)OutputWiegandPropertyTag.MaskNotDetected, obj.MaskNotDetected);
                    // VitalsNotInRange follows the same rule: it is omitted when null and restored
                    // only when its record is present.
                    if (obj.VitalsNotInRange != null)
                    {
                        TLVSerializer.WriteTLV<byte>(writer, (byte)OutputWiegandPropertyTag.VitalsNotInRange, obj.VitalsNotInRange.Value);
                    }
                    TLVSerializer.WriteTLV<byte>(writer, (byte)OutputWiegandPropertyTag.InvalidAttestation, obj.InvalidAttestation);
                }

                // return the buffer
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Deserialize method for OutputWiegand.
        /// </summary>
        /// <param name="buffer">byte array to be deserialized</param>
        /// <returns>returns OutputWiegand instance</returns>
        public static IOutputWiegand Deserialize(byte[] buffer)
        {
            // create the object
            OutputWiegand obj = new OutputWiegand();

            using (MemoryStream stream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    // Each pass consumes exactly one tag, length and payload. An empty buffer
                    // skips the loop and returns an instance with false, zero and null defaults.
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        // read the tag
                        byte tag = TLVSerializer.ReadTag(reader);

                        // read the length
                        int len = TLVSerializer.ReadPayLoadLength(reader);

                        // read the payload
                        byte[] payload = TLVSerializer.ReadPayLoad(reader, len);
                        // Tags with no case are ignored after their payload has already been
                        // consumed, so later records still line up. A repeated tag leaves the last
                        // value, and an absent tag leaves its property at its default.
                        switch ((OutputWiegandPropertyTag)tag)
                        {
                            case OutputWiegandPropertyTag.WiegandOutputStatus:
                                // ToBoolean looks only at the first byte: any nonzero value gives
                                // true.
                                obj.WiegandOutputStatus = BitConverter.ToBoolean(payload, 0); ;
                                break;
                            case OutputWiegandPropertyTag.HeartBeatId:
                                // The byte is reinterpreted as signed, restoring the sbyte that
                                // was written; for example 0xFF becomes -1 and 0x80 becomes -128.
                                sbyte hBeat = (sbyte)payload[0];
                                obj.HeartBeatId = hBeat;
                                break;
                            case OutputWiegandPropertyTag.HeartBeatInterval:
                                // Only the first payload byte is used. An empty payload throws
                                // IndexOutOfRangeException, and any extra bytes are ignored.
                                obj.HeartBeatInterval = payload[0];
                                break;
                            case OutputWiegandPropertyTag.VerificationPassId:
                                obj.VerificationPassId = payload[0];
                                break;
                            case OutputWiegandPropertyTag.VerificationFailId:
                                obj.VerificationFailId = payload[0];
                                break;
                            case OutputWiegandPropertyTag.IdentificationPassId:
                                obj.IdentificationPassId = payload[0];
                                break;
                            case OutputWiegandPropertyTag.IdentificationFailId:
                                obj.IdentificationFailId = payload[0];
                                break;
                            case OutputWiegandPropertyTag.DuressId:
                                sbyte duressId = (sbyte)payload[0];
                                obj.DuressId = duressId;
                                break;
                            case OutputWiegandPropertyTag.Antishock:
                                sbyte antiShock = (sbyte)payload[0];
                                obj.AntishockId = antiShock;
                                break;
                            case OutputWiegandPropertyTag.OutputWiegandId:
                                // ToInt32 reads four bytes in the machine's byte order and throws
                                // ArgumentException if the payload is shorter.
                                obj.OutputWiegandId = (OutputWiegandID)BitConverter.ToInt32(payload, 0);
                                break;
                            case OutputWiegandPropertyTag.HeartBeartIdValue:
                                obj.HeartBeatIdValue = (WiegandIdBitValue)payload[0];
                                break;
                            case OutputWiegandPropertyTag.AntiShockIdValue:
                                obj.AntiShockIdValue = (WiegandIdBitValue)payload[0];
                                break;
                            case OutputWiegandPropertyTag.CardNotFoundIdValue:
                                obj.CardNotFoundIdValue = payload[0];
                                break;
                            case OutputWiegandPropertyTag.ThermalAuthentication:
                                // Assigning the byte to the nullable property marks it as present.
                                // It stays null only if this tag never appears.
                                obj.ThermalAuthentication = payload[0];
                                break;
                            case OutputWiegandPropertyTag.MaskNotDetected:
                                obj.MaskNotDetected = payload[0];
                                break;
                            case OutputWiegandPropertyTag.VitalsNotInRange:
                                obj.VitalsNotInRange = payload[0];
                                break;
                            case OutputWiegandPropertyTag.InvalidAttestation:
                                obj.InvalidAttestation = payload[0];
                                break;
                        }
                    }
                }
            }

            // The concrete OutputWiegand is returned through the IOutputWiegand interface.
            return obj;
        }
        #endregion Methods
    }
}
