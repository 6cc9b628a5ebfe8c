using System.IO;
using System.Linq;
using System.Windows.Forms;
using CYTAVIO.LiveBroadcast.ViewModel;
using CYTAVIO.Network;
using Xunit;

namespace CYTAVIO.Tests
{
    public class LiveBroadcastTests
    {
        [Fact]
        public void LoginSetsTheUserAndRemembersItOnlyWhenAsked()
        {
            var saved = Path.Combine(Application.StartupPath, "logininfo.dll");
            var model = new LoginModel { UserName = "alice", SelectedDomain = "@finance-school.example", Password = "alice123", RememberPassword = true };
            Wait.For<object>(model.DoLogin);
            Assert.Equal(2001, Utility.Utility.UserId);
            Assert.Equal("alice@finance-school.example", Utility.Utility.UserName);

            var loaded = new LoginModel();
            loaded.LoadSavedInfo();
            Assert.Equal("alice", loaded.UserName);
            Assert.Equal("@finance-school.example", loaded.SelectedDomain);
            Assert.Equal("alice123", loaded.Password);

            model.RememberPassword = false;
            Wait.For<object>(model.DoLogin);
            Assert.False(File.Exists(saved));
        }

        [Fact]
        public void UpdateFetchesOnlyChangedFilesAndTakesTheFeedVersion()
        {
            var dir = Application.StartupPath;
            File.WriteAllText(Path.Combine(dir, "version.xml"), "<root><ver>0.9.0.0</ver><files>" +
                "<file name=\"help.txt\" path=\"\\help.txt\" url=\"\" ver=\"0.9.0.0\"/>" +
                "<file name=\"notes.txt\" path=\"\\notes.txt\" url=\"\" ver=\"1.0.0.0\"/></files></root>");
            File.Delete(Path.Combine(dir, "help.txt"));
            var update = new Update();
            string detail = null;
            update.CheckUpdate((hasNewVer, notice, updateDetail) => detail = hasNewVer ? updateDetail : null);
            Assert.Contains("1.首个版本", detail);
            Assert.Equal(new[] { "help.txt" }, update.FileLists.Select(f => f.FileName));

            string result = null;
            update.DoUpdate(null, message => result = message);
            Assert.Equal("更新成功", result);
            Assert.Equal("云途直播课堂 帮助", File.ReadAllText(Path.Combine(dir, "help.txt")).Trim());
            Assert.False(File.Exists(Path.Combine(dir, "notes.txt")));
            Assert.False(update.HasNewVersion());
        }
    }
}
