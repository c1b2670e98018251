/*
 * Converts a Bluetooth device entry (name, ID and paired flag) to and from a tag-length-value
 * buffer. The serializer writes three records under literal tags 2, 3 and 6. The reader matches
 * BluetoothSettingsPropertyTag names, so the enum must give those names the same numbers for a
 * round trip to restore the values.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;
using System.Text;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class BluetoothScanning : IBluetoothScanning
    {
        public string BluetoothName { get; set; }
        public string BluetoothID { get; set; }
        public bool IsBluetoothPaired { get; set; }
        /// <summary>
        /// Writes all three records on every call, in name, ID, paired order.
        /// </summary>
        internal static byte[] SerializeBluetoothScanning(IBluetoothScanning obj)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (BinaryWriter inWriter = new BinaryWriter(memoryStream))
                {
                    TLVSerializer.WriteTLV<string>(inWriter, (byte)2, obj.BluetoothName);
                    TLVSerializer.WriteTLV<string>(inWriter, (byte)3, obj.BluetoothID);
                    TLVSerializer.WriteTLV<bool>(inWriter, (byte)6, obj.IsBluetoothPaired);

                }
                return memoryStream.ToArray();
            }
        }

        internal static IBluetoothScanning DeserializeBluetoothScanning(byte[] buffer)
        {
            BluetoothScanning bluetooth = new BluetoothScanning();
            using (MemoryStream memoryStream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(memoryStream))
                {
                    // Every record is read in full before dispatch, so unmatched tags are skipped.
                    // An empty buffer gives null strings and false.
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int length = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] data = TLVSerializer.ReadPayLoad(reader, length);
                        switch ((BluetoothSettingsPropertyTag)tag)
                        {
                            case BluetoothSettingsPropertyTag.BluetoothName:
                                // Decoded as UTF-8 from the whole payload; a zero-length payload
                                // gives an empty string.
                                bluetooth.BluetoothName = System.Text.Encoding.UTF8.GetString(data);
                                break;

                            case BluetoothSettingsPropertyTag.BluetoothID:
                                bluetooth.BluetoothID = System.Text.Encoding.UTF8.GetString(data);
                                break;

                            case BluetoothSettingsPropertyTag.IsBluetoothPaired:
                                // True if the payload's first byte is nonzero.
                                bluetooth.IsBluetoothPaired = BitConverter.ToBoolean(data, 0);
                                break;
                        }
                    }
                }
            }
            return bluetooth;
        }
    }
}
