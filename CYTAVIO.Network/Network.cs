/*
 * Declares the callback signatures used for asynchronous network results (update checks, login,
 * room handling, server address lookup, download progress, live course data, teacher presence),
 * simple data holders for a school's domain, a handout file and a server reply, and a WebClient
 * subclass that sets up each HTTP request. None of the delegates is invoked here; they only fix
 * the parameter lists that senders and handlers must share.
 */
using System.Net;
using System;
using CYTAVIO.Utility;
using System.Windows.Forms;   
using System.Xml;
namespace CYTAVIO.Network
{
    public delegate void CheckUpdateCallback(bool hasNewVer, String NotifyInfo, String UpdateDetail);

    public delegate void LoginCallback(int userId, string message);

    public delegate void CreateRoomCallBack(bool suc);

    public delegate void EnterRoomCallback(int enterId);

    public delegate void LeaveRoomCallback();

    public delegate void GetFmsipCallback(string ipaddress);

    public delegate void DownloadedCallback(double time, double speed);

    public delegate void DownloadingCallback(double rate, double speed);

    public delegate void GetLiveCourseCallback(XmlDocument xml);

    public delegate void GetLiveTypeCallBack(String liveType);

    public delegate void CheckTeacherOnlineCallback(bool online);

    /// <summary>
    /// 学校和域名
    /// </summary>
    public class SchoolDomain
    {
        private string _domain;         // 学校域名
        private string _schoolName;     // 学校名称

        /// <summary>
        /// 域名
        /// </summary>
        public string Domain
        {
            get { return _domain; }
            set { _domain = value; }
        }

        /// <summary>
        /// 学校名称
        /// </summary>
        public string SchoolName
        {
            get { return _schoolName; }
            set { _schoolName = value; }
        }
    }

    /// <summary>
    /// 文件
    /// </summary>
    public class HandoutFile
    {
        private string _fileName;           // 文件名称
        private string _fileUrl;            // 文件的URL           
        private string _fileId;             // 文件id

        /// <summary>
        /// 文件名称
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        /// <summary>
        /// 文件url
        /// </summary>
        public string FileUrl
        {
            get { return _fileUrl; }
            set { _fileUrl = value; }
        }

        /// <summary>
        /// 文件id
        /// </summary>
        public string FileId
        {
            get { return _fileId; }
            set { _fileId = value; }
        }
    }

    /// <summary>
    /// 返回数据集
    /// </summary>
    public class ReturnItem
    {
        /// <summary>
        /// The result code is kept as a string, not a number, so callers compare it as text.
        /// </summary>
        private string _retCode;            // 返回值                   
        private string _retMsg;             // 返回消息
        private string _retDesc;            // 返回描述

        /// <summary>
        /// 返回值
        /// </summary>
        public string ResultCode
        {
            get { return _retCode; }
            set { _retCode = value; }
        }

        /// <summary>
        /// 返回消息
        /// </summary>
        public string Msg
        {
            get { return _retMsg; }
            set { _retMsg = value; }
        }

        /// <summary>
        /// 返回描述
        /// </summary>
        public string Desc
        {
            get { return _retDesc; }
            set { _retDesc = value; }
        }
    }

    /// <summary>
    /// Overrides request creation so that every download or upload made through this client gets
    /// the same logging, timeouts and headers without any setup by the caller.
    /// </summary>
    internal class WebProxyClient : WebClient
    {
        protected override WebRequest GetWebRequest(Uri address)
        {
            // Writes each requested URL to the trace output before the request is built.
            System.Diagnostics.Trace.WriteLine("获取数据:" + address);
            // The address must use http or https, because any other scheme gives a request that is
            // not an HttpWebRequest and this cast then throws.
            var r = (HttpWebRequest)base.GetWebRequest(address);
            // Waits up to 100000 ms (100 seconds) for the response, while each single read or
            // write on the stream gets 10000 ms (10 seconds).
            r.Timeout = 100000;
            r.ReadWriteTimeout = 10000;
            r.Headers.Add("accept-language", "zh-cn");
            // Closes the connection after each request instead of keeping it open for reuse.
            r.KeepAlive = false;
            return r;
        }
    }
}
