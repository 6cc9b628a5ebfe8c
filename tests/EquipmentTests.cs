/*
 * Checks that EquipmentManager's video list drops UScreenCapture while the camera keeps its index
 * 1 from the full enumeration, and that the audio list holds the one microphone.
 */
using System.Linq;
using CYTAVIO.Video;
using Xunit;

namespace CYTAVIO.Tests
{
    public class EquipmentTests
    {
        [Fact]
        public void VideoListLeavesScreenCaptureOutAndKeepsEnumerationIndex()
        {
            var videos = EquipmentManager.GetVideoInputDevice();
            Assert.DoesNotContain(videos, v => v.Name == "UScreenCapture");
            var camera = Assert.Single(videos);
            Assert.Equal(1, camera.Index);

            var audios = EquipmentManager.GetAudioInputDevice();
            Assert.Equal("Microphone (USB Audio)", Assert.Single(audios).Name);
        }
    }
}
