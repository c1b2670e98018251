using System.Collections.Generic;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Represents the audio file stored in the device properties
    /// </summary>
    public interface IAudioFileConfiguration
    {
        /// <summary>
        /// Gets or sets the audio list that are stored in the device
        /// </summary>
        List<string> AudioFileList { get; set; }

        /// <summary>
        /// Gets or sets the size of the audio uploaded
        /// </summary>
        int UploadedFileSize { get; set; }

        /// <summary>
        /// Gets or sets the free space available in the device
        /// </summary>
        int UploadFreeSpace { get; set; }
        
    }
}
