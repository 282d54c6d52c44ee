/*
 * Converts text to AES ciphertext carried as Base64 and back. The key and IV are computed once
 * from fixed inputs, so a value written in one run decrypts in any later run.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace TaltaDex
{
    /// <summary>
    /// Encrypts the passwords kept in the registry (AES, Base64 text). "" stays "".
    /// </summary>
    public class SymmetricEncryption
    {
        /// <summary>
        /// SHA-256 yields 32 bytes, so Aes uses a 256-bit key.
        /// </summary>
        private static readonly byte[] key = new SHA256Managed().ComputeHash(Encoding.UTF8.GetBytes("TaltaDex.SymmetricEncryption"));
        /// <summary>
        /// MD5 yields 16 bytes, which is the AES block size that an IV needs.
        /// </summary>
        private static readonly byte[] iv = new MD5CryptoServiceProvider().ComputeHash(key);

        private static string transform(string text, bool encrypting)
        {
            if (string.IsNullOrEmpty(text))
                return "";
            using (Aes aes = Aes.Create())
            {
                ICryptoTransform transform = encrypting ? aes.CreateEncryptor(key, iv) : aes.CreateDecryptor(key, iv);
                // Decryption expects encrypt's Base64 output; any other text makes
                // Convert.FromBase64String throw a FormatException.
                byte[] input = encrypting ? Encoding.UTF8.GetBytes(text) : Convert.FromBase64String(text);
                byte[] output = transform.TransformFinalBlock(input, 0, input.Length);
                return encrypting ? Convert.ToBase64String(output) : Encoding.UTF8.GetString(output);
            }
        }

        public static string encrypt(string text)
        {
            return transform(text, true);
        }

        public static string decrypt(string text)
        {
            return transform(text, false);
        }
    }
}
