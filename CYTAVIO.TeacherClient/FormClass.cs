/*
 * Runs the teacher's live-class window: a hosted web page does the class itself, and the form
 * around it adds handout upload, student questions, notices, shared documents and a switch between
 * class modes. The constructor wires every handler. The page calls back through ObjectForSwf to
 * reveal the toolbar, request a resize or end the class, and the form drives the page through
 * InvokeScript calls. Two timers share a queue: one polls the server for new student questions and
 * enqueues them, and the other pops them up one at a time. Closing takes two passes. OnClosing
 * first cancels the close, saves recording state and enables timerClose, and the timer then closes
 * the form for real about a second later.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml;
using CYTAVIO.Controls;
using CYTAVIO.Network;
using CYTAVIO.Utility;
using CYTAVIO.Video;
using System.Reflection;
using System.ComponentModel;

namespace CYTAVIO.TeacherClient
{
    /// <summary>
    /// Most fields are read and written on the UI thread; worker threads reach controls only
    /// through Invoke.
    /// </summary>
    public class FormClass : FormClassBase
    {
        #region members
        /// <summary>
        /// 10485760 is 10 × 1024 × 1024 bytes, so 10 MiB.
        /// </summary>
        const long Maxfilesize = 10485760L;
        /// <summary>
        /// The dialog lists four patterns (ppt, pptx, pps, ppsx), although its label names only
        /// two.
        /// </summary>
        private const string PptFilter = @"PPT演示文稿(*.ppt,*.pptx)|*.ppt;*.pptx;*.pps;*.ppsx";

        int _closeFlag = 0;
        /// <summary>
        /// Filled by the question-poll callback and drained by TimerPop, one entry per popup.
        /// </summary>
        private readonly Queue<StuQuestion> _messageQueue = new Queue<StuQuestion>();

        /// <summary>
        /// Kept aligned with CBFileList shifted by one: combo item 0 is a placeholder, so combo
        /// index n maps to _flist[n - 1].
        /// </summary>
        List<HandoutFile> _flist = new List<HandoutFile>();

        /// <summary>
        /// URL of the handout most recently sent to the page; ClearBoard reports it to the server
        /// on close, and stays empty if no handout was opened.
        /// </summary>
        private string _currentFile = string.Empty;

        /// <summary>
        /// "B" is board mode; the handout selector sets "D". The setter only swaps the two toolbar
        /// images, so any value other than "B" shows the handout as selected.
        /// </summary>
        private string _flashMode = "B";
        private string FlashMode
        {
            get { return _flashMode; }
            set
            {
                _flashMode = value;
                if (FlashMode == "B")
                {
                    PBHandout.Image = ResTeacher.NewClassHandout;
                    PBBoard.Image = ResTeacher.NewClassBoardSelected;
                }
                else
                {
                    PBHandout.Image = ResTeacher.NewClassHandoutSelected;
                    PBBoard.Image = ResTeacher.NewClassBoard;
                }
            }
        }

        /// <summary>
        /// Counts poll replies that were empty; it is reset only after a reply parses far enough to
        /// yield a status node.
        /// </summary>
        private int _errorCnt = 0;
        /// <summary>
        /// Set together with _isFlashClose by the two closes that skip the exit prompt and
        /// ClearBoard in OnClosing.
        /// </summary>
        private bool _isNetWorkDown = false;
        private bool _isFlashClose = false;
        /// <summary>
        /// Set only by timerClose; when true, OnClosing lets the close go through.
        /// </summary>
        private bool _nextClose;
        #endregion

        #region constructor

        public FormClass()
        {
            InitializeComponent();

            // The page's script reaches this object through ObjectForScripting, so its events come
            // from the page and not from the form.
            var obj = new ObjectForSwf();
            obj.OnSwfReady += (o, e) =>
            {
                // The toolbar stays hidden until the page reports it is ready. Later code uses
                // IBOpenHandout.Visible as the sign that the page can answer script calls.
                IBOpenHandout.Visible = true;
                CBFileList.Visible = true;
                PBHandout.Visible = true;
                IBSettings.Visible = true;
                IBSelectMode.Visible = true;
                ResizeClassWeb();
            };
            obj.OnResizeWin += (o, e) => { ResizeClassWeb();};
            obj.OnClassOver += (o, e) =>
            {
                _isFlashClose = true;
                _closeFlag = 1;
                Close();
            };
            webClass.ObjectForScripting = obj;

            IBClose.Click += (o, e) =>
            {
                _closeFlag = 2;
                Close();
            };

            Load += (o, e) =>
            {
                lblClassName.Text = Util.RoomName;
                // Fills the primary screen's working area. The browser loses 75 px of height for
                // the header and menu strips docked above it (32 + 41 px) plus a small margin.
                Width = Screen.PrimaryScreen.WorkingArea.Width;
                Height = Screen.PrimaryScreen.WorkingArea.Height;
                Top = 0;
                Left = 0;
                webClass.Width = Width - 4;
                webClass.Height = Height - 75;
                // The page URL is built from the browser's height, so the height must be set
                // before the URL.
                var url = Util.GetWebClassUrl(webClass.Height);
                webClass.Url = new Uri(url);
                LoadFileList();
                // Polling starts only once the form is loaded; the constructor turns off the
                // designer's enabled state below.
                TimerQuestion.Enabled = true;

                var req = new WebProxy();
                // Reports room mode "3" to the server on entry; the mode menu below sends "1" or
                // "2" before it leaves.
                req.SendRoomMode(Util.CourseCode, "3", Util.UserName);

                FlashMode = "B";
            };

            IBMin.Click += (o, e) => WindowState = FormWindowState.Minimized;

            PNHeader.MouseDown += (o, e) =>SetMove(Handle);

            IBOpenHandout.Click += (o, e) =>
            {
                ResizeClassWeb();
                // Conversion needs PowerPoint installed, so a missing copy stops the upload before
                // any dialog appears.
                if (!FileConvert.CheckPpt2003())
                {
                    MessageBox.Show("未能检测到您电脑中的Powerpoint软件");
                    return;
                }
                var openfile = new OpenFileDialog
                {
                    Filter = PptFilter
                };
                openfile.ShowDialog();
                // An empty FileName means the dialog was cancelled.
                if (openfile.FileName == string.Empty)
                    return;
                string fileName = openfile.FileName;
                string name = Path.GetFileNameWithoutExtension(fileName);

                lblHandoutNotice.Text = "正在转换文档.请稍等...";
                PNProg.Visible = true;
                // Each upload gets its own folder named by a timestamp down to milliseconds, for
                // example web\20240101093015123, so slide images from different uploads never mix.
                var savePath = AppDomain.CurrentDomain.BaseDirectory + "web\\" + DateTime.Now.ToString("yyyyMMddHHmmssfff");
                ConvertPpt2ImgAndUpload(fileName, savePath, name);
            };

            // Captured by the handler so that picking the item already shown does not resend it to
            // the page.
            var lastfileindex = -1;
            CBFileList.SelectedIndexChanged += (o, e) =>
            {
                // Index 0 is the placeholder item and opens nothing.
                if (CBFileList.SelectedIndex == 0)
                    return;
                if(CBFileList.SelectedIndex == lastfileindex)
                    return;
                try
                {                 
                    lastfileindex = CBFileList.SelectedIndex;
                    // The page is switched to document view once, when the form leaves board mode,
                    // and then receives the file's URL, encoded name and id.
                    if (FlashMode  != "D")
                    {
                        Debug.Assert(webClass.Document != null, "webClass.Document != null");
                        webClass.Document.InvokeScript("gotoDoc");
                        FlashMode = "D";
                    }
                    Debug.Assert(webClass.Document != null, "webClass.Document != null");
                    webClass.Document.InvokeScript("passUrl",
                        new object[]
                        {_flist[CBFileList.SelectedIndex - 1].FileUrl, UrlEncode(_flist[CBFileList.SelectedIndex - 1].FileName), _flist[CBFileList.SelectedIndex - 1].FileId});
                    _currentFile = _flist[CBFileList.SelectedIndex - 1].FileUrl;
                }
                catch(Exception ex)
                {
                    Trace.WriteLine(ex);
                }
            };

            // The designer enables this timer; it stays off until Load turns it on.
            TimerQuestion.Enabled = false;
            TimerQuestion.Tick += (o, e) =>
            {
                // The timer stops itself for each request and restarts only at the end of the
                // callback, so polls never overlap; each starts about 5000 ms after the last
                // reply.
                TimerQuestion.Enabled = false;
                var req = new WebProxy();
                req.GetNewQuestion(Util.CourseCode, re =>
                {
                    if (re == string.Empty)
                    {
                        _errorCnt++;
                        // The sixth empty reply in a row, with no parsed reply in between, counts
                        // as a lost network and closes the form without the exit prompt.
                        if (_errorCnt > 5)
                        {
                            MessageBox.Show("您的网络连接异常或已中断，请检查电脑及相关网络设备！", "提示");
                            _isNetWorkDown = true;
                            _closeFlag = 3;
                            Close();
                        }
                    }
                    try
                    {
                        var xdoc = new XmlDocument();
                        xdoc.LoadXml(re);
                        var snode = xdoc.SelectSingleNode("updatequestionxml/status");
                        Debug.Assert(snode != null, "snode != null");
                        var status = snode.InnerText;
                        if (status == "1")
                        {
                            var lists = xdoc.SelectNodes("updatequestionxml/returnstring");
                            Debug.Assert(lists != null, "list != null");
                            foreach (XmlNode xn in lists)
                            {
                                try
                                {
                                    var str = xn.InnerText;
                                    // Each entry is name|content|time. Content is taken between
                                    // the first and last bar, so it may hold bars itself:
                                    // "u1|a|b|09:30" gives UserName "u1", Content "a|b", Time
                                    // "09:30". An entry with no bar makes Substring throw, and the
                                    // inner catch skips only that entry.
                                    var pos1 = str.IndexOf('|');
                                    var pos2 = str.LastIndexOf('|');
                                    var question = new StuQuestion
                                    {
                                        UserName = str.Substring(0, pos1),
                                        Time = str.Substring(pos2 + 1),
                                        Content = str.Substring(pos1 + 1, pos2 - pos1 - 1)
                                    };
                                    // The server sends HTML-escaped text; line breaks become CRLF
                                    // for the popup.
                                    question.Content = question.Content.Replace("<br />", "\r\n");
                                    question.Content = question.Content.Replace("&nbsp;", " ");
                                    question.Content = question.Content.Replace("&gt;", ">");
                                    question.Content = question.Content.Replace("&lt;", "<");
                                    question.Content = question.Content.Replace("&quot;", "\"");
                                    // "&amp;" is decoded after the other entities. That way
                                    // "&amp;lt;" becomes the text "&lt;" and not "<".
                                    question.Content = question.Content.Replace("&amp;", "&");
                                    _messageQueue.Enqueue(question);
                                }
                                catch (Exception ex)
                                {
                                    Trace.WriteLine(ex);
                                }
                            }
                        }
                        _errorCnt = 0;
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(ex);
                    }
                    TimerQuestion.Enabled = true;
                });
            };

            TimerPop.Tick += (o, e) =>
            {
                // Checked every 500 ms; an empty queue leaves the timer running.
                if (_messageQueue.Count == 0)
                    return;
                // The timer stays off while a popup is open. Only the callback given to FormQPop
                // turns it back on, so questions show one at a time in arrival order.
                TimerPop.Enabled = false;
                var question = _messageQueue.Dequeue();
                var pop = new FormQPop(question.UserName, question.Content, (oo) => TimerPop.Enabled = true);
                pop.Show();
            };

            IBAllQuestion.Click += (o, e) =>
            {
                if (PNQuestion.Visible)
                    PNQuestion.Visible = false;
                else
                {
                    // The t parameter is the current time down to milliseconds, so each open or
                    // refresh sends a different query string.
                    WebQuestion.Url = new Uri(string.Concat(@"http://www.liveclass.example/zbapi/api/live/viewquestionlist.shtm?coursecode=", Util.CourseCode, @"&pflag=1&t=", DateTime.Now.ToString("HHmmssfff")));
                    // Centers the panel in the form, e.g. (1024 - 302) / 2 = 361 for the question
                    // panel on a 1024 px form.
                    PNQuestion.Left = (Width - PNQuestion.Width) / 2;
                    PNQuestion.Top = (Height - PNQuestion.Height) / 2;
                    PNQuestion.Visible = true;
                }
            };

            IBRefreshQuestion.Click += (o, e) =>
            {
                WebQuestion.Url = new Uri(string.Concat(@"http://www.liveclass.example/zbapi/api/live/viewquestionlist.shtm?coursecode=", Util.CourseCode, @"&pflag=1&t=", DateTime.Now.ToString("HHmmssfff")));
            };

            IBCloseQuestion.Click += (o, e) =>
            {
                PNQuestion.Visible = false;
            };

            PNTitleQuestion.MouseDown += (o, e) => SetMove(PNQuestion.Handle);

            PNTitleAnn.MouseDown += (o, e) => SetMove(PNAnn.Handle);

            menuAnn.Click += (o, e) =>
            {
                if (PNAnn.Visible)
                    PNAnn.Visible = false;
                else
                {
                    webAnn.Url = new Uri(string.Concat(@"http://www.liveclass.example/live/api/notice/notice.shtm?coursecode=", Util.CourseCode, @"&role=1"));
                    PNAnn.Left = (Width - PNAnn.Width) / 2;
                    PNAnn.Top = (Height - PNAnn.Height) / 2;
                    PNAnn.Visible = true;
                }
            };

            IBCloseAnn.Click += (o, e) =>
            {
                PNAnn.Visible = false;
            };

            IBSelectMode.Click += (o, e) => menuMode.Show(Left + IBSelectMode.Left, Top + IBSelectMode.Top + PNMenu.Top + IBSelectMode.Height);
            // Shared by both mode menu items; the previous proxy is disposed before a new one is
            // made.
            WebProxy webPro = null;
            menuVideo.Click += (o, e) =>
            {
                if (MessageBox.Show("真的要切换到视频模式吗?", "确认", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    if (webPro != null)
                    {
                        webPro.Dispose();
                    }
                    webPro = new WebProxy();
                    // Only a successful mode change closes the form. NextMode tells OnClosing to
                    // skip the exit prompt, and the value 1 or 2 matches the code sent to the
                    // server.
                    if (webPro.SendRoomMode(Util.CourseCode, "1", Util.UserName))
                    {
                        NextMode = 1;
                        _closeFlag = 4;
                        Close();
                    }
                    else
                    {
                        MessageBox.Show("模式切换失败");
                    }
                }
            };

            menuDesktop.Click += (o, e) =>
            {
                if (MessageBox.Show("真的要切换到桌面模式吗?", "确认", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    if (webPro != null)
                    {
                        webPro.Dispose();
                    }
                    webPro = new WebProxy();
                    if (webPro.SendRoomMode(Util.CourseCode, "2", Util.UserName))
                    {
                        NextMode = 2;
                        _closeFlag = 5;
                        Close();
                    }
                    else
                    {
                        MessageBox.Show("模式切换失败");
                    }
                }
            };

            IBSettings.Click += (o, e) => menuSettings.Show(Left + IBSettings.Left, Top + IBSettings.Top + PNMenu.Top + IBSettings.Height);

            menuHardwareDetect.Click += (o,e)=>
            {
                try
                {
                    // Script errors, for example when the page has not loaded its functions yet,
                    // are logged and ignored.
                    Debug.Assert(webClass.Document != null, "webClass.Document != null");
                    webClass.Document.InvokeScript("checkDevice");
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex);
                }

            };

            menuHardwareChange.Click += (o, e) =>
            {
                try
                {
                    Debug.Assert(webClass.Document != null, "webClass.Document != null");
                    webClass.Document.InvokeScript("changeDevice");
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex);
                }
            };

            IBSharedDoc.Click += (o, e) =>
            {
                if (PNDoc.Visible)
                    PNDoc.Visible = false;
                else
                {
                    webDoc.Url = new Uri(string.Concat(@"http://www.liveclass.example/live/api/upload/uploadFile.shtm?coursecode=", Util.CourseCode, @"&role=1&height=179px&showtitle=0"));
                    PNDoc.Left = (Width - PNDoc.Width) / 2;
                    PNDoc.Top = (Height - PNDoc.Height) / 2;
                    PNDoc.Visible = true;
                }
            };

            IBCloseDoc.Click += (o, e) =>
            {
                PNDoc.Visible = false;
            };

            PNTitleDoc.MouseDown += (o, e) => SetMove(PNDoc.Handle);
            // On mouse-up, SetCapture is given the title panel's own handle after the drag.
            PNTitleDoc.MouseUp += (o, e) => SetCapture(PNTitleDoc.Handle);

            timerClose.Tick += (s, e) =>
            {
                // Fires once, about 1000 ms after OnClosing enabled it, and marks the close as
                // final so the next OnClosing passes straight through.
                timerClose.Enabled = false;
                _nextClose = true;
                _closeFlag = 6;
                Close();
            };
        }
        #endregion

        #region class object
        /// <summary>
        /// One student question parsed from a poll reply.
        /// </summary>
        private class StuQuestion
        {
            public string UserName { get; set; }
            public string Content { get; set; }
            public string Time { get; set; }
        }

        /// <summary>
        /// Must be COM-visible for the page's script to call it. Method names are lowercase where
        /// the page calls them that way, since the script uses these exact names.
        /// </summary>
        [ComVisible(true)]
        public class ObjectForSwf
        {

            public event EventHandler OnSwfReady;
            public event EventHandler OnResizeWin;
            public event EventHandler OnClassOver;

            /// <summary>
            /// Each method raises its event only if a handler is attached; the form attaches them
            /// in its constructor.
            /// </summary>
            public void swfReady()
            {
                if (OnSwfReady != null)
                {
                    OnSwfReady(this, EventArgs.Empty);
                }
            }

            public void resizeWin()
            {
                if (OnResizeWin != null)
                {
                    OnResizeWin(this, EventArgs.Empty);
                    Console.WriteLine("OnResizeWin:" + DateTime.Now);
                }
            }

            /// <summary>
            /// Stores the address the page reports as the server IP in shared state.
            /// </summary>
            public void CheckDone(string ip)
            {
                Util.ServerIp = ip;
            }

            public void classOver()
            {
                if (OnClassOver != null) OnClassOver(this, EventArgs.Empty);
            }
        }
        #endregion

        #region methods

        /// <summary>
        /// Percent-encodes every UTF-8 byte, not only reserved ones: "ab" gives bytes 61 62,
        /// BitConverter gives "61-62", and the result is "%61%62".
        /// </summary>
        private string UrlEncode(string str)
        {
            var b = System.Text.Encoding.UTF8.GetBytes(str);
            return "%" + BitConverter.ToString(b).Replace("-", "%");
        }

        private bool _isInResizeProcess;
        /// <summary>
        /// Shrinks the page by one pixel, waits 300 ms and restores it, so the hosted page sees two
        /// real size changes. A call that arrives while a resize is in flight is dropped by the
        /// flag.
        /// </summary>
        private void ResizeClassWeb()
        {
            if (_isInResizeProcess)
                return;
            _isInResizeProcess = true;
            var th = new Thread(() =>
            {
                // The form may be closed during the 300 ms wait, so disposal is checked before
                // each Invoke, and the flag is cleared on every exit.
                if (IsDisposed || Disposing)
                {
                    _isInResizeProcess = false;
                    return;
                }
                Invoke(new InvokeDelegate(() => webClass.Height -= 1));
                Thread.Sleep(300);
                if (IsDisposed || Disposing)
                {
                    _isInResizeProcess = false;
                    return;
                }
                Invoke(new InvokeDelegate(() => webClass.Height += 1));
                Console.WriteLine("resize" + DateTime.Now);
                _isInResizeProcess = false;
            });
            th.Start();
        }

        /// <summary>
        /// Runs conversion and upload on a worker thread so the UI stays responsive. Every control
        /// update goes back through Invoke, and PNProg is hidden on each outcome.
        /// </summary>
        private void ConvertPpt2ImgAndUpload(string fileName, string savePath, string name)
        {
            lblHandoutNotice.Text = "正在上传讲义，请稍等...";
            // Lets the new notice text paint before the thread starts.
            Application.DoEvents();
            Thread th = new Thread(() =>
            {
                if (FileConvert.Ppt2Img(fileName, savePath))
                {
                    const string pngPattern = "*.png";
                    var files = Directory.GetFiles(savePath, pngPattern);
                    // One id groups all slides of this upload and ends with the slide count, e.g.
                    // "..._12" for twelve images. isLast marks the final image for the server.
                    var id = DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + files.Length;
                    var proxy = new WebProxy();
                    var remotePath = string.Empty;
                    var fid = string.Empty;
                    for (int i = 0; i < files.Length; i++)
                    {
                        var filepath = files[i];
                        var isLast = i == files.Length - 1;
                        var fname = Path.GetFileNameWithoutExtension(filepath);
                        Debug.Assert(fname != null, "fname != null");
                        // Slide images are renamed to lowercase .jpg without the export's word
                        // prefix, so the server gets names such as "1.jpg". Each file is
                        // registered as temporary.
                        fname = fname.Replace(@"幻灯片", "").ToLower();
                        var newfile = savePath + @"\" + fname + ".jpg";
                        File.Move(filepath, newfile);
                        Utility.Utility.AddTempFile(newfile);
                        var re = proxy.UploadHandOutImg(Util.UserName, newfile, name, Util.CourseCode, id, isLast);
                        // Each successful reply is "path|id"; only the last one is kept. An empty
                        // reply stops the whole upload, and images already sent stay on the
                        // server.
                        if (!string.IsNullOrEmpty(re))
                        {
                            var arr = re.Split('|');
                            remotePath = arr[0];
                            fid = arr[1];
                        }
                        else
                        {
                            Invoke(new MethodInvoker(() =>
                            {
                                MessageBox.Show("上传文档失败", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                PNProg.Visible = false;
                            }
                                ));
                            return;
                        }
                    }
                    Invoke(new MethodInvoker(() =>
                    {
                        try
                        {
                            // Drops the file name from the last image's path to get the folder
                            // URL: "docs/x/1.jpg" splits into docs, x, 1.jpg, the last part is
                            // blanked, joining gives "docs/x/" and removing the last character
                            // gives "docs/x".
                            string[] strs = remotePath.Split(new char[] { '/' });
                            strs[strs.Length - 1] = "";
                            string url = string.Join("/", strs);
                            url = url.Remove(url.Length - 1);
                            AddToFileList(url, name, fid);
                        }
                        catch
                        {
                            MessageBox.Show("加载文档失败", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        PNProg.Visible = false;
                    }));
                }
                else
                {
                    Invoke(new MethodInvoker(() => PNProg.Visible = false));
                }
            });
            th.Start();
        }

        /// <summary>
        /// Converts with a callback, then uploads asynchronously. The progress rate is scaled to
        /// the bar, e.g. 0.37 becomes 37, and the reply "url|id" feeds AddToFileList.
        /// </summary>
        private void ConvertPdfToSwfAndUpload(string fileName, string savePath, string name)
        {
            FileConvert.Pdf2Swf(fileName, savePath, swffile =>
            {
                Invoke(new InvokeDelegate(() =>
                {
                    // An empty string from the converter means conversion failed.
                    if (swffile == string.Empty)
                    {
                        MessageBox.Show("文件转换失败", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        PBProg.Visible = true;
                        lblHandoutNotice.Text = "正在上传讲义，请稍等...";
                        var proxy = new WebProxy();
                        proxy.UploadHandOutAsync(Util.UserName, swffile, name, Util.CourseCode, rate => Invoke(new InvokeDelegate(() => PBProg.Value = (int)(rate * 100))), returnUrl =>
                        {
                            Invoke(new InvokeDelegate(() =>
                            {
                                if (!string.IsNullOrEmpty(returnUrl))
                                {
                                    string[] arr = returnUrl.Split(new char[] { '|' });
                                    try
                                    {
                                        AddToFileList(arr[0], name, arr[1]);
                                    }
                                    catch
                                    {
                                        MessageBox.Show("加载文档失败", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("上传失败", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                                PBProg.Visible = false;
                                PNProg.Visible = false;
                            }));
                        });
                    }
                }));
            });
        }

        /// <summary>
        /// Appends to _flist and the combo together to keep their one-item offset. Selecting the
        /// new last item fires SelectedIndexChanged, which opens the handout in the page at once.
        /// </summary>
        private void AddToFileList(string url, string fName, string id)
        {
            _flist.Add(new HandoutFile
            {
                FileUrl = url,
                FileName = fName,
                FileId = id
            });
            CBFileList.Items.Add(fName);
            CBFileList.SelectedIndex = CBFileList.Items.Count - 1;
        }

        /// <summary>
        /// The placeholder goes in before the server's list, which establishes the offset that
        /// SelectedIndexChanged depends on. The returned list replaces _flist outright.
        /// </summary>
        private void LoadFileList()
        {
            var proxy = new WebProxy();
            proxy.GetHandoutListAsync(Util.CourseCode, lst =>
            {
                CBFileList.Items.Add("请选择讲义");
                _flist = lst;
                foreach (HandoutFile file in lst)
                {
                    CBFileList.Items.Add(file.FileName);
                }
                CBFileList.SelectedIndex = 0;
            });
        }
        #endregion

        /// <summary>
        /// The first pass always cancels and enables timerClose, unless the exit prompt is answered
        /// No, which leaves the form open. The real close happens on the timer's pass.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (_nextClose)
                return;
            e.Cancel = true;
            // Closes started by the network check or by the page skip both the prompt and
            // ClearBoard, but still save the recording state while the page is ready.
            if(_isNetWorkDown || _isFlashClose)
            {
                if (IBOpenHandout.Visible)
                {
                    if (webClass.Document != null)
                    {
                        // The page returns "recording|camera|mic", e.g. "true|0|mic1" gives
                        // IsInRecording true, CamId 0, MicName "mic1". Convert.ToBoolean accepts
                        // "true" in any letter case.
                        var s = webClass.Document.InvokeScript("getRecordStatus").ToString();
                        var status = s.Split('|');
                        Trace.WriteLine("GetRecordStatus:" + status);
                        Util.IsInRecording = Convert.ToBoolean(status[0]);
                        Util.CamId = Convert.ToInt32(status[1]);
                        Util.MicName = status[2];
                    }
                }
                timerClose.Enabled = true;
                return;
            }
            if(Util.ExitNow)
            {
                ClearBoard();
                timerClose.Enabled = true;
                return;
            }
            // A mode switch already confirmed with the user, so no second prompt.
            if (NextMode != 0)
            {
                ClearBoard();
                timerClose.Enabled = true;
                return;
            }
            if (MessageBox.Show("真的要退出讲课吗? ", "确认", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                ClearBoard();
                timerClose.Enabled = true;
            }
        }

        /// <summary>
        /// Builds one line per frame with file, line, column and method, each line ending in CRLF.
        /// </summary>
        private string StacksToString(IEnumerable<StackFrame> stacks)
        {
            string ret = string.Empty;
            foreach (var stackFrame in stacks)
            {
                ret+= String.Format("{0} {1} {2} {3}\r\n", stackFrame.GetFileName(), stackFrame.GetFileLineNumber(), stackFrame.GetFileColumnNumber(), stackFrame.GetMethod());
            }
            return ret;
        }

        /// <summary>
        /// Saves the page's recording state while the page is ready, ignoring any script failure.
        /// It then tells the server which handout was last shown, passing its URL and its file name
        /// without extension.
        /// </summary>
        private void ClearBoard()
        {
            if (IBOpenHandout.Visible)
            {
                try
                {
                    var doc = webClass.Document;
                    if (doc != null)
                    {
                        var s = doc.InvokeScript("getRecordStatus").ToString();
                        var status = s.Split('|');
                        Util.IsInRecording = Convert.ToBoolean(status[0]);
                        Util.CamId = Convert.ToInt32(status[1]);
                        Util.MicName = status[2];
                    }
                }
                catch (Exception)
                {
                    
                }
            }
            var webProxy = new WebProxy();
            if(!string.IsNullOrEmpty(_currentFile))
                webProxy.UpdateDocState(Util.CourseCode, _currentFile, Path.GetFileNameWithoutExtension(_currentFile));
        }

        #region windows from designer
        private System.Windows.Forms.Timer TimerQuestion;
        private System.Windows.Forms.Timer TimerPop;
        private Panel PNAnn;
        private Panel PNQuestion;
        private Panel PNTitleAnn;
        private Label label2;
        private PictureBox pictureBox2;
        private ImageButton IBCloseAnn;
        private WebBrowser webAnn;
        private Label label1;
        private PictureBox pictureBox1;
        private Label lblClassName;
        private WebBrowser WebQuestion;
        private IContainer components = null;
        private WebBrowser webClass;
        private ImageButton IBMin;
        private WebBrowser webChat;
        private Panel PNProg;
        private ProgressBar PBProg;
        private Label lblHandoutNotice;
        private Panel PNTitleQuestion;
        private Label 提问列表;
        private PictureBox pictureBox3;
        private ImageButton IBCloseQuestion;
        private Panel PNHeader;
        private PictureBox pictureBox4;
        private ImageButton IBClose;
        private Panel PNMenu;
        private ImageButton IBSelectMode;
        private ImageButton IBSettings;
        private ImageButton IBAllQuestion;
        private ImageButton IBOpenHandout;
        private PictureBox PBBoard;
        private ContextMenuStrip menuMode;
        private ToolStripMenuItem menuDesktop;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem menuVideo;
        private PictureBox PBHandout;
        private ContextMenuStrip menuSettings;
        private ToolStripMenuItem menuHardwareChange;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem menuHardwareDetect;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem menuAnn;
        private ImageButton IBRefreshQuestion;
        private ComboBox CBFileList;
        private ImageButton IBSharedDoc;
        private Panel PNDoc;
        private Panel PNTitleDoc;
        private Label label3;
        private ImageButton IBCloseDoc;
        private WebBrowser webDoc;
        private System.Windows.Forms.Timer timerClose;
        #endregion

        #region form designer

        /// <summary>
        /// Disposes the designer container, which owns the three timers and both context menus,
        /// before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out every control. Both question timers start enabled here,
        /// TimerQuestion at 5000 ms and TimerPop at 500 ms; the constructor then overrides
        /// TimerQuestion.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormClass));
            this.TimerQuestion = new System.Windows.Forms.Timer(this.components);
            this.TimerPop = new System.Windows.Forms.Timer(this.components);
            this.PNAnn = new System.Windows.Forms.Panel();
            this.PNTitleAnn = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.IBCloseAnn = new CYTAVIO.Controls.ImageButton();
            this.webAnn = new System.Windows.Forms.WebBrowser();
            this.PNQuestion = new System.Windows.Forms.Panel();
            this.WebQuestion = new System.Windows.Forms.WebBrowser();
            this.PNTitleQuestion = new System.Windows.Forms.Panel();
            this.提问列表 = new System.Windows.Forms.Label();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.IBCloseQuestion = new CYTAVIO.Controls.ImageButton();
            this.IBRefreshQuestion = new CYTAVIO.Controls.ImageButton();
            this.webClass = new System.Windows.Forms.WebBrowser();
            this.webChat = new System.Windows.Forms.WebBrowser();
            this.menuMode = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuDesktop = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuVideo = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSettings = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuHardwareChange = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuHardwareDetect = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuAnn = new System.Windows.Forms.ToolStripMenuItem();
            this.PNProg = new System.Windows.Forms.Panel();
            this.lblHandoutNotice = new System.Windows.Forms.Label();
            this.PBProg = new System.Windows.Forms.ProgressBar();
            this.PNMenu = new System.Windows.Forms.Panel();
            this.IBSharedDoc = new CYTAVIO.Controls.ImageButton();
            this.PBHandout = new System.Windows.Forms.PictureBox();
            this.PBBoard = new System.Windows.Forms.PictureBox();
            this.IBAllQuestion = new CYTAVIO.Controls.ImageButton();
            this.IBOpenHandout = new CYTAVIO.Controls.ImageButton();
            this.IBSettings = new CYTAVIO.Controls.ImageButton();
            this.IBSelectMode = new CYTAVIO.Controls.ImageButton();
            this.CBFileList = new System.Windows.Forms.ComboBox();
            this.PNHeader = new System.Windows.Forms.Panel();
            this.lblClassName = new System.Windows.Forms.Label();
            this.IBClose = new CYTAVIO.Controls.ImageButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.IBMin = new CYTAVIO.Controls.ImageButton();
            this.PNDoc = new System.Windows.Forms.Panel();
            this.PNTitleDoc = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.IBCloseDoc = new CYTAVIO.Controls.ImageButton();
            this.webDoc = new System.Windows.Forms.WebBrowser();
            this.timerClose = new System.Windows.Forms.Timer(this.components);
            this.PNAnn.SuspendLayout();
            this.PNTitleAnn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBCloseAnn)).BeginInit();
            this.PNQuestion.SuspendLayout();
            this.PNTitleQuestion.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBCloseQuestion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBRefreshQuestion)).BeginInit();
            this.menuMode.SuspendLayout();
            this.menuSettings.SuspendLayout();
            this.PNProg.SuspendLayout();
            this.PNMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.IBSharedDoc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PBHandout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PBBoard)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBAllQuestion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBOpenHandout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBSelectMode)).BeginInit();
            this.PNHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.IBClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBMin)).BeginInit();
            this.PNDoc.SuspendLayout();
            this.PNTitleDoc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBCloseDoc)).BeginInit();
            this.SuspendLayout();
            // 
            // TimerQuestion
            // 
            this.TimerQuestion.Enabled = true;
            this.TimerQuestion.Interval = 5000;
            // 
            // TimerPop
            // 
            this.TimerPop.Enabled = true;
            this.TimerPop.Interval = 500;
            // 
            // PNAnn
            // 
            this.PNAnn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PNAnn.Controls.Add(this.PNTitleAnn);
            this.PNAnn.Controls.Add(this.webAnn);
            this.PNAnn.Location = new System.Drawing.Point(285, 127);
            this.PNAnn.Name = "PNAnn";
            this.PNAnn.Size = new System.Drawing.Size(237, 262);
            this.PNAnn.TabIndex = 25;
            this.PNAnn.Visible = false;
            // 
            // PNTitleAnn
            // 
            this.PNTitleAnn.BackColor = System.Drawing.Color.Transparent;
            this.PNTitleAnn.BackgroundImage = global::CYTAVIO.TeacherClient.ResTeacher.NewTitleBg;
            this.PNTitleAnn.Controls.Add(this.label2);
            this.PNTitleAnn.Controls.Add(this.pictureBox2);
            this.PNTitleAnn.Controls.Add(this.IBCloseAnn);
            this.PNTitleAnn.Dock = System.Windows.Forms.DockStyle.Top;
            this.PNTitleAnn.Location = new System.Drawing.Point(0, 0);
            this.PNTitleAnn.Name = "PNTitleAnn";
            this.PNTitleAnn.Size = new System.Drawing.Size(237, 33);
            this.PNTitleAnn.TabIndex = 25;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(35, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "发布公告";
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::CYTAVIO.TeacherClient.ResTeacher.NewIconAnnounce;
            this.pictureBox2.Location = new System.Drawing.Point(7, 6);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(22, 22);
            this.pictureBox2.TabIndex = 3;
            this.pictureBox2.TabStop = false;
            // 
            // IBCloseAnn
            // 
            this.IBCloseAnn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.IBCloseAnn.BackColor = System.Drawing.Color.Transparent;
            this.IBCloseAnn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.IBCloseAnn.Image = global::CYTAVIO.TeacherClient.ResTeacher.NewSmallClose;
            this.IBCloseAnn.ImageDisabled = null;
            this.IBCloseAnn.ImageMouseDown = null;
            this.IBCloseAnn.ImageMouseOver = null;
            this.IBCloseAnn.ImageNormal = null;
            this.IBCloseAnn.ImageState = CYTAVIO.Controls.ImageButton.PbState.Normal;
            this.IBCloseAnn.Location = new System.Drawing.Point(207, 6);
            this.IBCloseAnn.MouseDownColor = System.Drawing.Color.Black;
            this.IBCloseAnn.Name = "IBCloseAnn";
            this.IBCloseAnn.Size = new System.Drawing.Size(26, 20);
            this.IBCloseAnn.TabIndex = 2;
            this.IBCloseAnn.TabStop = false;
            this.IBCloseAnn.Text = null;
            // 
            // webAnn
            // 
            this.webAnn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.webAnn.IsWebBrowserContextMenuEnabled = false;
            this.webAnn.Location = new System.Drawing.Point(1, 34);
            this.webAnn.MinimumSize = new System.Drawing.Size(20, 20);
            this.webAnn.Name = "webAnn";
            this.webAnn.ScrollBarsEnabled = false;
            this.webAnn.Size = new System.Drawing.Size(235, 227);
            this.webAnn.TabIndex = 24;
            // 
            // PNQuestion
            // 
            this.PNQuestion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PNQuestion.Controls.Add(this.WebQuestion);
            this.PNQuestion.Controls.Add(this.PNTitleQuestion);
            this.PNQuestion.Location = new System.Drawing.Point(651, 186);
            this.PNQuestion.Name = "PNQuestion";
            this.PNQuestion.Size = new System.Drawing.Size(302, 459);
            this.PNQuestion.TabIndex = 23;
            this.PNQuestion.Visible = false;
            // 
            // WebQuestion
            // 
            this.WebQuestion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.WebQuestion.IsWebBrowserContextMenuEnabled = false;
            this.WebQuestion.Location = new System.Drawing.Point(1, 33);
            this.WebQuestion.MinimumSize = new System.Drawing.Size(20, 20);
            this.WebQuestion.Name = "WebQuestion";
            this.WebQuestion.ScrollBarsEnabled = false;
            this.WebQuestion.Size = new System.Drawing.Size(300, 425);
            this.WebQuestion.TabIndex = 24;
            // 
            // PNTitleQuestion
            // 
            this.PNTitleQuestion.BackColor = System.Drawing.Color.Transparent;
            this.PNTitleQuestion.BackgroundImage = global::CYTAVIO.TeacherClient.ResTeacher.NewTitleBg;
            this.PNTitleQuestion.Controls.Add(this.提问列表);
            this.PNTitleQuestion.Controls.Add(this.pictureBox3);
            this.PNTitleQuestion.Controls.Add(this.IBCloseQuestion);
            this.PNTitleQuestion.Controls.Add(this.IBRefreshQuestion);
            this.PNTitleQuestion.Dock = System.Windows.Forms.DockStyle.Top;
            this.PNTitleQuestion.Location = new System.Drawing.Point(0, 0);
            this.PNTitleQuestion.Name = "PNTitleQuestion";
            this.PNTitleQuestion.Size = new System.Drawing.Size(302, 33);
            this.PNTitleQuestion.TabIndex = 26;
            // 
            // 提问列表
            // 
            this.提问列表.AutoSize = true;
            this.提问列表.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.提问列表.ForeColor = System.Drawing.Color.White;
            this.提问列表.Location = new System.Drawing.Point(35, 12);
            this.提问列表.Name = "提问列表";
            this.提问列表.Size = new System.Drawing.Size(57, 12);
            this.提问列表.TabIndex = 4;
            this.提问列表.Text = "提问列表";
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = global::CYTAVIO.TeacherClient.ResTeacher.NewIconQuestion;
            this.pictureBox3.Location = new System.Drawing.Point(7, 6);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(22, 22);
            this.pictureBox3.TabIndex = 3;
            this.pictureBox3.TabStop = false;
            // 
            // IBCloseQuestion
            // 
            this.IBCloseQuestion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.IBCloseQuestion.BackColor = System.Drawing.Color.Transparent;
            this.IBCloseQuestion.Cursor = System.Windows.Forms.Cursors.Hand;
            this.IBCloseQuestion.Image = global::CYTAVIO.TeacherClient.ResTeacher.NewSmallClose;
            this.IBCloseQuestion.ImageDisabled = null;
            this.IBCloseQuestion.ImageMouseDown = null;
            this.IBCloseQuestion.ImageMouseOver = null;
            this.IBCloseQuestion.ImageNormal = null;
            this.IBCloseQuestion.ImageState = CYTAVIO.Controls.ImageButton.PbState.Normal;
            this.IBCloseQuestion.Location = new System.Drawing.Point(272, 6);
            this.IBCloseQuestion.MouseDownColor = System.Drawing.Color.Black;
            this.IBCloseQuestion.Name = "IBCloseQuestion";
            this.IBCloseQuestion.Size = new System.Drawing.Size(26, 20);
            this.IBCloseQuestion.TabIndex = 2;
            this.IBCloseQuestion.TabStop = false;
            this.IBCloseQuestion.Text = null;
            // 
            // IBRefreshQuestion
            // 
            this.IBRefreshQuestion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.IBRefreshQuestion.BackColor = System.Drawing.Color.Transparent;
            this.IBRefreshQuestion.Cursor = System.Windows.Forms.Cursors.Hand;
            this.IBRefreshQuestion.ForeColor = System.Drawing.Color.White;
            this.IBRefreshQuestion.Image = global::CYTAVIO.TeacherClient.ResTeacher.NewBtn;
            this.IBRefreshQuestion.ImageDisabled = null;
            this.IBRefreshQuestion.ImageMouseDown = null;
            this.IBRefreshQuestion.ImageMouseOver = global::CYTAVIO.TeacherClient.ResTeacher.NewBtnDown;
            this.IBRefreshQuestion.ImageNormal = global::CYTAVIO.TeacherClient.ResTeacher.NewBtn;
            this.IBRefreshQuestion.ImageState = CYTAVIO.Controls.ImageButton.PbState.Normal;
            this.IBRefreshQuestion.Location = new System.Drawing.Point(188, 2);
            this.IBRefreshQuestion.MouseDownColor = System.Drawing.Color.Yellow;
            this.IBRefreshQuestion.Name = "IBRefreshQuestion";
            this.IBRefreshQuestion.Size = new System.Drawing.Size(78, 28);
            this.IBRefreshQuestion.TabIndex = 2;
            this.IBRefreshQuestion.TabStop = false;
            this.IBRefreshQuestion.Text = "刷  新";
            // 
            // webClass
            // 
            this.webClass.IsWebBrowserContextMenuEnabled = false;
            this.webClass.Location = new System.Drawing.Point(2, 73);
            this.webClass.MinimumSize = new System.Drawing.Size(20, 20);
            this.webClass.Name = "webClass";
            this.webClass.ScrollBarsEnabled = false;
            this.webClass.Size = new System.Drawing.Size(1020, 683);
            this.webClass.TabIndex = 15;
            this.webClass.WebBrowserShortcutsEnabled = false;
            // 
            // webChat
            // 
            this.webChat.Location = new System.Drawing.Point(2, 73);
            this.webChat.MinimumSize = new System.Drawing.Size(20, 20);
            this.webChat.Name = "webChat";
            this.webChat.Size = new System.Drawing.Size(350, 400);
            this.webChat.TabIndex = 16;
            this.webChat.Visible = false;
            // 
            // menuMode
            // 
            this.menuMode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(243)))), ((int)(((byte)(255)))));
            this.menuMode.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuDesktop,
            this.toolStripSeparator1,
            this.menuVideo});
            this.menuMode.Name = "menuMode";
            this.menuMode.ShowImageMargin = false;
            this.menuMode.ShowItemToolTips = false;
            this.menuMode.Size = new System.Drawing.Size(112, 54);
            // 
            // menuDesktop
            // 
            this.menuDesktop.Name = "menuDesktop";
            this.menuDesktop.Size = new System.Drawing.Size(111, 22);
            this.menuDesktop.Text = "   桌面模式";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(108, 6);
            // 
            // menuVideo
            // 
            this.menuVideo.Name = "menuVideo";
            this.menuVideo.Size = new System.Drawing.Size(111, 22);
            this.menuVideo.Text = "   视频模式";
            // 
            // menuSettings
            // 
            this.menuSettings.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(243)))), ((int)(((byte)(255)))));
            this.menuSettings.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuHardwareChange,
            this.toolStripSeparator2,
            this.menuHardwareDetect,
            this.toolStripMenuItem3,
            this.menuAnn});
            this.menuSettings.Name = "menuMode";
            this.menuSettings.ShowImageMargin = false;
            this.menuSettings.ShowItemToolTips = false;
            this.menuSettings.Size = new System.Drawing.Size(160, 82);
            // 
            // menuHardwareChange
            // 
            this.menuHardwareChange.Name = "menuHardwareChange";
            this.menuHardwareChange.Size = new System.Drawing.Size(159, 22);
            this.menuHardwareChange.Text = "   音/视频设备设置";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(156, 6);
            // 
            // menuHardwareDetect
            // 
            this.menuHardwareDetect.Name = "menuHardwareDetect";
            this.menuHardwareDetect.Size = new System.Drawing.Size(159, 22);
            this.menuHardwareDetect.Text = "   音/视频设备检测";
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(156, 6);
            // 
            // menuAnn
            // 
            this.menuAnn.Name = "menuAnn";
            this.menuAnn.Size = new System.Drawing.Size(159, 22);
            this.menuAnn.Text = "   课程公告编辑发布";
            // 
            // PNProg
            // 
            this.PNProg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PNProg.BackgroundImage = global::CYTAVIO.TeacherClient.ResTeacher.NewBarbg;
            this.PNProg.Controls.Add(this.lblHandoutNotice);
            this.PNProg.Controls.Add(this.PBProg);
            this.PNProg.Location = new System.Drawing.Point(652, 73);
            this.PNProg.Name = "PNProg";
            this.PNProg.Size = new System.Drawing.Size(300, 51);
            this.PNProg.TabIndex = 28;
            this.PNProg.Visible = false;
            // 
            // lblHandoutNotice
            // 
            this.lblHandoutNotice.AutoSize = true;
            this.lblHandoutNotice.ForeColor = System.Drawing.Color.White;
            this.lblHandoutNotice.Location = new System.Drawing.Point(16, 8);
            this.lblHandoutNotice.Name = "lblHandoutNotice";
            this.lblHandoutNotice.Size = new System.Drawing.Size(41, 12);
            this.lblHandoutNotice.TabIndex = 22;
            this.lblHandoutNotice.Text = "label2";
            // 
            // PBProg
            // 
            this.PBProg.Location = new System.Drawing.Point(17, 30);
            this.PBProg.Name = "PBProg";
            this.PBProg.Size = new System.Drawing.Size(270, 10);
            this.PBProg.TabIndex = 21;
            this.PBProg.Visible = false;
            // 
            // PNMenu
            // 
            this.PNMenu.BackgroundImage = global::CYTAVIO.TeacherClient.ResTeacher.NewMenu;
            this.PNMenu.Controls.Add(this.IBSharedDoc);
            this.PNMenu.Controls.Add(this.PBHandout);
            this.PNMenu.Controls.Add(this.PBBoard);
            this.PNMenu.Controls.Add(this.IBAllQuestion);
            this.PNMenu.Controls.Add(this.IBOpenHandout);
            this.PNMenu.Controls.Add(this.IBSettings);
            this.PNMenu.Controls.Add(this.IBSelectMode);
            this.PNMenu.Controls.Add(this.CBFileList);
            this.PNMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.PNMenu.Location = new System.Drawing.Point(0, 32);
            this.PNMenu.Name = "PNMenu";
            this.PNMenu.Size = new System.Drawing.Size(1024, 41);
            this.PNMenu.TabIndex = 35;
            // 
            // IBSharedDoc
            // 
            this.IBSharedDoc.BackColor = System.Drawing.Color.Transparent;
            this.IBSharedDoc.Cursor = System.Windows.Forms.Cursors.Hand;
            this.IBSharedDoc.ForeColor = System.Drawing.Color.White;
            this.IBSharedDoc.Image = global::CYTAVIO.TeacherClient.ResTeacher.NewBtn;
            this.IBSharedDoc.ImageDisabled = null;
            this.IBSharedDoc.ImageMouseDown = null;
            this.IBSharedDoc.ImageMouseOver = global::CYTAVIO.TeacherClient.ResTeacher.NewBtnDown;
            this.IBSharedDoc.ImageNormal = global::CYTAVIO.TeacherClient.ResTeacher.NewBtn;
            this.IBSharedDoc.ImageState = CYTAVIO.Controls.ImageButton.PbState.Normal;
            this.IBSharedDoc.Location = new System.Drawing.Point(178, 6);
            this.IBSharedDoc.MouseDownColor = System.Drawing.Color.Yellow;
            this.IBSharedDoc.Name = "IBSharedDoc";
            this.IBSharedDoc.Size = new System.Drawing.Size(78, 28);
            this.IBSharedDoc.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.IBSharedDoc.TabIndex = 28;
            this.IBSharedDoc.TabStop = false;
            this.IBSharedDoc.Text = "共享文档";
            // 
            // PBHandout
            // 
            this.PBHandout.BackColor = System.Drawing.Color.Transparent;
            this.PBHandout.Cursor = System.Windows.Forms.Cursors.Default;
            this.PBHandout.Image = global::CYTAVIO.TeacherClient.ResTeacher.NewClassHandout;
            this.PBHandout.Location = new System.Drawing.Point(286, 5);
            this.PBHandout.Name = "PBHandout";
            this.PBHandout.Size = new System.Drawing.Size(116, 36);
            this.PBHandout.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.PBHandout.TabIndex = 5;
            this.PBHandout.TabStop = false;
            this.PBHandout.Visible = false;
            // 
            // PBBoard
            // 
            this.PBBoard.BackColor = System.Drawing.Color.Transparent;
            this.PBBoard.Cursor = System.Windows.Forms.Cursors.Default;
            this.PBBoard.Image = global::CYTAVIO.TeacherClient.ResTeacher.NewClassBoardSelected;
            this.PBBoard.Location = new System.Drawing.Point(285, 6);
            this.PBBoard.Name = "PBBoard";
            this.PBBoard.Size = new System.Drawing.Size(116, 36);
            this.PBBoard.TabIndex = 4;
            this.PBBoard.TabStop = false;
            this.PBBoard.Visible = false;
            // 
            // IBAllQuestion
            // 
            this.IBAllQuestion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.IBAllQuestion.BackColor = System.Drawing.Color.Transparent;
            this.IBAllQuestion.Cursor = System.Windows.Forms.Cursors.Hand;
            this.IBAllQuestion.ForeColor = System.Drawing.Color.White;
            this.IBAllQuestion.Image = global::CYTAVIO.TeacherClient.ResTeacher.NewBtn;
            this.IBAllQuestion.ImageDisabled = null;
            this.IBAllQuestion.ImageMouseDown = null;
            this.IBAllQuestion.ImageMouseOver = global::CYTAVIO.TeacherClient.ResTeacher.NewBtnDown;
            this.IBAllQuestion.ImageNormal = global::CYTAVIO.TeacherClient.ResTeacher.NewBtn;
            this.IBAllQuestion.ImageState = CYTAVIO.Controls.ImageButton.PbState.Normal;
            this.IBAllQuestion.Location = new System.Drawing.Point(937, 6);
            this.IBAllQuestion.MouseDownColor = System.Drawing.Color.Yellow;
            this.IBAllQuestion.Name = "IBAllQuestion";
            this.IBAllQuestion.Size = new System.Drawing.Size(78, 28);
            this.IBAllQuestion.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.IBAllQuestion.TabIndex = 3;
            this.IBAllQuestion.TabStop = false;
            this.IBAllQuestion.Text = "学生提问";
            // 
            // IBOpenHandout
            // 
            this.IBOpenHandout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.IBOpenHandout.BackColor = System.Drawing.Color.Transparent;
            this.IBOpenHandout.Cursor = System.Windows.Forms.Cursors.Hand;
            this.IBOpenHandout.ForeColor = System.Drawing.Color.White;
            this.IBOpenHandout.Image = global::CYTAVIO.TeacherClient.ResTeacher.NewBtn;
            this.IBOpenHandout.ImageDisabled = null;
            this.IBOpenHandout.ImageMouseDown = null;
            this.IBOpenHandout.ImageMouseOver = global::CYTAVIO.TeacherClient.ResTeacher.NewBtnDown;
            this.IBOpenHandout.ImageNormal = global::CYTAVIO.TeacherClient.ResTeacher.NewBtn;
            this.IBOpenHandout.ImageState = CYTAVIO.Controls.ImageButton.PbState.Normal;
            this.IBOpenHandout.Location = new System.Drawing.Point(852, 6);
            this.IBOpenHandout.MouseDownColor = System.Drawing.Color.Yellow;
            this.IBOpenHandout.Name = "IBOpenHandout";
            this.IBOpenHandout.Size = new System.Drawing.Size(78, 28);
            this.IBOpenHandout.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.IBOpenHandout.TabIndex = 2;
            this.IBOpenHandout.TabStop = false;
            this.IBOpenHandout.Text = "添加讲义";
            this.IBOpenHandout.Visible = false;
            // 
            // IBSettings
            // 
            this.IBSettings.BackColor = System.Drawing.Color.Transparent;
            this.IBSettings.Cursor = System.Windows.Forms.Cursors.Hand;
            this.IBSettings.ForeColor = System.Drawing.Color.White;
            this.IBSettings.Image = global::CYTAVIO.TeacherClient.ResTeacher.NewBtn;
            this.IBSettings.ImageDisabled = null;
            this.IBSettings.ImageMouseDown = null;
            this.IBSettings.ImageMouseOver = global::CYTAVIO.TeacherClient.ResTeacher.NewBtnDown;
            this.IBSettings.ImageNormal = global::CYTAVIO.TeacherClient.ResTeacher.NewBtn;
            this.IBSettings.ImageState = CYTAVIO.Controls.ImageButton.PbState.Normal;
            this.IBSettings.Location = new System.Drawing.Point(94, 6);
            this.IBSettings.MouseDownColor = System.Drawing.Color.Yellow;
            this.IBSettings.Name = "IBSettings";
            this.IBSettings.Size = new System.Drawing.Size(78, 28);
            this.IBSettings.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.IBSettings.TabIndex = 1;
            this.IBSettings.TabStop = false;
            this.IBSettings.Text = "直播设置";
            this.IBSettings.Visible = false;
            // 
            // IBSelectMode
            // 
            this.IBSelectMode.BackColor = System.Drawing.Color.Transparent;
            this.IBSelectMode.Cursor = System.Windows.Forms.Cursors.Hand;
            this.IBSelectMode.ForeColor = System.Drawing.Color.White;
            this.IBSelectMode.Image = global::CYTAVIO.TeacherClient.ResTeacher.NewBtn;
            this.IBSelectMode.ImageDisabled = null;
            this.IBSelectMode.ImageMouseDown = null;
            this.IBSelectMode.ImageMouseOver = global::CYTAVIO.TeacherClient.ResTeacher.NewBtnDown;
            this.IBSelectMode.ImageNormal = global::CYTAVIO.TeacherClient.ResTeacher.NewBtn;
            this.IBSelectMode.ImageState = CYTAVIO.Controls.ImageButton.PbState.Normal;
            this.IBSelectMode.Location = new System.Drawing.Point(9, 6);
            this.IBSelectMode.MouseDownColor = System.Drawing.Color.Yellow;
            this.IBSelectMode.Name = "IBSelectMode";
            this.IBSelectMode.Size = new System.Drawing.Size(78, 28);
            this.IBSelectMode.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.IBSelectMode.TabIndex = 0;
            this.IBSelectMode.TabStop = false;
            this.IBSelectMode.Text = "课堂模式";
            this.IBSelectMode.Visible = false;
            // 
            // CBFileList
            // 
            this.CBFileList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CBFileList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBFileList.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.CBFileList.FormattingEnabled = true;
            this.CBFileList.Location = new System.Drawing.Point(652, 10);
            this.CBFileList.Name = "CBFileList";
            this.CBFileList.Size = new System.Drawing.Size(194, 20);
            this.CBFileList.TabIndex = 27;
            this.CBFileList.Visible = false;
            // 
            // PNHeader
            // 
            this.PNHeader.BackgroundImage = global::CYTAVIO.TeacherClient.ResTeacher.NewTop;
            this.PNHeader.Controls.Add(this.pictureBox1);
            this.PNHeader.Controls.Add(this.label1);
            this.PNHeader.Controls.Add(this.lblClassName);
            this.PNHeader.Controls.Add(this.IBClose);
            this.PNHeader.Controls.Add(this.IBMin);
            this.PNHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.PNHeader.Location = new System.Drawing.Point(0, 0);
            this.PNHeader.Name = "PNHeader";
            this.PNHeader.Size = new System.Drawing.Size(1024, 32);
            this.PNHeader.TabIndex = 34;
            // 
            // lblClassName
            // 
            this.lblClassName.AutoSize = true;
            this.lblClassName.BackColor = System.Drawing.Color.Transparent;
            this.lblClassName.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblClassName.ForeColor = System.Drawing.Color.White;
            this.lblClassName.Location = new System.Drawing.Point(150, 11);
            this.lblClassName.Name = "lblClassName";
            this.lblClassName.Size = new System.Drawing.Size(41, 12);
            this.lblClassName.TabIndex = 18;
            this.lblClassName.Text = "label2";
            // 
            // IBClose
            // 
            this.IBClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.IBClose.BackColor = System.Drawing.Color.Transparent;
            this.IBClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.IBClose.Image = global::CYTAVIO.TeacherClient.ResTeacher.NewClose;
            this.IBClose.ImageDisabled = null;
            this.IBClose.ImageMouseDown = global::CYTAVIO.TeacherClient.ResTeacher.NewCloseDown;
            this.IBClose.ImageMouseOver = global::CYTAVIO.TeacherClient.ResTeacher.NewCloseOver;
            this.IBClose.ImageNormal = global::CYTAVIO.TeacherClient.ResTeacher.NewClose;
            this.IBClose.ImageState = CYTAVIO.Controls.ImageButton.PbState.Normal;
            this.IBClose.Location = new System.Drawing.Point(988, 3);
            this.IBClose.MouseDownColor = System.Drawing.Color.Empty;
            this.IBClose.Name = "IBClose";
            this.IBClose.Size = new System.Drawing.Size(31, 25);
            this.IBClose.TabIndex = 12;
            this.IBClose.TabStop = false;
            this.IBClose.Text = null;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = global::CYTAVIO.TeacherClient.ResTeacher.Newlogo;
            this.pictureBox1.Location = new System.Drawing.Point(12, 5);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(22, 22);
            this.pictureBox1.TabIndex = 13;
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(42, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(104, 12);
            this.label1.TabIndex = 14;
            this.label1.Text = "云桥直播课堂 - ";
            // 
            // IBMin
            // 
            this.IBMin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.IBMin.BackColor = System.Drawing.Color.Transparent;
            this.IBMin.Cursor = System.Windows.Forms.Cursors.Hand;
            this.IBMin.Image = global::CYTAVIO.TeacherClient.ResTeacher.NewMin;
            this.IBMin.ImageDisabled = null;
            this.IBMin.ImageMouseDown = global::CYTAVIO.TeacherClient.ResTeacher.NewMinDown;
            this.IBMin.ImageMouseOver = global::CYTAVIO.TeacherClient.ResTeacher.NewMinOver;
            this.IBMin.ImageNormal = global::CYTAVIO.TeacherClient.ResTeacher.NewMin;
            this.IBMin.ImageState = CYTAVIO.Controls.ImageButton.PbState.Normal;
            this.IBMin.Location = new System.Drawing.Point(957, 3);
            this.IBMin.MouseDownColor = System.Drawing.Color.Empty;
            this.IBMin.Name = "IBMin";
            this.IBMin.Size = new System.Drawing.Size(31, 25);
            this.IBMin.TabIndex = 24;
            this.IBMin.TabStop = false;
            this.IBMin.Text = null;
            // 
            // PNDoc
            // 
            this.PNDoc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PNDoc.Controls.Add(this.PNTitleDoc);
            this.PNDoc.Controls.Add(this.webDoc);
            this.PNDoc.Location = new System.Drawing.Point(394, 253);
            this.PNDoc.Name = "PNDoc";
            this.PNDoc.Size = new System.Drawing.Size(400, 272);
            this.PNDoc.TabIndex = 36;
            this.PNDoc.Visible = false;
            // 
            // PNTitleDoc
            // 
            this.PNTitleDoc.BackColor = System.Drawing.Color.Transparent;
            this.PNTitleDoc.BackgroundImage = global::CYTAVIO.TeacherClient.ResTeacher.NewTitleBg;
            this.PNTitleDoc.Controls.Add(this.label3);
            this.PNTitleDoc.Controls.Add(this.pictureBox4);
            this.PNTitleDoc.Controls.Add(this.IBCloseDoc);
            this.PNTitleDoc.Dock = System.Windows.Forms.DockStyle.Top;
            this.PNTitleDoc.Location = new System.Drawing.Point(0, 0);
            this.PNTitleDoc.Name = "PNTitleDoc";
            this.PNTitleDoc.Size = new System.Drawing.Size(400, 33);
            this.PNTitleDoc.TabIndex = 25;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(35, 12);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(57, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "共享文档";
            // 
            // pictureBox4
            // 
            this.pictureBox4.Image = global::CYTAVIO.TeacherClient.ResTeacher.NewIconAnnounce;
            this.pictureBox4.Location = new System.Drawing.Point(7, 6);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(22, 22);
            this.pictureBox4.TabIndex = 3;
            this.pictureBox4.TabStop = false;
            // 
            // IBCloseDoc
            // 
            this.IBCloseDoc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.IBCloseDoc.BackColor = System.Drawing.Color.Transparent;
            this.IBCloseDoc.Cursor = System.Windows.Forms.Cursors.Hand;
            this.IBCloseDoc.Image = global::CYTAVIO.TeacherClient.ResTeacher.NewSmallClose;
            this.IBCloseDoc.ImageDisabled = null;
            this.IBCloseDoc.ImageMouseDown = null;
            this.IBCloseDoc.ImageMouseOver = null;
            this.IBCloseDoc.ImageNormal = null;
            this.IBCloseDoc.ImageState = CYTAVIO.Controls.ImageButton.PbState.Normal;
            this.IBCloseDoc.Location = new System.Drawing.Point(370, 6);
            this.IBCloseDoc.MouseDownColor = System.Drawing.Color.Black;
            this.IBCloseDoc.Name = "IBCloseDoc";
            this.IBCloseDoc.Size = new System.Drawing.Size(26, 20);
            this.IBCloseDoc.TabIndex = 2;
            this.IBCloseDoc.TabStop = false;
            this.IBCloseDoc.Text = null;
            // 
            // webDoc
            // 
            this.webDoc.IsWebBrowserContextMenuEnabled = false;
            this.webDoc.Location = new System.Drawing.Point(1, 34);
            this.webDoc.MinimumSize = new System.Drawing.Size(20, 20);
            this.webDoc.Name = "webDoc";
            this.webDoc.ScrollBarsEnabled = false;
            this.webDoc.Size = new System.Drawing.Size(398, 237);
            this.webDoc.TabIndex = 24;
            // 
            // timerClose
            // 
            this.timerClose.Interval = 1000;
            // 
            // FormClass
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(127)))), ((int)(((byte)(214)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.PNAnn);
            this.Controls.Add(this.PNDoc);
            this.Controls.Add(this.PNProg);
            this.Controls.Add(this.PNQuestion);
            this.Controls.Add(this.PNMenu);
            this.Controls.Add(this.PNHeader);
            this.Controls.Add(this.webClass);
            this.Controls.Add(this.webChat);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormClass";
            this.Text = "云桥直播课堂";
            this.PNAnn.ResumeLayout(false);
            this.PNTitleAnn.ResumeLayout(false);
            this.PNTitleAnn.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBCloseAnn)).EndInit();
            this.PNQuestion.ResumeLayout(false);
            this.PNTitleQuestion.ResumeLayout(false);
            this.PNTitleQuestion.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBCloseQuestion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBRefreshQuestion)).EndInit();
            this.menuMode.ResumeLayout(false);
            this.menuSettings.ResumeLayout(false);
            this.PNProg.ResumeLayout(false);
            this.PNProg.PerformLayout();
            this.PNMenu.ResumeLayout(false);
            this.PNMenu.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.IBSharedDoc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PBHandout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PBBoard)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBAllQuestion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBOpenHandout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBSelectMode)).EndInit();
            this.PNHeader.ResumeLayout(false);
            this.PNHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBMin)).EndInit();
            this.PNDoc.ResumeLayout(false);
            this.PNTitleDoc.ResumeLayout(false);
            this.PNTitleDoc.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBCloseDoc)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
