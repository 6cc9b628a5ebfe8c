/*
 * Checks a remote version manifest against the local version.xml and installs changed files from
 * it. The manifest is downloaded synchronously into the update subfolder, and its root/ver is
 * compared with the local one; a missing or unreadable local file counts as 0.0.0.0. CheckUpdate
 * builds release notes, fills FileLists with entries whose per-file version differs, and leaves
 * the manifest in place when it is newer, so it must run before DoUpdate. DoUpdate downloads those
 * files, copies them over the installed ones and finally adopts the manifest as the local
 * version.xml. Files that cannot be replaced are handed to a separate updater executable.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.Net;
using System.Windows.Forms;
using System.IO;
using System.Security;
using CYTAVIO.Utility;
using Newtonsoft.Json;

namespace CYTAVIO.Network
{
   public class Update
    {
        /// <summary>
        /// 获取版本信息文件
        /// </summary>
       
        private const string UpdateXml = "http://updates.example/update/liveVersionInfo4win8beta2.1.xml";
        private static string currentVersion;

        public static string CurrentVersion
        {
            get { return Update.currentVersion; }
            set { Update.currentVersion = value; }
        }
        /// <summary>
        /// Filled by CheckUpdate only when a newer version is found; DoUpdate iterates it, so it
        /// stays null until then.
        /// </summary>
        public List<UpdateFile> FileLists;


        /// <summary>
        /// Bit flags for the kernel32 MoveFileEx call; values may be combined, e.g. ReplaceExisting
        /// | DelayUntilReboot is 5.
        /// </summary>
        [Flags]
        public enum MoveFileFlags
        {

            None = 0,

            ReplaceExisting = 1,

            CopyAllowed = 2,

            DelayUntilReboot = 4,

            WriteThrough = 8,

            CreateHardlink = 16,

            FailIfNotTrackable = 32

        }



        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]

        public static extern bool MoveFileEx(string lpExistingFileName, string lpNewFileName, MoveFileFlags dwFlags);

        public bool HasNewVersion()
        {

            if (!Directory.Exists(Application.StartupPath + "\\update"))
            {
                Directory.CreateDirectory(Application.StartupPath + "\\update");

            }
            string xmlContent;
            if (DownLoadFile(UpdateXml, Application.StartupPath + "\\update\\version.xml"))
            {
                XmlDocument newUpdate = new XmlDocument();
                XmlDocument localUpdate = new XmlDocument();
                try
                {

                   xmlContent = File.ReadAllText(Application.StartupPath + "\\update\\version.xml");
                    newUpdate.LoadXml(xmlContent);
                }
                catch
                {
                    // A manifest that cannot be read or parsed gives false; the finally block
                    // still removes the temporary copy.
                    return false;

                }
                finally
                {
                    File.Delete(Application.StartupPath + "\\update\\version.xml");

                }
                try
                {
                    xmlContent  = File.ReadAllText(Application.StartupPath + "\\version.xml");
                    localUpdate.LoadXml(xmlContent);
                }
                catch
                {
                    // Fallback document so that any valid remote version compares as newer.
                    localUpdate.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\" ?><root><ver>0.0.0.0</ver></root>");
                }
                XmlNode newUpdateVersion = newUpdate.SelectSingleNode("root/ver");
                XmlNode localUpdateVersion = localUpdate.SelectSingleNode("root/ver");

                string newVs = newUpdateVersion.InnerText;
                System.Version newVersion = new System.Version(newVs);
                string localVs = localUpdateVersion.InnerText;
                CurrentVersion = localVs;
                System.Version localVersion = new System.Version(localVs);
                if (newVersion > localVersion)
                {
                    return true;
                }
                else
                {
                    return false;
                }
                
            }
            CurrentVersion = "1.0.0.0";
            return false;





        }


        /// <summary>
        /// Reports its result through the callback as a success flag, a status message and release
        /// notes; the notes text is empty in every case where no update is found.
        /// </summary>
        public void CheckUpdate(CheckUpdateCallback callback)
        {
         
            if (!Directory.Exists(Application.StartupPath + "\\update"))
            {
                Directory.CreateDirectory(Application.StartupPath + "\\update");

            }
            string xmlContent;
            if (DownLoadFile(UpdateXml, Application.StartupPath + "\\update\\version.xml"))
            {
                XmlDocument newUpdate = new XmlDocument();
                XmlDocument localUpdate = new XmlDocument();
                try
                {
                    xmlContent = File.ReadAllText(Application.StartupPath + "\\update\\version.xml");
                    newUpdate.LoadXml(xmlContent);
                }
                catch
                {
                    if (callback != null) callback(false, "获取新版本失败", string.Empty);
                    return;

                }
                try
                {
                    xmlContent = File.ReadAllText(Application.StartupPath + "\\version.xml");
                    localUpdate.LoadXml(xmlContent);
                }
                catch
                {
                    localUpdate.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\" ?><root><ver>0.0.0.0</ver></root>");
                   
                }
                XmlNode newUpdateVersion = newUpdate.SelectSingleNode("root/ver");
                
                XmlNode localUpdateVersion = localUpdate.SelectSingleNode("root/ver");

                string newVs = newUpdateVersion.InnerText;
                System.Version newVersion = new System.Version(newVs);
                string localVs = localUpdateVersion.InnerText;
                System.Version localVersion = new System.Version(localVs);
                if (newVersion > localVersion)
                {
                    // Only info entries whose ver attribute is newer than the local version are
                    // listed, numbered from 1; entries with a missing or malformed ver are skipped
                    // silently.
                    XmlNodeList updateInfos = newUpdate.SelectNodes("root/infos/info");
                    System.Text.StringBuilder sb = new StringBuilder();
                    sb.AppendLine("新版本号:");
                    sb.AppendLine("  " + newVersion.ToString());
                    sb.AppendLine("更新内容：");
                    int index = 1;
                    Version updateVersion;
                    foreach (XmlNode info in updateInfos)
                    {
                        try
                        {
                            updateVersion = new Version(info.Attributes["ver"].InnerText);
                            if (updateVersion > localVersion)
                            {
                                sb.AppendLine("  " + index++ + "." + info.InnerText);
                            }
                        }
                        catch { }
                    }
                    FileLists = new List<UpdateFile>();
                    foreach (XmlNode file in newUpdate.SelectNodes("root/files/file"))
                    {
                        // Looks up the matching local entry by path; no match leaves LocalVersion
                        // empty, which makes the file count as needing an update.
                        XmlNode localFile = localUpdate.SelectSingleNode("root/files/file[@path='" + file.Attributes["path"].Value + "']");
                        UpdateFile updateFile = new UpdateFile
                        {
                            FileName = file.Attributes["name"].Value,
                            FilePath = file.Attributes["path"].Value,
                            FileUrl = file.Attributes["url"].Value,
                            NewVersion = file.Attributes["ver"].Value,
                            LocalVersion = localFile == null ? string.Empty : localFile.Attributes["ver"].Value
                        };
                        if (updateFile.NeedUpdate) FileLists.Add(updateFile);
                    }
                    if (callback != null) callback(true, "检测到有更新版本，请点击“下载安装”升级到最新版本", sb.ToString());
                }
                else
                {
                    if (callback != null) callback(false, "您的云途直播课堂已经是最新版本。当前版本号：" + localVersion.ToString(), string.Empty);
                    // The manifest is kept only when an update is pending, because DoUpdate later
                    // copies it over the local version.xml.
                    File.Delete(Application.StartupPath + "\\update\\version.xml");
                }

            }
            else
            {
                if(callback!=null) callback(false, "无法获取新版本", string.Empty);
            }




        }

        /// <summary>
        /// Requires FileLists from a prior CheckUpdate. Works in two phases: all files are
        /// downloaded first, and any download failure returns before a single installed file is
        /// touched.
        /// </summary>
        public void DoUpdate(Action<string> updatingCallback, Action<string> completeCallback)
        {
         
            if(updatingCallback!=null) updatingCallback( "正在下载升级包,请稍后... ...");
         
            foreach (UpdateFile file in FileLists)
            {
               
                // FilePath is concatenated directly, so it is expected to begin with a separator,
                // e.g. \bin\a.dll lands in update\bin\a.dll.
                if (!DownLoadFile(file.FileUrl, Application.StartupPath + "\\update" + file.FilePath))
                {
                    if (updatingCallback != null) updatingCallback( "文件" + file.FileName + "下载失败");
                    return;

                }


            }

            if (updatingCallback != null) updatingCallback("正在安装升级程序,请稍后... ...");
            bool needupforthis = false;
           
            foreach (UpdateFile file in FileLists)
            {
                // A copy can fail while the target is in use; such paths are appended to
                // needupdate.bin, each followed by |, for the external updater to finish.
                try
                {
                    System.IO.File.Copy(Application.StartupPath + "\\update" + file.FilePath, Application.StartupPath + file.FilePath, true);
                    System.IO.File.Delete(Application.StartupPath + "\\update" + file.FilePath);

                }
                catch
                {
                    needupforthis = true;


                    System.IO.File.AppendAllText(Application.StartupPath + "\\needupdate.bin", file.FilePath + "|");
                }
            }
            try
            {
                // The local version.xml is replaced even when some files were deferred; a failure
                // here is ignored.
                System.IO.File.Copy(Application.StartupPath + "\\update\\version.xml", Application.StartupPath + "\\version.xml", true);
                System.IO.File.Delete(Application.StartupPath + "\\update\\version.xml");
            }
            catch { }
            // Deferred files mean the running application exits so upforthis.exe can replace them;
            // the completion callback is not raised in that case.
            if (needupforthis)
            {
                Utility.Utility.ShellExecute(Application.StartupPath + "\\upforthis.exe");
                Application.Exit();
            }
            else
            {
                if (completeCallback != null) completeCallback("更新成功");
            }

          
        }
        

        /// <summary>
        /// Synchronous HTTP download used for both the manifest and the update files. It returns
        /// false on any exception or when the server reports no content length, and it creates the
        /// target directory if needed.
        /// </summary>
        public static bool DownLoadFile(string url, string localFile)
        {
            HttpWebResponse response = null;
            try
            {
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(url);
                response = (HttpWebResponse)request.GetResponse();
                long totalBytes = response.ContentLength;
                if (totalBytes < 0) return false;
                string dir = Path.GetDirectoryName(localFile);

                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);

                }



                FileStream fs = new FileStream(localFile, FileMode.Create, FileAccess.Write);
                using (fs)
                {
                    Stream st = response.GetResponseStream();
                    long totaldownloadedByte = 0;

                    byte[] buffer = new byte[1024];
                    // Copies in 1024-byte blocks until Read returns 0; DoEvents pumps the Windows
                    // message loop so a UI thread calling this stays responsive.
                    int size = st.Read(buffer, 0, buffer.Length);
                    while (size > 0)
                    {
                        totaldownloadedByte = size + totaldownloadedByte;
                        Application.DoEvents();
                        fs.Write(buffer, 0, size);
                        Application.DoEvents();
                        size = st.Read(buffer, 0, buffer.Length);
                    }
                    st.Close();
                }

                return true;
            }
            catch
            {

                return false;
            }
            finally
            {
                // The response is closed on every exit path, including the early false return.
                if (response != null) response.Close();
            }


        }
    }

    
}
