/*
 * Provides the AES and SHA-512 helpers the SDK uses for packet payloads and keys. Encrypt and
 * Decrypt use AES in CBC mode with PKCS7 padding and the IV from GetSecureIV, so output from one
 * reverses through the other only with the same key. HashedBytes cuts a SHA-512 digest to 32
 * bytes, the size of an AES-256 key, and GenerateDEK and GetKEK3 build on it.
 * GetTemporaryEncKeyForDevice builds a 32-byte key from a serial number and engineering code,
 * which EncryptUserKeyForDevice uses.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace JalviTix.Business.SDK.Helper
{
    public class IXMSecurity
    {
        /// <summary>
        /// Hashes a new random GUID plus the current tick count to 32 bytes, encrypts them with
        /// encryptionKey and returns Base64. The 32 bytes pad to 48 bytes of ciphertext, which is
        /// 64 Base64 characters, and every call gives a different value.
        /// </summary>
        protected internal static string GenerateDEK(byte[] encryptionKey)
        {
            return Convert.ToBase64String(Encrypt(HashedBytes(string.Format("{0}{1}", Guid.NewGuid().ToString("N").ToUpper(), DateTime.Now.Ticks)), encryptionKey));
        }

        /// <summary>
        /// Returns the full SHA-512 digest as 128 uppercase hex characters with no separators.
        /// </summary>
        protected internal static string HashedString(string data)
        {
            return BitConverter.ToString(SHA512.Create().ComputeHash(Encoding.UTF8.GetBytes(data)))
                .Replace("-", string.Empty);
        }

        public static byte[] HashedBytes(string data)
        {
            return SHA512.Create().ComputeHash(Encoding.UTF8.GetBytes(data)).Take(32).ToArray();
        }

        /// <summary>
        /// Returns this assembly's AssemblyMetadataAttribute value when the assembly also carries a
        /// non-empty Guid attribute. If either attribute is absent, the resulting exception is
        /// caught and an empty string is returned.
        /// </summary>
        protected internal static string GetKEK1()
        {
            try
            {
                if (!string.IsNullOrEmpty(Assembly.GetExecutingAssembly().GetCustomAttribute<System.Runtime.InteropServices.GuidAttribute>().Value))
                {
                    return Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyMetadataAttribute>().Value;
                }
            }
            catch (Exception)
            {

            }
            return string.Empty;
        }

        /// <summary>
        /// Hashes the 16 bytes HexToBytes returns for the constant with SHA-512 and returns the
        /// 64-byte digest as 88 Base64 characters.
        /// </summary>
        protected internal static string GetKEK2()
        {
            return Convert.ToBase64String(SHA512.Create().ComputeHash(HexToBytes("49584D534543555245")));
        }

        /// <summary>
        /// Mixes a fresh random GUID with DbId and ticks, so two calls with the same arguments give
        /// different results; the 32 hashed bytes come back as 44 Base64 characters.
        /// </summary>
        protected internal static string GetKEK3(Guid DbId, long ticks)
        {
            return Convert.ToBase64String(HashedBytes(Guid.NewGuid().ToString("N").ToUpper() + DbId.ToString("N").ToUpper() + ticks.ToString()));
        }

        /// <summary>
        /// Adds a leading '0' to odd-length input, parses hex pairs, then returns exactly 16 bytes,
        /// cutting longer input and zero-filling shorter input. For "ABC" the result is 0x0A, 0xBC
        /// and fourteen zero bytes. A non-hex character makes byte.Parse throw FormatException.
        /// </summary>
        protected internal static byte[] HexToBytes(string hexString)
        {
            if (hexString.Length % 2 != 0)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append('0');
                sb.Append(hexString);
                hexString = sb.ToString();
            }
            // create a byte array with the hex representation
            byte[] bytes = new byte[hexString.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                string hexSubString = hexString.Substring(i * 2, 2);
                bytes[i] = byte.Parse(hexSubString, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture);
            }

            byte[] sha512 = new byte[16];
            for (int i = 0; i < sha512.Length; i++)
            {
                if (i < bytes.Length)
                {
                    sha512[i] = bytes[i];
                }
                else
                {
                    sha512[i] = 0x00;
                }
            }
            return sha512;
        }

        /// <summary>
        /// Returns a new 16-byte array, the AES block size; Encrypt and Decrypt both call it, so
        /// they use the same IV.
        /// </summary>
        protected internal static byte[] GetSecureIV()
        {
            return new byte[16];
        }

        /// <summary>
        /// The key must be 16, 24 or 32 bytes long or CreateEncryptor throws. PKCS7 always adds
        /// padding, so the output is the input length rounded up to the next multiple of 16: 19
        /// bytes give 32, and 32 bytes give 48.
        /// </summary>
        protected internal static byte[] Encrypt(byte[] data, byte[] encryptionKey)
        {
            
            byte[] encrypted = null;
            try
            {
                byte[] IV = GetSecureIV();
                using (var ms = new System.IO.MemoryStream())
                {
                    using (var cipher = Aes.Create())
                    {
                        cipher.Mode = CipherMode.CBC;
                        cipher.Padding = PaddingMode.PKCS7;
                        using (var cs = new CryptoStream(ms, cipher.CreateEncryptor(encryptionKey, IV), CryptoStreamMode.Write))
                        {
                            cs.Write(data, 0, data.Length);                            
                        }
                    }
                    // Read only after the CryptoStream is disposed, because disposal writes the
                    // final padded block into ms.
                    encrypted = ms.ToArray();
                }
                
                return encrypted;
            }
            catch(Exception e)
            {
                throw e;
            }            
        }

        /// <summary>
        /// Works on a copy of data, so the caller's array is left as it is. Padding that fails to
        /// verify raises CryptographicException, which is rethrown.
        /// </summary>
        protected internal static byte[] Decrypt(byte[] data, byte[] decryptionKey)
        {
            try
            {
                byte[] data_copy = new byte[data.Length];
                Array.Copy(data, data_copy, data.Length);

                byte[] IV = GetSecureIV();
                using (var ms = new System.IO.MemoryStream(data_copy))
                {
                    using (var cipher = Aes.Create())
                    {
                        cipher.Mode = CipherMode.CBC;
                        cipher.Padding = PaddingMode.PKCS7;
                        using (var cs = new CryptoStream(ms, cipher.CreateDecryptor(decryptionKey, IV), CryptoStreamMode.Read))
                        {
                            var decrypted = new System.IO.MemoryStream();
                            cs.CopyTo(decrypted);
                            return decrypted.ToArray();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }            
        }
        /// <summary>
        /// Bytes 0-9 and 14-23 hold the first 10 UTF-8 bytes of SerialNumber, and bytes 10-13,
        /// 24-27 and 28-31 each hold EngineeringCode in machine byte order, filling all 32 bytes. A
        /// serial number that encodes to fewer than 10 bytes makes BlockCopy throw
        /// ArgumentException.
        /// </summary>
        protected internal static byte[] GetTemporaryEncKeyForDevice(string SerialNumber, int EngineeringCode)
        {
            byte[] result = new byte[32];
            Buffer.BlockCopy(Encoding.UTF8.GetBytes(SerialNumber), 0, result, 0, 10);
            Buffer.BlockCopy(BitConverter.GetBytes(EngineeringCode), 0, result, 10, sizeof(int));
            Buffer.BlockCopy(Encoding.UTF8.GetBytes(SerialNumber), 0, result, 14, 10);
            Buffer.BlockCopy(BitConverter.GetBytes(EngineeringCode), 0, result, 24, sizeof(int));
            Buffer.BlockCopy(BitConverter.GetBytes(EngineeringCode), 0, result, 28, sizeof(int));
            return result;
        }

        /// <summary>
        /// Any failure, such as a short serial number or null input, returns null instead of
        /// throwing, so callers must check the result for null.
        /// </summary>
        protected internal static byte[] EncryptUserKeyForDevice(byte[] userKeyBytes, string SerialNumber, int EngineeringCode)
        {
            try
            {
                var key = GetTemporaryEncKeyForDevice(SerialNumber, EngineeringCode);
                return Encrypt(userKeyBytes, key);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
