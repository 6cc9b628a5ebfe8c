/*
 * Runs the Boardcast pusher against a local media server and judges each push by what that server
 * receives. What arrives is seen as new files in the folder named by MEDIA_STREAMS, compared
 * before and after a desktop push. File pushes use short test videos made by ffmpeg. Error and
 * start/stop events are counted through handlers, and the handlers' return values steer retries.
 * The last test checks the recorder's device list, which the other tests rely on for the
 * microphone name.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using CYTAVIO.Video;
using Xunit;

namespace CYTAVIO.Tests
{
    /// <summary>
    /// The "media server" collection is shared with TeacherClientTests, so xUnit runs the tests of
    /// both classes one after another rather than side by side.
    /// </summary>
    [Collection("media server")]
    public class BoardcastTests
    {
        /// <summary>
        /// When MEDIA_STREAMS is unset, this is null and Directory.GetFiles throws on it.
        /// </summary>
        private static readonly string Streams = Environment.GetEnvironmentVariable("MEDIA_STREAMS");

        private static Boardcast NewBoardcast(string server)
        {
            // The microphone name matches the one RecorderListsTheDevicesByType expects from the
            // device list; without it or the server, DesktopStart refuses.
            return new Boardcast { CourseCode = "B1", UserName = "teacher1", BoardCastServerIp = server, AudioName = "Microphone (USB Audio)" };
        }

        private static string MakeVideo(int seconds)
        {
            // The file is cached by length in the temp folder, so a second call with the same
            // seconds reuses it without running ffmpeg; MakeVideo(2) gives cytavio-2s.mp4.
            var file = Path.Combine(Path.GetTempPath(), "cytavio-" + seconds + "s.mp4");
            // Makes a 320x240, 15 frames per second test picture plus a sine tone; -shortest ends
            // the file with the shorter input, and WaitForExit blocks until the file is written.
            if (!File.Exists(file))
                Process.Start("ffmpeg", "-y -loglevel error -f lavfi -i testsrc=duration=" + seconds + ":size=320x240:rate=15 -f lavfi -i sine=duration=" + seconds + " -shortest " + file).WaitForExit();
            return file;
        }

        [Fact]
        public void DesktopPushReachesTheMediaServerUntilStopped()
        {
            var before = Directory.GetFiles(Streams);
            var video = NewBoardcast("127.0.0.1");
            var errors = 0;
            // Returning false asks for no retry, as the retry test below shows; each error is
            // counted.
            video.SendVideoError += () => { errors++; return false; };
            string err = string.Empty;
            video.DesktopStart(ref err);
            Assert.Equal(string.Empty, err);
            string received = null;
            try
            {
                // received is set inside the condition so it stays available afterwards; the wait
                // ends only once a new file has passed 20000 bytes, which shows that real data
                // arrived.
                Assert.True(Wait.Until(() => (received = Directory.GetFiles(Streams).Except(before).FirstOrDefault()) != null && new FileInfo(received).Length > 20000));
            }
            finally
            {
                // The push is stopped in finally so that it ends even when the wait fails.
                video.StopDesktop();
            }
            Thread.Sleep(1000);
            var size = new FileInfo(received).Length;
            Thread.Sleep(1500);
            // The size read 1 s after stopping must not grow in the next 1.5 s, which shows that
            // the push really ended.
            Assert.Equal(size, new FileInfo(received).Length);
            Assert.Equal(0, errors);
        }

        [Fact]
        public void PushWithNoServerRaisesErrorAndRetriesWhileTheHandlerSaysSo()
        {
            var video = NewBoardcast("127.0.0.1:1936");
            var errors = 0;
            // This handler returns true on the first error (1 < 2) and false on the second (2 <
            // 2), so exactly one retry is expected.
            video.SendVideoError += () => ++errors < 2;
            string err = string.Empty;
            video.DesktopStart(ref err);
            Assert.True(Wait.Until(() => errors == 2));
            // A further second must bring no third error once the handler has said false.
            Thread.Sleep(1000);
            Assert.Equal(2, errors);
        }

        [Fact]
        public void DesktopStartRefusesWithoutServerOrMicrophone()
        {
            // This object has no server address; the next one has no microphone, and each must be
            // refused with a message.
            var video = new Boardcast { CourseCode = "B1", AudioName = "Microphone (USB Audio)" };
            string err = string.Empty;
            video.DesktopStart(ref err);
            Assert.NotEmpty(err);
            video = new Boardcast { CourseCode = "B1", BoardCastServerIp = "127.0.0.1" };
            err = string.Empty;
            video.DesktopStart(ref err);
            Assert.NotEmpty(err);
        }

        [Fact]
        public void FilePushStartsThenStopsAtTheEnd()
        {
            var video = NewBoardcast("127.0.0.1");
            video.FileName = MakeVideo(2);
            string started = null, stopped = null;
            video.BoardcastVideoStart += f => started = f;
            video.BoardcastVideoStop += f => stopped = f;
            string err = string.Empty;
            video.BoardCastVideo(ref err, 0);
            Assert.Equal(string.Empty, err);
            // The start event has already been raised when BoardCastVideo returns, with the file
            // name as its argument, while the stop event has not.
            Assert.Equal(video.FileName, started);
            Assert.Null(stopped);
            // The video lasts 2 s, so the stop event comes when the file has been pushed to its
            // end.
            Assert.True(Wait.Until(() => stopped != null));
            Assert.Equal(video.FileName, stopped);
        }

        [Fact]
        public void StoppedFilePushRaisesNoStop()
        {
            var video = NewBoardcast("127.0.0.1");
            video.FileName = MakeVideo(10);
            var stops = 0;
            video.BoardcastVideoStop += f => stops++;
            string err = string.Empty;
            video.BoardCastVideo(ref err, 0);
            Thread.Sleep(1500);
            // The push is stopped by hand partway through a 10 s video; a stop made this way must
            // raise no BoardcastVideoStop.
            video.StopVideo();
            Thread.Sleep(1500);
            Assert.Equal(0, stops);
        }

        [Fact]
        public void RecorderListsTheDevicesByType()
        {
            var devices = new VideoRecordFFMPEG().GetDeviceList();
            // Video devices come in enumeration order, with screen capture first and the camera
            // second; EquipmentTests relies on this order for index 1.
            Assert.Equal(new[] { "UScreenCapture", "USB Camera" }, devices.Where(d => d.DeviceType == VideoRecordFFMPEG.DeviceType.Video).Select(d => d.DeviceName));
            Assert.Equal(new[] { "Microphone (USB Audio)" }, devices.Where(d => d.DeviceType == VideoRecordFFMPEG.DeviceType.Audio).Select(d => d.DeviceName));
        }
    }
}
