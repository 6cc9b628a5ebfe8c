/*
 * Holds the signed-in student's session data (user, course, room, server) in static fields that
 * any form can read and write, and builds signed URLs for the web chat, waiting chat and video
 * class pages. Each URL builder takes the current UTC time as Unix seconds and hashes user name,
 * course code, user type "s", that time and KEY with Md5. It then sends the lower-cased hash as
 * the key parameter next to the same plain values. UserName and CourseCode therefore need to be
 * set before any URL is requested.
 */
using System;

using CYTAVIO.Utility;

namespace CYTAVIO.StudyClient
{
    /// <summary>
    /// 提供应用程序级(即全局)设置属性，以及它们的值，可以在不同的窗体和用户会话期间都可用
    /// 这些 <see cref="CYTAVIO.StudyClient.Util" /> 可以读取 (除非同时被其它应用程序修改)
    /// </summary>
    public static class Util
    {
        // 用户密匙
        private const string KEY = "YOUR_CHAT_SIGNING_KEY";
        // 系统用户名
        private static string userName;
        // 系统用户ID
        private static int userId;
        // 系统课程ID
        private static int courseId;
        // 系统课程代码
        private static string courseCode;
        // 课程网站URL
        private static string website;
        // 身份和教室信息
        private static string role;
        private static string roomName;
        private static string roomInfo;
        private static string roomOpenTime;
        private static string roomCloseTime;
        private static string roomMaxMember;
        private static string serverIp;

        /// <summary>
        /// Each property below is a direct read and write of its backing field with no validation;
        /// strings start as null and ints as 0 until a caller assigns them.
        /// </summary>
        public static string UserName
        {
            get
            {
                return userName; 
            }
            set
            {
                userName = value;
            }
        }

        public static int UserID
        {
            get
            {
                return userId; 
            }
            set
            {
                userId = value; 
            }
        }

        public static int CourseID
        {
            get
            {
                return courseId; 
            }
            set
            {
                courseId = value; 
            }
        }

        public static string CourseCode
        {
            get
            {
                return courseCode; 
            }
            set
            {
                courseCode = value; 
            }
        }

        public static string Website
        {
            get
            {
                return website; 
            }
            set
            {
                website = value; 
            }
        }

        public static string Role
        {
            get
            {
                return role; 
            }
            set
            {
                role = value; 
            }
        }

        public static string RoomName
        {
            get
            {
                return roomName; 
            }
            set
            {
                roomName = value; 
            }
        }

        public static string RoomInfo
        {
            get
            {
                return roomInfo; 
            }
            set
            {
                roomInfo = value; 
            }
        }

        public static string openTime
        {
            get
            {
                return roomOpenTime; 
            }
            set
            {
                roomOpenTime = value; 
            }
        }

        public static string closeTime
        {
            get
            {
                return roomCloseTime; 
            }
            set
            {
                roomCloseTime = value; 
            }
        }

        public static string maxMember
        {
            get
            {
                return roomMaxMember; 
            }
            set
            {
                roomMaxMember = value; 
            }
        }

        public static string ServerIP
        {
            get
            {
                return serverIp;
            }
            set
            {
                serverIp = value;
            }
        }

        // 文字对话的地址和参数
        public static string GetWebChatUrl(int height)
        {
            // Subtracting the tick count of 1970-01-01 UTC and dividing by ticks per second gives
            // whole Unix seconds; the same value goes into both the hash and the nowtime
            // parameter, so it is taken once per call.
            long epochTime = (DateTime.Now.ToUniversalTime().Ticks - 621355968000000000L) / TimeSpan.TicksPerSecond;
            // The hashed text must match the query values exactly, e.g. UserName "u1", CourseCode
            // "C01" and time 1000 give "u1C01s1000" followed by KEY; a null UserName or CourseCode
            // concatenates as empty text in both hash and URL.
            string s = UserName + CourseCode + "s" + epochTime + KEY;
            s = Md5.Compute( s ).ToLower();

            // A height of 0 leaves the height parameter out entirely; any other value, negatives
            // included, is appended as given.
            if ( height == 0 )
            {
                return "http://chat.studyhost.example/client/index.php?ssosid=" + UserName + "&coursecode=" + CourseCode + "&usertype=s&nowtime=" + epochTime + "&key=" + s;
            }
            else
            {
                return "http://chat.studyhost.example/client/index.php?ssosid=" + UserName + "&coursecode=" + CourseCode + "&usertype=s&nowtime=" + epochTime + "&key=" + s + "&height=" + height;
            }
        }

        // 教学互动的获取地址
        public static string GetWaitChatUrl()
        {
            // Signed exactly like GetWebChatUrl, but it targets index1.php and never sends a
            // height.
            long epochTime = (DateTime.Now.ToUniversalTime().Ticks - 621355968000000000L) / TimeSpan.TicksPerSecond;
            string s = UserName + CourseCode + "s" + epochTime + KEY;
            s = Md5.Compute( s ).ToLower();
            return "http://chat.studyhost.example/client/index1.php?ssosid=" + UserName + "&coursecode=" + CourseCode + "&usertype=s&nowtime=" + epochTime + "&key=" + s;
        }

        // 视频互动教学的地址和参数
        public static string GetWebClassUrl(bool teacherOnline, int height)
        {
            // Same signing as the chat URLs; teacher status is not part of the hash and only
            // appears as tstatus, "1" when teacherOnline is true and "0" otherwise.
            long epochTime = (DateTime.Now.ToUniversalTime().Ticks - 621355968000000000L) / TimeSpan.TicksPerSecond;
            string s = UserName + CourseCode + "s" + epochTime + KEY;
            s = Md5.Compute( s ).ToLower();

            // Unlike GetWebChatUrl, height is always appended here, even when it is 0.
            return "http://service.studyhost.example/videochatII/index1.php?username=" + UserName + "&coursecode=" + CourseCode + "&usertype=s&nowtime=" +epochTime + "&key=" + s + "&height=" + height + "&tstatus=" + (teacherOnline ? "1" : "0");
        }

        #region 互动教学类操作标志
        /// <summary>
        /// Starts false; nothing in this class changes either flag, so callers set and read both.
        /// </summary>
        private static bool hasEnterRoom;

        private static bool exitNow;

        public static bool HasEnterRoom
        {
            get
            {
                return hasEnterRoom; 
            }
            set
            {
                hasEnterRoom = value; 
            }
        }

        public static bool ExitNow
        {
            get
            {
                return exitNow; 
            }
            set
            {
                exitNow = value; 
            }
        }
        #endregion
    }
}
