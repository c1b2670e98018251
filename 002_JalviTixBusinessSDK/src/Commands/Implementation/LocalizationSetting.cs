/*
 * Converts localization settings, the language and keyboard name lists and the language resources
 * to and from tag-length-value records. Each list entry is wrapped twice. A helper builds an inner
 * record holding the value, and that record becomes the payload of an outer main-tag record, one
 * per entry. Deserialize peels off the outer record and hands its payload to the matching helper.
 * Language resources are nested the same way through LanguageResource.Serialize and
 * LanguageResource.Deserialize. The reader matches records by tag, so order matters only where two
 * tags feed the same property.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class LocalizationSetting : ILocalizationSetting
    {
        public ICollection<string> LanguageNames { get; set; }
        public ICollection<string> KeyBoardNames { get; set; }
        public string SelectedLanguage { get; set; }
        public byte LayourViewStartFrom { get; set; }
        public int TotalResourceKeys { get; set; }
        public int StartIndex { get; set; }
        public int EndIndex { get; set; }
        public string SelectedKeyboard { get; set; }
        public string LanguageName { get; set; }
        /// <summary>
        /// This property is implemented explicitly, so it can be reached only through an
        /// ILocalizationSetting reference. Deserialize types its local as the interface, and that
        /// is what lets it assign this property.
        /// </summary>
        ICollection<ILanguageResource> ILocalizationSetting.LanguageResources { get; set; }

        /// <summary>
        /// A null obj yields an empty array. Otherwise LanguageName is written first at top level,
        /// using the same tag that sits inside each language list entry.
        /// </summary>
        public static byte[] Serialize(ILocalizationSetting obj)
        {
            using (MemoryStream memStream = new MemoryStream())
            {
                using (BinaryWriter binWriter = new BinaryWriter(memStream))
                {
                    if (obj != null)
                    {
                        //serialize LanguageName
                        TLVSerializer.WriteTLV(binWriter, (byte)LocalizationPropertyTag.LanguageName, obj.LanguageName);
                        //Write LanguageNames tlv as wrapper
                        if (obj.LanguageNames != null && obj.LanguageNames.Count > 0)
                        {

                            // Each name becomes its own LanguageMainTag record whose payload is an
                            // inner LanguageName record, so three names give three outer records.
                            // A null or empty list writes nothing, and Deserialize then leaves
                            // LanguageNames null.
                            foreach (var langName in obj.LanguageNames)
                            {
                                var byteArray = SerializeLanguageName(langName);
                                TLVSerializer.WriteTLV(binWriter, (byte)LocalizationPropertyTag.LanguageMainTag, byteArray);
                            }
                        }

                        if (obj.KeyBoardNames != null && obj.KeyBoardNames.Count > 0)
                        {

                            // Keyboard names get the same wrapping as the language names, with
                            // KeyBoardName as the inner tag inside each KeyBoardMainTag record.
                            foreach (var keyboardName in obj.KeyBoardNames)
                            {
                                var byteArray = SerializeKeyBoardName(keyboardName);
                                TLVSerializer.WriteTLV(binWriter, (byte)LocalizationPropertyTag.KeyBoardMainTag, byteArray);
                            }
                        }



                        if (obj.LanguageResources != null && obj.LanguageResources.Count > 0)
                        {
                            // The payload for each resource comes from LanguageResource.Serialize,
                            // so its inner layout is whatever that method writes. Deserialize
                            // passes the payload back to LanguageResource.Deserialize.
                            foreach (var _lngRes in obj.LanguageResources)
                            {
                                var _payload = LanguageResource.Serialize(_lngRes);
                                TLVSerializer.WriteTLV(binWriter, (byte)LocalizationPropertyTag.LanguageResourcesMainTag, _payload);
                            }

                        }

                        // These five records are written for every non-null obj, including the
                        // count and both indexes when they are zero.
                        TLVSerializer.WriteTLV(binWriter, (byte)LocalizationPropertyTag.SelectedKeyboard, obj.SelectedKeyboard);
                        TLVSerializer.WriteTLV(binWriter, (byte)LocalizationPropertyTag.SelectedLanguage, obj.SelectedLanguage);
                        TLVSerializer.WriteTLV(binWriter, (byte)LocalizationPropertyTag.TotalResourceKeys, obj.TotalResourceKeys);
                        TLVSerializer.WriteTLV(binWriter, (byte)LocalizationPropertyTag.ResourceKeyStartIndex, obj.StartIndex);
                        TLVSerializer.WriteTLV(binWriter, (byte)LocalizationPropertyTag.ResourceKeyEndIndex, obj.EndIndex);

                    }
                }
                return memStream.ToArray();
            }
        }

        /// <summary>
        /// Builds the payload of one LanguageMainTag record: a buffer holding a single LanguageName
        /// record. DeserializeLanguageName reverses it.
        /// </summary>
        internal static byte[] SerializeLanguageName(string languageName)
        {
            using (MemoryStream memStream = new MemoryStream())
            {
                using (BinaryWriter binWriter = new BinaryWriter(memStream))
                {

                    TLVSerializer.WriteTLV(binWriter, (byte)LocalizationPropertyTag.LanguageName, languageName);
                }
                return memStream.ToArray();
            }
        }

        /// <summary>
        /// Builds the payload of one KeyBoardMainTag record: a buffer holding a single KeyBoardName
        /// record. DeserializeKeyBoardName reverses it.
        /// </summary>
        internal static byte[] SerializeKeyBoardName(string keyBoardName)
        {
            using (MemoryStream memStream = new MemoryStream())
            {
                using (BinaryWriter binWriter = new BinaryWriter(memStream))
                {
                    TLVSerializer.WriteTLV(binWriter, (byte)LocalizationPropertyTag.KeyBoardName, keyBoardName);
                }
                return memStream.ToArray();
            }
        }

        internal static ILocalizationSetting Deserialize(byte[] buffer)
        {
            // The collections start null and are created on the first matching record, so a buffer
            // without list records returns them as null rather than empty.
            ILocalizationSetting obj = new LocalizationSetting();
            using (MemoryStream memStream = new MemoryStream(buffer))
            {
                using (BinaryReader binReader = new BinaryReader(memStream))
                {
                    while (binReader.BaseStream.Length != binReader.BaseStream.Position)
                    {
                        var _tag = TLVSerializer.ReadTag(binReader);
                        int _payloadLength = TLVSerializer.ReadPayLoadLength(binReader);
                        var buf = TLVSerializer.ReadPayLoad(binReader, _payloadLength);
                        switch (_tag)
                        {
                            case (byte)LocalizationPropertyTag.SelectedKeyboard:
                                obj.SelectedKeyboard = Encoding.UTF8.GetString(buf);
                                break;
                            case (byte)LocalizationPropertyTag.SelectedLanguage:
                                obj.SelectedLanguage = Encoding.UTF8.GetString(buf);
                                break;
                            case (byte)LocalizationPropertyTag.TotalResourceKeys:
                                // Int32 payloads are read from the first four bytes of the record
                                // by BitConverter, in the machine's byte order.
                                obj.TotalResourceKeys = BitConverter.ToInt32(buf, 0);
                                break;
                            case (byte)LocalizationPropertyTag.ResourceKeyStartIndex:
                                obj.StartIndex = BitConverter.ToInt32(buf, 0);
                                break;
                            case (byte)LocalizationPropertyTag.ResourceKeyEndIndex:
                                obj.EndIndex = BitConverter.ToInt32(buf, 0);
                                break;
                            case (byte)LocalizationPropertyTag.LanguageMainTag:
                                if (obj.LanguageNames == null)
                                    obj.LanguageNames = new List<string>();
                                obj.LanguageNames.Add(DeserializeLanguageName(buf));
                                break;
                            case (byte)LocalizationPropertyTag.KeyBoardMainTag:
                                if (obj.KeyBoardNames == null)
                                    obj.KeyBoardNames = new List<string>();
                                obj.KeyBoardNames.Add(DeserializeKeyBoardName(buf));
                                break;
                            case (byte)LocalizationPropertyTag.LanguageResourcesMainTag:
                                if (obj.LanguageResources == null)
                                    obj.LanguageResources = new List<ILanguageResource>();
                                obj.LanguageResources.Add(LanguageResource.Deserialize(buf));
                                break;
                            // A top-level LanguageName record is stored into SelectedLanguage, and
                            // LanguageName stays unset. In a buffer made by Serialize, the
                            // SelectedLanguage record comes later, so when it is present it is
                            // assigned last and decides the value.
                            case (byte)LocalizationPropertyTag.LanguageName:
                                obj.SelectedLanguage = Encoding.UTF8.GetString(buf);
                                break;

                        }
                    }

                }
                return obj;
            }
        }

        /// <summary>
        /// Reads the inner buffer of one LanguageMainTag record. It returns an empty string if no
        /// LanguageName record is inside, and if there are several the last one wins. Other tags
        /// are ignored.
        /// </summary>
        internal static string DeserializeLanguageName(byte[] buffer)
        {
            var obj = string.Empty;
            using (MemoryStream memStream = new MemoryStream(buffer))
            {
                using (BinaryReader binReader = new BinaryReader(memStream))
                {
                    while (binReader.BaseStream.Length != binReader.BaseStream.Position)
                    {
                        var _tag = TLVSerializer.ReadTag(binReader);
                        int _payloadLength = TLVSerializer.ReadPayLoadLength(binReader);
                        var buf = TLVSerializer.ReadPayLoad(binReader, _payloadLength);
                        switch (_tag)
                        {
                            case (byte)LocalizationPropertyTag.LanguageName:
                                obj = Encoding.UTF8.GetString(buf);
                                break;
                        }
                    }

                }
                return obj;
            }
        }

        /// <summary>
        /// Mirrors DeserializeLanguageName for the KeyBoardName tag, with the same empty-string and
        /// last-one-wins rules.
        /// </summary>
        internal static string DeserializeKeyBoardName(byte[] buffer)
        {
            var obj = string.Empty;
            using (MemoryStream memStream = new MemoryStream(buffer))
            {
                using (BinaryReader binReader = new BinaryReader(memStream))
                {
                    while (binReader.BaseStream.Length != binReader.BaseStream.Position)
                    {
                        var _tag = TLVSerializer.ReadTag(binReader);
                        int _payloadLength = TLVSerializer.ReadPayLoadLength(binReader);
                        var buf = TLVSerializer.ReadPayLoad(binReader, _payloadLength);
                        switch (_tag)
                        {
                            case (byte)LocalizationPropertyTag.KeyBoardName:
                                obj = Encoding.UTF8.GetString(buf);
                                break;
                        }
                    }

                }
                return obj;
            }
        }
    }
}
