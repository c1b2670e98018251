using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// A file sent to the unit with its bytes in memory. FileSize is expected to equal
    /// FileData.Length.
    /// </summary>
    public interface IIxmFile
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
        /// aray of bytes that contains the file
        /// </summary>
        byte[] FileData { get; set; }  
    }
}
