/*
 * Parses an audio-file report from a tag-length-value buffer into a list of file names plus two
 * integer size figures. The single static method reads the tag first, then reads length and
 * payload inside each case. Every branch, including the default, must therefore consume both
 * length and payload, or the next tag would be read from the middle of a payload.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using System;
using System.Collections.Generic;
using System.IO;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class AudioFileConfiguration : IAudioFileConfiguration
    {
        public List<string> AudioFileList { get; set; }

        public int UploadedFileSize { get; set; }

        public int UploadFreeSpace { get; set; }

        /// <summary>
        /// Each tag 9 adds one file name, in the order they arrive. An unlisted tag has its length
        /// and payload read and discarded.
        /// </summary>
        internal static IAudioFileConfiguration DeserializeAudioFileList(byte[] buffer)
        {
            AudioFileConfiguration audioFileConfiguration = new AudioFileConfiguration();
            // One list is shared across all file-name records. AudioFileList is pointed at it only
            // when a file-name record arrives, so with no such record AudioFileList stays null
            // rather than empty.
            List<string> strings = new List<string>();

            using (MemoryStream memoryStream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(memoryStream))
                {
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        switch (tag)
                        {
                            // The tag is compared as a raw byte against AudioTag values cast to
                            // byte.
                            case (byte)AudioTag.AudioFileList:
                                {                                   
                                    int length = TLVSerializer.ReadPayLoadLength(reader);
                                    byte[] data = TLVSerializer.ReadPayLoad(reader, length);
                                    // Each payload is decoded as UTF-8 and appended. For example,
                                    // records carrying names a then b give AudioFileList [a, b].
                                    // Duplicate names are kept.
                                    strings.Add(System.Text.Encoding.UTF8.GetString(data));
                                    audioFileConfiguration.AudioFileList = strings;
                                    break;
                                }
                            case (byte)AudioTag.UploadedFileSize:
                                {
                                    int length = TLVSerializer.ReadPayLoadLength(reader);
                                    byte[] data = TLVSerializer.ReadPayLoad(reader, length);
                                    // BitConverter.ToInt32 needs at least four payload bytes or
                                    // throws ArgumentException. A repeated size tag overwrites the
                                    // earlier value.
                                    audioFileConfiguration.UploadedFileSize = BitConverter.ToInt32(data, 0);
                                    break;
                                }
                            case (byte)AudioTag.UploadFreeSpace:
                                {
                                    int length = TLVSerializer.ReadPayLoadLength(reader);
                                    byte[] data = TLVSerializer.ReadPayLoad(reader, length);
                                    audioFileConfiguration.UploadFreeSpace = BitConverter.ToInt32(data, 0);
                                    break;
                                }
                            default:
                                {
                                    int length = TLVSerializer.ReadPayLoadLength(reader);
                                    TLVSerializer.ReadPayLoad(reader, length);
                                    break;
                                }
                        }
                    }
                }
            }
            return audioFileConfiguration;
        }
    }
}
