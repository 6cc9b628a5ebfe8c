/*
 * Keeps login details in static properties shared by the whole process, opens paths through the
 * Windows shell, and tracks temporary files in a locked list that ClearTempFile deletes in one
 * pass.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace CYTAVIO.Utility
{
    /// <summary>
    /// 登录信息与公共操作
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// Both methods hold this lock, so a path added during ClearTempFile waits and is kept for
        /// the next call rather than lost by Clear.
        /// </summary>
        private static readonly List<string> TempFiles = new List<string>();

        /// <summary>
        /// 登录用户ID
        /// </summary>
        public static int UserId { get; set; }

        /// <summary>
        /// 登录用户名(含学校域名)
        /// </summary>
        public static string UserName { get; set; }

        /// <summary>
        /// 登录密码
        /// </summary>
        public static string Password { get; set; }

        /// <summary>
        /// 通过外壳打开文件、程序或网址
        /// </summary>
        public static void ShellExecute(string path)
        {
            Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
        }

        /// <summary>
        /// 记录临时文件，程序退出时删除
        /// </summary>
        public static void AddTempFile(string fileName)
        {
            lock (TempFiles)
                TempFiles.Add(fileName);
        }

        /// <summary>
        /// 删除记录的临时文件，删除不了的跳过
        /// </summary>
        public static void ClearTempFile()
        {
            lock (TempFiles)
            {
                foreach (var file in TempFiles)
                {
                    try
                    {
                        File.Delete(file);
                    }
                    catch { }
                }
                // Paths whose delete failed are dropped too, so no delete is retried.
                TempFiles.Clear();
            }
        }
    }
}
