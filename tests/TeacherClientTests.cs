using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using CYTAVIO.Network;
using CYTAVIO.TeacherClient;
using Xunit;

namespace CYTAVIO.Tests
{
    [Collection("media server")]
    public class TeacherClientTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so these shared statics are reset before
        /// every test.
        /// </summary>
        public TeacherClientTests()
        {
            Util.UserName = "teacher1";
            Util.UserId = 1001;
            Util.CourseCode = "C3003";
            Util.ExitNow = false;
            Util.IsInRecording = false;
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            // The search also looks inside nested controls, and Single throws unless exactly one
            // control has that name.
            return (T)form.Controls.Find(name, true).Single();
        }

        private static void Click(Control control)
        {
            // Control.OnClick is protected, so it is called through reflection; this raises Click
            // on any control, not only on buttons.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        private static void CloseInMode(FormClassBase form, int mode)
        {
            // NextMode is set before Close, so it is in place while the window closes; then
            // messages are pumped for up to 5 s until the window is disposed.
            form.NextMode = mode;
            form.Close();
            Wait.Pumping(() => form.IsDisposed, 5);
        }

        [Fact]
        public void StartReadsTheCourseForTheWindows()
        {
            Program.LoadCourse();
            Assert.Equal("化学直播课", Util.RoomName);
            Assert.Equal("www.live-classroom.example", Util.Website);
            Assert.Equal(9, Util.WareSortId);
            Assert.Equal("127.0.0.1", Util.ServerIp);
        }

        [Fact]
        public void ClassModeListsHandoutsAndPopsUpQuestions()
        {
            var slide = Path.Combine(Path.GetTempPath(), "1.jpg");
            File.WriteAllBytes(slide, Encoding.ASCII.GetBytes("slide"));
            // Uploading the slide as the last page (true) lets the handout appear in the list;
            // pages not marked last are not listed, as WebProxyTests shows.
            Assert.NotEmpty(new WebProxy().UploadHandOutImg("teacher1", slide, "第一章", "C3003", "ch1_1", true));

            var form = new FormClass();
            form.Show();
            var handouts = Find<ComboBox>(form, "CBFileList");
            Assert.True(Wait.Pumping(() => handouts.Items.Contains("第一章"), 10), "handout listed");
            // Opening the window must announce mode 3 for the course.
            Assert.Contains("mode C3003 3", StandIn.Log());
            // The page opens on the board, so picking a handout must first switch it to documents.
            Assert.Equal("B", typeof(FormClass).GetField("_flashMode", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));

            // Escaped by the service as "a &amp;lt; b<br />c": "&amp;" is decoded last, so "&lt;" stays text.
            // The reply comes back on this thread, which now has a window: messages are pumped meanwhile.
            var sent = false;
            new WebProxy().UploadQuestion("bob", "C3003", "a &lt; b\r\nc", ok => sent = ok);
            Assert.True(Wait.Pumping(() => sent, 10), "question sent");
            FormQPop pop = null;
            // Waits up to 15 s for a FormQPop among the open forms; pop is set inside the
            // condition.
            Assert.True(Wait.Pumping(() => (pop = Application.OpenForms.OfType<FormQPop>().FirstOrDefault()) != null, 15));
            Wait.Pumping(() => false, 1);
            // The label shows the text decoded once: "&amp;lt;" becomes "&lt;" and "<br />"
            // becomes a line break.
            Assert.Equal("a &lt; b\r\nc", Find<Label>(pop, "label1").Text);
            pop.Close();
            CloseInMode(form, 3);
        }

        [Fact]
        public void PickingALineClosesTheDialogWithTheServersAddress()
        {
            // ServerIp is emptied so that a value found afterwards shows that the dialog wrote it.
            Util.ServerIp = string.Empty;
            var changes = 0;
            var form = new FormDesktopSpeed(() => changes++);
            var closedByItself = true;
            // Ends a dialog that stays open, so that the test fails instead of waiting for ever.
            var giveUp = new Timer { Interval = 15000 };
            giveUp.Tick += (o, e) =>
            {
                closedByItself = false;
                giveUp.Stop();
                form.Enabled = true;
                form.Close();
            };
            // ShowDialog blocks this thread, so the click is made from Shown, inside the dialog's
            // own message loop.
            form.Shown += (o, e) =>
            {
                giveUp.Start();
                Click(form.Controls.OfType<Button>().Single(b => b.Text == "教育网线路"));
            };
            form.ShowDialog();
            giveUp.Dispose();
            form.Dispose();
            Assert.True(closedByItself, "dialog closed");
            // Picking the line sets ServerIp to the server's address and calls the change callback
            // exactly once.
            Assert.Equal("127.0.0.1", Util.ServerIp);
            Assert.Equal(1, changes);
        }

        [Fact]
        public void DesktopRecordingReachesTheRecorderWithItsLength()
        {
            Util.ServerIp = "127.0.0.1";
            Util.Website = "www.live-classroom.example";
            var form = new FormDesktop();
            string log;
            try
            {
                form.Show();
                Wait.Pumping(() => false, 2);
                Click(Find<Control>(form, "IBRecord"));
                Assert.True(Util.IsInRecording);
                // Recording runs for about 2 s before the pause, so the first file's length cannot
                // be 0.
                Wait.Pumping(() => false, 2);
                Click(Find<Control>(form, "IBPause"));
                // A second file, paused at once: its length starts again from nothing.
                Wait.Pumping(() => false, 1);
                Click(Find<Control>(form, "IBRecord"));
                Click(Find<Control>(form, "IBPause"));
                // The log is read before the window closes, while both length records are already
                // in it.
                log = StandIn.Log();
            }
            finally
            {
                CloseInMode(form, 3);
            }
            Assert.Matches("videolog add C3003 record/[0-9]+/www.live-classroom.example/C3003/rec/[0-9]+_desk", log);
            Assert.Matches("record start C3003 record/[0-9]+/www.live-classroom.example/C3003/rec [0-9]+_desk", log);
            var lengths = System.Text.RegularExpressions.Regex.Matches(log, "videolog length record/.*_desk ([0-9]+)");
            // Matches come in log order, so the second to last length belongs to the first file
            // (about 2 s) and the last belongs to the file paused at once.
            Assert.NotEqual("0", lengths[lengths.Count - 2].Groups[1].Value);
            Assert.Equal("0", lengths[lengths.Count - 1].Groups[1].Value);
            // Closing the window in mode 3 must also stop the recording on the server.
            Assert.Contains("record stop C3003", log);
        }

        [Fact]
        public void CameraWindowOpensWhenTheSavedCameraIsNoLongerARow()
        {
            // The one camera here is device 1 (after the screen), and row 0 of the list.
            Util.CamId = 1;
            var form = new FormDesktopCam(null);
            try
            {
                form.Show();
                // Saved camera 1 falls on row 0 because the list leaves the screen capture out.
                Assert.Equal(0, Find<ComboBox>(form, "CBCamList").SelectedIndex);
            }
            finally
            {
                // Closed before the camera opens: the preview cannot run here.
                form.Close();
            }
        }
    }
}
