using System;

using CYTAVIO.Utility;

namespace CYTAVIO.TeacherClient
{
    /// <summary>
    /// 教师端的全局设置：启动参数、课程信息、设备与录制状态，以及页面地址
    /// </summary>
    public static class Util
    {
        // 用户密匙
        private const string KEY = "YOUR_CHAT_SIGNING_KEY";

        public static string UserName { get; set; }

        public static int UserId { get; set; }

        public static string CourseCode { get; set; }

        public static string RoomName { get; set; }

        public static string Website { get; set; }

        public static int WareSortId { get; set; }

        /// <summary>
        /// 视频服务器地址
        /// </summary>
        public static string ServerIp { get; set; }

        public static int CamId { get; set; }

        public static string MicName { get; set; }

        public static bool IsInRecording { get; set; }

        public static bool ExitNow { get; set; }

        // 教师身份(usertype=t)的时间戳与签名参数
        private static string SignedQuery()
        {
            // 621355968000000000 is the tick count of the Unix epoch, so this is Unix time in
            // whole seconds. For example, 25,000,000 ticks past the epoch gives 2, since integer
            // division drops the fraction.
            long epochTime = (DateTime.Now.ToUniversalTime().Ticks - 621355968000000000L) / TimeSpan.TicksPerSecond;
            // The hashed fields and their order, including the "t" that matches usertype=t, must
            // stay in step with the query built below. ToLower keeps the digest lowercase whatever
            // Md5.Compute returns.
            string s = Md5.Compute(UserName + CourseCode + "t" + epochTime + KEY).ToLower();
            // The same epochTime goes into both the hash and the query, which is why it is
            // computed only once per call.
            return "coursecode=" + CourseCode + "&usertype=t&nowtime=" + epochTime + "&key=" + s;
        }

        // 视频互动教学的地址和参数
        public static string GetWebClassUrl(int height)
        {
            // Every call signs with the current time, so a new URL is produced each time.
            return "http://service.studyhost.example/videochatII/index1.php?username=" + UserName + "&" + SignedQuery() + "&height=" + height;
        }

        // 文字对话的地址和参数
        public static string GetWebChatUrl(int height)
        {
            return "http://chat.studyhost.example/client/index.php?ssosid=" + UserName + "&" + SignedQuery() + "&height=" + height;
        }

        // 桌面模式小聊天窗口的地址和参数
        public static string GetWebChatUrl2(int height)
        {
            return "http://chat.studyhost.example/client/index2.php?ssosid=" + UserName + "&" + SignedQuery() + "&height=" + height;
        }
    }
}
