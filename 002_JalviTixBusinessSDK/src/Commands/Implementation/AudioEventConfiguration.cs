/*
 * Holds an audio event configuration, a voice flag plus a list of audio settings, and converts it
 * to and from tag-length-value bytes. Serialize writes the voice entry first and then one
 * AudioTag.AudioTag wrapper per audio item, whose payload comes from Audio.SerializeAudio.
 * Deserialize reads the same entries in any order, sending each wrapper payload to
 * Audio.DeserializeAudio and appending the result.
 */
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using static System.Collections.Specialized.BitVector32;
using JalviTix.Business.SDK.Commands.PropertyTag;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    class AudioEventConfiguration : IAudioEventConfiguration
    {
        #region Properties
        public ICollection<IAudio> AudioList { get; set; }
        public bool Voice { get; set; }
        #endregion

        #region Functions
        internal static byte[] Serialize(IAudioEventConfiguration obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    // The voice flag is written from the Voice property.
                    TLVSerializer.WriteTLV(bw, (byte)AudioTag.Voice, obj.Voice);
                    // A null or empty list adds no wrapper entries; the output then holds only the
                    // voice entry.
                    if (obj.AudioList != null && obj.AudioList.Count > 0)
                    {
                        foreach (var item in obj.AudioList)
                        {

                            // Each item is serialized through the same full-entry format that
                            // Audio.DeserializeAudio reads back.
                            byte[] payload = Audio.SerializeAudio(item);
                            TLVSerializer.WriteTLV(bw, (byte)AudioTag.AudioTag, payload);
                        }
                    }
                    return ms.ToArray();
                }
            }
        }

        internal static IAudioEventConfiguration Deserialize(byte[] buffer)
        {
            // The list is created up front, so a buffer without wrapper entries yields an empty
            // list, never null.
            AudioEventConfiguration obj = new AudioEventConfiguration
            {
                AudioList = new List<IAudio>(),
            };
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    while (br.BaseStream.Length != br.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(br);
                        // As in the collection reader, tags not defined in AudioTag and defined tags
                        // with no case are skipped by their length, so the stream stays aligned.
                        if (typeof(AudioTag).IsEnumDefined((int)tag))
                        {
                            if (typeof(AudioTag).IsEnumDefined((int)tag))
                            {
                               
                                switch (tag)
                                {
                                    case (byte)AudioTag.Voice:
                                        // A repeated voice entry overwrites the earlier value;
                                        // ToBoolean looks only at the first payload byte.
                                        int length1 = TLVSerializer.ReadPayLoadLength(br);
                                        byte[] payload1 = TLVSerializer.ReadPayLoad(br, length1);
                                        obj.Voice = BitConverter.ToBoolean(payload1, 0);
                                        break;
                                    case (byte)AudioTag.AudioTag:
                                        int length = TLVSerializer.ReadPayLoadLength(br);
                                        byte[] payload = TLVSerializer.ReadPayLoad(br, length);
                                        // Items are appended in the order their wrapper entries
                                        // appear, so the list order matches the serialized order.
                                        Audio audio = Audio.DeserializeAudio(payload);
                                        obj.AudioList.Add(audio);
                                        break;
                                    default:
                                        // Reading and discarding the payload keeps the reader on
                                        // the next tag; in this method every branch consumes
                                        // exactly one entry.
                                        TLVSerializer.ReadPayLoad(br, TLVSerializer.ReadPayLoadLength(br));
                                        break;
                                }

                            }
                        }
                        else
                        {
                            TLVSerializer.ReadPayLoad(br, TLVSerializer.ReadPayLoadLength(br));
                        }
                    }//end while
                    return obj;
                }
            }

        }
        #endregion
    }
}
