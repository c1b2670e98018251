/*
 * Holds a device's sensor options and converts the proximity and camera settings to and from a
 * tag-length-value byte buffer through TLVSerializer. The serializer writes one int entry per
 * setting, and the deserializer walks the buffer entry by entry, filling a new SensorSetting from
 * the tags it recognizes. The two static methods share no state; each call works on its own
 * MemoryStream.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;
using System.Linq;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// Plain settings holder. Only the static methods below copy its properties to or from bytes,
    /// and they do no range checks.
    /// </summary>
    internal class SensorSetting : ISensorSetting
    {
        /// <summary>
        /// Indicates whether to use Secugen Templates
        /// </summary>
        public bool SecugenSensorStatus
        {
            get;
            set;
        }

        /// <summary>
        /// Indicates whether to use Proximity sensor
        /// </summary>
        public bool ProximitySensorStatus
        {
            get;
            set;
        }

        /// <summary>
        /// Event to be performed when in proximity
        /// </summary>
        public ProximitySensorAction ProximitySensorEventAction
        {
            get;
            set;
        }

        /// <summary>
        /// Proximity distance
        /// </summary>
        public ProximityLevel ProximityLevel
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the camera close timeout.
        /// </summary>
        /// <value>
        /// The camera close timeout.
        /// </value>
        public int CameraCloseTimeout
        {
            get;
            set;
        }

        /// <summary>
        /// Each setting becomes one TLV entry in a fixed order: proximity status, event action,
        /// proximity level, camera close timeout. The boolean status is sent as an int, so true
        /// goes out as 1 and false as 0.
        /// </summary>
        internal static byte[] SerializeProximitySensorSetting(ISensorSetting obj)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(memoryStream))
                {
                    TLVSerializer.WriteTLV<int>(writer, (byte)SensorTag.ProximitySensorStatus, Convert.ToInt32(obj.ProximitySensorStatus));
                    TLVSerializer.WriteTLV<int>(writer, (byte)SensorTag.ProximitySensorEventAction, (int)obj.ProximitySensorEventAction);
                    TLVSerializer.WriteTLV<int>(writer, (byte)SensorTag.ProximityLevel, (int)obj.ProximityLevel);
                    TLVSerializer.WriteTLV<int>(writer, (byte)SensorTag.CameraCloseTimeout, obj.CameraCloseTimeout);
                }
                // ToArray runs after the writer's using block, so the writer has flushed every
                // entry; MemoryStream.ToArray still returns the bytes after the stream is closed.
                return memoryStream.ToArray();
            }
        }

        internal static ISensorSetting DeserializeProximitySensorSetting(byte[] buffer)
        {
            SensorSetting sensorSetting = new SensorSetting();

            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(ms))
                {
                    // Reads entries until the position lands exactly on the buffer end. Unmatched
                    // tags fall to default and are dropped, which is harmless because their
                    // payload was already consumed; settings with no entry keep their defaults of
                    // false or 0.
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        var payloadLength = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] payLoad = TLVSerializer.ReadPayLoad(reader, payloadLength);
                        switch (tag)
                        {
                            case (byte)SensorTag.ProximitySensorStatus:
                                // Only the first payload byte is tested, and any nonzero value
                                // gives true, so the int 1 from the serializer reads back as true
                                // when its low-order byte comes first.
                                sensorSetting.ProximitySensorStatus = BitConverter.ToBoolean(payLoad, 0);
                                break;
                            case (byte)SensorTag.ProximitySensorEventAction:
                                sensorSetting.ProximitySensorEventAction = (ProximitySensorAction)BitConverter.ToInt32(payLoad, 0);
                                break;
                            case (byte)SensorTag.ProximityLevel:
                                sensorSetting.ProximityLevel = (ProximityLevel)BitConverter.ToInt32(payLoad, 0);
                                break;
                            case (byte)SensorTag.CameraCloseTimeout:
                                sensorSetting.CameraCloseTimeout = BitConverter.ToInt32(payLoad, 0);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            return sensorSetting;
        }
    }
}
