/*
 * Resets a connected biometric device, works out what it can capture, and turns raw enrollment
 * image buffers into bitmaps. The reset methods first require IsDeviceOnline to be true, then
 * create any missing manager over the shared m_connection and keep it in a field for later calls.
 * Capability and preview-size decisions come from DevicePropertyIdentifiers.ProductCode, read
 * through InvixiumSupportedDeviceName and CommandCodes. GetImageFromEnrolledData picks between a
 * three-byte-per-pixel copy and a one-byte grayscale expansion, and the grayscale path may take
 * its size from GetPreviewSize instead of the enrollment. Most errors are logged and turned into
 * false, None or null rather than thrown.
 */
using IR.Logging;
using JalviTix.Business.SDK;
using IR.Util;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.IXMException;
using Invixium.Integration;
using System;
using System.Numerics;
using System.Globalization;
using System.Data.Common;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;

namespace InvixiumBiometricPlugin.Models
{
    public partial class InvixiumDeviceSdkConnection : IBiometricDeviceController, IDisposable
    {
        /// <summary>
        /// Returns false without touching the device when IsDeviceOnline is false or null, so an
        /// unknown state counts as offline; otherwise returns whatever
        /// DeviceInfoManager.FactoryReset reports. Any exception, SDK or not, is logged and also
        /// yields false, so the return value cannot tell an offline device from a failed reset.
        /// </summary>
        public bool FactoryReset()
        {
            logger.Log(LogLevel.DEBUG, $"{logBuilder} : {nameof(FactoryReset)}");
            try
            {
                if (!(IsDeviceOnline ?? false))
                {
                    return false;
                }
                // Created on first use and kept in the field, so later calls reuse the same
                // manager over m_connection.
                deviceInfoManager ??= new DeviceInfoManager(m_connection);

               return  deviceInfoManager.FactoryReset();
      
            }
            catch (IXMSDKException ex)
            {
                logger.Log(LogLevel.ERROR, $"{logBuilder} : {nameof(FactoryReset)} SDK exception:{ex}");
                return false;
            }
            catch (Exception ex)
            {
                logger.Log(LogLevel.ERROR, $"{logBuilder} : {nameof(FactoryReset)} exception:{ex}");
                return false;
            }
         
        }
        /// <summary>
        /// Restores device defaults, biometric, Wiegand, door access and OSDP settings and deletes
        /// all transaction logs, one step after another. It returns true once every step has run
        /// without throwing; the restore calls' own results are not checked. An exception in any
        /// step skips all later steps, so the device can be left partly restored while the method
        /// returns false.
        /// </summary>
        public bool FactoryResetExceptNetwork()
        {
            logger.Log(LogLevel.DEBUG, $"{logBuilder} : {nameof(FactoryResetExceptNetwork)}");
            try
            {
                if (!(IsDeviceOnline ?? false))
                {
                    return false;
                }
                deviceInfoManager ??= new DeviceInfoManager(m_connection);
                userRecordManager ??= new UserRecordManager(m_connection);
                enrollmentManager ??= new EnrollmentManager(m_connection);

                biometricConfigurationManager ??= new BiometricConfigurationManager(m_connection);
                wiegandConfigurationManager ??= new WiegandConfigurationManager(m_connection);
                doorAccessConfigurationManager ??= new DoorAccessConfigurationManager(m_connection);
                transactionLogManager ??= new TransactionLogManager(m_connection);
                osdpManager ??= new OSDPManager(m_connection);
                clockManager ??= new ClockManager(m_connection); 
                // Every manager was assigned just above, so the ?. operators never skip a call
                // here.
                deviceInfoManager?.RestoreToFactoryDefaults();

                biometricConfigurationManager?.RestoreBiometricConfiguration();
                wiegandConfigurationManager?.RestoreOutputWiegandFormat();
                wiegandConfigurationManager?.RestoreInputWiegandFormat();
                wiegandConfigurationManager?.RestoreWiegandPulseSetting();
                doorAccessConfigurationManager?.RestoreDefaultDoorAccessConfiguration();
                transactionLogManager?.DeleteAllTransactionLogs();
                osdpManager?.RestoreOSDPSettings();
                return true;
            }
            catch (IXMSDKException ex)
            {
                logger.Log(LogLevel.ERROR, $"{logBuilder} : {nameof(FactoryResetExceptNetwork)} SDK exception:{ex}");
                return false;
            }
            catch (Exception ex)
            {
                logger.Log(LogLevel.ERROR, $"{logBuilder} : {nameof(FactoryResetExceptNetwork)} exception:{ex}");
                return false;
            }
        }

               

        /// <summary>
        /// Builds a flags value from the device group and the IsSessionCode test on ProductCode,
        /// and records fingerprint and face presence in m_HasFinger, m_HasFace and the matching
        /// DevicePropertyIdentifiers properties. Those flags are only set to true here, never
        /// cleared, so a value from an earlier call persists. Any exception returns None, which
        /// drops even Card.
        /// </summary>
        public DeviceCapabilities GetDeviceCapabilities()
        {
            logger.Log(LogLevel.DEBUG, $"{logBuilder} : {nameof(GetDeviceCapabilities)}");
            try
{
                bool hasTNAKeys = CommandCodes.IsSessionCode(DevicePropertyIdentifiers.ProductCode);
                bool isAES = CommandCodes.IsDeviceSettingCode(DevicePropertyIdentifiers.ProductCode);
                bool hasSCAuth = CommandCodes.IsDisplayCode(DevicePropertyIdentifiers.ProductCode);
                var type = InvixiumSupportedDeviceName.GetDeviceTypeName(DevicePropertyIdentifiers.ProductCode);
                DeviceCapabilities capabilities = DeviceCapabilities.None;
                // Capabilities depend on the ordering of DeviceGroupCategoryName. Every group up
                // to Touch3 is treated as having fingerprint, and Titan through TFace as having
                // face, so reordering the enum changes the result.
                if (type.Item2 <= DeviceGroupCategoryName.Touch3)
                {
                    capabilities |= DeviceCapabilities.Fingerprint;
                    m_HasFinger = DevicePropertyIdentifiers.HasFinger = true;
                }
                if (type.Item2 >= DeviceGroupCategoryName.Titan && type.Item2 <= DeviceGroupCategoryName.TFace)
                {
                    capabilities |= DeviceCapabilities.Face;
                    m_HasFace = DevicePropertyIdentifiers.HasFace = true;
                }
                if (hasTNAKeys)
                {
                    capabilities |= DeviceCapabilities.FingerVein;
                    m_HasFinger = DevicePropertyIdentifiers.HasFinger = true;
                }
                // Example: a Titan device whose product code fails IsSessionCode gets Face from
                // the range test and Fingerprint here, giving Fingerprint, Face and Card; if it
                // passes IsSessionCode it gets FingerVein and skips this branch. Adding a flag
                // that is already set changes nothing.
                if (!hasTNAKeys && (type.Item2 == DeviceGroupCategoryName.Titan ||
                    type.Item2 == DeviceGroupCategoryName.TFace))
                {
                    capabilities |= DeviceCapabilities.Fingerprint;
                    m_HasFinger = DevicePropertyIdentifiers.HasFinger = true;
                }

                // Card is added for every device type once the lookups succeed.
                capabilities |= DeviceCapabilities.Card;
                logger.Log(LogLevel.DEBUG, $"{logBuilder} : {nameof(GetDeviceCapabilities)}." +
                    $" Type: {type.Item1} Type group: {type.Item2} Capabilities: {capabilities}");
                return capabilities;
            }
            catch (Exception ex)
            {
                logger.Log(LogLevel.ERROR, $"{logBuilder} : {nameof(GetDeviceCapabilities)} exception:{ex}");
                return DeviceCapabilities.None;
            }

        }
        /// <summary>
        /// Converts a hex serial into a 64-byte little-endian buffer, zero-filled past the value's
        /// bytes. TryParse's result is not checked: on failure bi stays zero, so the buffer stays
        /// all zeros, and a value needing 64 or more bytes also leaves it all zeros. A null serial
        /// becomes "0" and gives zeros too.
        /// </summary>
        private byte[] ToPaddedKeyBytes(string serial)
        {
            byte[] serialBytes = new byte[64];
            try
            {
                // The serial is parsed as hex. A leading "0" is added so the value is read as
                // non-negative.
                serial = "0"+serial;
                BigInteger bi;
                bool canparse = BigInteger.TryParse(serial, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out bi);
                // Example: "1A2B" becomes "01A2B", value 0x1A2B, and ToByteArray gives {0x2B,
                // 0x1A}, so bytes 0 and 1 are 0x2B and 0x1A and bytes 2 to 63 are zero. A value
                // whose top bit is set gains a zero sign byte, so "FF" yields {0xFF, 0x00}.
                if (bi.ToByteArray().Length< 64) {
                    byte[] byteArray = bi.ToByteArray();

                    for (int i = 0; i < serialBytes.Length; i++)
                    {
                        if (i < byteArray.Length)
                        {
                            
                            serialBytes[i] = byteArray[i];
                        }
                        else
                        {
                            serialBytes[i] = 0;
                        }
                    }
                }
              
            }
            catch (Exception ex)
            {
                logger.Log(LogLevel.ERROR, $"{logBuilder} : {nameof(ToPaddedKeyBytes)} exception:{ex}");
            }
            return serialBytes;
        }

        public string? DeviceTypeName
        {
            get
            {
                var type = InvixiumSupportedDeviceName.GetDeviceTypeName(DevicePropertyIdentifiers.ProductCode);
                return type.Item1;
            }
        }
        public (string?, DeviceGroupCategoryName) DeviceTypeDetails
        {
            get
            {
                // A null DevicePropertyIdentifiers returns an unknown type instead of throwing.
                // DeviceTypeName has no such check.
                if (DevicePropertyIdentifiers == null)
                {
                    logger.Log(LogLevel.ERROR, $"{logBuilder} : {nameof(DeviceTypeDetails)} DeviceType is null");
                    return (null, DeviceGroupCategoryName.Unkown);
                }
                return InvixiumSupportedDeviceName.GetDeviceTypeName(DevicePropertyIdentifiers.ProductCode);
            }
        }

        /// <summary>
        /// Copies a packed buffer of three bytes per pixel, rows back to back with no padding, into
        /// a 24-bit bitmap. Bytes go in unchanged, so the buffer must already be in the byte order
        /// GDI+ uses for Format24bppRgb. A null or wrong-sized buffer, or a size GDI+ refuses such
        /// as zero width, is logged and gives null.
        /// </summary>
        private Bitmap BuildRgbBitmap(byte[] buffer, int width, int height)
        {
            logger.Log(LogLevel.DEBUG, $"{logBuilder} : {nameof(BuildRgbBitmap)}");
            try
            {
                if (buffer == null)
                    throw new ArgumentNullException(nameof(buffer));

                // Example: width 5 and height 2 need exactly 30 bytes.
                int expectedBufferSize = width * height * 3;
                if (buffer.Length != expectedBufferSize)
                    throw new ArgumentException($"Buffer size {buffer.Length} should be equal to width * height * 3 which is {expectedBufferSize}");

                Bitmap bitmapImage = new Bitmap(width, height, PixelFormat.Format24bppRgb);
                Rectangle lockArea = new Rectangle(0, 0, width, height);

                // Lock the bitmap data for writing
                BitmapData bitmapData = bitmapImage.LockBits(lockArea, System.Drawing.Imaging.ImageLockMode.WriteOnly, bitmapImage.PixelFormat);

                try
                {
                    int bytesPerPixel = 3;
                    int destStride = bitmapData.Stride;
                    IntPtr scan0 = bitmapData.Scan0;

                    // GDI+ pads each row to a multiple of 4 bytes. With width 4, rows are 12 bytes
                    // with no padding, so one copy fits; with width 5, the 15-byte rows sit in
                    // 16-byte strides and must be copied one at a time.
                    if (destStride == width * bytesPerPixel)
                    {
                        // If the destination stride matches the expected stride, copy all at once
                        System.Runtime.InteropServices.Marshal.Copy(buffer, 0, scan0, buffer.Length);
                    }
                    else
                    {
                        // Otherwise, copy row by row
                        for (int y = 0; y < height; y++)
                        {
                            // A failing row is logged and skipped; the remaining rows are still
                            // copied.
                            try
                            {
                                IntPtr destPtr = scan0 + y * destStride;
                                int srcOffset = y * width * bytesPerPixel;
                                System.Runtime.InteropServices.Marshal.Copy(buffer, srcOffset, destPtr, width * bytesPerPixel);
                            }
                            catch (Exception ex)
                            {
                                logger.Log(LogLevel.ERROR, $"{logBuilder} : {nameof(BuildRgbBitmap)} exception:{ex}");
                            }

                        }
                    }
                }
                finally
                {
                    // Unlocking in finally leaves the bitmap usable even when a copy throws.
                    bitmapImage.UnlockBits(bitmapData);
                }
                return bitmapImage;
            }
            catch(Exception ex) {
                logger.Log(LogLevel.ERROR, $"{logBuilder} : {nameof(BuildRgbBitmap)} exception:{ex}"); 

            }
            return null;
        }

        /// <summary>
        /// Fits the image inside maxWidth by maxHeight, keeping its aspect ratio by using the
        /// smaller ratio; images smaller than the box are enlarged. Example: 800x600 into 400x400
        /// gives ratios 0.5 and about 0.667, so 0.5 and a 400x300 result. Sizes are truncated, and
        /// a size that truncates to zero makes the Bitmap constructor throw, which is not caught
        /// here. The caller owns the new bitmap; the source is not disposed.
        /// </summary>
        public Image? ScaleImage(Image image, int maxWidth, int maxHeight)
        {
            var ratioX = (double)maxWidth / image.Width;
            var ratioY = (double)maxHeight / image.Height;
            var ratio = Math.Min(ratioX, ratioY);

            var newWidth = (int)(image.Width * ratio);
            var newHeight = (int)(image.Height * ratio);

            var newImage = new Bitmap(newWidth, newHeight);
            using (var graphics = System.Drawing.Graphics.FromImage(newImage))
            {
                graphics.DrawImage(image, 0, 0, newWidth, newHeight);
            }



            return newImage;
        }

        /// <summary>
        /// Expands one byte per pixel into a 24-bit bitmap by writing the same value to all three
        /// channels. When forceFullImage is true, the passed width and height are replaced by
        /// GetPreviewSize, and rawData is indexed with that width.
        /// </summary>
        private Bitmap BuildGrayscaleBitmap(byte[] rawData, int width, int height, bool forceFullImage)
        {
            logger.Log(LogLevel.DEBUG, $"{logBuilder} : {nameof(BuildGrayscaleBitmap)}");

            if (forceFullImage)
            {
                (width, height) = GetPreviewSize();
            }
            Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb);

            Rectangle rect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
            BitmapData bitmapData = bitmap.LockBits(rect, ImageLockMode.ReadWrite, bitmap.PixelFormat);

            IntPtr pNative = bitmapData.Scan0;

            // Row size rounded up to a multiple of 4 bytes, matching the GDI+ stride for 24-bit
            // rows, so the single copy below puts each row in place. Example: width 5 gives 15
            // bytes, rounded up to 16.
            int imageStride = 4 * (int)Math.Ceiling(3 * width / 4.0);
            byte[] pixels = new byte[imageStride * height];

            for (int i = 0; i < height; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    // If rawData is too short or null, the error is logged and the rest of that
                    // row is skipped; each later row fails and logs again, and pixels never
                    // written stay black.
                    try
                    {
                        byte data = rawData[i * width + j];
                        if (!forceFullImage)
                        {
                            pixels[i * imageStride + j * 3] = data;
                            pixels[i * imageStride + j * 3 + 1] = data;
                            pixels[i * imageStride + j * 3 + 2] = data;
                        }
                        else
                        {
                            pixels[i * imageStride + j * 3] = data;
                            pixels[i * imageStride + j * 3 + 1] = data;
                            pixels[i * imageStride + j * 3 + 2] = data;
                        }

                    }
                    catch (Exception ex)
                    {
                        logger.Log(LogLevel.ERROR, $"{logBuilder} : {nameof(BuildGrayscaleBitmap)} exception:{ex}");
                        break;
                    }
                }
            }

            System.Runtime.InteropServices.Marshal.Copy(pixels, 0, pNative, pixels.Length);

            bitmap.UnlockBits(bitmapData);

            return bitmap;

        }
        /// <summary>
        /// Returns a fixed (width, height) pair from the first CommandCodes test the product code
        /// passes, so the order of the checks decides overlapping cases; 260 by 300 is used when
        /// none match.
        /// </summary>
        private (int HostWidth, int HostHeight) GetPreviewSize()
        {
            if (CommandCodes.IsUpdateCode(DevicePropertyIdentifiers.ProductCode))
            {
                return (280, 352);
            }
            else if (CommandCodes.IsTemplateCode(DevicePropertyIdentifiers.ProductCode))
            {
                return (256, 360);
            }
            else if (CommandCodes.IsSmallCommandCode(DevicePropertyIdentifiers.ProductCode))
            {
                return (180, 256);
            }
            else if (CommandCodes.IsSyncCode(DevicePropertyIdentifiers.ProductCode))
            {
                return (300, 400);
            }
            else if (CommandCodes.IsSpecialAckCode(DevicePropertyIdentifiers.ProductCode))
            {
                return (272, 400);
            }
            return (260, 300);
        }

        /// <summary>
        /// Legacy devices and the Rosto group are read as three bytes per pixel at the enrollment's
        /// own size, and that path can return null. Other devices take the grayscale path, which
        /// keeps the enrollment's size only when BiometricType is 3 and otherwise uses
        /// GetPreviewSize. DeviceTypeDetails is not evaluated when cachedIsLegacyDevice is true.
        /// </summary>
        public Bitmap GetImageFromEnrolledData(IEnrollment enrollmentData)
        {
            if ((cachedIsLegacyDevice ?? false) || DeviceTypeDetails.Item2 == DeviceGroupCategoryName.Rosto)
            {
                return BuildRgbBitmap(enrollmentData.Image, enrollmentData.ImageWidth, enrollmentData.ImageHeight);
            }
            else
            {
                return BuildGrayscaleBitmap(enrollmentData.Image, enrollmentData.ImageWidth, enrollmentData.ImageHeight, !(enrollmentData.BiometricType == 3));
            }
        }
    }
}
