/*
 * MD5 of a string's UTF-8 bytes, returned as hex, with a new hasher created and disposed on each
 * call.
 */
using System.Security.Cryptography;
using System.Text;

namespace CYTAVIO.Utility
{
    /// <summary>
    /// MD5 摘要
    /// </summary>
    public static class Md5
    {
        /// <summary>
        /// UTF-8 文本的 MD5，32位十六进制(大小写由调用方决定)
        /// </summary>
        public static string Compute(string text)
        {
            using (var md5 = MD5.Create())
            {
                var sb = new StringBuilder();
                foreach (var b in md5.ComputeHash(Encoding.UTF8.GetBytes(text)))
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }
    }
}
