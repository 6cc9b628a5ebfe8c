using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;

namespace CYTAVIO.Network
{
    /// <summary>
    /// 本地网页服务：提供程序 web 目录下的文件
    /// </summary>
    public class SimpleHttpServer
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _root = Path.Combine(Application.StartupPath, "web");

        public SimpleHttpServer(int port)
        {
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            try
            {
                // If Start fails, for example because the port is taken or not permitted, the
                // error is traced and no thread starts. The caller is not told.
                _listener.Start();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                return;
            }
            // A background thread does not keep the process alive after the main window closes.
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            if (_listener.IsListening) _listener.Stop();
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    // GetContext throws once the listener is stopped, which ends this thread.
                    context = _listener.GetContext();
                }
                catch
                {
                    return;
                }
                var response = context.Response;
                try
                {
                    // Unescaping turns "%20" into a space. Leading slashes are removed so Combine
                    // does not treat the path as rooted.
                    var relative = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
                    var file = Path.GetFullPath(Path.Combine(_root, relative));
                    // GetFullPath resolves ".." before the prefix check. Anything that does not
                    // resolve under _root, or does not exist, gets 404.
                    if (file.StartsWith(_root) && File.Exists(file))
                    {
                        var data = File.ReadAllBytes(file);
                        // Only ".html" gets a text type. Every other file is sent as octet-stream.
                        response.ContentType = file.EndsWith(".html") ? "text/html; charset=utf-8" : "application/octet-stream";
                        response.ContentLength64 = data.Length;
                        response.OutputStream.Write(data, 0, data.Length);
                    }
                    else
                    {
                        response.StatusCode = 404;
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex);
                }
                finally
                {
                    // The response is closed on every path, including after errors.
                    response.Close();
                }
            }
        }
    }
}
