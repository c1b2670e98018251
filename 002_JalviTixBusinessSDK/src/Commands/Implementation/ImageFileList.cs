/*
 * Decodes the device's reply that lists uploaded image files, together with the used upload size
 * and the free space, from a TLV buffer. DeserializeImageFiles reads the records in order and adds
 * the name from each file-name record to one shared list.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// Provides mechanism to retrieve ImageFileList information from the Ixm device.
    /// </summary>

    internal class ImageFileList : IImageFileList
    {
        public int UploadedFileSize { get; set; }
        public int UploadFreeSpace { get; set; }
        public List<string> ListOfImageFiles { get; set; }

        /// <summary>
        /// The tags are ImageFilePropertyTag values: 1 is the uploaded size, 2 is the free space and 3 is one file
        /// name per record. A tag other than these has its length and payload read and discarded.
        /// </summary>
        internal static IImageFileList DeserializeImageFiles(byte[] buffer)
        {
            var obj = new ImageFileList();
            // One list gathers every file name in reply order, so records for a and then b give
            // [a, b].
            var imageFiles = new List<string>();
            using (var memoryStream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(memoryStream))
                {
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        var tag = TLVSerializer.ReadTag(reader);
                        // The three checks are separate ifs on the same tag. A tag matches at most
                        // one of them, so only one branch consumes each record.
                        if (tag==(byte)ImageFilePropertyTag.UploadedFileSize)
                        {
                            var payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                            var payLoad = TLVSerializer.ReadPayLoad(reader, payLoadLength);
                            // Sizes are read as signed 32-bit numbers from the first four payload
                            // bytes.
                            obj.UploadedFileSize = BitConverter.ToInt32(payLoad, 0);
                        }
                        if (tag == (byte)ImageFilePropertyTag.UploadFreeSpace)
                        {
                            var payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                            var payLoad = TLVSerializer.ReadPayLoad(reader, payLoadLength);
                            obj.UploadFreeSpace = BitConverter.ToInt32(payLoad, 0);
                        }
                        if (tag == (byte)ImageFilePropertyTag.ListOfImageFiles)
                        {
                            var payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                            var payLoad = TLVSerializer.ReadPayLoad(reader, payLoadLength);
                            imageFiles.Add(Encoding.UTF8.GetString(payLoad));
                            // The property is set only here, so it stays null, not empty, when the
                            // reply has no file-name record.
                            obj.ListOfImageFiles = imageFiles;
                        }
                        if (tag != (byte)ImageFilePropertyTag.UploadedFileSize && tag != (byte)ImageFilePropertyTag.UploadFreeSpace && tag != (byte)ImageFilePropertyTag.ListOfImageFiles)
                        {
                            TLVSerializer.ReadPayLoad(reader, TLVSerializer.ReadPayLoadLength(reader));
                        }
                    }
                }
            }
            return obj;
        }
    }
}
