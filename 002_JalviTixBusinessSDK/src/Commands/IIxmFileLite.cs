using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Like IIxmFile, but it also carries the file's path on the host. The sample paths show the
    /// form this path takes on each platform.
    /// </summary>
    public interface IIxmFileLite
    {
        /// <summary>
        /// Specifies the type of file needs to be downloaded in the IXM unit
        /// eg 
        /// String Pool file, Function keys file, Wiegand Profile file
        /// </summary>
        IxmFileType FileType { get; set; }

        /// <summary>
        /// Specifies the name of that file that needs to be downloaded in the IXM unit
        /// </summary>
        string FileName { get; set; }

        /// <summary>
        /// Specifies the file size of the file file name given above
        /// </summary>
        uint FileSize { get; set; }

        /// <summary>
        /// Specifies the full path of that file that needs to be downloaded in the IXM unit
        /// eg: for android /storage/emulated/0/Android/data/com.pit.libtest/files/string_pool
        /// for windows C:\Users\UserName\SDCard\string_pool
        /// </summary>
        string FullFilePath { get; set; }

        /// <summary>
        /// Byte array of the file we wish to upload (eg:string pool)
        /// </summary>
        byte[] FileData { get; set; }
    }
}
