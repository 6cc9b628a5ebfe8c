using System;
using System.Security.Cryptography;
using System.Text;

namespace CYTAVIO.Utility
{
    /// <summary>
    /// DES 解密(推流地址)
    /// </summary>
    public static class DescCrypto
    {
        /// <summary>
        /// Base64 文本，DES-CBC，密钥与向量均为 key 的前8个字节
        /// </summary>
        public static string Decrypt(string text, string key)
        {
            // key must have at least 8 characters, otherwise Substring throws
            // ArgumentOutOfRangeException. Characters after the eighth are ignored.
            var k = Encoding.ASCII.GetBytes(key.Substring(0, 8));
            using (var des = new DESCryptoServiceProvider { Key = k, IV = k, Mode = CipherMode.CBC })
            using (var decryptor = des.CreateDecryptor())
            {
                // Text that is not valid Base64 throws FormatException before any decryption
                // happens.
                var data = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }
    }
}
