using System;
using System.Collections.Generic;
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
            Util.UserName = "bob";
            Util.UserID = 2003;
            Util.CourseCode = "C2002";
            var form = new FormWait();
            form.Show();
            Assert.True(Wait.Pumping(() => form.Text == "物理实验课", 10));
            Wait.Pumping(() => false, 4);
            Assert.False(Util.HasEnterRoom);

            Assert.True(new WebProxy().SendRoomMode("C2002", "1", "teacher1"));
            Assert.True(Wait.Pumping(() => Util.HasEnterRoom, 15));
            Assert.True(Wait.Pumping(() => StandIn.Log().Contains(" C2002 bob"), 10));
            Assert.Matches("enter [0-9]+ C2002 bob", StandIn.Log());
            Wait.Pumping(() => false, 1);

            form.Close();
            Assert.Matches("leave [1-9][0-9]* C2002 bob", StandIn.Log());
            Assert.False(Util.ExitNow);
        }

        [Fact]
        public void ChatPageCloseTypesGiveTheirMessages()
        {
            var messages = new List<string>();
            var obj = new ObjectForExit();
            obj.OnChatCallCloseClient += messages.Add;
            foreach (var type in new[] { "1", "2", "3", "9" })
                obj.CloseClient(type);
            Assert.Equal(new[] { "您被踢出了房间，您被迫下线！", "您的账户被锁定了，您被迫下线！", "您的账户在其他地方登录了，您被迫下线！", string.Empty }, messages);
        }
    }
}
