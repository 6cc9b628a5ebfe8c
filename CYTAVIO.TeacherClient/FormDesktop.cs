/*
 * Runs a teacher's live desktop broadcast through a Boardcast instance from a small top-most
 * toolbar window, and can record the stream to a server-side path. The constructor builds the
 * recording folder and wires two handlers: one for the exit call from the embedded chat page, and
 * one retry dialog for send errors. Load picks the microphone, prepares the chat form, resumes
 * recording if the shared Util.IsInRecording flag is set, and then starts the desktop stream. The
 * record and pause buttons toggle that flag, the _hasRecord field and a stopwatch that times the
 * recording; each recording start or stop is reported through a new WebProxy. The mode buttons
 * report a new room mode and set NextMode before closing, and OnClosing then stops the stream, any
 * open recording and the child forms.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using CYTAVIO.Controls;
using CYTAVIO.Network;
using CYTAVIO.StudyClient;
using CYTAVIO.Video;


namespace CYTAVIO.TeacherClient
{
    public class FormDesktop : FormClassBase
    {
        /// <summary>
        /// The one broadcaster for the form's life. StartRecordVideo sets its RecordPath and
        /// StopRecordVideo clears it; several handlers call RestartDesktop after changing its
        /// settings.
        /// </summary>
        private readonly Boardcast _video;

        /// <summary>
        /// Created on the first toggle by ShowBoardForm and then only shown or hidden.
        /// </summary>
        private FormDesktopBoard _boardForm;
        private FormDesktopChat _chatForm;
        private FormDesktopCam _camForm;

        /// <summary>
        /// Times the current recording. StopRecordVideo reports ElapsedMilliseconds / 1000, so
        /// 90500 ms is reported as 90 seconds.
        /// </summary>
        private readonly Stopwatch _sw = new Stopwatch();
        /// <summary>
        /// True while a recording file is open. Pause clears it, so the next record click starts a
        /// new file name.
        /// </summary>
        private bool _hasRecord;
        private readonly string _videoPath;
        public string ThisFormMode = string.Empty;
        /// <summary>
        /// A 14-digit local time stamp from the format yyyyMMddHHmmss, followed by "_desk". It is
        /// regenerated for every new recording file.
        /// </summary>
        private string _videoName = DateTime.Now.ToString("yyyyMMddHHmmss") + "_desk";

        private IContainer components = null;

        private WebBrowser WebChat;
        private Panel PNSmall;
        private PictureBox PBHeader;
        private ImageButton IBEndSmall;
        private ImageButton IBChat;
        private ImageButton IBBoardSmall;
        private ImageButton IBCam;
        private ImageButton IBVideoMode;
        private ImageButton IBClassMode;
        private ImageButton IBShrink;
        private ImageButton IBExpand;
        private ToolTip toolTip1;
        private ImageButton IBSpeed;
        private Panel PnBar;
        private Panel PnRecord;
        private ImageButton IBPause;
        private ImageButton IBStop;
        private ImageButton IBRecord;
        private Timer TimerTick;
        private PictureBox pictureBox2;
        private PictureBox pictureBox1;
        private PictureBox pictureBox3;


        public FormDesktop()
        {
            InitializeComponent();

            // Exposed to the chat page's script. When the page asks to close the client, the form
            // hides, shows the message if one is given, and closes without a confirmation.
            var obj = new ObjectForExit();
            obj.OnChatCallCloseClient += ((msg) =>
                {
                    //如果不设成hide,会无法关闭.
                    Visible = false;
                    if (!string.IsNullOrEmpty(msg))
                        MessageBox.Show(msg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // With ExitNow set, OnClosing stops the broadcast without asking the user.
                    Util.ExitNow = true;
                    Close();
                });
            this.WebChat.ObjectForScripting = obj;

            // The folder is record/year/website/course/rec. An extra WareSortId segment comes
            // before the course only when the website, compared case-insensitively, is "chinatet".
            if (Util.Website.ToLower() != "chinatet")
            {
                _videoPath = "record/" + DateTime.Now.Year + "/" + Util.Website + "/" + Util.CourseCode + "/rec";
            }
            else
            {
                _videoPath = "record/" + DateTime.Now.Year + "/" + Util.Website + "/" + Util.WareSortId + "/" + Util.CourseCode + "/rec";
            }
            _video = new Boardcast();
            // The handler's return value tells Boardcast whether to retry. Invoke runs the dialog
            // on the UI thread and waits for it, so retry is already set when the handler returns.
            _video.SendVideoError += (() =>
                {
                    bool retry = false;
                    Invoke(new MethodInvoker(() =>
                    {
                        if (MessageBox.Show("您的网络发生问题，请检查网络" + Environment.NewLine + "点击“重试”继续尝试发送数据，点击“取消”退出到课堂模式", "错误", MessageBoxButtons.RetryCancel) == DialogResult.Retry)
                        {
                            // The current file is closed and a new one is started under a fresh
                            // name. Restart then sets the stopwatch back to zero for that new
                            // file.
                            if (Util.IsInRecording)
                            {
                                //如果录制中出错,先把当前录屏停止,再重新开始
                                this.StopRecordVideo();
                                this._videoName = DateTime.Now.ToString("yyyyMMddHHmmss") + "_desk";
                                this.StartRecordVideo();
                                this._sw.Restart();
                            }
                            retry = true;
                        }
                        else
                        {
                            // On Cancel the server is asked for the same mode the class-mode
                            // button sends. On success, a non-zero NextMode makes OnClosing skip
                            // its confirmation. retry stays false either way.
                            if (new CYTAVIO.Network.WebProxy().SendRoomMode(Util.CourseCode, "3", Util.UserName))
                            {
                                NextMode = 3;
                                this.Close();
                            }
                            else
                            {
                                MessageBox.Show("模式切换失败");
                            }
                        }
                    }));
                    return retry;
                });
            RegistEvents();
        }


        private void RegistEvents()
        {
            this.PBHeader.MouseDown += this.FormDesktop_MouseDown;
            this.Load += this.FormDesktop_Load;
            this.IBEndSmall.Click += this.IBEndSmall_Click;
            this.IBBoardSmall.Click += this.IBBoardSmall_Click;
            this.IBChat.Click += this.IBChat_Click;
            this.IBCam.Click += this.IBCam_Click;
            this.IBSpeed.Click += this.IBSpeed_Click;
            this.IBShrink.Click += this.IBShrink_Click;
            this.IBExpand.Click += this.IBExpand_Click;
            this.IBRecord.Click += this.IBRecord_Click;
            // Captured by the tick handler. Each 500 ms tick flips the record button between two
            // images, so it blinks while TimerTick is enabled.
            bool showimg = false;
            this.TimerTick.Tick += ((s, e) =>
            {
                showimg = !showimg;
                this.IBRecord.Image = showimg ? ResTeacher.NewDesktopRecord : ResTeacher.NewDesktopRecording;
            });
            this.IBPause.Click += this.IBPause_Click;
            this.IBStop.Click += this.IBStop_Click;

            // Shared by both mode buttons. Any earlier instance is disposed before a new one is
            // made.
            WebProxy webPro = null;
            this.IBClassMode.Click += ((o, e) =>
            {
                if (MessageBox.Show("真的要切换到课堂模式吗?", "确认", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    if (webPro != null)
                    {
                        webPro.Dispose();
                    }
                    webPro = new WebProxy();
                    // The mode string sent to the server matches the NextMode value set on
                    // success: "3" goes with 3 here and "1" goes with 1 below.
                    var ret = webPro.SendRoomMode(Util.CourseCode, "3", Util.UserName);
                    if (ret)
                    {
                        NextMode = 3;
                        this.Close();
                    }
                    else
                    {
                        MessageBox.Show("模式切换失败");
                    }
                }
            });
            this.IBVideoMode.Click += ((o, e) =>
            {
                if (MessageBox.Show("真的要切换到视频模式吗?", "确认", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    if (webPro != null)
                    {
                        webPro.Dispose();
                    }
                    webPro = new WebProxy();
                    var ret = webPro.SendRoomMode(Util.CourseCode, "1", Util.UserName);
                    if (ret)
                    {
                        NextMode = 1;
                        this.Close();
                    }
                    else
                    {
                        MessageBox.Show("模式切换失败");
                    }
                }
            });
            this.PBHeader.MouseDown += (o, e) =>
                {
                    this.SetMove(this.Handle);
                };
        }

        /// <summary>
        /// Points the broadcaster at the new file and then logs the file and starts the recording
        /// through the server. Any exception is only traced, so the caller cannot tell that a call
        /// failed.
        /// </summary>
        private void StartRecordVideo()
        {
            try
            {
                _video.RecordPath = _videoPath + "/" + _videoName;
                var webProxy = new WebProxy();
                webProxy.AddLiveVideoLog(Util.CourseCode, Util.UserName,_videoPath + "/" + _videoName, _videoName);
                webProxy.StartRecordVideo(Util.CourseCode, _videoPath, _videoName);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
            }
        }

        private void ShowSpeedForm()
        {
            // The callback copies Util.ServerIp into the broadcaster and restarts the stream when
            // FormDesktopSpeed invokes it. The dialog is disposed once it closes.
            var f = new FormDesktopSpeed(new Action(() =>
            {
                _video.BoardCastServerIp = Util.ServerIp;
                _video.RestartDesktop();
            }));
            f.ShowDialog();
            f.Dispose();
        }

        private void ShowCamForm()
        {
            if (this._camForm == null)
            {
                Action<object> action = null;
                // The cam form's callback calls back into this method, which toggles the form's
                // visibility.
                action = ((obj) => ShowCamForm());
                this._camForm = new FormDesktopCam(action);

                // Changing the microphone in the cam form switches the broadcast audio and
                // restarts the stream.
                this._camForm.AudioDeviceChanged += ((dev) =>
                {
                    _video.AudioName = dev;
                    _video.RestartDesktop();
                });
            }
            _camForm.Visible = !_camForm.Visible;
        }

        private void ShowChatForm()
        {
            // The chat is shown in only one place at a time. Closing the separate form reloads the
            // embedded browser with a URL sized to its height minus 80, and opening the form
            // blanks the embedded browser. The form's first callback reloads the embedded chat and
            // its second closes this window.
            if (this._chatForm != null && this._chatForm.Visible)
            {
                this._chatForm.Close();
                this._chatForm = null;
                WebChat.Url = new Uri(Util.GetWebChatUrl2(this.WebChat.Height - 80));
            }
            else
            {
                WebChat.Url = new Uri("about:blank");
                this._chatForm = new FormDesktopChat((obj) => { WebChat.Url = new Uri(Util.GetWebChatUrl2(this.WebChat.Height - 80)); }, (obj) => { Close(); });
                this._chatForm.Show();
            }
        }

        private void ShowBoardForm()
        {
            if (this._boardForm == null)
            {
                this._boardForm = new FormDesktopBoard((obj) => ShowBoardForm());
            }
            _boardForm.Visible = !_boardForm.Visible;
        }

        /// <summary>
        /// The stream is stopped first, and then the stopwatch, so that StopRecordVideo reports the
        /// final length before the child forms are closed.
        /// </summary>
        private void StopBoardcast()
        {
            _video.StopDesktop();
            _sw.Stop();
            if (_hasRecord)
            {
                StopRecordVideo();
            }
            if (this._chatForm != null)
            {
                this._chatForm.Close();
                this._chatForm = null;
            }
            if (this._boardForm != null)
            {
                _boardForm.Close();
                _boardForm.Dispose();
            }
            if (_camForm != null)
            {
                _camForm.Close();
                _camForm.Dispose();
            }
        }

        private void StopRecordVideo()
        {
            try
            {
                // The path is cleared before the server calls so the broadcaster stops writing the
                // file even if those calls throw. The length is in whole seconds, because integer
                // division truncates.
                _video.RecordPath = string.Empty;
                var webProxy = new WebProxy();
                webProxy.UpdateLiveVideoLen(_videoPath + "/" + _videoName, (int)(_sw.ElapsedMilliseconds / 1000));
                webProxy.StopRecordVideo(Util.CourseCode);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
            }
        }

        #region 事件
        /// <summary>
        /// Closing does not ask the user when the exit flag is set or a mode switch has set
        /// NextMode. Otherwise the user must confirm, and answering No cancels the close.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (Util.ExitNow)
            {
                StopBoardcast();
                return;
            }
            if (NextMode != 0)
            {
                StopBoardcast();
                return;
            }
            var dr = MessageBox.Show("真的要退出直播吗?", "确认", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dr == DialogResult.Yes)
            {
                StopBoardcast();
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void FormDesktop_MouseDown(object sender, MouseEventArgs e)
        {
            this.SetMove(this.Handle);
        }

        private void FormDesktop_Load(object sender, EventArgs e)
        {
            ThisFormMode = "big";
            this.Left = 20;
            try
            {
                _video.CourseCode = Util.CourseCode;
                _video.UserName = Util.UserName;
                if (Util.IsInRecording)
                {
                    this.IBRecord.ImageMouseOver = ResTeacher.NewDesktopRecord;
                    this.toolTip1.SetToolTip(this.IBRecord, "正在录制");
                }
                else
                {
                    this.IBPause.ImageMouseOver = ResTeacher.NewDesktopRecordPause;
                }
                _video.BoardCastServerIp = Util.ServerIp;

                // Lays out the expanded bar under the record strip. The window is then sized to
                // the panel and collapsed to 107 pixels, with the expand button shown.
                this.PnBar.Top = 81;
                this.IBExpand.Top = 81;
                this.PnRecord.Visible = true;
                this.PNSmall.Height = 380;



                //获取音频列表
                var audios = EquipmentManager.GetAudioInputDevice();
                // With no saved microphone name, the first device is used. Otherwise the device
                // with a matching name is used, with the first device as fallback: for devices A
                // and B, the name "B" picks B and the name "C" picks A.
                if (audios.Count > 0)
                {
                    if (string.IsNullOrEmpty(Util.MicName))
                    {
                        _video.AudioName = audios[0].Name;
                    }
                    else
                    {
                        foreach (Equipment item in audios)
                        {
                            if (item.Name == Util.MicName)
                            {
                                _video.AudioName = Util.MicName;
                                break;
                            }
                        }
                        if (string.IsNullOrEmpty(_video.AudioName))
                        {
                            _video.AudioName = audios[0].Name;
                        }
                    }
                }
                else
                {
                    // Without an audio device the form asks for mode 4 and closes. The return
                    // skips the chat form and DesktopStart.
                    MessageBox.Show("未能找到音频设备,请使用其他模式", "错误", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.NextMode = 4;
                    this.Close();
                    return;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only traced, and Load goes on to start the stream.
                Trace.WriteLine(ex.ToString());
            }
            // The chat form is created with no-op callbacks, shown, given one message pump and
            // then hidden. This gives IBChat an existing form to toggle.
            this._chatForm = new FormDesktopChat((obj) => { }, (obj) => { }
            );
            this._chatForm.Show();
            Application.DoEvents();
            this._chatForm.Visible = false;
            this.Size = this.PNSmall.Size;
            this.IBExpand.Visible = true;
            // A recording already flagged as running when the window opens continues at once, into
            // a new file name.
            if (Util.IsInRecording)
            {
                _hasRecord = true;
                this.TimerTick.Enabled = true;
                StartRecordVideo();
                _sw.Start();
            }
            this.Height = 107;

            string err = string.Empty;
            // DesktopStart reports failure through err. A non-empty message is shown, and the form
            // asks for mode 4 and closes.
            _video.DesktopStart(ref err);
            if (!string.IsNullOrEmpty(err))
            {
                MessageBox.Show(err);
                NextMode = 4;
                Close();
            }
        }
        #endregion

        private void IBEndSmall_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void IBBoardSmall_Click(object sender, EventArgs e)
        {
            ShowBoardForm();
        }

        private void IBChat_Click(object sender, EventArgs e)
        {
            if (this._chatForm != null)
            {
                this._chatForm.Visible = !this._chatForm.Visible;
            }
        }

        private void IBCam_Click(object sender, EventArgs e)
        {
            ShowCamForm();
        }

        private void IBSpeed_Click(object sender, EventArgs e)
        {
            ShowSpeedForm();
        }

        private void IBShrink_Click(object sender, EventArgs e)
        {
            // 107 pixels is the collapsed height that Load also uses. IBExpand restores the height
            // to 380.
            this.Height = 107;
            this.IBExpand.Visible = true;
        }

        private void IBExpand_Click(object sender, EventArgs e)
        {
            this.Height = 380;
            this.IBExpand.Visible = false;
        }

        private void IBRecord_Click(object sender, EventArgs e)
        {
            // Has no effect while recording is already on.
            if (!Util.IsInRecording)
            {
                Util.IsInRecording = true;
                // A new file name is made only when no recording is open, and its length is
                // measured from zero.
                if (!this._hasRecord)
                {
                    this._videoName = DateTime.Now.ToString("yyyyMMddHHmmss") + "_desk";
                    this._hasRecord = true;
                    // Reset zeroes the elapsed time, so a new file's length is measured from zero.
                    // The Start below then runs the stopwatch.
                    this._sw.Reset();
                    this.StartRecordVideo();
                    // Restarts the stream so the broadcaster picks up the RecordPath set by
                    // StartRecordVideo.
                    this._video.RestartDesktop();
                }

                this._sw.Start();
                this.IBRecord.ImageMouseOver = ResTeacher.NewDesktopRecord;
                this.IBPause.ImageMouseOver = ResTeacher.NewDesktopRecordPauseOver;
                this.toolTip1.SetToolTip(this.IBRecord, "正在录制");
                this.TimerTick.Enabled = true;
            }
        }

        private void IBPause_Click(object sender, EventArgs e)
        {
            // Pause closes the current file rather than suspending it. It reports the file's
            // length, clears _hasRecord and restarts the stream, so the next record click opens a
            // new file.
            if (Util.IsInRecording)
            {
                Util.IsInRecording = false;
                _hasRecord = false;
                _sw.Stop();
                StopRecordVideo();
                _video.RestartDesktop();

                this.IBRecord.ImageNormal = ResTeacher.NewDesktopRecord;
                this.IBRecord.ImageMouseOver = ResTeacher.NewDesktopRecordOver;
                this.IBPause.ImageMouseOver = ResTeacher.NewDesktopRecordPause;
                this.toolTip1.SetToolTip(this.IBRecord, "开始录制");
                // Stops the blinking started in IBRecord_Click.
                this.TimerTick.Enabled = false;
            }
        }

        private void IBStop_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // components holds the tooltip and the timer, so both are disposed with the form.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDesktop));
            this.WebChat = new System.Windows.Forms.WebBrowser();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.IBExpand = new CYTAVIO.Controls.ImageButton();
            this.IBSpeed = new CYTAVIO.Controls.ImageButton();
            this.IBCam = new CYTAVIO.Controls.ImageButton();
            this.IBShrink = new CYTAVIO.Controls.ImageButton();
            this.IBBoardSmall = new CYTAVIO.Controls.ImageButton();
            this.IBVideoMode = new CYTAVIO.Controls.ImageButton();
            this.IBChat = new CYTAVIO.Controls.ImageButton();
            this.IBClassMode = new CYTAVIO.Controls.ImageButton();
            this.IBRecord = new CYTAVIO.Controls.ImageButton();
            this.IBPause = new CYTAVIO.Controls.ImageButton();
            this.IBStop = new CYTAVIO.Controls.ImageButton();
            this.TimerTick = new System.Windows.Forms.Timer(this.components);
            this.PNSmall = new System.Windows.Forms.Panel();
            this.PBHeader = new System.Windows.Forms.PictureBox();
            this.IBEndSmall = new CYTAVIO.Controls.ImageButton();
            this.PnBar = new System.Windows.Forms.Panel();
            this.PnRecord = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.IBExpand)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBSpeed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBCam)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBShrink)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBBoardSmall)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBVideoMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBChat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBClassMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBRecord)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBPause)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBStop)).BeginInit();
            this.PNSmall.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PBHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBEndSmall)).BeginInit();
            this.PnBar.SuspendLayout();
            this.PnRecord.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.SuspendLayout();
            // 
            // WebChat
            // 
            this.WebChat.IsWebBrowserContextMenuEnabled = false;
            this.WebChat.Location = new System.Drawing.Point(291, 0);
            this.WebChat.MinimumSize = new System.Drawing.Size(20, 20);
            this.WebChat.Name = "WebChat";
            this.WebChat.ScrollBarsEnabled = false;
            this.WebChat.Size = new System.Drawing.Size(39, 35);
            this.WebChat.TabIndex = 2;
            this.WebChat.WebBrowserShortcutsEnabled = false;
            // 
            // IBExpand
            // 
            this.IBExpand.BackColor = System.Drawing.Color.Transparent;
            this.IBExpand.Cursor = System.Windows.Forms.Cursors.Hand;
            this.IBExpand.ForeColor = System.Drawing.Color.White;
            this.IBExpand.Image = ResTeacher.NewDesktopExpand;
            this.IBExpand.ImageDisabled = null;
            this.IBExpand.ImageMouseDown = null;
            this.IBExpand.ImageMouseOver = null;
            this.IBExpand.ImageNormal = null;
            this.IBExpand.ImageState = CYTAVIO.Controls.ImageButton.PbState.Normal;
            this.IBExpand.Location = new System.Drawing.Point(0, 60);
            this.IBExpand.MouseDownColor = System.Drawing.Color.Black;
            this.IBExpand.Name = "IBExpand";
            this.IBExpand.Size = new System.Drawing.Size(56, 26);
            this.IBExpand.TabIndex = 12;
            this.IBExpand.TabStop = false;
            this.IBExpand.Text = null;
            this.toolTip1.SetToolTip(this.IBExpand, "展开");
            this.IBExpand.Visible = false;
            // 
            // IBSpeed
            // 
            this.IBSpeed.BackColor = System.Drawing.Color.Transparent;
            this.IBSpeed.Cursor = System.Windows.Forms.Cursors.Hand;
            this.IBSpeed.Image = ResTeacher.NewDesktopNetwork;
            this.IBSpeed.ImageDisabled = null;
            this.IBSpeed.ImageMouseDown = null;
            this.IBSpeed.ImageMouseOver = ResTeacher.NewDesktopNetworkOver;
            this.IBSpeed.ImageNormal = ResTeacher.NewDesktopNetwork;
            this.IBSpeed.ImageState = CYTAVIO.Controls.ImageButton.PbState.Normal;
            this.IBSpeed.Location = new System.Drawing.Point(0, 226);
            this.IBSpeed.MouseDownColor = System.Drawing.Color.Black;
            this.IBSpeed.Name = "IBSpeed";
            this.IBSpeed.Size = new System.Drawing.Size(56, 44);
            this.IBSpeed.TabIndex = 13;
            this.IBSpeed.TabStop = false;
            this.IBSpeed.Text = null;
            this.toolTip1.SetToolTip(this.IBSpeed, "网络线路切换");
            // 
            // IBCam
            // 
            this.IBCam.BackColor = System.Drawing.Color.Transparent;
            this.IBCam.Cursor = System.Windows.Forms.Cursors.Hand;
            this.IBCam.Image = ResTeacher.NewDesktopCam;
            this.IBCam.ImageDisabled = null;
            this.IBCam.ImageMouseDown = null;
            this.IBCam.ImageMouseOver = ResTeacher.NewDesktopCamOver;
            this.IBCam.ImageNormal = ResTeacher.NewDesktopCam;
            this.IBCam.ImageState = CYTAVIO.Controls.ImageButton.PbState.Normal;
            this.IBCam.Location = new System.Drawing.Point(0, 0);
            this.IBCam.MouseDownColor = System.Drawing.Color.Black;
            this.IBCam.Name = "IBCam";
            this.IBCam.Size = new System.Drawing.Size(56, 44);
            this.IBCam.TabIndex = 7;
            this.IBCam.TabStop = false;
            this.IBCam.Text = null;
            this.toolTip1.SetToolTip(this.IBCam, "打开/关闭摄像头");
            // 
            // IBShrink
            // 
            this.IBShrink.BackColor = System.Drawing.Color.Transparent;
            this.IBShrink.Cursor = System.Windows.Forms.Cursors.Hand;
            this.IBShrink.ForeColor = System.Drawing.Color.White;
            this.IBShrink.Image = ResTeacher.NewDesktopShrink;
            this.IBShrink.ImageDisabled = null;
            this.IBShrink.ImageMouseDown = null;
            this.IBShrink.ImageMouseOver = null;
            this.IBShrink.ImageNormal = null;
            this.IBShrink.ImageState = CYTAVIO.Controls.ImageButton.PbState.Normal;
            this.IBShrink.Location = new System.Drawing.Point(0, 271);
            this.IBShrink.MouseDownColor = System.Drawing.Color.Black;
            this.IBShrink.Name = "IBShrink";
            this.IBShrink.Size = new System.Drawing.Size(56, 26);
            this.IBShrink.TabIndex = 6;
            this.IBShrink.TabStop = false;
            this.IBShrink.Text = null;
            this.toolTip1.SetToolTip(this.IBShrink, "收起");
            // 
            // IBBoardSmall
            // 
            this.IBBoardSmall.BackColor = System.Drawing.Color.Transparent;
            this.IBBoardSmall.Cursor = System.Windows.Forms.Cursors.Hand;
            this.IBBoardSmall.Image = ResTeacher.NewDesktopBoard;
            this.IBBoardSmall.ImageDisabled = null;
            this.IBBoardSmall.ImageMouseDown = null;
            this.IBBoardSmall.ImageMouseOver = ResTeacher.NewDesktopBoardOver;
            this.IBBoardSmall.ImageNormal = ResTeacher.NewDesktopBoard;
            this.IBBoardSmall.ImageState = CYTAVIO.Controls.ImageButton.PbState.Normal;
            this.IBBoardSmall.Location = new System.Drawing.Point(0, 45);
            this.IBBoardSmall.MouseDownColor = System.Drawing.Color.Black;
            this.IBBoardSmall.Name = "IBBoardSmall";
            this.IBBoardSmall.Size = new System.Drawing.Size(56, 44);
            this.IBBoardSmall.TabIndex = 8;
            this.IBBoardSmall.TabStop = false;
            this.IBBoardSmall.Text = null;
            this.toolTip1.SetToolTip(this.IBBoardSmall, "打开/关闭画板");
            // 
            // IBVideoMode
            // 
            this.IBVideoMode.BackColor = System.Drawing.Color.Transparent;
            this.IBVideoMode.Cursor = System.Windows.Forms.Cursors.Hand;
            this.IBVideoMode.Image = ResTeacher.NewDesktopVideo;
            this.IBVideoMode.ImageDisabled = null;
            this.IBVideoMode.ImageMouseDown = null;
            this.IBVideoMode.ImageMouseOver = ResTeacher.NewDesktopVideoOver;
            this.IBVideoMode.ImageNormal = ResTeacher.NewDesktopVideo;
            this.IBVideoMode.ImageState = CYTAVIO.Controls.ImageButton.PbState.Normal;
            this.IBVideoMode.Location = new System.Drawing.Point(0, 180);
            this.IBVideoMode.MouseDownColor = System.Drawing.Color.Black;
            this.IBVideoMode.Name = "IBVideoMode";
            this.IBVideoMode.Size = new System.Drawing.Size(56, 44);
            this.IBVideoMode.TabIndex = 9;
            this.IBVideoMode.TabStop = false;
            this.IBVideoMode.Text = null;
            this.toolTip1.SetToolTip(this.IBVideoMode, "切换到视频模式");
            // 
            // IBChat
            // 
            this.IBChat.BackColor = System.Drawing.Color.Transparent;
            this.IBChat.Cursor = System.Windows.Forms.Cursors.Hand;
            this.IBChat.Image = ResTeacher.NewDesktopChat;
            this.IBChat.ImageDisabled = null;
            this.IBChat.ImageMouseDown = null;
            this.IBChat.ImageMouseOver = ResTeacher.NewDesktopChatOver;
            this.IBChat.ImageNormal = ResTeacher.NewDesktopChat;
            this.IBChat.ImageState = CYTAVIO.Controls.ImageButton.PbState.Normal;
            this.IBChat.Location = new System.Drawing.Point(0, 90);
            this.IBChat.MouseDownColor = System.Drawing.Color.Black;
            this.IBChat.Name = "IBChat";
            this.IBChat.Size = new System.Drawing.Size(56, 44);
            this.IBChat.TabIndex = 9;
            this.IBChat.TabStop = false;
            this.IBChat.Text = null;
            this.toolTip1.SetToolTip(this.IBChat, "打开/关闭聊天窗口");
            // 
            // IBClassMode
            // 
            this.IBClassMode.BackColor = System.Drawing.Color.Transparent;
            this.IBClassMode.Cursor = System.Windows.Forms.Cursors.Hand;
            this.IBClassMode.Image = ResTeacher.NewDesktopClass;
            this.IBClassMode.ImageDisabled = null;
            this.IBClassMode.ImageMouseDown = null;
            this.IBClassMode.ImageMouseOver = ResTeacher.NewDesktopClassOver;
            this.IBClassMode.ImageNormal = ResTeacher.NewDesktopClass;
            this.IBClassMode.ImageState = CYTAVIO.Controls.ImageButton.PbState.Normal;
            this.IBClassMode.Location = new System.Drawing.Point(0, 135);
            this.IBClassMode.MouseDownColor = System.Drawing.Color.Black;
            this.IBClassMode.Name = "IBClassMode";
            this.IBClassMode.Size = new System.Drawing.Size(56, 44);
            this.IBClassMode.TabIndex = 9;
            this.IBClassMode.TabStop = false;
            this.IBClassMode.Text = null;
            this.toolTip1.SetToolTip(this.IBClassMode, "切换到课堂模式");
            // 
            // IBRecord
            // 
            this.IBRecord.Cursor = System.Windows.Forms.Cursors.Hand;
            this.IBRecord.Image = ResTeacher.NewDesktopRecord;
            this.IBRecord.ImageDisabled = null;
            this.IBRecord.ImageMouseDown = null;
            this.IBRecord.ImageMouseOver = ResTeacher.NewDesktopRecordOver;
            this.IBRecord.ImageNormal = ResTeacher.NewDesktopRecord;
            this.IBRecord.ImageState = CYTAVIO.Controls.ImageButton.PbState.Normal;
            this.IBRecord.Location = new System.Drawing.Point(-1, 0);
            this.IBRecord.MouseDownColor = System.Drawing.Color.Black;
            this.IBRecord.Name = "IBRecord";
            this.IBRecord.Size = new System.Drawing.Size(19, 19);
            this.IBRecord.TabIndex = 0;
            this.IBRecord.TabStop = false;
            this.IBRecord.Text = null;
            this.toolTip1.SetToolTip(this.IBRecord, "开始录制");
            // 
            // IBPause
            // 
            this.IBPause.Cursor = System.Windows.Forms.Cursors.Hand;
            this.IBPause.Image = ResTeacher.NewDesktopRecordPause;
            this.IBPause.ImageDisabled = null;
            this.IBPause.ImageMouseDown = null;
            this.IBPause.ImageMouseOver = ResTeacher.NewDesktopRecordPauseOver;
            this.IBPause.ImageNormal = ResTeacher.NewDesktopRecordPause;
            this.IBPause.ImageState = CYTAVIO.Controls.ImageButton.PbState.Normal;
            this.IBPause.Location = new System.Drawing.Point(18, 0);
            this.IBPause.MouseDownColor = System.Drawing.Color.Black;
            this.IBPause.Name = "IBPause";
            this.IBPause.Size = new System.Drawing.Size(19, 19);
            this.IBPause.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.IBPause.TabIndex = 1;
            this.IBPause.TabStop = false;
            this.IBPause.Text = null;
            this.toolTip1.SetToolTip(this.IBPause, "暂停录制");
            // 
            // IBStop
            // 
            this.IBStop.Cursor = System.Windows.Forms.Cursors.Hand;
            this.IBStop.Image = ResTeacher.NewDesktopRecordStop;
            this.IBStop.ImageDisabled = null;
            this.IBStop.ImageMouseDown = null;
            this.IBStop.ImageMouseOver = ResTeacher.NewDesktopRecordStopOver;
            this.IBStop.ImageNormal = ResTeacher.NewDesktopRecordStop;
            this.IBStop.ImageState = CYTAVIO.Controls.ImageButton.PbState.Normal;
            this.IBStop.Location = new System.Drawing.Point(38, 0);
            this.IBStop.MouseDownColor = System.Drawing.Color.Black;
            this.IBStop.Name = "IBStop";
            this.IBStop.Size = new System.Drawing.Size(19, 19);
            this.IBStop.TabIndex = 2;
            this.IBStop.TabStop = false;
            this.IBStop.Text = null;
            this.toolTip1.SetToolTip(this.IBStop, "下课");
            // 
            // TimerTick
            // 
            this.TimerTick.Interval = 500;
            // 
            // PNSmall
            // 
            this.PNSmall.BackgroundImage = ResTeacher.NewDesktopBg;
            this.PNSmall.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PNSmall.Controls.Add(this.IBExpand);
            this.PNSmall.Controls.Add(this.PBHeader);
            this.PNSmall.Controls.Add(this.IBEndSmall);
            this.PNSmall.Controls.Add(this.PnBar);
            this.PNSmall.Controls.Add(this.PnRecord);
            this.PNSmall.Location = new System.Drawing.Point(0, 0);
            this.PNSmall.Name = "PNSmall";
            this.PNSmall.Size = new System.Drawing.Size(56, 359);
            this.PNSmall.TabIndex = 9;
            // 
            // PBHeader
            // 
            this.PBHeader.BackColor = System.Drawing.Color.Transparent;
            this.PBHeader.Image = ResTeacher.NewDesktopTitle;
            this.PBHeader.Location = new System.Drawing.Point(0, 0);
            this.PBHeader.Name = "PBHeader";
            this.PBHeader.Size = new System.Drawing.Size(56, 59);
            this.PBHeader.TabIndex = 11;
            this.PBHeader.TabStop = false;
            // 
            // IBEndSmall
            // 
            this.IBEndSmall.BackColor = System.Drawing.Color.Transparent;
            this.IBEndSmall.Cursor = System.Windows.Forms.Cursors.Hand;
            this.IBEndSmall.ImageDisabled = null;
            this.IBEndSmall.ImageMouseDown = null;
            this.IBEndSmall.ImageMouseOver = null;
            this.IBEndSmall.ImageNormal = null;
            this.IBEndSmall.ImageState = CYTAVIO.Controls.ImageButton.PbState.Normal;
            this.IBEndSmall.Location = new System.Drawing.Point(12, 12);
            this.IBEndSmall.MouseDownColor = System.Drawing.Color.Black;
            this.IBEndSmall.Name = "IBEndSmall";
            this.IBEndSmall.Size = new System.Drawing.Size(35, 34);
            this.IBEndSmall.TabIndex = 10;
            this.IBEndSmall.TabStop = false;
            this.IBEndSmall.Text = "结束课程";
            // 
            // PnBar
            // 
            this.PnBar.BackColor = System.Drawing.Color.Transparent;
            this.PnBar.Controls.Add(this.IBSpeed);
            this.PnBar.Controls.Add(this.IBCam);
            this.PnBar.Controls.Add(this.IBShrink);
            this.PnBar.Controls.Add(this.IBBoardSmall);
            this.PnBar.Controls.Add(this.IBVideoMode);
            this.PnBar.Controls.Add(this.IBChat);
            this.PnBar.Controls.Add(this.IBClassMode);
            this.PnBar.Location = new System.Drawing.Point(0, 60);
            this.PnBar.Name = "PnBar";
            this.PnBar.Size = new System.Drawing.Size(56, 303);
            this.PnBar.TabIndex = 10;
            // 
            // PnRecord
            // 
            this.PnRecord.BackColor = System.Drawing.Color.Transparent;
            this.PnRecord.Controls.Add(this.pictureBox1);
            this.PnRecord.Controls.Add(this.pictureBox2);
            this.PnRecord.Controls.Add(this.pictureBox3);
            this.PnRecord.Controls.Add(this.IBRecord);
            this.PnRecord.Controls.Add(this.IBPause);
            this.PnRecord.Controls.Add(this.IBStop);
            this.PnRecord.Location = new System.Drawing.Point(0, 59);
            this.PnRecord.Name = "PnRecord";
            this.PnRecord.Size = new System.Drawing.Size(60, 21);
            this.PnRecord.TabIndex = 10;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ResTeacher.NewDesktopRecordVLine;
            this.pictureBox1.Location = new System.Drawing.Point(17, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(2, 20);
            this.pictureBox1.TabIndex = 10;
            this.pictureBox1.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ResTeacher.NewDesktopRecordVLine;
            this.pictureBox2.Location = new System.Drawing.Point(36, 0);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(2, 20);
            this.pictureBox2.TabIndex = 11;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = ResTeacher.NewDesktopRecordHLine;
            this.pictureBox3.Location = new System.Drawing.Point(0, 19);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(56, 2);
            this.pictureBox3.TabIndex = 12;
            this.pictureBox3.TabStop = false;
            // 
            // FormDesktop
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(343, 375);
            this.Controls.Add(this.PNSmall);
            this.Controls.Add(this.WebChat);
            this.ForeColor = System.Drawing.Color.Black;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormDesktop";
            this.Text = "正保直播课堂";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.IBExpand)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBSpeed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBCam)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBShrink)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBBoardSmall)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBVideoMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBChat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBClassMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBRecord)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBPause)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBStop)).EndInit();
            this.PNSmall.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PBHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBEndSmall)).EndInit();
            this.PnBar.ResumeLayout(false);
            this.PnRecord.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
