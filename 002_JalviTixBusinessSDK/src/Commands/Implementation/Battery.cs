/*
 * Rebuilds battery state from a tag-length-value buffer. Only a reader is defined here, and each
 * record's payload is decoded by the case for its BatteryPropertyTag.
 */
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class Battery : IBattery
    {
        public bool IsBatteryPresent { get; set; }
        public BatteryStatus BatteryStatus { get; set; }
        public int ChargePercentage { get; set; }
        public string BatteryType { get; set; }
        public int ChargedAtPresentInmAh { get; set; }
        public int BatteryCapacity { get; set; }


        /// <summary>
        /// Reads records until the stream position reaches its length. Fields with no record keep
        /// their defaults (false, 0, null BatteryType), and tags outside the switch are consumed
        /// and ignored.
        /// </summary>
        internal static IBattery Deserialize(byte[] buffer)
        {
            Battery data = new Battery();
            using (MemoryStream memoryStream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(memoryStream))
                {
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int length = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] buff = TLVSerializer.ReadPayLoad(reader, length);
                        switch ((BatteryPropertyTag)tag)
                        {
                            case BatteryPropertyTag.IsBatteryPresent:
                                // True when the first payload byte is nonzero.
                                data.IsBatteryPresent = BitConverter.ToBoolean(buff, 0);
                                break;
                            case BatteryPropertyTag.BatteryStatus:
                                // The four-byte value is cast straight to BatteryStatus with no
                                // range check, so an unknown number yields an unnamed enum value.
                                data.BatteryStatus = (BatteryStatus)BitConverter.ToUInt32(buff, 0);
                                break;
                            case BatteryPropertyTag.ChargePercentage:
                                data.ChargePercentage = BitConverter.ToInt32(buff, 0);
                                break;
                            case BatteryPropertyTag.BatteryType:
                                // The whole payload is decoded as UTF-8; a zero-length payload
                                // gives an empty string, not null.
                                data.BatteryType = System.Text.Encoding.UTF8.GetString(buff);
                                break;
                            case BatteryPropertyTag.ChargedAtPresentInmAh:
                                // Integer fields need at least four payload bytes, and
                                // BitConverter reads them in the machine's byte order.
                                data.ChargedAtPresentInmAh = BitConverter.ToInt32(buff, 0);
                                break;
                            case BatteryPropertyTag.BatteryCapacity:
                                data.BatteryCapacity = BitConverter.ToInt32(buff, 0);
                                break;

                        }
                    }
                }
            }
            return data;
        }
    }
}
