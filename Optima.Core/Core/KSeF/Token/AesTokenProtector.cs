/*
 * Encrypts and decrypts strings with AES under a 32-byte key derived from a text key. Encrypt puts
 * a fresh random IV in front of the ciphertext and Base64-encodes the whole. Decrypt reverses that
 * layout, so it reads only strings produced by Encrypt with the same key string.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Optima.Core.KSeF.Token
{
    public class AesTokenProtector : ITokenProtector
    {
        private readonly byte[] _key;

        /// <summary>
        /// The key is the first 32 UTF-8 bytes of the key string. A 40-byte string is cut to 32
        /// bytes, while a 10-byte string leaves the last 22 key bytes zero.
        /// </summary>
        public AesTokenProtector(string keyString)
        {
            if (keyString == null)
                throw new ArgumentNullException(nameof(keyString));

            var data = Encoding.UTF8.GetBytes(keyString);
            _key = new byte[32];

            if (data.Length >= 32)
                Buffer.BlockCopy(data, 0, _key, 0, 32);
            else
                Buffer.BlockCopy(data, 0, _key, 0, data.Length);
        }

        public string Encrypt(string plainText)
        {
            if (plainText == null)
                throw new ArgumentNullException(nameof(plainText));

            using (var aes = Aes.Create())
            {
                aes.Key = _key;
                // A new IV per call makes two encryptions of the same text differ. The IV is
                // stored with the output so that Decrypt can recover it.
                aes.GenerateIV();

                using (var encryptor = aes.CreateEncryptor())
                {
                    var plainBytes = Encoding.UTF8.GetBytes(plainText);
                    // With the default CBC mode and PKCS7 padding, "abc" (3 bytes) becomes 16
                    // cipher bytes. With the 16-byte IV that is 32 bytes, or 44 Base64 characters.
                    var cipherBytes = encryptor.TransformFinalBlock(plainBytes, 0, plainBytes.Length);

                    var result = new byte[aes.IV.Length + cipherBytes.Length];

                    Buffer.BlockCopy(aes.IV, 0, result, 0, aes.IV.Length);
                    Buffer.BlockCopy(cipherBytes, 0, result, aes.IV.Length, cipherBytes.Length);

                    return Convert.ToBase64String(result);
                }
            }
        }

        public string Decrypt(string encryptedText)
        {
            // An empty string is rejected with the same exception as null.
            if (string.IsNullOrEmpty(encryptedText))
                throw new ArgumentNullException(nameof(encryptedText));

            var fullBytes = Convert.FromBase64String(encryptedText);

            using (var aes = Aes.Create())
            {
                aes.Key = _key;

                // BlockSize is 128 bits, which gives the 16-byte IV length that Encrypt wrote
                // first.
                var ivLength = aes.BlockSize / 8;

                var iv = new byte[ivLength];
                // Input shorter than 16 bytes makes this length negative, and the call throws. A
                // wrong key or altered data can fail in TransformFinalBlock with a padding error.
                var cipher = new byte[fullBytes.Length - ivLength];

                Buffer.BlockCopy(fullBytes, 0, iv, 0, ivLength);
                Buffer.BlockCopy(fullBytes, ivLength, cipher, 0, cipher.Length);

                aes.IV = iv;

                using (var decryptor = aes.CreateDecryptor())
                {
                    var plainBytes = decryptor.TransformFinalBlock(cipher, 0, cipher.Length);
                    return Encoding.UTF8.GetString(plainBytes);
                }
            }
        }
    }
}
