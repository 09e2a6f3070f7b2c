/*
 * Encrypts and decrypts byte arrays with AES under a key derived from a text key. Encrypt puts a
 * fresh IV in front of the ciphertext, and Decrypt reads it back from there, so Decrypt needs
 * output of Encrypt made with the same text key.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace JalvaTor.Framework.util
{
    /// <summary>
    /// AES with a key made from a text key (SHA-256 of its UTF-8 bytes); the random IV leads the
    /// encrypted data.
    /// </summary>
    public static class AESDecryptor
    {
        private static Aes Create(string key)
        {
            Aes aes = Aes.Create();
            using (SHA256 sha = SHA256.Create())
            {
                // SHA-256 always yields 32 bytes, so the cipher is AES-256 whatever the length of
                // the text key.
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
            }
            return aes;
        }

        public static byte[] Encrypt(byte[] data, string key)
        {
            using (Aes aes = Create(key))
            using (MemoryStream result = new MemoryStream())
            {
                aes.GenerateIV();
                result.Write(aes.IV, 0, aes.IV.Length);
                // The CryptoStream must be disposed before ToArray; disposing it writes the final
                // padded block, which would otherwise be lost.
                using (CryptoStream crypto = new CryptoStream(result, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    crypto.Write(data, 0, data.Length);
                }
                return result.ToArray();
            }
        }

        public static byte[] Decrypt(byte[] data, string key)
        {
            using (Aes aes = Create(key))
            {
                // BlockSize is 128 bits, so the IV is the first 16 bytes; input shorter than that
                // throws in Array.Copy.
                byte[] iv = new byte[aes.BlockSize / 8];
                System.Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    return decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                }
            }
        }
    }
}
