/*
 * Converts Bluetooth identification settings to and from a byte buffer of tagged entries.
 * SerializeBluetoothIdentification writes status, site code, issue level and detection range
 * through WriteTLV, and adds the digital card key only when there is one.
 * DeserializeBluetoothIdentification reads tag, length and payload repeatedly until the buffer
 * ends and assigns each recognised tag. The two internal static methods share nothing beyond the
 * BluetoothIdentificationPropertyTag set.
 */
using System.IO;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class BluetoothIdentification : IBluetoothIdentification
    {
        public bool BluetoothIdentificationStatus { get; set; }

        public int SiteCode { get; set; }

        public int IssueLevel { get; set; }

        public BluetoothData DetectionRange { get; set; }

        public byte[] DigitalCardKey { get; set; }


        internal static byte[] SerializeBluetoothIdentification(IBluetoothIdentification objIBluetoothIdentification)
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                writer.WriteTLV(PropertyTag.BluetoothIdentificationPropertyTag.BluetoothStatus, objIBluetoothIdentification.BluetoothIdentificationStatus);
                writer.WriteTLV(PropertyTag.BluetoothIdentificationPropertyTag.SiteCode, objIBluetoothIdentification.SiteCode);
                writer.WriteTLV(PropertyTag.BluetoothIdentificationPropertyTag.IssueLevel, objIBluetoothIdentification.IssueLevel);
                // DetectionRange is sent as the int value of the BluetoothData enum and cast back
                // on decode.
                writer.WriteTLV(PropertyTag.BluetoothIdentificationPropertyTag.DetectionRange, (int)objIBluetoothIdentification.DetectionRange);

                // A null or zero-length key produces no DigitalCardKey entry at all. A decoded
                // object then leaves DigitalCardKey null rather than holding an empty array.
                if(objIBluetoothIdentification.DigitalCardKey != null && objIBluetoothIdentification.DigitalCardKey.Length > 0)
                {
                    writer.WriteTLV(PropertyTag.BluetoothIdentificationPropertyTag.DigitalCardKey, objIBluetoothIdentification.DigitalCardKey);
                }
                return stream.ToArray();
            }


        }

        internal static IBluetoothIdentification DeserializeBluetoothIdentification(byte[] buffer)
        {
            IBluetoothIdentification bluetoothIdentification = new BluetoothIdentification();
            using (var stream = new MemoryStream(buffer))
            using (var reader = new BinaryReader(stream))
            {
                // Loops until the position reaches the end, so an empty buffer returns an object
                // with all defaults. Unknown tags fall through the switch after their payload has
                // been consumed.
                while (reader.BaseStream.Length != reader.BaseStream.Position)
                {
                    var tag = (PropertyTag.BluetoothIdentificationPropertyTag)reader.ReadTag();
                    var length = reader.ReadPayLoadLength();
                    var payLoad = reader.ReadPayLoad(length);
                    switch (tag)
                    {
                        case PropertyTag.BluetoothIdentificationPropertyTag.BluetoothStatus:
                            // Any nonzero first payload byte reads as true.
                            bluetoothIdentification.BluetoothIdentificationStatus = BitConverter.ToBoolean(payLoad, 0);
                            break;
                        case PropertyTag.BluetoothIdentificationPropertyTag.SiteCode:
                            bluetoothIdentification.SiteCode = BitConverter.ToInt32(payLoad, 0);
                            break;
                        case PropertyTag.BluetoothIdentificationPropertyTag.IssueLevel:
                            bluetoothIdentification.IssueLevel = BitConverter.ToInt32(payLoad, 0);
                            break;
                        case PropertyTag.BluetoothIdentificationPropertyTag.DetectionRange:
                            bluetoothIdentification.DetectionRange = (BluetoothData)BitConverter.ToInt32(payLoad, 0);
                            break;
                        case PropertyTag.BluetoothIdentificationPropertyTag.DigitalCardKey:
                            // The key stores the array returned by ReadPayLoad directly, with no
                            // conversion.
                            bluetoothIdentification.DigitalCardKey = payLoad;
                            break;
                        
                    }
                }
            }
            return bluetoothIdentification;
        }

    }
}
