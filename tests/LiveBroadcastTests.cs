/*
 * Tests the live broadcast program from three sides: the login model's user setting and remembered
 * password, a start of the built program under mono in another time zone, and the updater's
 * version feed. The running program's windows are found by their titles through xdotool.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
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
            // The login model keeps remembered details in this file in the startup folder.
            var saved = Path.Combine(Application.StartupPath, "logininfo.dll");
            var model = new LoginModel { UserName = "alice", SelectedDomain = "@finance-school.example", Password = "alice123", RememberPassword = true };
            // DoLogin reports through a callback, so Wait.For blocks until the callback is called.
            Wait.For<object>(model.DoLogin);
            Assert.Equal(2001, Utility.Utility.UserId);
            Assert.Equal("alice@finance-school.example", Utility.Utility.UserName);
            // The program's own fixed key must not open the saved password.
            var bytes = File.ReadAllBytes(saved);
            // Rc4 works on the byte array in place; the result is read as text only to search it
            // for the plain password.
            Utility.Rc4Crypto.Rc4(bytes, Utility.Rc4Crypto.MainKey);
            Assert.DoesNotContain("alice123", Encoding.Default.GetString(bytes));

            var loaded = new LoginModel();
            loaded.LoadSavedInfo();
            Assert.Equal("alice", loaded.UserName);
            Assert.Equal("@finance-school.example", loaded.SelectedDomain);
            Assert.Equal("alice123", loaded.Password);

            // Logging in again without RememberPassword must delete the saved file.
            model.RememberPassword = false;
            Wait.For<object>(model.DoLogin);
            Assert.False(File.Exists(saved));
        }

        private static string WindowNames()
        {
            // Lists the name of every window on the X display; this needs bash and xdotool on the
            // machine running the tests.
            var xdotool = Process.Start(new ProcessStartInfo("bash", "-c 'for w in $(xdotool search --name .); do xdotool getwindowname $w; done'")
                { UseShellExecute = false, RedirectStandardOutput = true });
            var names = xdotool.StandardOutput.ReadToEnd();
            xdotool.WaitForExit();
            return names;
        }

        [Fact]
        public void StartOpensTheLoginWindowWithARightClockInAnyTimeZone()
        {
            // The built program is found three folders above the test output, in the LiveBroadcast
            // project's Debug output.
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../CYTAVIO.LiveBroadcast/bin/Debug/CYTAVIO.LiveBroadcast.exe");
            var start = new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false };
            // TZ is set only for the child process, so the program runs with a New York local time
            // while the tests keep theirs.
            start.EnvironmentVariables["TZ"] = "America/New_York";
            using (var program = Process.Start(start))
            {
                try
                {
                    Assert.True(Wait.Until(() => WindowNames().Contains("云途直播课堂 - 登录"), 20), "login window");
                    // This check runs once, just after the login window appears, so a window
                    // titled 提示 that opens later is not seen.
                    Assert.DoesNotContain("提示", WindowNames());
                }
                finally
                {
                    // The program is killed in finally so it does not outlive a failed assertion.
                    program.Kill();
                }
            }
        }

        [Fact]
        public void UpdateFetchesOnlyChangedFilesAndTakesTheFeedVersion()
        {
            var dir = Application.StartupPath;
            File.WriteAllText(Path.Combine(dir, "version.xml"), "<root><ver>0.9.0.0</ver><files>" +
                "<file name=\"help.txt\" path=\"\\help.txt\" url=\"\" ver=\"0.9.0.0\"/>" +
                "<file name=\"notes.txt\" path=\"\\notes.txt\" url=\"\" ver=\"1.0.0.0\"/></files></root>");
            // help.txt is removed so that finding it after DoUpdate shows it was downloaded.
            File.Delete(Path.Combine(dir, "help.txt"));
            var update = new Update();
            string detail = null;
            // The callback gets a flag, a notice and the update details; the details are kept only
            // when a new version is reported.
            update.CheckUpdate((hasNewVer, notice, updateDetail) => detail = hasNewVer ? updateDetail : null);
            Assert.Contains("1.首个版本", detail);
            Assert.Equal(new[] { "help.txt" }, update.FileLists.Select(f => f.FileName));

            string result = null;
            update.DoUpdate(null, message => result = message);
            Assert.Equal("更新成功", result);
            Assert.Equal("云途直播课堂 帮助", File.ReadAllText(Path.Combine(dir, "help.txt")).Trim());
            // notes.txt was never on disk, and being unchanged it is not fetched either.
            Assert.False(File.Exists(Path.Combine(dir, "notes.txt")));
            // After the update the local version has taken the feed's, so no newer version
            // remains.
            Assert.False(update.HasNewVersion());
        }
    }
}
