/*
 * Holds a door's access settings and converts them to and from a TLV byte buffer. Serialize writes
 * a fixed sequence of tagged records from any IDoorAccessConfiguration, and Deserialize accepts
 * records in any order, choosing the property by each record's tag. Deserialize reads the first
 * byte for bools and AlarmCondition and four bytes for uints and the other enums, so changing the
 * written type on one side needs the matching change on the other.
 */
using System;
using System.IO;
using System.Linq;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class DoorAccessConfiguration : IDoorAccessConfiguration
    {
        public bool Status
        {
            get; set;
        }

        public uint DoorUnlockDuration
        {
            get; set;
        }

        public uint DoorHeldOpen
        {
            get; set;
        }

        public uint RequestToExitTime
        {
            get; set;
        }

        /// <summary>
        /// Serialize casts this to byte and Deserialize reads only data[0], so only values 0 to 255
        /// round-trip, unlike the other enums, which travel as Int32.
        /// </summary>
        public AlarmCondition AlarmCondition
        {
            get; set;
        }

        /// <summary>
        /// Read by Deserialize but not written by Serialize, as is DoorOpenSchedule; ClearAlarm is
        /// neither read nor written in this class.
        /// </summary>
        public bool EnableFireAlarmMode
        {
            get; set;
        }

        public uint DoorOpenSchedule
        {
            get; set;
        }

        public RequestToExitMode RequestToExitMode
        {
            get; set;
        }

        /// <summary>
        /// Typed as DoorReaderStatusType, as RelayType is, yet each travels under its own tag.
        /// </summary>
        public DoorReaderStatusType RequestToExitSwitchType
        {
            get; set;
        }

        /// <summary>
        /// Travels under the DoorOpenType tag.
        /// </summary>
        public DoorType DoorType
        {
            get; set;
        }

        public DoorReaderStatusType DoorReaderStatusType
        {
            get; set;
        }

        public DoorReaderStatusType RelayType
        {
            get; set;
        }

        public int ClearAlarm
        {
            get; set;
        }

        /// <summary>
        /// Travels under the DoorAccessController tag.
        /// </summary>
        public DoorController DoorController
        {
            get; set;
        }

        public bool LogDoorEvent
        {
            get; set;
        }

        /// <summary>
        /// Writes twelve records in a fixed order and returns the bytes. Enum properties are cast
        /// to int before writing, except AlarmCondition, which goes out as a byte under the tag
        /// spelled AlramCondition.
        /// </summary>
        public static byte[] Serialize(IDoorAccessConfiguration obj)
        {
            using (var memoryStream = new MemoryStream())
            {
                using (var binWriter = new BinaryWriter(memoryStream))
                {
                    TLVSerializer.WriteTLV<bool>(binWriter, (int)DoorAccessConfigurationPropertyTag.Status, obj.Status);
                    TLVSerializer.WriteTLV<uint>(binWriter, (int)DoorAccessConfigurationPropertyTag.DoorUnlockDuration, obj.DoorUnlockDuration);
                    TLVSerializer.WriteTLV<uint>(binWriter, (int)DoorAccessConfigurationPropertyTag.DoorHeldOpen, obj.DoorHeldOpen);
                    TLVSerializer.WriteTLV<uint>(binWriter, (int)DoorAccessConfigurationPropertyTag.RequestToExitTime, obj.RequestToExitTime);
                    TLVSerializer.WriteTLV<int>(binWriter, (int)DoorAccessConfigurationPropertyTag.RequestToExitMode, (int)obj.RequestToExitMode);
                    TLVSerializer.WriteTLV<byte>(binWriter, (int)DoorAccessConfigurationPropertyTag.AlramCondition, (byte)obj.AlarmCondition);
                    TLVSerializer.WriteTLV<int>(binWriter, (int)DoorAccessConfigurationPropertyTag.RequestToExitSwitchType, (int)obj.RequestToExitSwitchType);
                    TLVSerializer.WriteTLV<int>(binWriter, (int)DoorAccessConfigurationPropertyTag.DoorReaderStatusType, (int)obj.DoorReaderStatusType);
                    TLVSerializer.WriteTLV<int>(binWriter, (int)DoorAccessConfigurationPropertyTag.DoorOpenType, (int)obj.DoorType);
                    TLVSerializer.WriteTLV<int>(binWriter, (int)DoorAccessConfigurationPropertyTag.RelayType, (int)obj.RelayType);
                    TLVSerializer.WriteTLV<int>(binWriter, (int)DoorAccessConfigurationPropertyTag.DoorAccessController, (int)obj.DoorController);
                    TLVSerializer.WriteTLV<bool>(binWriter, (int)DoorAccessConfigurationPropertyTag.LogDoorEvent, obj.LogDoorEvent);
                }
                // Called after the writer's using block ends, which flushes the writer into the
                // stream; MemoryStream.ToArray still returns the contents after the writer's
                // disposal has closed the stream.
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Reads records until the stream position equals its length. An empty buffer gives all
        /// defaults, a repeated tag keeps the later value, a tag with no case is consumed and
        /// ignored, and an absent tag leaves its property at its default.
        /// </summary>
        public static IDoorAccessConfiguration Deserialize(byte[] buffer)
        {
            IDoorAccessConfiguration doorAccessConfiguration = new DoorAccessConfiguration();
            using (var memStream = new MemoryStream(buffer))
            {
                using (var binReader = new BinaryReader(memStream))
                {
                    while (binReader.BaseStream.Length != binReader.BaseStream.Position)
                    {
                        var tag = TLVSerializer.ReadTag(binReader);
                        int payLoadLength = TLVSerializer.ReadPayLoadLength(binReader);
                        var data = TLVSerializer.ReadPayLoad(binReader, payLoadLength);

                        // Here the record's tag selects the property, whereas
                        // DeviceSettingsParameter takes its identifier from the payload.
                        var propertyTag = (DoorAccessConfigurationPropertyTag)tag;

                        switch (propertyTag)
                        {
                            case DoorAccessConfigurationPropertyTag.Status:
                                // ToBoolean looks at one byte: any nonzero first byte gives true.
                                doorAccessConfiguration.Status = BitConverter.ToBoolean(data, 0);
                                break;
                            case DoorAccessConfigurationPropertyTag.DoorUnlockDuration:
                                // uint fields need at least four payload bytes, which ToUInt32
                                // decodes in the machine's byte order.
                                doorAccessConfiguration.DoorUnlockDuration = BitConverter.ToUInt32(data, 0);
                                break;
                            case DoorAccessConfigurationPropertyTag.DoorHeldOpen:
                                doorAccessConfiguration.DoorHeldOpen = BitConverter.ToUInt32(data, 0);
                                break;
                            case DoorAccessConfigurationPropertyTag.RequestToExitTime:
                                doorAccessConfiguration.RequestToExitTime = BitConverter.ToUInt32(data, 0);
                                break;
                            case DoorAccessConfigurationPropertyTag.RequestToExitMode:
                                // Casting an int to an enum never fails, so a number with no
                                // matching member is stored as it is.
                                doorAccessConfiguration.RequestToExitMode = (RequestToExitMode)BitConverter.ToInt32(data, 0);
                                break;
                            case DoorAccessConfigurationPropertyTag.AlramCondition:
                                // Only the first payload byte is used, matching the single byte
                                // Serialize writes for this field.
                                doorAccessConfiguration.AlarmCondition = (AlarmCondition)data[0];
                                break;
                            case DoorAccessConfigurationPropertyTag.EnableFireAlarmMode:
                                doorAccessConfiguration.EnableFireAlarmMode = BitConverter.ToBoolean(data, 0);
                                break;
                            case DoorAccessConfigurationPropertyTag.DoorOpenSchedule:
                                doorAccessConfiguration.DoorOpenSchedule = BitConverter.ToUInt32(data, 0);
                                break;
                            case DoorAccessConfigurationPropertyTag.RequestToExitSwitchType:
                                doorAccessConfiguration.RequestToExitSwitchType = (DoorReaderStatusType)BitConverter.ToInt32(data, 0);
                                break;
                            case DoorAccessConfigurationPropertyTag.DoorReaderStatusType:
                                doorAccessConfiguration.DoorReaderStatusType = (DoorReaderStatusType)BitConverter.ToInt32(data, 0);
                                break;
                            case DoorAccessConfigurationPropertyTag.DoorOpenType:
                                doorAccessConfiguration.DoorType = (DoorType)BitConverter.ToInt32(data, 0);
                                break;
                            case DoorAccessConfigurationPropertyTag.RelayType:
                                doorAccessConfiguration.RelayType = (DoorReaderStatusType)BitConverter.ToInt32(data, 0);
                                break;
                            case DoorAccessConfigurationPropertyTag.DoorAccessController:
                                doorAccessConfiguration.DoorController = (DoorController)BitConverter.ToInt32(data, 0);
                                break;
                            case DoorAccessConfigurationPropertyTag.LogDoorEvent:
                                doorAccessConfiguration.LogDoorEvent = BitConverter.ToBoolean(data, 0);
                                break;
                        }
                    }
                }
            }
            return doorAccessConfiguration;
        }
    }
}
