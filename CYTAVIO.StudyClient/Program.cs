/*
 * Starts a client that allows one instance at a time, keyed by a named mutex built from the entry
 * assembly's full name. It parses a launch argument of '|'-separated key:value fields into Util's
 * static user name, user ID, course code and role. It then runs a local HTTP server on port 18943
 * for as long as the wait form is open, stops it, clears temporary files and may show a suggestion
 * form. ObjectForExit is COM-visible and turns a type code into a forced-logout message raised
 * through its event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Reflection;


namespace CYTAVIO.StudyClient
{
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public class ObjectForExit
    {
        /// <summary>
        /// 聊天窗口关闭的事件，客户端响应
        /// </summary>
        public event ChatCallCloseHandler OnChatCallCloseClient;
        /// <summary>
        /// 关闭客户端
        /// </summary>
        public void CloseClient(string type = "1")
        {
            // With no subscribers attached, the call does nothing.
            if (OnChatCallCloseClient != null)
            {
                // Codes "1", "2" and "3" give the kicked-from-room, account-locked and
                // logged-in-elsewhere messages; any other code raises the event with an empty
                // string.
                if (type == "1")
                {
                    OnChatCallCloseClient("您被踢出了房间，您被迫下线！");
                }
                else if (type == "2")
                {
                    OnChatCallCloseClient("您的账户被锁定了，您被迫下线！");
                }
                else if (type == "3")
                {
                    OnChatCallCloseClient("您的账户在其他地方登录了，您被迫下线！");
                }
                else
                {
                    OnChatCallCloseClient(string.Empty);
                }
            }
        }
    }
    static class Program
    {
        /// <summary>
        /// 应用程序的互斥对象。
        /// </summary>
        private static Mutex _mutex;

        /// <summary>
        /// 通过编辑程序集属性创建互斥。
        /// </summary>
        /// <returns>不存在互斥，则为 True；否则，为 false。</returns>
        private static bool CreateMutex()
        {
            return CreateMutex(System.Reflection.Assembly.GetEntryAssembly().FullName);
        }

        /// <summary>
        /// 通过指定值创建互斥。
        /// </summary>
        /// <param name="name">互斥名。有效值为 Windows 支持的任何字符串</param>
        /// <returns>不存在互斥，则为 True；否则，为 false。</returns>
        public static bool CreateMutex(string name)
        {
            bool createdNew;
            // The mutex is requested as initially owned, so createdNew is false when another
            // process already holds this name.
            _mutex = new Mutex(true, name, out createdNew);
            return createdNew;
        }

        /// <summary>
        /// 关闭互斥。
        /// </summary>
        public static void ReleaseMutex()
        {
            // Stays null if CreateMutex was never called.
            if (_mutex != null)
                _mutex.Close();
        }



        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (CreateMutex())
            {
                string strPara;
                string[] strParaArr;
                string userid;
                int id;
                try
                {
                    strPara = args[0];
                    if (strPara.StartsWith("cdellive://")) strPara = strPara.Remove(0, 11);
                    if (strPara.EndsWith("/")) strPara = strPara.Remove(strPara.Length - 1, 1);
                    strParaArr = strPara.Split('|');
                    // Each field keeps the trimmed text after its first ':'; a field without ':'
                    // makes IndexOf return -1, so the whole field is kept.
                    CYTAVIO.StudyClient.Util.UserName = strParaArr[0].Substring(strParaArr[0].IndexOf(":") + 1).Trim();
                    userid = strParaArr[1].Substring(strParaArr[1].IndexOf(":") + 1).Trim();
                    // A non-numeric user ID becomes 0.
                    id = int.TryParse(userid, out id) ? id : 0;
                    CYTAVIO.StudyClient.Util.UserID = id;
                    CYTAVIO.StudyClient.Util.CourseCode = strParaArr[2].Substring(strParaArr[2].IndexOf(":") + 1).Trim();
                    CYTAVIO.StudyClient.Util.Role = strParaArr[3].Substring(strParaArr[3].IndexOf(":") + 1).Trim();
                }
                catch
                {
                    // A missing argument or fewer than four fields throws here, and the program
                    // exits without showing any form.
                    return;
                }
                var simpleServer = new CYTAVIO.Network.SimpleHttpServer(18943);
                simpleServer.Start();

                Application.Run(new FormWait());

                // Runs only after the wait form's message loop ends.
                simpleServer.Stop();

                CYTAVIO.Utility.Utility.ClearTempFile();

                // The suggestion form appears only if a room was entered and ExitNow was not set.
                if(CYTAVIO.StudyClient.Util.HasEnterRoom&&!CYTAVIO.StudyClient.Util.ExitNow)
                {
                    Application.Run(new FormSuggestion());

                }
            }
            else
            {
                MessageBox.Show("程序已经在运行了", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
    }
}
