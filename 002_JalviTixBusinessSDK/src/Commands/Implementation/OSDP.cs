/*
 * Converts OSDP reader settings to and from TLV byte buffers. Serialize writes the flags, the key
 * type and the key, then one EventList record per event, each holding a nested TLV buffer from
 * SerializeOSDPEvents. After those come Timeout and, when it is set, VisitorMode. Deserialize
 * matches records by tag, rebuilds the nested events through DeserializeOSDPEvents and keeps only
 * those with a nonzero Event. SerialMode, BaudRate, ParityBit, StopBit and
 * CONSIDER_PERMANENT_LED_FOR_AUTH are neither written nor read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using System.Reflection;
using System.Collections.ObjectModel;
using System.Collections;
using JalviTix.Business.SDK.Helper;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// Serves both as the settings object handed to callers and as the home of the static
    /// converters.
    /// </summary>
    internal class OSDP : IOSDP
    {

        public static byte[] Serialize(IOSDP obj)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    // The flags, the key type (as an int) and the key bytes go out in a fixed
                    // order, but the reader matches by tag, so that order is not needed to read
                    // them back.
                    TLVSerializer.WriteTLV<bool>(writer, (byte)OSDPTag.Status, obj.Status);
                    TLVSerializer.WriteTLV<bool>(writer, (byte)OSDPTag.SecureChannelEnable, obj.SecureChannelEnabled);
                    TLVSerializer.WriteTLV<int>(writer, (byte)OSDPTag.SecureChannelKeyType, (int)obj.SecureKeyType);
                    TLVSerializer.WriteTLV<byte[]>(writer, (byte)OSDPTag.SecureChannelKey, obj.SecureKey);
                    TLVSerializer.WriteTLV<bool>(writer, (byte)OSDPTag.EnableLog, obj.EnableLog);
                    TLVSerializer.WriteTLV<bool>(writer, (byte)OSDPTag.SmardcardPassthru, obj.SmartcardPassthru);
                    TLVSerializer.WriteTLV<bool>(writer, (byte)OSDPTag.EnableBiometrics, obj.EnableBiometrics);
                    TLVSerializer.WriteTLV<bool>(writer, (byte)OSDPTag.EnablePanelLogs, obj.EnablePanelLogs);
   
                    // A null or empty Events collection produces no EventList records at all, and
                    // Deserialize then leaves Events null.
                    if (obj.Events != null && obj.Events.Count > 0)
                    {
                        foreach(IOSDPEvents item in obj.Events)
                        {
                            byte[] eventBuffer = SerializeOSDPEvents(item);
                            // The same EventList tag repeats once per event; each record's length
                            // lets the reader tell them apart.
                            TLVSerializer.WriteTLV<byte[]>(writer, (byte)OSDPTag.EventList, eventBuffer);
                        }
                    }
                    // The generic type is inferred from the int Timeout, and Deserialize reads it
                    // back with ToInt32.
                    TLVSerializer.WriteTLV(writer, (byte)OSDPTag.Timeout, obj.Timeout);
                    // With no value, no record is written, and Deserialize leaves the property
                    // null.
                    if(obj.VisitorMode.HasValue)
                        TLVSerializer.WriteTLV(writer, (byte)OSDPTag.VisitorMode, obj.VisitorMode.Value);
                }
                byte[] buffer = stream.ToArray();
                return buffer;
            }
        }

        /// <summary>
        /// Every field is widened to a four-byte integer before it is written, including the two
        /// colours and the flag, which becomes 0 or 1 through Convert.ToInt32.
        /// </summary>
        internal static byte[] SerializeOSDPEvents(IOSDPEvents obj)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    TLVSerializer.WriteTLV<int>(writer, (byte)OSDPTag.OSDPEvent, (int)obj.Event);
                    TLVSerializer.WriteTLV<uint>(writer, (byte)OSDPTag.ONColor, Convert.ToUInt32(obj.ONColor));
                    TLVSerializer.WriteTLV<uint>(writer, (byte)OSDPTag.OFFColor, Convert.ToUInt32(obj.OFFColor));
                    TLVSerializer.WriteTLV<uint>(writer, (byte)OSDPTag.ONTime, Convert.ToUInt32(obj.ONTime));
                    TLVSerializer.WriteTLV<uint>(writer, (byte)OSDPTag.OFFTime, Convert.ToUInt32(obj.OFFTime));
                    TLVSerializer.WriteTLV<int>(writer, (byte)OSDPTag.EnableRalronexMessage, Convert.ToInt32(obj.EnableRalronexMessage));
                }
                byte[] buffer = stream.ToArray();
                return buffer;
            }
        }

        /// <summary>
        /// Reads records until the buffer ends, so a rule with more records than OSDPEvents has
        /// properties is read in full.
        /// </summary>
        internal static IOSDPEvents DeserializeOSDPEvents(byte[] buffer)
        {
            OSDPEvents obj = new OSDPEvents();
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
                        switch ((OSDPTag)tag)
                        {
                            case OSDPTag.OSDPEvent:
                                // Only byte 0 of the four-byte integer is read; on a little-endian
                                // host an Event of 3, written as 03 00 00 00, reads back as 3. The
                                // two colours below are read the same way.
                                obj.Event = (Data.OSDPEvents)data[0];
                                break;

                            case OSDPTag.ONColor:
                                obj.ONColor = (OSDPLEDColor)data[0];
                                break;

                            case OSDPTag.OFFColor:
                                obj.OFFColor = (OSDPLEDColor)data[0];
                                break;

                            case OSDPTag.ONTime:
                                // ONTime is written as a uint and read as an int; the four bytes
                                // are the same, so any value up to int.MaxValue comes back
                                // unchanged.
                                obj.ONTime = BitConverter.ToInt32(data, 0);
                                break;

                            case OSDPTag.OFFTime:
                                obj.OFFTime = BitConverter.ToInt32(data, 0);
                                break;
                            case OSDPTag.EnableRalronexMessage:
                                // The 0 or 1 written by SerializeOSDPEvents becomes false or true;
                                // any nonzero int reads as true.
                                obj.EnableRalronexMessage = Convert.ToBoolean(BitConverter.ToInt32(data, 0));
                                break;
                        }

                    }
                }
                return obj;
            }
        }

        public static IOSDP Deserialize(byte[] buffer)
        {
            // Starts from a fresh OSDP, so a setting whose tag never appears keeps its default:
            // false, 0, a null Events or a null VisitorMode.
            IOSDP obj = new OSDP();

            using (MemoryStream mem = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(mem))
                {
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int lenght = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] data = TLVSerializer.ReadPayLoad(reader, lenght);
                        switch ((OSDPTag)tag)
                        {
                            case OSDPTag.Status:
                                obj.Status = BitConverter.ToBoolean(data, 0);
                                break;

                            case OSDPTag.SecureChannelEnable:
                                obj.SecureChannelEnabled = BitConverter.ToBoolean(data, 0);
                                break;

                            case OSDPTag.SecureChannelKeyType:
                                obj.SecureKeyType = (SecureChannelKeyType)BitConverter.ToInt32(data, 0);
                                break;

                            case OSDPTag.SecureChannelKey:
                                // The key comes back as bytes in SecureKey and as hyphen-separated
                                // hex text in SecureKeyString.
                                obj.SecureKey = data;
                                // For example, the key bytes 01 AB give the string "01-AB".
                                obj.SecureKeyString = BitConverter.ToString(data, 0);
                                break;

                            case OSDPTag.EnableLog:
                                obj.EnableLog = BitConverter.ToBoolean(data, 0);
                                break;

                            case OSDPTag.SmardcardPassthru:
                                obj.SmartcardPassthru = BitConverter.ToBoolean(data, 0);
                                break;
                            case OSDPTag.EventList:
                                // The collection is created on the first EventList record, so it
                                // exists whenever at least one event record arrives, even if every
                                // event is then dropped.
                                if (obj.Events == null)
                                {
                                    obj.Events = new Collection<IOSDPEvents>();
                                }
                                // Each record is parsed twice: the first result is used only for
                                // its Event value, and a second, separate parse supplies the
                                // object that is added. An event whose OSDPEvent tag is missing
                                // keeps Event 0 and is dropped.
                                if ((int)DeserializeOSDPEvents(data).Event > 0)
                                {
                                    obj.Events.Add(DeserializeOSDPEvents(data));
                                }
                                break;
                            case OSDPTag.EnableBiometrics:
                                obj.EnableBiometrics = BitConverter.ToBoolean(data, 0);
                                break;

                            case OSDPTag.EnablePanelLogs:
                                obj.EnablePanelLogs = BitConverter.ToBoolean(data, 0);
                                break;

                            case OSDPTag.Timeout:
                                obj.Timeout = BitConverter.ToInt32(data, 0);
                                break;
                            case OSDPTag.VisitorMode:
                                // Convert.ToBoolean on the first payload byte: 00 gives false and
                                // any nonzero byte gives true; either way the property now has a
                                // value.
                                obj.VisitorMode = Convert.ToBoolean(data[0]);
                                break;

                        }
                    }
                }
                return obj;
            }
        }
        #region IOSDP Members

        public bool Status
        {
            get;
            set;
        }

        public SerialMode SerialMode
        {
            get;
            set;
        }

        public BaudRate BaudRate
        {
            get;
            set;
        }

        public ParityBit ParityBit
        {
            get;
            set;
        }

        public StopBits StopBit
        {
            get;
            set;
        }

        public bool SecureChannelEnabled
        {
            get;
            set;
        }

        public SecureChannelKeyType SecureKeyType
        {
            get;
            set;
        }

        public byte[] SecureKey
        {
            get;
            set;
        }

        public string SecureKeyString
        {
            get;
            set;
        }

        public bool EnableLog
        {
            get;
            set;
        }

        public bool SmartcardPassthru
        {
            get;
            set;
        }

        public bool EnableBiometrics
        {
            get;
            set;
        }

        public bool EnablePanelLogs
        {
            get;
            set;
        }

        public bool CONSIDER_PERMANENT_LED_FOR_AUTH
        {
            get;
            set;
        }

        public ICollection<IOSDPEvents> Events
        {
            get;
            set;
        }

        public int  Timeout
        {
            get;
            set;
        }

        public bool? VisitorMode
        {
            get;
            set;
        }

        #endregion
    }
}
