using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using CYTAVIO.Network;
using Xunit;

namespace CYTAVIO.Tests
{
    public class WebProxyTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own proxy.
        /// </summary>
        private readonly WebProxy _proxy = new WebProxy();

        [Fact]
        public void LoginAnswersUserIdOrTheReasonForRefusal()
        {
            // The callback gets an id and a message; done passes on the one the assertion needs.
            Assert.Equal(2001, Wait.For<int>(done => _proxy.ExecuteLoginAsync("alice@finance-school.example", "alice123", (id, msg) => done(id))));
            Assert.Equal("用户名或密码错误", Wait.For<string>(done => _proxy.ExecuteLoginAsync("alice@finance-school.example", "wrong", (id, msg) => done(msg))));
            Assert.Equal("用户名或密码错误", Wait.For<string>(done => _proxy.ExecuteLoginAsync("nobody", "x", (id, msg) => done(msg))));
            // carol's correct password is still refused, with the real-name check as the reason.
            Assert.Equal("您没有通过实名认证", Wait.For<string>(done => _proxy.ExecuteLoginAsync("carol", "carol123", (id, msg) => done(msg))));
        }

        [Fact]
        public void UserDomainsListTheSchoolsOfAName()
        {
            var schools = Wait.For<System.Collections.Generic.List<SchoolDomain>>(done => _proxy.GetUserDomain("alice", done));
            Assert.Equal(new[] { "@finance-school.example", "@medical-school.example" }, schools.Select(s => s.Domain));
            Assert.Equal("财会学堂", schools[0].SchoolName);
            // A name with no schools gives null rather than an empty list.
            Assert.Null(Wait.For<System.Collections.Generic.List<SchoolDomain>>(done => _proxy.GetUserDomain("bob", done)));
        }

        [Fact]
        public void ServerTimeIsMillisecondsSince1970()
        {
            // This is milliseconds since 1970 in UTC; the server's stamp may differ from it by at
            // most 5 s either way.
            var now = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds;
            Assert.InRange(_proxy.GetServerDateTimeStamp(), now - 5000, now + 5000);
        }

        [Fact]
        public void CourseInfoAndWareSort()
        {
            var xml = Wait.For<XmlDocument>(done => _proxy.GetLiveCourseAsync("C1001", x => done(x)));
            Assert.Equal("高等数学直播课", xml.SelectSingleNode("root/roomname").InnerText);
            Assert.Equal("3001", xml.SelectSingleNode("root/wareid").InnerText);
            Assert.Equal(7, _proxy.GetSortFromWare(3001));
            // An unknown course still returns a document, but one with no roomname.
            Assert.Null(Wait.For<XmlDocument>(done => _proxy.GetLiveCourseAsync("NONE", x => done(x))).SelectSingleNode("root/roomname"));
        }

        [Fact]
        public void EnteringAndLeavingARoomAreRecorded()
        {
            var first = Wait.For<int>(done => _proxy.RecordEnterRoomAsync(2003, 501, "E1", "site", "bob", x => done(x)));
            var second = Wait.For<int>(done => _proxy.RecordEnterRoomAsync(2003, 501, "E1", "site", "bob", x => done(x)));
            // Each entry returns a new, larger id, even for the same user and room.
            Assert.True(first > 0 && second > first);
            // The leave callback takes no argument, so true is handed to Wait.For just to end the
            // wait.
            Wait.For<bool>(done => _proxy.RecordLeaveRoomAsync(first, 2003, 501, "E1", "site", "bob", () => done(true)));
            Assert.Contains("leave " + first + " E1 bob", StandIn.Log());
        }

        [Fact]
        public void TeacherIsOnlineOnceARoomModeIsAnnounced()
        {
            // The teacher counts as offline until SendRoomMode announces a mode, and ClearBoard
            // makes the teacher offline again.
            Assert.False(Wait.For<bool>(done => _proxy.CheckTeacherOnlineAsync("C1001", x => done(x))));
            Assert.True(_proxy.SendRoomMode("C1001", "3", "teacher1"));
            Assert.True(Wait.For<bool>(done => _proxy.CheckTeacherOnlineAsync("C1001", x => done(x))));
            _proxy.ClearBoard("C1001");
            Assert.False(Wait.For<bool>(done => _proxy.CheckTeacherOnlineAsync("C1001", x => done(x))));
        }

        [Fact]
        public void ClearingTheOnlineUsersAnswersAlsoWhenTheNetworkFails()
        {
            // ClearOnline calls back with null, which Wait.For<object> returns.
            Assert.Null(Wait.For<object>(done => _proxy.ClearOnline("C7007", done)));
            Assert.Contains("clear C7007", StandIn.Log());
            var proxy = System.Net.WebRequest.DefaultWebProxy;
            // All WebRequest traffic goes through port 9 on localhost so that the call fails; the
            // callback must still come. The setting is process-wide, hence the restore in finally.
            System.Net.WebRequest.DefaultWebProxy = new System.Net.WebProxy("http://127.0.0.1:9");
            try
            {
                Assert.Null(Wait.For<object>(done => _proxy.ClearOnline("C7007", done)));
            }
            finally
            {
                System.Net.WebRequest.DefaultWebProxy = proxy;
            }
        }

        [Fact]
        public void QuestionIsHandedOutOnce()
        {
            // The text holds <, &, a quote and a CRLF so that every escape can be seen.
            Assert.True(Wait.For<bool>(done => _proxy.UploadQuestion("bob", "Q1", "a<b & \"c\"\r\nd", done)));
            var reply = Wait.For<string>(done => _proxy.GetNewQuestion("Q1", done));
            var doc = new XmlDocument();
            doc.LoadXml(reply);
            var item = doc.SelectSingleNode("updatequestionxml/returnstring").InnerText;
            // InnerText removes one layer of XML escaping; the service's own escaping remains,
            // with &lt;, &amp;, &quot; and CRLF turned into <br />, in fields separated by |.
            Assert.StartsWith("bob|a&lt;b &amp; &quot;c&quot;<br />d|", item);
            // A second fetch finds nothing, because the question is handed out only once.
            Assert.DoesNotContain("returnstring", Wait.For<string>(done => _proxy.GetNewQuestion("Q1", done)));
        }

        [Fact]
        public void HandoutImagesAreListedUnderTheirFolder()
        {
            var file = Path.Combine(Path.GetTempPath(), "1.jpg");
            File.WriteAllBytes(file, Encoding.ASCII.GetBytes("slide"));
            // A page not marked as last gets a URL back but does not yet appear in the handout
            // list.
            var first = _proxy.UploadHandOutImg("teacher1", file, "讲义", "H1", "dir_2", false);
            Assert.StartsWith("http://", first);
            Assert.Empty(Wait.For<System.Collections.Generic.List<HandoutFile>>(done => _proxy.GetHandoutListAsync("H1", done)));
            var last = _proxy.UploadHandOutImg("teacher1", file, "讲义", "H1", "dir_2", true);
            // The reply holds fields separated by |, and the first is the image's URL, which
            // serves the uploaded bytes.
            var url = last.Split('|')[0];
            using (var client = new System.Net.WebClient())
                Assert.Equal("slide", client.DownloadString(url));

            var handout = Assert.Single(Wait.For<System.Collections.Generic.List<HandoutFile>>(done => _proxy.GetHandoutListAsync("H1", done)));
            Assert.Equal("讲义", handout.FileName);
            // The handout's FileUrl is the image URL without its last segment, that is, the
            // folder.
            Assert.Equal(url.Substring(0, url.LastIndexOf('/')), handout.FileUrl);
        }

        [Fact]
        public void PushUrlIsDecryptedToTheRtmpAddress()
        {
            // Key 1, the course and the user decrypt to the local media server's rtmp address,
            // with the course as the stream name.
            Assert.Equal("rtmp://127.0.0.1/videochat/C1001", _proxy.GetPushUrlPath(1, "C1001", "teacher1"));
        }
    }
}
