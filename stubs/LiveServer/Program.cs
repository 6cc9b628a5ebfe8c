// Stand-in for the live-classroom web service (www.live-classroom.example, updates.example and the
// recording server), which can't be had here. The programs reach it through http_proxy, so every fixed
// address in the client lands on this listener. It keeps its state in memory, starts from the files in
// data/, checks each key the client signs, and answers in the formats the client code parses.
// Settings: --port N (18080), --clock-offset SECONDS (0), --update DIR (data/update), --media IP
// (127.0.0.1: the media-server stand-in). GET /stub/log lists what the service has recorded.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using CYTAVIO.Utility;

namespace LiveServer
{
    internal class Room
    {
        public string Mode;
        public bool TeacherOnline;
        public string Document;
        public readonly List<string> Questions = new List<string>();
        public readonly List<string> Handouts = new List<string>();
    }

    internal static class Program
    {
        private const string Md5Salt = "YOUR_MD5_SALT";
        private const string SignKey = "YOUR_SIGN_KEY";
        private const string PushKey = "YOUR_PUSH_KEY";
        private const string DesKey = "YOUR_DES_KEY";
        private const string Host = "http://www.live-classroom.example";

        private static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
        private static readonly Dictionary<string, Room> Rooms = new Dictionary<string, Room>();
        private static readonly Dictionary<string, string> VideoLogs = new Dictionary<string, string>();
        private static readonly List<string> Log = new List<string>();
        private static string _store = Path.Combine(Path.GetTempPath(), "liveserver-store");
        private static string _update = Path.Combine(Data, "update");
        private static string _media = "127.0.0.1";
        private static double _clockOffset;
        private static int _nextId = 1;

        private static void Main(string[] args)
        {
            int port = 18080;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--clock-offset": _clockOffset = double.Parse(args[i + 1]); break;
                    case "--update": _update = Path.GetFullPath(args[i + 1]); break;
                    case "--media": _media = args[i + 1]; break;
                    case "--store": _store = Path.GetFullPath(args[i + 1]); break;
                }
            }
            var listener = new HttpListener();
            listener.Prefixes.Add("http://*:" + port + "/");
            listener.Start();
            Console.WriteLine("LiveServer listening on port " + port);
            while (true)
            {
                var context = listener.GetContext();
                byte[] reply;
                try
                {
                    lock (Rooms)
                        reply = Handle(context.Request, context.Response);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    context.Response.StatusCode = 500;
                    reply = Encoding.UTF8.GetBytes(ex.Message);
                }
                if (reply == null)
                {
                    context.Response.StatusCode = 404;
                    reply = new byte[0];
                }
                try
                {
                    context.Response.ContentLength64 = reply.Length;
                    context.Response.OutputStream.Write(reply, 0, reply.Length);
                    context.Response.Close();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
        }

        private static byte[] Handle(HttpListenerRequest request, HttpListenerResponse response)
        {
            var url = request.Url;
            var path = url.AbsolutePath;
            var q = HttpUtility.ParseQueryString(url.Query);
            byte[] body;
            using (var ms = new MemoryStream())
            {
                request.InputStream.CopyTo(ms);
                body = ms.ToArray();
            }
            var form = (request.ContentType ?? "").StartsWith("application/x-www-form-urlencoded")
                ? HttpUtility.ParseQueryString(Encoding.UTF8.GetString(body))
                : new NameValueCollection();
            Console.WriteLine(request.HttpMethod + " " + url);

            if (url.Host == "updates.example" && path.StartsWith("/update/"))
                return ReadFile(_update, path.Substring("/update/".Length));
            if (path.StartsWith("/files/"))
                return ReadFile(_store, path.Substring("/files/".Length));
            switch (path.Substring(path.LastIndexOf('/') + 1))
            {
                case "log":
                    return Text(string.Join("\n", Log));
                case "speedtest.bin":
                    return new byte[2 * 1024 * 1024];
                case "userlogin.shtm":
                    return Text(Login(form["UserName"], form["PassWord"], form["KeyTime"], form["Key"]));
                case "doMainlist.shtm":
                    return Text(UserDomains(q["username"]));
                case "getcurtime.shtm":
                    var ms1970 = (DateTime.UtcNow.AddSeconds(_clockOffset) - new DateTime(1970, 1, 1)).TotalMilliseconds;
                    return Text(((long)ms1970).ToString());
                case "getLiveCourseNew.shtm":
                    var c = Course(form["coursecode"]);
                    if (c == null) return Text("<root></root>");
                    return Text(string.Format("<root><roomname>{0}</roomname><courseid>{1}</courseid><website>{2}</website><wareid>{3}</wareid></root>",
                        Escape(c[1]), c[2], c[3], c[4]));
                case "getSortByWareId.shtm":
                    var ware = ReadLines("courses.txt").FirstOrDefault(l => l[4] == q["wareID"]);
                    return Text(ware == null ? "0" : ware[5]);
                case "roomInfoApi.shtm":
                    RoomOf(form["coursecode"]);
                    Record("room " + form["coursecode"] + " " + form["roomName"]);
                    return Text("1");
                case "enterHomeApi.shtm":
                    var enterId = _nextId++;
                    Record("enter " + enterId + " " + form["coursecode"] + " " + form["userName"]);
                    return Text(enterId.ToString());
                case "leaveHomeApi.shtm":
                    Record("leave " + form["enterId"] + " " + form["coursecode"] + " " + form["userName"]);
                    return Text("1");
                case "sendroommode.shtm":
                    if (!Signed(q["key"], q["coursecode"], q["nowtime"], q["ssouid"])) return Text("0");
                    var room = RoomOf(q["coursecode"]);
                    room.Mode = q["roommode"];
                    room.TeacherOnline = IsTeacher(q["coursecode"], q["ssouid"]);
                    Record("mode " + q["coursecode"] + " " + q["roommode"]);
                    return Text("1");
                case "checkteacher.shtm":
                    var online = Rooms.ContainsKey(q["coursecode"] ?? "") && Rooms[q["coursecode"]].TeacherOnline;
                    return Text("<checkteacherxml><status>" + (online ? 1 : 0) + "</status></checkteacherxml>");
                case "delonlineroomuser.shtm":
                case "updateroomdraw.shtm":
                    if (!Signed(q["key"], q["coursecode"], q["nowtime"])) return Text("0");
                    var cleared = RoomOf(q["coursecode"]);
                    cleared.TeacherOnline = false;
                    cleared.Document = null;
                    Record("clear " + q["coursecode"]);
                    return Text("1");
                case "updateroom.shtm":
                    if (!Signed(q["key"], "11", q["nowtime"])) return Text("0");
                    RoomOf(q["coursecode"]).Document = q["docname"];
                    Record("document " + q["coursecode"] + " " + q["docname"]);
                    return Text("1");
                case "updatequestion.shtm":
                    if (!Signed(form["key"], form["username"], form["coursecode"], form["nowtime"])) return Text("0");
                    RoomOf(form["coursecode"]).Questions.Add(form["username"] + "|" + HtmlText(form["content"]) + "|" + DateTime.Now.ToString("HH:mm:ss"));
                    Record("question " + form["coursecode"] + " " + form["username"]);
                    return Text("1");
                case "getquestion.shtm":
                    var questions = RoomOf(q["coursecode"]).Questions;
                    var xml = new StringBuilder("<updatequestionxml><status>1</status>");
                    questions.ForEach(x => xml.Append("<returnstring>" + Escape(x) + "</returnstring>"));
                    questions.Clear();
                    return Text(xml.Append("</updatequestionxml>").ToString());
                case "uploadfilesave.shtm":
                    return Text(Upload(q, body, request.ContentType));
                case "getfilesforroomid.shtm":
                    var files = new StringBuilder("<roomfilexml><status>1</status>");
                    RoomOf(q["coursecode"]).Handouts.ForEach(x => files.Append("<fileinfo>" + Escape(x) + "</fileinfo>"));
                    return Text(files.Append("</roomfilexml>").ToString());
                case "FileUploadServlet":
                    var screen = SaveUpload(body, request.ContentType, q["coursecode"], "screen", "screen.jpg");
                    Record("screen " + q["coursecode"] + " " + screen);
                    return Text("1");
                case "getfmsserver.shtm":
                    return Text(_media);
                case "getuservideoip.shtm":
                    return Text(Signed(q["key"], q["username"], q["nowtime"]) ? _media : string.Empty);
                case "getPushUrlPath.shtm":
                    return Text(PushUrl(q));
                case "recorde":
                    Record("record " + q["action"] + " " + q["stream"] + (q["action"] == "start" ? " " + q["storage"] + " " + q["name"] : ""));
                    return Text("{\"code\":0}");
                case "addLiveVideoLog.shtm":
                    VideoLogs[form["videoName"]] = form["videoLen"];
                    Record("videolog add " + form["courseCode"] + " " + form["videoName"]);
                    return Text("1");
                case "updateLiveVideoLog.shtm":
                    if (!VideoLogs.ContainsKey(form["videoName"] ?? "")) return Text("0");
                    VideoLogs[form["videoName"]] = form["videoLen"];
                    Record("videolog length " + form["videoName"] + " " + form["videoLen"]);
                    return Text("1");
            }
            return null;
        }

        private static string Login(string user, string password, string keyTime, string key)
        {
            var expected = Md5.Compute(user + password + keyTime + Md5Salt).Substring(8, 16).ToUpper();
            if (key != expected) return "-1";
            var found = ReadLines("users.txt").FirstOrDefault(u => u[0] == user);
            if (found == null) return "-2";
            if (found[1] != password) return "-3";
            if (found[3] != "1") return "-5";
            Record("login " + user);
            return found[2];
        }

        private static string UserDomains(string user)
        {
            var schools = ReadLines("schools.txt");
            var items = ReadLines("users.txt")
                .Where(u => u[0].StartsWith(user + "@"))
                .Select(u => u[0].Substring(user.Length))
                .Select(d => "<li title=\"" + d + "\">" + (schools.FirstOrDefault(s => s[0] == d) ?? new[] { d, d })[1] + "</li>")
                .ToList();
            return items.Count == 0 ? "nomsg" : "<ul>" + string.Concat(items) + "</ul>";
        }

        private static string Upload(NameValueCollection q, byte[] body, string contentType)
        {
            var single = q["filedir"] == null;
            var signed = single
                ? Signed(q["key"], q["username"], q["nowtime"])
                : Signed(q["key"], q["username"], q["nowtime"], q["filedir"], q["saveflag"]);
            if (!signed)
                return "<uploadfilexml><status>0</status><errorstring>bad key</errorstring></uploadfilexml>";
            var dir = single ? q["filename"] : q["filedir"];
            var saved = SaveUpload(body, contentType, q["coursecode"], dir, null);
            var fileUrl = Host + "/files/" + q["coursecode"] + "/" + dir + "/" + saved;
            var id = single ? (_nextId++).ToString() : q["filedir"];
            if (single || q["saveflag"] == "1")
            {
                var listed = single ? fileUrl : Host + "/files/" + q["coursecode"] + "/" + dir;
                RoomOf(q["coursecode"]).Handouts.Add(q["filename"] + "|" + listed + "|" + id);
                Record("handout " + q["coursecode"] + " " + listed);
            }
            return "<uploadfilexml><status>1</status><errorstring>上传成功:" + Escape(fileUrl + "|" + id) + "</errorstring></uploadfilexml>";
        }

        /// <summary>Keeps the first file of a multipart body under the store; answers its file name.</summary>
        private static string SaveUpload(byte[] body, string contentType, string course, string dir, string name)
        {
            var boundary = Encoding.ASCII.GetBytes("--" + contentType.Substring(contentType.IndexOf("boundary=") + 9).Trim('"'));
            var headerEnd = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), 0) + 4;
            var header = Encoding.UTF8.GetString(body, 0, headerEnd);
            var fileName = name ?? Path.GetFileName(header.Substring(header.IndexOf("filename=\"") + 10).Split('"')[0].Replace('\\', '/'));
            var end = IndexOf(body, boundary, headerEnd) - 2;
            var target = Path.Combine(_store, course, dir);
            Directory.CreateDirectory(target);
            using (var file = File.Create(Path.Combine(target, fileName)))
                file.Write(body, headerEnd, end - headerEnd);
            return fileName;
        }

        private static string PushUrl(NameValueCollection q)
        {
            var key = Md5.Compute(q["time"] + q["type"] + q["mode"] + q["serverType"] + q["userType"] + PushKey + q["courseCode"] + q["userName"]);
            if (q["key"] != key.ToLower())
                return "{\"ResultCode\":\"403\",\"Msg\":\"bad key\",\"Desc\":\"\"}=";
            var push = "rtmp://" + _media + "/videochat/" + q["courseCode"];
            var k = Encoding.ASCII.GetBytes(DesKey.Substring(0, 8));
            using (var des = new DESCryptoServiceProvider { Key = k, IV = k, Mode = CipherMode.CBC })
            using (var encryptor = des.CreateEncryptor())
            {
                var plain = Encoding.UTF8.GetBytes(push);
                var desc = Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
                return "{\"ResultCode\":\"200\",\"Msg\":\"ok\",\"Desc\":\"" + desc + "\"}=" + q["time"];
            }
        }

        private static bool Signed(string key, params string[] parts)
        {
            return key == Md5.Compute(string.Concat(parts) + SignKey).ToLower();
        }

        private static bool IsTeacher(string course, string user)
        {
            var c = Course(course);
            return c != null && user != null && user.Split('@')[0] == c[6];
        }

        private static Room RoomOf(string course)
        {
            Room room;
            if (!Rooms.TryGetValue(course ?? "", out room))
                Rooms[course ?? ""] = room = new Room();
            return room;
        }

        private static string[] Course(string code)
        {
            return ReadLines("courses.txt").FirstOrDefault(c => c[0] == code);
        }

        private static List<string[]> ReadLines(string file)
        {
            return File.ReadAllLines(Path.Combine(Data, file), Encoding.UTF8)
                .Where(l => l.Trim().Length > 0 && !l.StartsWith("#"))
                .Select(l => l.Split('|'))
                .ToList();
        }

        private static byte[] ReadFile(string root, string relative)
        {
            var file = Path.Combine(root, Uri.UnescapeDataString(relative));
            return File.Exists(file) ? File.ReadAllBytes(file) : null;
        }

        private static void Record(string line)
        {
            Log.Add(line);
            Console.WriteLine("  " + line);
        }

        /// <summary>A student's text as the web service stores it: HTML-escaped, line breaks as &lt;br /&gt;.</summary>
        private static string HtmlText(string text)
        {
            return (text ?? "").Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;")
                .Replace("\r\n", "<br />").Replace("\n", "<br />");
        }

        private static string Escape(string text)
        {
            return System.Security.SecurityElement.Escape(text ?? "");
        }

        private static byte[] Text(string text)
        {
            return Encoding.UTF8.GetBytes(text);
        }

        private static int IndexOf(byte[] data, byte[] pattern, int start)
        {
            for (int i = start; i <= data.Length - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j]) j++;
                if (j == pattern.Length) return i;
            }
            return -1;
        }
    }
}
