/*
 * Starts the desktop client. It first refuses to run when Windows booted in safe mode or is a
 * debug build. If Update reports a newer version, it runs the update form instead. Otherwise it
 * checks the local clock against the server clock. Within five minutes, it opens the login form
 * behind a named mutex, which stays held in a static field while that form's message loop runs. A
 * second copy finds the mutex already there, shows a notice and exits.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;
using CYTAVIO.LiveBroadcast.Controller;
using CYTAVIO.Network;
using CYTAVIO.Controls;

namespace CYTAVIO.LiveBroadcast
{
    internal static class Program
    {
        /// <summary>
        /// 主程序互斥锁
        /// </summary>
        private static Mutex _mutex;

        /// <summary>
        /// Names the mutex after the entry assembly's full name, so every copy of the same build
        /// shares one mutex.
        /// </summary>
        private static bool CreateMutex()
        {
            return CreateMutex(Assembly.GetEntryAssembly().FullName);
        }

        public static bool CreateMutex(string name)
        {
            bool createdNewMutex;
            // Asks for initial ownership. createdNewMutex is false when a mutex of that name
            // already exists, which the caller treats as another running copy.
            _mutex = new Mutex(true, name, out createdNewMutex);
            return createdNewMutex;
        }

        public static void ReleaseMutex()
        {
            // Allows a call before CreateMutex has set the field.
            if (_mutex != null)
            {
                _mutex.Close();
            }
        }
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Shows a message only and makes no attempt to recover.
            AppDomain.CurrentDomain.UnhandledException += (o, e)
                => MessageBox.Show("对不起，程序崩溃了");
            if (!CheckWindow())
            {
               return;
            }

            //自动升级
            var update = new Update();
            if (update.HasNewVersion())
            {
                Application.Run(new FormUpdate());
            }
            else
            {
                //服务器端时间更新本地，在打开登陆页面，时间匹配问题
                WebProxy proxy = new WebProxy();
                // The value is read as milliseconds since 1970-01-01 on the server's UTC+8 clock.
                long ticks = proxy.GetServerDateTimeStamp();
                DateTime dtStart = new DateTime(1970, 1, 1).AddHours(8); //服务器时间(UTC+8)的起点
               
                DateTime dt = (dtStart.AddMilliseconds(ticks));
                // Both sides are UTC+8 wall-clock times, so the difference is pure skew. For
                // example, server 12:00:00 against local 12:06:00 gives -360 s.
                TimeSpan ts =dt-DateTime.Now.ToUniversalTime().AddHours(8);
                // A skew beyond 300 seconds either way blocks login, and Main ends after the
                // message.
                if (Math.Abs(ts.TotalSeconds) > 300)
                {
                    MessageBox.Show("您的系统时间与服务器时间误差太大，现在服务器时间为：" + dt.ToString("yyyy-MM-dd HH:mm:ss"), "提示", MessageBoxButtons.OK);

                }
                else
                {
                    if (CreateMutex())
                    {
                        var controller = new LoginController(new FormLogin());
                        Application.Run(controller.Form);
                        // Runs only after the login form's message loop has returned.
                        ReleaseMutex();
                    }
                    else
                    {
                        MessageBox.Show("程序已经在运行了", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                  
                }
            }
        }

        /// <summary>
        /// Shows an error and returns false for safe-mode boots or a debug OS, after which Main
        /// exits.
        /// </summary>
        private static bool CheckWindow()
        {
            //判断操作系统是否被设置为安全模式
            if (SystemInformation.BootMode != BootMode.Normal)
            {
                MessageBox.Show("系统不能运行在安全模式下", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (SystemInformation.DebugOS)
            {
                MessageBox.Show("系统不能运行在调试模式下", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
    }
}
