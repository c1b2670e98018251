/*
 * Reads and writes the Wiegand pulse width and interval as tag-length-value records. Serialize
 * finds the fields to write by reflection, matching property names against
 * WiegandPulseSettingPropertyTag member names. Deserialize maps each record's tag back to a field.
 */
using System;
using System.IO;
using System.Reflection;

using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class WiegandPulseSetting : IWiegandPulseSetting
    {
        public byte PulseWidth { get; set; }
        public ushort PulseInterval { get; set; }

        public static byte[] Serialize(IWiegandPulseSetting obj)
        {
            using(var stream = new MemoryStream())
            using(var writer = new BinaryWriter(stream))
            {
                // GetProperties runs on the runtime type of obj, so record order follows the order
                // reflection returns. A property whose name is not an exact, case-sensitive member
                // name of the tag enum is skipped.
                var propertyInformations = obj.GetType().GetProperties();
                foreach (var property in propertyInformations)
                {
                    if (!Enum.IsDefined(typeof(WiegandPulseSettingPropertyTag), property.Name))
                        continue;

                    switch ((WiegandPulseSettingPropertyTag)Enum.Parse(typeof(WiegandPulseSettingPropertyTag), property.Name))
                    {
                        case WiegandPulseSettingPropertyTag.PulseWidth:
                            // PulseWidth is a byte and PulseInterval a ushort, so WriteTLV
                            // receives each value at its own width.
                            TLVSerializer.WriteTLV(writer, (byte)WiegandPulseSettingPropertyTag.PulseWidth, obj.PulseWidth); 
                            break;
                        case WiegandPulseSettingPropertyTag.PulseInterval:
                            TLVSerializer.WriteTLV(writer, (byte)WiegandPulseSettingPropertyTag.PulseInterval, obj.PulseInterval); 
                            break;
                    }
                }
                return stream.ToArray();
            }
        }

        public static IWiegandPulseSetting Deserialize(byte[] buffer)
        {
            IWiegandPulseSetting pulseSettingObject = new WiegandPulseSetting();
            using(var stream = new MemoryStream(buffer))
            using(var reader = new BinaryReader(stream))
            {
                // Every record is consumed whole before the switch, so unlisted tags are ignored
                // and parsing stays aligned. A missing tag leaves its field at zero.
                while (reader.BaseStream.Length != reader.BaseStream.Position)
                {
                    byte tag = TLVSerializer.ReadTag(reader);
                    var len = TLVSerializer.ReadPayLoadLength(reader);
                    var value = TLVSerializer.ReadPayLoad(reader, len);

                    switch ((WiegandPulseSettingPropertyTag)tag)
                    {
                        // The width uses only the first payload byte. The interval needs at least
                        // two payload bytes, read in the machine's byte order.
                        case WiegandPulseSettingPropertyTag.PulseWidth: pulseSettingObject.PulseWidth =value[0]; break;
                        case WiegandPulseSettingPropertyTag.PulseInterval: pulseSettingObject.PulseInterval = BitConverter.ToUInt16(value,0); break;
                    }
                }
            }
            return pulseSettingObject;
        }
        
    }
}
