/*
 * Holds a Bluetooth on/off flag and a list of scanned devices, and converts them to and from
 * tag-length-value byte buffers through TLVSerializer. The status is written as a single TLV entry
 * and read back by scanning every entry for its tag. Setting buffers are read entry by entry. Each
 * main-tag entry's payload is handed to BluetoothScanning for a nested decode and added to the
 * list, while any other tag is skipped using its length.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using System;
using System.Collections.Generic;
using System.IO;
namespace JalviTix.Business.SDK.Commands.Implementation
{

    internal partial class BluetoothSetting : IBluetoothSetting
    {

        /// <summary>
        /// gets or sets the value of BluetoothStatus
        /// </summary>
        public bool BluetoothStatus { get; set; }


        /// <summary>
        /// gets or sets the list of scanned bluetooth
        /// </summary>
        public ICollection<IBluetoothScanning> ListOfScannedBluetooth { get; set; }

    }


    internal partial class BluetoothSetting 
    {
        /// <summary>
        /// Builds a throwaway instance only to carry the flag into one TLV entry tagged
        /// BluetoothStatus; no device list is written.
        /// </summary>
        internal static byte[] SerializeBluetoothStatus(bool bluetoothStatus)
        {

            BluetoothSetting obj = new BluetoothSetting { BluetoothStatus = bluetoothStatus};
            using (var ms = new MemoryStream())
            {
                using (var binaryWriter = new BinaryWriter(ms))
                {
                    TLVSerializer.WriteTLV(binaryWriter, (byte)BluetoothSettingsPropertyTag.BluetoothStatus, obj.BluetoothStatus);
                }
                // The writer is disposed before this line so its buffered bytes are flushed, and
                // MemoryStream.ToArray still returns the contents after the writer has closed the
                // stream.
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Walks every TLV entry until the position reaches the stream length. Payloads are read in
        /// full even for other tags, so the reader stays aligned on entry boundaries. If the tag
        /// appears more than once the last one wins, and a buffer without it yields false.
        /// </summary>
        internal static bool DeserializeBluetoothStatus(byte[] buffer)
        {
            IBluetoothSetting obj = new BluetoothSetting();
            using (var ms = new MemoryStream(buffer))
            {
                using (var br = new BinaryReader(ms))
                {
                    byte tag;
                    int dataLength;
                    byte[] data;
                    while (br.BaseStream.Length != br.BaseStream.Position)
                    {
                        tag = TLVSerializer.ReadTag(br);
                        dataLength = TLVSerializer.ReadPayLoadLength(br);
                        data = TLVSerializer.ReadPayLoad(br, dataLength);

                        if(tag== (byte)BluetoothSettingsPropertyTag.BluetoothStatus)
                        {
                            // BitConverter.ToBoolean reads only the payload's first byte, so the
                            // payload must hold at least one byte; any nonzero value gives true.
                            obj.BluetoothStatus = BitConverter.ToBoolean(data, 0);
                        }
                    }
                }
            }
            return obj.BluetoothStatus;
        }

        internal static IBluetoothSetting DeserializeBluetoothSetting(byte[] buffer)
        {
            BluetoothSetting obj = new BluetoothSetting();
            // The list is created up front so an empty buffer returns an object with an empty list
            // rather than a null one.
            obj.ListOfScannedBluetooth = new List<IBluetoothScanning>();

            using (var ms = new MemoryStream(buffer))
            {
                using (var br = new BinaryReader(ms))
                {
                    byte tag;
                    int dataLength;
                    while (br.BaseStream.Length != br.BaseStream.Position)
                    {
                        tag = TLVSerializer.ReadTag(br);

                        // Tags outside the enum are not decoded, but their length is still read so
                        // the position can jump past the payload to the next entry.
                        if (Enum.IsDefined(typeof(BluetoothSettingsPropertyTag), (int)tag))
                        {
                            switch ((BluetoothSettingsPropertyTag)tag)
                            {
                                case BluetoothSettingsPropertyTag.BluetoothMainTag:
                                    {
                                        dataLength = TLVSerializer.ReadPayLoadLength(br);
                                        // This payload is itself a TLV buffer describing one
                                        // scanned device; devices are appended in the order they
                                        // appear in the buffer.
                                        IBluetoothScanning bluetoothScanning = BluetoothScanning.DeserializeBluetoothScanning(TLVSerializer.ReadPayLoad(br, dataLength));
                                        obj.ListOfScannedBluetooth.Add(bluetoothScanning);
                                    }
                                    break;
                                default:
                                    dataLength = TLVSerializer.ReadPayLoadLength(br);
                                    // Known tags other than the main tag are skipped by moving the
                                    // position forward without reading the payload.
                                    br.BaseStream.Position = br.BaseStream.Position + dataLength;
                                    break;
                            }
                        }
                        else
                        {
                            dataLength = TLVSerializer.ReadPayLoadLength(br);
                            br.BaseStream.Position = br.BaseStream.Position + dataLength;
                        }
                    }
                }
            }

            return obj;
        }

    }

}
