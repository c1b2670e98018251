/*
 * Converts two kinds of device data to and from TLV buffers through TLVSerializer: display
 * settings (a timeout, a wallpaper file name and a menu lock flag) and one localized text resource
 * keyed by number. Each type has a Serialize that writes its fields in a fixed order and a
 * Deserialize that fills a fresh object from whatever records arrive, ignoring tags it does not
 * know. The two types share nothing but the helper.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using System.IO;
using System.Text;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class DisplaySettings : IDisplaySettings
    {
        public int DisplayTimeOut { get; set; }
        public string WallpaperFileName { get; set; }
        public bool LockMenuSetting { get; set; }


        internal static byte[] Serialize(IDisplaySettings obj)
        {
            using (var memoryStream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(memoryStream))
                {
                    // Records go out in a fixed order: the timeout, then the wallpaper name only
                    // when it is non-empty, then the lock flag.
                    TLVSerializer.WriteTLV(writer, (byte)DisplaySettingsPropertyTag.DisplayTimeOut, obj.DisplayTimeOut);
                    if (!string.IsNullOrEmpty(obj.WallpaperFileName))
                    {
                        TLVSerializer.WriteTLV(writer, (byte)DisplaySettingsPropertyTag.WallpaperFileName, obj.WallpaperFileName);
                    }
                    TLVSerializer.WriteTLV(writer, (byte)DisplaySettingsPropertyTag.LockMenuSettings, obj.LockMenuSetting);
                }
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Fields absent from the reply keep their defaults of 0, null and false, and a repeated
        /// tag overwrites the earlier value.
        /// </summary>
        internal static IDisplaySettings Deserialize(byte[] buffer)
        {
            var jobCodeSettings = new DisplaySettings();
            using (var memoryStream = new MemoryStream(buffer))
            {
                using (var reader = new BinaryReader(memoryStream))
                {

                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        var tag = TLVSerializer.ReadTag(reader);
                        var payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                        var payLoad = TLVSerializer.ReadPayLoad(reader, payLoadLength);
                        switch ((DisplaySettingsPropertyTag)tag)
                        {
                            case DisplaySettingsPropertyTag.DisplayTimeOut:
                                // The timeout is a signed 32-bit value read from the first four
                                // payload bytes.
                                jobCodeSettings.DisplayTimeOut = System.BitConverter.ToInt32(payLoad, 0);
                                break;
                            case DisplaySettingsPropertyTag.WallpaperFileName:
                                jobCodeSettings.WallpaperFileName = System.Text.Encoding.UTF8.GetString(payLoad);
                                break;
                            case DisplaySettingsPropertyTag.LockMenuSettings:
                                // Any non-zero first byte reads as true.
                                jobCodeSettings.LockMenuSetting = System.BitConverter.ToBoolean(payLoad, 0);
                                break;
                        }
                    }
                }
                return jobCodeSettings;
            }
        }
    }

    /// <summary>
    /// Provides mechanism to retrieve resource text from the Ixm device.
    /// </summary>
    public class LanguageResource : ILanguageResource
    {
        public int ResourceKey { get; set; }
        public string DefaultText { get; set; }
        public string LocalizedText { get; set; }
        /// <summary>
        /// Filled only from a reply; Serialize does not send it.
        /// </summary>
        public int ResourceTextLength { get; set; }

        /// <summary>
        /// Fills a fresh LanguageResource from the reply. Unknown tags are consumed and ignored, so
        /// missing fields stay 0 or null.
        /// </summary>
        internal static ILanguageResource Deserialize(byte[] buffer)
        {
            var obj = new LanguageResource();
            using (var memoryStream = new MemoryStream(buffer))
            {
                using (var reader = new BinaryReader(memoryStream))
                {

                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        var tag = TLVSerializer.ReadTag(reader);
                        var payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                        var payLoad = TLVSerializer.ReadPayLoad(reader, payLoadLength);
                        switch ((LocalizationPropertyTag)tag)
                        {
                            case LocalizationPropertyTag.ResourceKey:
                                obj.ResourceKey = System.BitConverter.ToInt32(payLoad, 0);
                                break;
                            case LocalizationPropertyTag.ResourceDefaultText:
                                obj.DefaultText = System.Text.Encoding.UTF8.GetString(payLoad);
                                break;
                            // The default and localized texts come from separate records, and each
                            // is decoded as UTF-8.
                            case LocalizationPropertyTag.ResourceLocacalizeText:
                                obj.LocalizedText = System.Text.Encoding.UTF8.GetString(payLoad);
                                break;
                            case LocalizationPropertyTag.ResourceTextLength:
                                obj.ResourceTextLength = System.BitConverter.ToInt32(payLoad, 0);
                                break;
                        }
                    }
                }
                return obj;
            }
        }

        internal static byte[] Serialize(ILanguageResource obj)
        {
            using (var memoryStream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(memoryStream))
                {
                    // The key, default text and localized text are always written, in this order,
                    // with no check for null or empty strings.
                    TLVSerializer.WriteTLV(writer, (byte)LocalizationPropertyTag.ResourceKey, obj.ResourceKey);
                    TLVSerializer.WriteTLV(writer, (byte)LocalizationPropertyTag.ResourceDefaultText, obj.DefaultText);
                    TLVSerializer.WriteTLV(writer, (byte)LocalizationPropertyTag.ResourceLocacalizeText, obj.LocalizedText);
                }
                return memoryStream.ToArray();
            }
        }
    }
}
