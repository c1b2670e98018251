using System.Collections.Generic;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Reports image storage on the device. The sizes are int values, so they count at most about 2
    /// GB.
    /// </summary>
    public interface IImageFileList
    {
        /// <summary>
        /// The total image size in bytes of all files uploaded in the device
        /// </summary>
        int UploadedFileSize { get; set; }

        /// <summary>
        /// Total free size of the device
        /// </summary>
        int UploadFreeSpace { get; set; }

        /// <summary>
        /// List of image file names on the device
        /// </summary>
        List<string> ListOfImageFiles { get; set; }
    }
}
