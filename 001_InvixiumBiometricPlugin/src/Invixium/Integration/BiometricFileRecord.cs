/*
 * Internal settable holder for one IIxmFile; FileSize is stored as given and is never computed
 * from FileData's length.
 */
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Data;

namespace Invixium.Integration
{
    internal class BiometricFileRecord : IIxmFile
    {
        public IxmFileType FileType { get; set; }

        public string FileName { get; set; }

        public uint FileSize { get; set; }

        public byte[] FileData { get; set; }
    }
}
