using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CYTAVIO.Network;
using CYTAVIO.StudyClient;
using Xunit;

namespace CYTAVIO.Tests
{
    public class StudyClientTests
    {
        [Fact]
        public void WaitWindowWaitsForTheTeacherThenEntersAndRecordsTheLeave()
        {
            // These statics are set before the window is created, because the window reads them.
            Util.UserName = "bob";
            Util.UserID = 2003;
            Util.CourseCode = "C2002";
            var form = new FormWait();
            form.Show();
            // The title becomes the course's room name once the course information has come back.
            Assert.True(Wait.Pumping(() => form.Text == "物理实验课", 10));
            // With no teacher online yet, four more seconds of waiting must not enter the room.
            Wait.Pumping(() => false, 4);
            Assert.False(Util.HasEnterRoom);

            // Announcing a room mode as teacher1 makes the teacher count as online, as
            // WebProxyTests shows.
            Assert.True(new WebProxy().SendRoomMode("C2002", "1", "teacher1"));
            Assert.True(Wait.Pumping(() => Util.HasEnterRoom, 15));
            Assert.True(Wait.Pumping(() => StandIn.Log().Contains(" C2002 bob"), 10));
            Assert.Matches("enter [0-9]+ C2002 bob", StandIn.Log());
            Wait.Pumping(() => false, 1);

            form.Close();
            // The leave record carries the non-zero id that the enter record received, together
            // with the course and the user.
            Assert.Matches("leave [1-9][0-9]* C2002 bob", StandIn.Log());
            Assert.False(Util.ExitNow);
        }

        [Fact]
        public void SuggestionIsSentOnlyWithTextAndThenTheWindowCloses()
        {
            Util.UserName = "bob";
            Util.CourseCode = "C1001";
            var form = new FormSuggestion();
            form.Show();
            var boxes = 0;
            // Answers each message box, which would otherwise wait for a click for ever.
            var answer = new Timer { Interval = 200 };
            answer.Tick += (o, e) =>
            {
                // Every open form whose type is named MessageBoxForm is counted and closed; ToList
                // takes a copy because closing a form changes OpenForms.
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    boxes++;
                    box.Close();
                }
            };
            answer.Start();
            var send = form.Controls.OfType<Button>().Single(b => b.Text == "发送");
            Func<int> sent = () => Regex.Matches(StandIn.Log(), "question C1001 bob").Count;
            var before = sent();
            try
            {
                // With an empty text box, one message box must appear, nothing may be sent, and
                // the window must stay open.
                send.PerformClick();
                Assert.True(Wait.Pumping(() => boxes == 1, 10));
                Assert.Equal(before, sent());
                Assert.False(form.IsDisposed);

                form.Controls.OfType<TextBox>().Single().Text = "多讲些例题";
                // With text in the box, the question is sent once, a second message box appears
                // and the window closes.
                send.PerformClick();
                Assert.True(Wait.Pumping(() => form.IsDisposed, 15), "window closed");
                Assert.Equal(2, boxes);
                Assert.Equal(before + 1, sent());
            }
            finally
            {
                answer.Dispose();
                form.Dispose();
            }
        }

        [Fact]
        public void ChatPageCloseTypesGiveTheirMessages()
        {
            var messages = new List<string>();
            var obj = new ObjectForExit();
            obj.OnChatCallCloseClient += messages.Add;
            foreach (var type in new[] { "1", "2", "3", "9" })
                obj.CloseClient(type);
            // Types 1, 2 and 3 each give a message and type 9 gives an empty string; each call
            // raises the event once, which makes four entries.
            Assert.Equal(new[] { "您被踢出了房间，您被迫下线！", "您的账户被锁定了，您被迫下线！", "您的账户在其他地方登录了，您被迫下线！", string.Empty }, messages);
        }
    }
}
