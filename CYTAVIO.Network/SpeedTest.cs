/*
 * Measures download throughput by fetching the file named by the SpeedTestFile app setting into
 * test.tmp under the application base directory. While downloading, it reports the progress
 * fraction and bytes per second; on completion, it reports elapsed milliseconds and the average
 * rate.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Configuration;

namespace CYTAVIO.Network
{
    public class SpeedTest
    {
        private static readonly string TestFile = ConfigurationManager.AppSettings["SpeedTestFile"];

        private WebClient _web;

        public void RunTest(DownloadingCallback downloadingCallback, DownloadedCallback downloadedCallback)
        {
            // A second call while a download is still running is ignored, so each instance runs
            // one measurement at a time.
            if (_web != null && _web.IsBusy) return;

            _web = new WebClient();

            Stopwatch watch = new Stopwatch();
            long filesize = 0;
            _web.DownloadProgressChanged += (o, e) =>
            {
                filesize = e.TotalBytesToReceive;
                if(downloadingCallback!=null)
                   downloadingCallback((double)e.BytesReceived / e.TotalBytesToReceive, (double)e.BytesReceived / watch.ElapsedMilliseconds * 1000d);
            };
            _web.DownloadFileCompleted += (o, e) =>
            {
                // The average rate is the last reported total size over elapsed time, e.g. 500000
                // bytes in 2000 ms gives 250000 bytes/s; an error or cancellation reports 0.
                if (downloadedCallback!=null)
                downloadedCallback(watch.ElapsedMilliseconds, e.Error != null || e.Cancelled ? 0d : (double)filesize / watch.ElapsedMilliseconds * 1000d);
                watch.Stop();
            };
            watch.Start();
            _web.DownloadFileAsync(new Uri(TestFile), AppDomain.CurrentDomain.BaseDirectory + "\\test.tmp");
        }
    }
}
