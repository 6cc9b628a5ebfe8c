using System.Net;

namespace CYTAVIO.Tests
{
    /// <summary>What the server stand-in has recorded (its /stub/log), to see that a call arrived.</summary>
    internal static class StandIn
    {
        public static string Log()
        {
            using (var client = new WebClient())
                return client.DownloadString("http://www.live-classroom.example/stub/log");
        }
    }
}
