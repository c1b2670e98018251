/*
 * Holds one audio setting and converts it, or a sequence of them, to and from tag-length-value
 * bytes. SerializeAudio writes a full entry, SerializePlayAudio a shorter one with only the file,
 * volume and text, and SerializeAudioCollection wraps each full entry inside an outer
 * AudioTag.AudioTag entry. DeserializeAudio reads one entry's fields back, and
 * DeserializeAudioCollection unwraps the outer entries, passing each payload to DeserializeAudio
 * and skipping any other tag. The same AudioTag values mark both the fields and the wrapper, and
 * DeserializeAudio has no case for the wrapper, so each reader must be applied at its own nesting
 * level.
 */
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using static System.Collections.Specialized.BitVector32;
using JalviTix.Business.SDK.Commands.PropertyTag;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    class Audio : IAudio
    {
        #region Properties
        public AudioEvent AudioEvent { get; set; }
        public string AudioFile { get; set; }
        public bool EnableTextToSpeech { get; set; }
        public string TextToPlay { get; set; }
        public uint Volume { get; set; }
        #endregion

        #region Functions
        /// <summary>
        /// AudioEvent, EnableTextToSpeech, TextToPlay and Volume are always written; AudioFile only
        /// when it is neither null nor empty, so an empty file name is read back as null.
        /// </summary>
        internal static byte[] SerializeAudio(IAudio obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    TLVSerializer.WriteTLV(bw, (byte)AudioTag.AudioEvent, (uint)obj.AudioEvent);
                    if (!String.IsNullOrEmpty(obj.AudioFile))
                    {
                        TLVSerializer.WriteTLV(bw, (byte)AudioTag.AudioFile, obj.AudioFile);
                    }
                    TLVSerializer.WriteTLV(bw, (byte)AudioTag.EnableTextToSpeech, obj.EnableTextToSpeech);
                    TLVSerializer.WriteTLV(bw, (byte)AudioTag.TextToPlay, obj.TextToPlay);
                    TLVSerializer.WriteTLV(bw, (byte)AudioTag.Volume, obj.Volume);
                    return ms.ToArray();
                }
            }
        }

        /// <summary>
        /// Only AudioFile, Volume and TextToPlay can appear here, with the two strings left out
        /// when null or empty; AudioEvent and EnableTextToSpeech are never written.
        /// </summary>
        internal static byte[] SerializePlayAudio(IAudio obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    if (!String.IsNullOrEmpty(obj.AudioFile))
                    {
                        TLVSerializer.WriteTLV(bw, (byte)AudioTag.AudioFile, obj.AudioFile);
                    }
                    TLVSerializer.WriteTLV(bw, (byte)AudioTag.Volume, obj.Volume);
                    if (!String.IsNullOrEmpty(obj.TextToPlay))
                    {
                        TLVSerializer.WriteTLV(bw, (byte)AudioTag.TextToPlay, obj.TextToPlay);
                    }
                    return ms.ToArray();
                }
            }
        }

        /// <summary>
        /// Each item becomes one wrapper entry, so three items give three consecutive
        /// AudioTag.AudioTag entries; an empty sequence gives an empty array.
        /// </summary>
        internal static byte[] SerializeAudioCollection(IEnumerable<IAudio> audiocollection)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    foreach (var item in audiocollection)
                    {
                        byte[] payload = SerializeAudio(item);
                        TLVSerializer.WriteTLV(bw, (byte)AudioTag.AudioTag, payload);
                    }
                    return ms.ToArray();
                }
            }
        }

        /// <summary>
        /// Fields whose tags are missing keep their defaults (null strings, false, zero), and a
        /// repeated tag leaves the last value read.
        /// </summary>
        internal static Audio DeserializeAudio(byte[] buffer)
        {
            Audio obj = new Audio();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    while (br.BaseStream.Length != br.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(br);
                        int length = TLVSerializer.ReadPayLoadLength(br);
                        // The payload is read before the switch, so tags with no case, including
                        // the wrapper and Voice tags, are passed over without breaking alignment.
                        byte[] payload = TLVSerializer.ReadPayLoad(br, length);
                        AudioTag type = (AudioTag)tag;
                        switch (type)
                        {
                            case AudioTag.AudioEvent:
                                obj.AudioEvent = (AudioEvent)BitConverter.ToUInt32(payload, 0);
                                break;
                            case AudioTag.AudioFile:
                                // Strings are decoded as UTF-8 from the whole payload.
                                obj.AudioFile = Encoding.UTF8.GetString(payload);
                                break;
                            case AudioTag.EnableTextToSpeech:
                                obj.EnableTextToSpeech = BitConverter.ToBoolean(payload, 0);
                                break;
                            case AudioTag.TextToPlay:
                                obj.TextToPlay = Encoding.UTF8.GetString(payload);
                                break;
                            case AudioTag.Volume:
                                // ToUInt32 requires at least four payload bytes.
                                obj.Volume = BitConverter.ToUInt32(payload, 0);
                                break;
                            }
                    }
                    return obj;
                }
            }
        }

        internal static ICollection<IAudio> DeserializeAudioCollection(byte[] buffer)
        {
            // The list starts empty, so a buffer with no wrapper entries returns an empty list
            // rather than null.
            List<IAudio> list = new List<IAudio>();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    while (br.BaseStream.Length != br.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(br);
                        // Tags outside AudioTag are skipped by their length, so the next byte read
                        // is a new tag.
                        if (typeof(AudioTag).IsEnumDefined((int)tag))
                        {
                            switch (tag)
                            {
                                case (byte)AudioTag.AudioTag:
                                    int length = TLVSerializer.ReadPayLoadLength(br);
                                    byte[] payload = TLVSerializer.ReadPayLoad(br, length);
                                    // Each wrapper payload is itself a complete field-level entry
                                    // sequence, parsed on its own stream.
                                    Audio audio = DeserializeAudio(payload);
                                    list.Add(audio);
                                    break;
                                default:
                                    int length1 = TLVSerializer.ReadPayLoadLength(br);
                                    // Moving Position forward by the length skips the payload
                                    // without reading it; for a length of 5 the next tag is read 5
                                    // bytes after the end of the length field.
                                    br.BaseStream.Position += length1;
                                    break;
                            }
                        }
                        else
                        {
                            int length = TLVSerializer.ReadPayLoadLength(br);
                            br.BaseStream.Position += length;
                        }
                    }
                    return list;
                }
            }
        }
    }
    #endregion
}
