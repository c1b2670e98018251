using System.Security.Cryptography;

namespace JalviTix.Business.SDK.Helper
{
    /// <summary>
    /// CRC-32 of a data packet (reflected, polynomial 0xEDB88320, initial value and final xor 0xFFFFFFFF).
    /// The hash is the CRC in big-endian byte order; <see cref="ToInt32"/> turns it back into the value.
    /// </summary>
    internal sealed class CRC32 : HashAlgorithm
    {
        private const uint Polynomial = 0xEDB88320;
        private static readonly uint[] Table = CreateTable();
        private uint _crc;

        public CRC32()
        {
            HashSizeValue = 32;
            Initialize();
        }

        public override void Initialize()
        {
            _crc = 0xFFFFFFFF;
        }

        protected override void HashCore(byte[] array, int ibStart, int cbSize)
        {
            for (int i = ibStart; i < ibStart + cbSize; i++)
            {
                _crc = (_crc >> 8) ^ Table[(_crc ^ array[i]) & 0xFF];
            }
        }

        protected override byte[] HashFinal()
        {
            uint value = ~_crc;
            return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }

        internal static int ToInt32(byte[] hash)
        {
            return (hash[0] << 24) | (hash[1] << 16) | (hash[2] << 8) | hash[3];
        }

        private static uint[] CreateTable()
        {
            var table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? Polynomial ^ (c >> 1) : c >> 1;
                }
                table[n] = c;
            }
            return table;
        }
    }
}
