/*
 * RC4 in place: each call builds a fresh 256-byte permutation from the key and XORs its output
 * stream into the data, so calling twice with one key restores the input.
 */
using System.Text;

namespace CYTAVIO.Utility
{
    /// <summary>
    /// RC4 加解密(保存的登录信息)
    /// </summary>
    public static class Rc4Crypto
    {
        /// <summary>
        /// 登录信息文件的密钥
        /// </summary>
        public static readonly byte[] MainKey = Encoding.ASCII.GetBytes("CYTAVIO.LiveBroadcast.Login");

        /// <summary>
        /// 原地加密或解密：同一调用既加密也解密
        /// </summary>
        public static void Rc4(byte[] data, byte[] key)
        {
            var s = new byte[256];
            for (int i = 0; i < 256; i++)
                s[i] = (byte)i;
            for (int i = 0, j = 0; i < 256; i++)
            {
                // Key bytes repeat cyclically; an empty key makes i % key.Length throw
                // DivideByZeroException.
                j = (j + s[i] + key[i % key.Length]) & 0xff;
                var t = s[i]; s[i] = s[j]; s[j] = t;
            }
            for (int n = 0, i = 0, j = 0; n < data.Length; n++)
            {
                i = (i + 1) & 0xff;
                j = (j + s[i]) & 0xff;
                var t = s[i]; s[i] = s[j]; s[j] = t;
                data[n] ^= s[(s[i] + s[j]) & 0xff];
            }
        }
    }
}
