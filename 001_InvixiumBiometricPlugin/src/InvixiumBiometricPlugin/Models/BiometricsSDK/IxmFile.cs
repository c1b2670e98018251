/*
 * Public settable holder for one file's type, name, size and bytes, with the same four IIxmFile
 * properties as BiometricFileRecord.
 */
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Data;

namespace InvixiumBiometricPlugin.Models.BiometricsSDK
{
    public class IxmFile : IIxmFile
    {
        public IxmFileType FileType { get; set; }

        public string FileName { get; set; }

        public uint FileSize { get; set; }

        public byte[] FileData { get; set; }
    }
}
