using System;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using CYTAVIO.Network;

namespace CYTAVIO.TeacherClient
{
    public static class Program
    {
        /// <summary>
        /// 应用程序的互斥对象。
        /// </summary>
        private static Mutex _mutex;

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            bool createdNew;
            _mutex = new Mutex(true, System.Reflection.Assembly.GetEntryAssembly().FullName, out createdNew);
            if (!createdNew)
            {
                MessageBox.Show("程序已经在运行了", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            try
            {
                // cdellive://username:NAME|userid:ID|coursecode:CODE|role:ROLE/
                string strPara = args[0];
                if (strPara.StartsWith("cdellive://")) strPara = strPara.Remove(0, 11);
                if (strPara.EndsWith("/")) strPara = strPara.Remove(strPara.Length - 1, 1);
                string[] strParaArr = strPara.Split('|');
                Util.UserName = strParaArr[0].Substring(strParaArr[0].IndexOf(":") + 1).Trim();
                int id;
                Util.UserId = int.TryParse(strParaArr[1].Substring(strParaArr[1].IndexOf(":") + 1).Trim(), out id) ? id : 0;
                Util.CourseCode = strParaArr[2].Substring(strParaArr[2].IndexOf(":") + 1).Trim();
            }
            catch
            {
                return;
            }
            LoadCourse();

            var simpleServer = new SimpleHttpServer(18944);
            simpleServer.Start();

            FormClassBase form = new FormClass();
            while (form != null)
            {
                Application.Run(form);
                form = Util.ExitNow ? null : NextForm(form.NextMode);
            }

            simpleServer.Stop();
            CYTAVIO.Utility.Utility.ClearTempFile();
            _mutex.Close();
        }

        /// <summary>
        /// 读取课程信息(房间名、网站、课件排序)与视频服务器地址
        /// </summary>
        public static void LoadCourse()
        {
            var proxy = new WebProxy();
            XmlDocument course = null;
            using (var done = new ManualResetEvent(false))
            {
                proxy.GetLiveCourseAsync(Util.CourseCode, xml =>
                {
                    course = xml;
                    done.Set();
                });
                done.WaitOne();
            }
            Util.RoomName = NodeText(course, "root/roomname");
            Util.Website = NodeText(course, "root/website");
            int wareId;
            Util.WareSortId = int.TryParse(NodeText(course, "root/wareid"), out wareId) ? proxy.GetSortFromWare(wareId) : 0;
            Util.ServerIp = proxy.GetSavedServerIp(Util.UserName);
        }

        private static string NodeText(XmlDocument xml, string path)
        {
            var node = xml.SelectSingleNode(path);
            return node == null ? string.Empty : node.InnerText.Trim();
        }

        /// <summary>
        /// 1 视频模式，2 桌面模式，3 课堂模式，4 桌面模式无法开始、回到课堂模式；0 退出
        /// </summary>
        private static FormClassBase NextForm(int mode)
        {
            switch (mode)
            {
                case 1:
                    return new FormVideo();
                case 2:
                    return new FormDesktop();
                case 3:
                case 4:
                    return new FormClass();
                default:
                    return null;
            }
        }
    }
}
