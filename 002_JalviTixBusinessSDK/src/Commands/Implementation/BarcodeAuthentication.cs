/*
 * Encodes barcode and QR scanning settings into a flat byte buffer of tagged entries, and decodes
 * such a buffer back into an object. Serialize writes each setting through WriteTLV under its own
 * BarcodeAuthenticationPropertyTag. Deserialize walks the buffer, reading tag, length and payload
 * until the stream is exhausted, and assigns each known tag to its property. The two static
 * methods share no state; they are linked only by the tag set and the byte form each payload
 * takes.
 */
using System.IO;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System.Text;
using System;
namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class BarcodeAuthentication : IBarcodeAuthentication
    {
        public bool Status { get; set; }

        public bool AutoOn { get; set; }

        public QRCodeScanningTypeEnum ScanningType { get; set; }

        public int DynamicQRCodeTimeout { get; set; }

        public string DynamicQREncryptionKey { get; set; }

        public bool OnlyQRScan { get; set; }

        public bool isOnlyQRScanSupport { get; set; }

        public string IDCKey { get; set; }


        public static byte[] Serialize(IBarcodeAuthentication objBarcodeAuth)
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                // Deserialize matches entries by tag rather than by position, so this write order
                // is not needed for a round trip. isOnlyQRScanSupport is not part of the encoded
                // output.
                writer.WriteTLV(PropertyTag.BarcodeAuthenticationPropertyTag.Status, objBarcodeAuth.Status);
                writer.WriteTLV(PropertyTag.BarcodeAuthenticationPropertyTag.AutoOn, objBarcodeAuth.AutoOn);
                writer.WriteTLV(PropertyTag.BarcodeAuthenticationPropertyTag.QR_READ_ONLY, objBarcodeAuth.OnlyQRScan);

                // The enum goes out as its int value, and Deserialize reads it back with ToInt32
                // and a cast. An unrecognised number therefore still becomes an enum value instead
                // of failing.
                writer.WriteTLV(PropertyTag.BarcodeAuthenticationPropertyTag.ScanningType, (int)objBarcodeAuth.ScanningType);
                writer.WriteTLV(PropertyTag.BarcodeAuthenticationPropertyTag.DynamicQRCodeTimeout, objBarcodeAuth.DynamicQRCodeTimeout);
                writer.WriteTLV(PropertyTag.BarcodeAuthenticationPropertyTag.DynamicQREncryptionKey, objBarcodeAuth.DynamicQREncryptionKey);

                // The IDC key is written only for the IDC scanning type. For any other type the
                // tag is absent, and a decoded object keeps IDCKey null.
                if (objBarcodeAuth.ScanningType == QRCodeScanningTypeEnum.IDC)
                {
                    writer.WriteTLV(PropertyTag.BarcodeAuthenticationPropertyTag.IDCube_Key, objBarcodeAuth.IDCKey);
                }
                return stream.ToArray();
            }
        }

        public static IBarcodeAuthentication Deserialize(byte[] buffer)
        {
            IBarcodeAuthentication barcodeAuthentication = new BarcodeAuthentication();
            using (var stream = new MemoryStream(buffer))
            using (var reader = new BinaryReader(stream))
            {
                // An empty buffer skips the loop and yields an object with default values. Each
                // pass consumes one full entry, so tags not listed in the switch are skipped and
                // the loop moves on. If a tag appears twice, the last value is kept.
                while (reader.BaseStream.Position != reader.BaseStream.Length)
                {
                    var tag = (PropertyTag.BarcodeAuthenticationPropertyTag)reader.ReadTag();
                    var length = reader.ReadPayLoadLength();
                    var payLoad = reader.ReadPayLoad(length);
                    switch (tag)
                    {
                        case PropertyTag.BarcodeAuthenticationPropertyTag.Status:
                            // ToBoolean looks only at the first payload byte and treats any
                            // nonzero value as true.
                            barcodeAuthentication.Status = BitConverter.ToBoolean(payLoad, 0);
                            break;
                        case PropertyTag.BarcodeAuthenticationPropertyTag.AutoOn:
                            barcodeAuthentication.AutoOn = BitConverter.ToBoolean(payLoad, 0);
                            break;
                        case PropertyTag.BarcodeAuthenticationPropertyTag.ScanningType:
                            barcodeAuthentication.ScanningType = (QRCodeScanningTypeEnum)BitConverter.ToInt32(payLoad, 0);
                            break;
                        case PropertyTag.BarcodeAuthenticationPropertyTag.DynamicQRCodeTimeout:
                            barcodeAuthentication.DynamicQRCodeTimeout = BitConverter.ToInt32(payLoad, 0);
                            break;
                        case PropertyTag.BarcodeAuthenticationPropertyTag.DynamicQREncryptionKey:
                            barcodeAuthentication.DynamicQREncryptionKey = Encoding.UTF8.GetString(payLoad);
                            break;
                        case PropertyTag.BarcodeAuthenticationPropertyTag.QR_READ_ONLY:
                            barcodeAuthentication.OnlyQRScan = BitConverter.ToBoolean(payLoad, 0);
                            break;
                        case PropertyTag.BarcodeAuthenticationPropertyTag.IDCube_Key:
                            barcodeAuthentication.IDCKey = Encoding.UTF8.GetString(payLoad);
                            break;
                    }
                }
            }
            return barcodeAuthentication;
        }
    }
}
