/*
 * Encrypts and decrypts strings with AES-CBC. The 32-byte key (SHA-256, so AES-256) and the
 * 16-byte IV (MD5) both come from the key string, so decrypting needs only that string. Text is
 * UTF-8, ciphertext Base64.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Bralerio.Shared
{
    public class Security
    {
        public string Encrypt256(string key, string plainText)
        {
            using (Aes aes = CreateAes(key))
            {
                return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText), aes.IV));
            }
        }

        public string Decrypt256(string key, string cipherText)
        {
            using (Aes aes = CreateAes(key))
            {
                return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(cipherText), aes.IV));
            }
        }

        private Aes CreateAes(string key)
        {
            Aes aes = Aes.Create();
            aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key));
            aes.IV = MD5.HashData(Encoding.UTF8.GetBytes(key));
            return aes;
        }
    }
}
