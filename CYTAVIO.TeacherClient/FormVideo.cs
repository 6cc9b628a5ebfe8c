/*
 * Runs the teacher's live-class window: a header bar, embedded web pages for the live video, chat,
 * file upload and announcements, and a local playlist of video files that are broadcast through
 * one Boardcast instance. The playlist page's links call ObjectForPlayList through
 * window.external. Its OnPlayFile and OnStopPlay events drive _video. When _video raises its start
 * or stop events, the form marshals them back into PlayingFile and PlayStop, which mark the rows
 * and choose the next file. All handlers are wired in the constructor, while the page URLs and the
 * playlist are set up on Load after the window has been sized to the screen. Closing always stops
 * the broadcast, and the user is asked to confirm unless the chat page requested the exit or a
 * mode switch succeeded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using CYTAVIO.Video;
using CYTAVIO.Network;
using CYTAVIO.StudyClient;
namespace CYTAVIO.TeacherClient
{
    public class FormVideo : FormClassBase
    {
        #region 构造方法

        /// <summary>
        /// Order matters: InitializeComponent must create the controls before any is touched. The
        /// exit object is attached to WebChat before Load navigates it. _video is built before
        /// RegistEvent wires handlers that call into it.
        /// </summary>
        public FormVideo()//构造函数
        {
            InitializeComponent();
            _serverIp = string.Empty;
            //显示房间名
            lbRoomName.Text = Util.RoomName;
            var obj = new ObjectForExit();
            // The chat page raises this through window.external. ExitNow is set before Close so
            // that OnClosing stops the broadcast without showing the confirmation prompt.
            obj.OnChatCallCloseClient += msg =>
                                             {
                                                 Visible = false;
                                                 if (!string.IsNullOrEmpty(msg))
                                                     MessageBox.Show(msg, @"提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                 Util.ExitNow = true;
                                                 Close();
                                             };
            WebChat.ObjectForScripting = obj;
            // The server address given here is only the starting value; the ServerIpChanged
            // handler wired on Load overwrites it when the video page reports another address.
            _video = new Boardcast
            {
                CourseCode = Util.CourseCode,
                UserName = Util.UserName,
                BoardCastServerIp = Util.ServerIp
            };
            RegistEvent();
        }

        #endregion 构造方法

        #region 私有变量

        private ObjectForPlayList _objPlayList;
        private readonly Boardcast _video;
        private static string _serverIp;

        #endregion 私有变量

        #region 注册事件

        /// <summary>
        /// Attaches every UI handler and is called once from the constructor. A second call would
        /// register each handler again, so each click would then run its action twice.
        /// </summary>
        public void RegistEvent()
        {
            PNHeader.MouseDown += delegate { SetMove(Handle); };
            Load += delegate
            {
                // Sizing comes first because the chat URL below is computed from WebChat.Height,
                // which ResizeWindow sets from the screen size.
                ResizeWindow();
                WebVideo.Navigate("http://www.liveclass.example/op/live/live.jsp?version=2&coursecode=" + Util.CourseCode +
                                      "&ssosid=" + Util.UserId);
                // Example: a working area 1040 high gives WebChat.Height 956 after ResizeWindow,
                // so GetWebChatUrl receives 736.
                WebChat.Url = new Uri(Util.GetWebChatUrl(WebChat.Height - 220));
                WebFile.Url = new Uri("http://www.liveclass.example/live/api/upload/uploadFile.shtm?coursecode=" + Util.CourseCode + "&role=1&height=179px");
                // Created only now, after the controls exist; its constructor writes the playlist
                // page into webVideoList and makes itself that page's scripting object.
                _objPlayList = new ObjectForPlayList(webVideoList);
                // Invoke runs the row update on the form's UI thread whichever thread raises the
                // Boardcast event, because WinForms controls and their HTML documents may only be
                // used from that thread.
                _video.BoardcastVideoStart += fName => Invoke(new InvokeDelegate(delegate { _objPlayList.PlayingFile(fName); }));
                _video.BoardcastVideoStop += fName => Invoke(new InvokeDelegate(delegate { _objPlayList.PlayStop(fName); }));
                // BoardCastVideo reports failure through r; an empty r means the broadcast
                // started, and anything else is shown as the error text.
                _objPlayList.OnPlayFile += (file, time) => { _video.FileName = file; string r = string.Empty; _video.BoardCastVideo(ref r, time); if (!string.IsNullOrEmpty(r)) { MessageBox.Show(r); } };
                // FileName is cleared after stopping so that a later replay does not pick up the
                // old file.
                _objPlayList.OnStopPlay += () => { _video.StopVideo(); _video.FileName = string.Empty; };
                var p = new ObjectForPlayer();
                // The video page calls CheckDone with a server address. This handler points _video
                // at the new address and restarts the stream, showing any error text ReplayVideo
                // returns.
                p.ServerIpChanged += delegate
                {
                    _video.BoardCastServerIp = Util.ServerIp;
                    string s = string.Empty;
                    _video.ReplayVideo(ref s);
                    if (!string.IsNullOrEmpty(s))
                    {
                        MessageBox.Show(s);
                    }
                };
                WebVideo.ObjectForScripting = p;
            };
            IBMin.Click += delegate { WindowState = FormWindowState.Minimized; };
            IBClose.Click += delegate { Close(); };
            // Hides or shows the chat column. A chat Left inside the screen width means it is
            // showing, and adding 1000 pushes it off the right edge. The video gains 305, the chat
            // width. The bottom pair shares those 305 pixels: the list grows by 152, and the file
            // pane moves by 152 and grows by 153. The else branch undoes each step.
            IBLR.Click += delegate
                              {
                                  if (WebChat.Left < Screen.PrimaryScreen.WorkingArea.Width)
                                  {
                                      WebChat.Left += 1000;
                                      PNChangeMode.Left += 1000;
                                      WebVideo.Width += 305;
                                      WebFile.Left += 152;
                                      WebFile.Width += 153;
                                      webVideoList.Width += 152;
                                      IBLR.Left = WebVideo.Width + WebVideo.Left;
                                      IBLR.Image = ResTeacher.NewALeft;
                                  }
                                  else
                                  {
                                      WebVideo.Width -= 305;
                                      WebFile.Left -= 152;
                                      WebFile.Width -= 153;
                                      webVideoList.Width -= 152;
                                      IBLR.Left = WebVideo.Width + WebVideo.Left;
                                      WebChat.Left -= 1000;
                                      PNChangeMode.Left -= 1000;
                                      IBLR.Image = ResTeacher.NewARight;
                                  }
                              };
            // Hides or shows the bottom row by the same method. A list Top inside the screen
            // height means it is showing; moving it and WebFile down by 1000 hides them, and the
            // video grows by 236, the list's height, with the toggle button following its bottom
            // edge.
            IBUD.Click += delegate
                              {
                                  if (webVideoList.Top < Screen.PrimaryScreen.WorkingArea.Height)
                                  {
                                      webVideoList.Top += 1000;
                                      WebFile.Top += 1000;
                                      WebVideo.Height += 236;
                                      IBUD.Top += 236;
                                      IBUD.Image = ResTeacher.NewAUp;
                                  }
                                  else
                                  {
                                      WebVideo.Height -= 236;
                                      IBUD.Top -= 236;
                                      IBUD.Image = ResTeacher.NewADown;
                                      webVideoList.Top -= 1000;
                                      WebFile.Top -= 1000;
                                  }
                              };
            // A second click hides the open panel. Each time the panel opens, the announcement
            // page is loaded again, so it shows current content.
            IBAnn.Click += delegate
            {
                if (PNAnn.Visible)
                {
                    PNAnn.Visible = false;
                    return;
                }
                //IBAnn//右上角公告按钮
                //webAnn//公告内容区
                webAnn.Url = new Uri("http://www.liveclass.example/live/api/notice/notice.shtm?coursecode=" + Util.CourseCode + "&role=1");
                PNAnn.Visible = true;
            };
            IBCloseAnn.Click += delegate
                                    {
                                        PNAnn.Visible = false;
                                    };
            PNTitleAnn.MouseDown += delegate { SetMove(PNAnn.Handle); };
            // Sends room mode "3" for this course. Only on success is NextMode set before Close,
            // so that OnClosing sees a nonzero NextMode and stops the broadcast without asking
            // again; on failure the window stays open.
            IBClassMode.Click += delegate
                                     {
                                         if (MessageBox.Show(@"真的要切换到课堂模式吗?", @"确认", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                                             return;
                                         if (new WebProxy().SendRoomMode(Util.CourseCode, "3", Util.UserName))
                                         {
                                             NextMode = 3;
                                             Close();
                                         }
                                         else
                                         {
                                             MessageBox.Show(@"模式切换失败");
                                         }
                                     };
            // Same sequence as the classroom switch, but sends mode "2" and sets NextMode to 2.
            IBDeskTopMode.Click += delegate
                                       {
                                           if (MessageBox.Show(@"真的要切换到桌面模式吗?", @"确认", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                                           {
                                               return;
                                           }
                                           if (new WebProxy().SendRoomMode(Util.CourseCode, "2", Util.UserName))
                                           {
                                               NextMode = 2;
                                               Close();
                                           }
                                           else
                                           {
                                               MessageBox.Show(@"模式切换失败");
                                           }
                                       };
        }

        /// <summary>
        /// Fills the primary working area and lays the panes out from it. Example: for 1920x1040,
        /// WebVideo becomes 1594x753, each bottom pane (1594-6)/2 = 794 wide, WebFile.Left 7+794+6
        /// = 807, IBLR.Left 1594+7+1 = 1602, IBLR.Top (1040-45)/2 = 497 and IBUD.Top 753+38+1 =
        /// 792.
        /// </summary>
        private void ResizeWindow()
        {
            Width = Screen.PrimaryScreen.WorkingArea.Width;
            Height = Screen.PrimaryScreen.WorkingArea.Height;
            Top = 0;
            Left = 0;
            WebChat.Height = Height - 84;
            WebVideo.Width = Width - 326;
            WebVideo.Height = Height - 287;
            webVideoList.Width = (WebVideo.Width - 6) / 2;
            WebFile.Left = webVideoList.Left + webVideoList.Width + 6;
            WebFile.Width = (WebVideo.Width - 6) / 2;
            IBLR.Left = WebVideo.Width + WebVideo.Left + 1;
            IBLR.Top = (Height - IBLR.Height) / 2;
            IBUD.Top = WebVideo.Height + WebVideo.Top + 1;
        }

        #endregion 注册事件

        #region 重写窗体的Closing事件

        /// <summary>
        /// There are three ways to close without a prompt-free exit being blocked. A chat-requested
        /// exit and a successful mode switch stop the broadcast directly. Otherwise the user must
        /// confirm, and a No answer cancels the close, which leaves playback running.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (Util.ExitNow)
            {
                _video.StopVideo();
            }
            else if (NextMode != 0)
            {
                _video.StopVideo();
            }
            else if (MessageBox.Show(@"真的要退出播放吗?", @"确认", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                _video.StopVideo();
            }
            else
                e.Cancel = true;
        }

        #endregion 重写窗体的Closing事件

        #region 重写Dispose方法

        /// <summary>
        /// components stays null unless the designer adds non-control components, hence the null
        /// check before disposing it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion 重写Dispose方法

        #region designer code

        /// <summary>
        /// Designer layout for a 1024x768 client area. ResizeWindow replaces most of these sizes
        /// and positions on Load.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FormVideo));
            PNHeader = new Panel();
            IBAnn = new CYTAVIO.Controls.ImageButton();
            IBClose = new CYTAVIO.Controls.ImageButton();
            IBMin = new CYTAVIO.Controls.ImageButton();
            pictureBox1 = new PictureBox();
            label1 = new Label();
            lbRoomName = new Label();
            WebVideo = new WebBrowser();
            WebChat = new WebBrowser();
            webVideoList = new WebBrowser();
            WebFile = new WebBrowser();
            IBUD = new CYTAVIO.Controls.ImageButton();
            IBLR = new CYTAVIO.Controls.ImageButton();
            PNAnn = new Panel();
            PNTitleAnn = new Panel();
            label2 = new Label();
            pictureBox2 = new PictureBox();
            IBCloseAnn = new CYTAVIO.Controls.ImageButton();
            webAnn = new WebBrowser();
            PNChangeMode = new Panel();
            IBDeskTopMode = new CYTAVIO.Controls.ImageButton();
            IBClassMode = new CYTAVIO.Controls.ImageButton();
            PNHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(IBAnn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(IBClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(IBMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(IBUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(IBLR)).BeginInit();
            PNAnn.SuspendLayout();
            PNTitleAnn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(IBCloseAnn)).BeginInit();
            PNChangeMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(IBDeskTopMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(IBClassMode)).BeginInit();
            SuspendLayout();
            // 
            // PNHeader
            // 
            PNHeader.BackgroundImage = ResTeacher.NewTop;
            PNHeader.Controls.Add(IBAnn);
            PNHeader.Controls.Add(IBClose);
            PNHeader.Controls.Add(IBMin);
            PNHeader.Controls.Add(pictureBox1);
            PNHeader.Controls.Add(label1);
            PNHeader.Controls.Add(lbRoomName);
            PNHeader.Dock = DockStyle.Top;
            PNHeader.Location = new Point(0, 0);
            PNHeader.Name = "PNHeader";
            PNHeader.Size = new Size(1024, 32);
            PNHeader.TabIndex = 15;
            // 
            // IBAnn
            // 
            IBAnn.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            IBAnn.BackColor = Color.Transparent;
            IBAnn.Cursor = Cursors.Hand;
            IBAnn.ForeColor = Color.White;
            IBAnn.Image = ResTeacher.NewBtn;
            IBAnn.ImageDisabled = null;
            IBAnn.ImageMouseDown = null;
            IBAnn.ImageMouseOver = ResTeacher.NewBtnDown;
            IBAnn.ImageNormal = ResTeacher.NewBtn;
            IBAnn.ImageState = CYTAVIO.Controls.ImageButton.PbState.Normal;
            IBAnn.Location = new Point(866, 1);
            IBAnn.MouseDownColor = Color.Yellow;
            IBAnn.Name = "IBAnn";
            IBAnn.Size = new Size(78, 28);
            IBAnn.TabIndex = 33;
            IBAnn.TabStop = false;
            IBAnn.Text = @"发布公告";
            IBAnn.Visible = false;
            // 
            // IBClose
            // 
            IBClose.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            IBClose.BackColor = Color.Transparent;
            IBClose.Cursor = Cursors.Hand;
            IBClose.Image = ResTeacher.NewClose;
            IBClose.ImageDisabled = null;
            IBClose.ImageMouseDown = ResTeacher.NewCloseDown;
            IBClose.ImageMouseOver = ResTeacher.NewCloseOver;
            IBClose.ImageNormal = ResTeacher.NewClose;
            IBClose.ImageState = CYTAVIO.Controls.ImageButton.PbState.Normal;
            IBClose.Location = new Point(990, 4);
            IBClose.MouseDownColor = Color.Empty;
            IBClose.Name = "IBClose";
            IBClose.Size = new Size(31, 25);
            IBClose.TabIndex = 31;
            IBClose.TabStop = false;
            IBClose.Text = null;
            // 
            // IBMin
            // 
            IBMin.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            IBMin.BackColor = Color.Transparent;
            IBMin.Cursor = Cursors.Hand;
            IBMin.Image = ResTeacher.NewMin;
            IBMin.ImageDisabled = null;
            IBMin.ImageMouseDown = ResTeacher.NewMinDown;
            IBMin.ImageMouseOver = ResTeacher.NewMinOver;
            IBMin.ImageNormal = ResTeacher.NewMin;
            IBMin.ImageState = CYTAVIO.Controls.ImageButton.PbState.Normal;
            IBMin.Location = new Point(959, 4);
            IBMin.MouseDownColor = Color.Empty;
            IBMin.Name = "IBMin";
            IBMin.Size = new Size(31, 25);
            IBMin.TabIndex = 32;
            IBMin.TabStop = false;
            IBMin.Text = null;
            // 
            // pictureBox1
            // 
            pictureBox1.BackColor = Color.Transparent;
            pictureBox1.Image = ResTeacher.Newlogo;
            pictureBox1.Location = new Point(12, 5);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(22, 22);
            pictureBox1.TabIndex = 29;
            pictureBox1.TabStop = false;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.BackColor = Color.Transparent;
            label1.Font = new Font("宋体", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            label1.ForeColor = Color.White;
            label1.Location = new Point(42, 11);
            label1.Name = "label1";
            label1.Size = new Size(104, 12);
            label1.TabIndex = 30;
            label1.Text = @"云端直播课堂 - ";
            // 
            // lbRoomName
            // 
            lbRoomName.AutoSize = true;
            lbRoomName.BackColor = Color.Transparent;
            lbRoomName.ForeColor = Color.White;
            lbRoomName.Location = new Point(145, 11);
            lbRoomName.Name = "lbRoomName";
            lbRoomName.Size = new Size(41, 12);
            lbRoomName.TabIndex = 16;
            lbRoomName.Text = @"label2";
            // 
            // WebVideo
            // 
            WebVideo.IsWebBrowserContextMenuEnabled = false;
            WebVideo.Location = new Point(7, 38);
            WebVideo.MinimumSize = new Size(20, 20);
            WebVideo.Name = "WebVideo";
            WebVideo.ScrollBarsEnabled = false;
            WebVideo.Size = new Size(698, 480);
            WebVideo.TabIndex = 18;
            WebVideo.WebBrowserShortcutsEnabled = false;
            // 
            // WebChat
            // 
            WebChat.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            WebChat.IsWebBrowserContextMenuEnabled = false;
            WebChat.Location = new Point(712, 77);
            WebChat.MinimumSize = new Size(20, 20);
            WebChat.Name = "WebChat";
            WebChat.ScrollBarsEnabled = false;
            WebChat.Size = new Size(305, 684);
            WebChat.TabIndex = 19;
            WebChat.WebBrowserShortcutsEnabled = false;
            // 
            // webVideoList
            // 
            webVideoList.AllowWebBrowserDrop = false;
            webVideoList.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            webVideoList.IsWebBrowserContextMenuEnabled = false;
            webVideoList.Location = new Point(7, 526);
            webVideoList.MinimumSize = new Size(20, 20);
            webVideoList.Name = "webVideoList";
            webVideoList.ScrollBarsEnabled = false;
            webVideoList.Size = new Size(346, 236);
            webVideoList.TabIndex = 21;
            webVideoList.WebBrowserShortcutsEnabled = false;
            // 
            // WebFile
            // 
            WebFile.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            WebFile.IsWebBrowserContextMenuEnabled = false;
            WebFile.Location = new Point(360, 525);
            WebFile.MinimumSize = new Size(20, 20);
            WebFile.Name = "WebFile";
            WebFile.ScrollBarsEnabled = false;
            WebFile.Size = new Size(345, 237);
            WebFile.TabIndex = 20;
            WebFile.WebBrowserShortcutsEnabled = false;
            // 
            // IBUD
            // 
            IBUD.Cursor = Cursors.Hand;
            IBUD.Image = ResTeacher.NewADown;
            IBUD.ImageDisabled = null;
            IBUD.ImageMouseDown = null;
            IBUD.ImageMouseOver = null;
            IBUD.ImageNormal = null;
            IBUD.ImageState = CYTAVIO.Controls.ImageButton.PbState.Normal;
            IBUD.Location = new Point(7, 518);
            IBUD.MouseDownColor = Color.Black;
            IBUD.Name = "IBUD";
            IBUD.Size = new Size(45, 7);
            IBUD.TabIndex = 22;
            IBUD.TabStop = false;
            IBUD.Text = null;
            // 
            // IBLR
            // 
            IBLR.Cursor = Cursors.Hand;
            IBLR.Image = ResTeacher.NewARight;
            IBLR.ImageDisabled = null;
            IBLR.ImageMouseDown = null;
            IBLR.ImageMouseOver = null;
            IBLR.ImageNormal = null;
            IBLR.ImageState = CYTAVIO.Controls.ImageButton.PbState.Normal;
            IBLR.Location = new Point(705, 362);
            IBLR.MouseDownColor = Color.Black;
            IBLR.Name = "IBLR";
            IBLR.Size = new Size(7, 45);
            IBLR.TabIndex = 23;
            IBLR.TabStop = false;
            IBLR.Text = null;
            // 
            // PNAnn
            // 
            PNAnn.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            PNAnn.Controls.Add(PNTitleAnn);
            PNAnn.Controls.Add(webAnn);
            PNAnn.Location = new Point(394, 253);
            PNAnn.Name = "PNAnn";
            PNAnn.Size = new Size(237, 262);
            PNAnn.TabIndex = 26;
            PNAnn.Visible = false;
            // 
            // PNTitleAnn
            // 
            PNTitleAnn.BackColor = Color.Transparent;
            PNTitleAnn.BackgroundImage = ResTeacher.NewTitleBg;
            PNTitleAnn.Controls.Add(label2);
            PNTitleAnn.Controls.Add(pictureBox2);
            PNTitleAnn.Controls.Add(IBCloseAnn);
            PNTitleAnn.Dock = DockStyle.Top;
            PNTitleAnn.Location = new Point(0, 0);
            PNTitleAnn.Name = "PNTitleAnn";
            PNTitleAnn.Size = new Size(237, 33);
            PNTitleAnn.TabIndex = 25;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new Font("宋体", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            label2.ForeColor = Color.White;
            label2.Location = new Point(35, 12);
            label2.Name = "label2";
            label2.Size = new Size(57, 12);
            label2.TabIndex = 4;
            label2.Text = @"发布公告";
            // 
            // pictureBox2
            // 
            pictureBox2.Image = ResTeacher.NewIconAnnounce;
            pictureBox2.Location = new Point(7, 6);
            pictureBox2.Name = "pictureBox2";
            pictureBox2.Size = new Size(22, 22);
            pictureBox2.TabIndex = 3;
            pictureBox2.TabStop = false;
            // 
            // IBCloseAnn
            // 
            IBCloseAnn.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            IBCloseAnn.BackColor = Color.Transparent;
            IBCloseAnn.Cursor = Cursors.Hand;
            IBCloseAnn.Image = ResTeacher.NewSmallClose;
            IBCloseAnn.ImageDisabled = null;
            IBCloseAnn.ImageMouseDown = null;
            IBCloseAnn.ImageMouseOver = null;
            IBCloseAnn.ImageNormal = null;
            IBCloseAnn.ImageState = CYTAVIO.Controls.ImageButton.PbState.Normal;
            IBCloseAnn.Location = new Point(207, 6);
            IBCloseAnn.MouseDownColor = Color.Black;
            IBCloseAnn.Name = "IBCloseAnn";
            IBCloseAnn.Size = new Size(26, 20);
            IBCloseAnn.TabIndex = 2;
            IBCloseAnn.TabStop = false;
            IBCloseAnn.Text = null;
            // 
            // webAnn
            // 
            webAnn.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            webAnn.IsWebBrowserContextMenuEnabled = false;
            webAnn.Location = new Point(1, 34);
            webAnn.MinimumSize = new Size(20, 20);
            webAnn.Name = "webAnn";
            webAnn.ScrollBarsEnabled = false;
            webAnn.Size = new Size(235, 227);
            webAnn.TabIndex = 24;
            // 
            // PNChangeMode
            // 
            PNChangeMode.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            PNChangeMode.BackColor = Color.Transparent;
            PNChangeMode.BackgroundImage = ResTeacher.NewChangeModeBg;
            PNChangeMode.BackgroundImageLayout = ImageLayout.Stretch;
            PNChangeMode.Controls.Add(IBDeskTopMode);
            PNChangeMode.Controls.Add(IBClassMode);
            PNChangeMode.Location = new Point(712, 38);
            PNChangeMode.Name = "PNChangeMode";
            PNChangeMode.Size = new Size(305, 34);
            PNChangeMode.TabIndex = 27;
            // 
            // IBDeskTopMode
            // 
            IBDeskTopMode.Cursor = Cursors.Hand;
            IBDeskTopMode.Font = new Font("宋体", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            IBDeskTopMode.ForeColor = Color.White;
            IBDeskTopMode.ImageDisabled = null;
            IBDeskTopMode.ImageMouseDown = null;
            IBDeskTopMode.ImageMouseOver = null;
            IBDeskTopMode.ImageNormal = null;
            IBDeskTopMode.ImageState = CYTAVIO.Controls.ImageButton.PbState.Normal;
            IBDeskTopMode.Location = new Point(168, 4);
            IBDeskTopMode.MouseDownColor = Color.Black;
            IBDeskTopMode.Name = "IBDeskTopMode";
            IBDeskTopMode.Size = new Size(100, 27);
            IBDeskTopMode.TabIndex = 1;
            IBDeskTopMode.TabStop = false;
            IBDeskTopMode.Text = @"桌面模式";
            // 
            // IBClassMode
            // 
            IBClassMode.Cursor = Cursors.Hand;
            IBClassMode.Font = new Font("宋体", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            IBClassMode.ForeColor = Color.White;
            IBClassMode.ImageDisabled = null;
            IBClassMode.ImageMouseDown = null;
            IBClassMode.ImageMouseOver = null;
            IBClassMode.ImageNormal = null;
            IBClassMode.ImageState = CYTAVIO.Controls.ImageButton.PbState.Normal;
            IBClassMode.Location = new Point(36, 4);
            IBClassMode.MouseDownColor = Color.Black;
            IBClassMode.Name = "IBClassMode";
            IBClassMode.Size = new Size(100, 27);
            IBClassMode.TabIndex = 0;
            IBClassMode.TabStop = false;
            IBClassMode.Text = @"课堂模式";
            // 
            // FormVideo
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            BackgroundImage = ResTeacher.NewBigBg;
            BackgroundImageLayout = ImageLayout.Stretch;
            ClientSize = new Size(1024, 768);
            Controls.Add(PNChangeMode);
            Controls.Add(PNAnn);
            Controls.Add(IBLR);
            Controls.Add(IBUD);
            Controls.Add(webVideoList);
            Controls.Add(WebFile);
            Controls.Add(WebChat);
            Controls.Add(WebVideo);
            Controls.Add(PNHeader);
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            Name = "FormVideo";
            Text = @"云端直播课堂";
            PNHeader.ResumeLayout(false);
            PNHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(IBAnn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(IBClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(IBMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(IBUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(IBLR)).EndInit();
            PNAnn.ResumeLayout(false);
            PNTitleAnn.ResumeLayout(false);
            PNTitleAnn.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(IBCloseAnn)).EndInit();
            PNChangeMode.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(IBDeskTopMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(IBClassMode)).EndInit();
            ResumeLayout(false);

        }

        #endregion designer code

        #region designer Variable

        private Panel PNHeader;
        private System.ComponentModel.IContainer components = null;
        private WebBrowser WebVideo;
        private WebBrowser WebChat;
        private WebBrowser webVideoList;
        private WebBrowser WebFile;
        private CYTAVIO.Controls.ImageButton IBUD;
        private CYTAVIO.Controls.ImageButton IBLR;
        private Label lbRoomName;
        private PictureBox pictureBox1;
        private Label label1;
        private CYTAVIO.Controls.ImageButton IBClose;
        private CYTAVIO.Controls.ImageButton IBMin;
        private Panel PNAnn;
        private Panel PNTitleAnn;
        private Label label2;
        private PictureBox pictureBox2;
        private CYTAVIO.Controls.ImageButton IBCloseAnn;
        private WebBrowser webAnn;
        private CYTAVIO.Controls.ImageButton IBAnn;
        private Panel PNChangeMode;
        private CYTAVIO.Controls.ImageButton IBDeskTopMode;
        private CYTAVIO.Controls.ImageButton IBClassMode;

        #endregion designer Variable

        #region 播放列表

        /// <summary>
        /// ComVisible is required for an object set as WebBrowser.ObjectForScripting, so the video
        /// page's script can call CheckDone through window.external.
        /// </summary>
        [ComVisible(true)]
        public class ObjectForPlayer
        {
            /// <summary>
            /// Util.ServerIp is stored before the event fires because the form's handler reads the
            /// address back from Util, not from an argument.
            /// </summary>
            public void CheckDone(string ip)
            {
                Util.ServerIp = ip;
                if (_serverIpChanged != null) _serverIpChanged();
            }

            private Action _serverIpChanged;

            /// <summary>
            /// Explicit accessors over a private delegate; the null check in CheckDone covers the
            /// case where no handler is attached.
            /// </summary>
            public event Action ServerIpChanged
            {
                add { _serverIpChanged += value; }
                remove { _serverIpChanged -= value; }
            }
        }

        /// <summary>
        /// Script object behind the playlist page. Its public methods are what the page's links
        /// call through window.external, and its internal members are used by the form. Rows in the
        /// page and entries in _playList share the same integer key.
        /// </summary>
        [ComVisible(true)]
        public class ObjectForPlayList
        {
            internal event PlayFileHandler OnPlayFile;
            internal event StopPlayHandler OnStopPlay;
            readonly WebBrowser _web;
            // The page is written asynchronously, so its document is read each time it is used.
            HtmlDocument _htmlDocument { get { return _web.Document; } }
            /// <summary>
            /// Key of the file last reported playing by PlayingFile or chosen by PlayNextFile. It
            /// starts at 0, which matches no entry because keys start at 1.
            /// </summary>
            private int _playingFileId;


            internal ObjectForPlayList(WebBrowser web)
            {
                if (web == null) throw new ArgumentNullException("web");
                // Registered before the page is written, so the page's window.external links reach
                // this object once it loads.
                web.ObjectForScripting = this;
                var sb = new StringBuilder();
                sb.AppendLine(@"<!DOCTYPE html PUBLIC ""-//W3C//DTD XHTML 1.0 Transitional//EN"" ""http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd"">");
                sb.AppendLine(@"<html xmlns=""http://www.w3.org/1999/xhtml"">");
                sb.AppendLine(@"<head>");
                sb.AppendLine(@"    <title></title>");
                sb.AppendLine(@"    <style type=""text/css"">");
                sb.AppendLine(@"        * { margin: 0; padding: 0; }");
                sb.AppendLine(@"        .item { font-size: 12px; color: #013a71; line-height: 18px; border-bottom: 1px dashed #50a2f5; }");
                sb.AppendLine(@"        .item .playing{ display:none; }");
                sb.AppendLine(@"        .item .stoped{ display:block; }");
                sb.AppendLine(@"        .item span { float: left; padding-left:3px; }");
                sb.AppendLine(@"        .item a { float: right; color: #013a71; width: 28px; }");
                sb.AppendLine(@"        .clear { clear: both; height: 1px; overflow: hidden; }");
                sb.AppendLine(@"        .toolbar { background-image:url('http://127.0.0.1:18944/livevideobg.png'); font-size:12px; color:#013a71; height:28px; padding:4px; line-height:28px;}");
                sb.AppendLine(@"        .toolbar a{ float: right; text-decoration:none; color:#013a71; margin-left:12px; }");
                sb.AppendLine(@"        .toolbar span{ float: left; font-weight:bold; font-size:14px;}");
                sb.AppendLine(@"        a img { border: 0px; }");
                sb.AppendLine(@"        img { margin-bottom: -5px; }");
                sb.AppendLine(@"    </style>");
                sb.AppendLine(@"    <script>");
                // Removes the row div whose id is 'i' followed by the key; RemoveFile calls this
                // after dropping the entry from _playList.
                sb.AppendLine("    function removeItem(id)\r\n{\r\n    var lst = document.getElementById('playlist');\r\n    var node = document.getElementById('i' + id);\r\n    lst.removeChild(node);\r\n}\r\n");
                // Toggles one row between playing and stopped: background colour, the now-playing
                // icon (m), the delete (d) and play (p) links, and the stop (s) link; the set-time
                // link (t) is left untouched.
                sb.AppendLine(@"        function setitem(id,isp){");
                sb.AppendLine(@"            if(isp){");
                sb.AppendLine(@"                document.getElementById('i' + id).style.backgroundColor = '#bbe3ff';");
                sb.AppendLine(@"                document.getElementById('m' + id).style.display = '';");
                sb.AppendLine(@"                document.getElementById('d' + id).style.display = 'none';");
                sb.AppendLine(@"                document.getElementById('p' + id).style.display = 'none';");
                sb.AppendLine(@"                document.getElementById('s' + id).style.display = '';");
                sb.AppendLine(@"            }");
                sb.AppendLine(@"            else{");
                sb.AppendLine(@"                document.getElementById('i' + id).style.backgroundColor = '';");
                sb.AppendLine(@"                document.getElementById('m' + id).style.display = 'none';");
                sb.AppendLine(@"                document.getElementById('d' + id).style.display = '';");
                sb.AppendLine(@"                document.getElementById('p' + id).style.display = '';");
                sb.AppendLine(@"                document.getElementById('s' + id).style.display = 'none';");
                sb.AppendLine(@"            }");
                sb.AppendLine(@"        }");
                sb.AppendLine(@"    </script>");
                sb.AppendLine(@"</head>");
                sb.AppendLine(@"<body style=""background-color: #e8f7ff"" onselectstart=""return false;"">");
                sb.AppendLine(@"    <div style=""border:1px solid #367abb"">");
                sb.AppendLine(@"        <div class=""toolbar"">");
                sb.AppendLine(@"            <span>&nbsp;<img src=""http://127.0.0.1:18944/LiveVideo.png"">&nbsp;视频管理</span>");
                sb.AppendLine(@"            <a href=""javascript:javascript:window.external.ClearFile()"" title=""清空列表"">");
                sb.AppendLine(@"                清空列表");
                sb.AppendLine(@"            </a>");
                sb.AppendLine(@"            <a href=""javascript:javascript:window.external.AddFile()"" title=""添加视频"">");
                sb.AppendLine(@"                添加视频");
                sb.AppendLine(@"            </a>");
                sb.AppendLine(@"        </div>");
                // Empty container that AddFile appends rows to and ClearFile empties; the fixed
                // height scrolls long lists.
                sb.AppendLine(@"        <div id=""playlist"" style=""height:198px; overflow-y:scroll"">");
                sb.AppendLine(@"        </div>");
                sb.AppendLine(@"    </div>");
                sb.AppendLine(@"</body>");
                sb.AppendLine(@"</html>");
                // DocumentText loads asynchronously, so _web is kept and its Document is read
                // again on each later use.
                web.DocumentText = sb.ToString();
                _web = web;
            }

            /// <summary>
            /// Runs the page's setitem script; the row for id must exist, since the script reads
            /// elements by id without checking.
            /// </summary>
            private void SetHtmlPlayitem(int id, Boolean isPlaying)
            {
                _htmlDocument.InvokeScript("setitem", new object[] { id, isPlaying });
            }

            public void SetMode(int mode)
            {
                // Sets the value PlayNextFile and PlayStop branch on; nothing in this class
                // validates it.
                _playMode = mode;
            }

            /// <summary>
            /// Mode 1 replays the same file, and mode 2 wraps to the first file after the last. Any
            /// other value stops after the last file. The default is 2.
            /// </summary>
            private int _playMode = 2;

            /// <summary>
            /// Stops playback first, then empties both the list and the page. _fileOrder is not
            /// reset, so later rows still get fresh keys.
            /// </summary>
            public void ClearFile()
            {
                if (OnStopPlay != null) OnStopPlay();
                _playList.Clear();
                var elem = _htmlDocument.GetElementById("playlist");
                System.Diagnostics.Debug.Assert(elem != null, "elem != null");
                elem.InnerHtml = string.Empty;
            }

            /// <summary>
            /// Adds each chosen file as a new row, in one HTML chunk appended after the loop.
            /// </summary>
            public void AddFile()
            {
                var file = new OpenFileDialog
                {
                    Filter = @"视频文件(*.mp4,*.asf,*.flv,*.mpg,*.mpeg,*.avi,*.wmv,*.mkv,*.3gp,*.ogg,*.rm,*.rmvb)|"
                             + "*.mp4;*" +
                             ".asf;*.flv;*.mpg;*.mpeg;*.avi;*.wmv;*.mkv;*.3gp;*.ogg;*.rm;*.rmvb",
                    Multiselect = true
                };
                // The dialog result is not checked; a cancelled dialog leaves FileNames empty, and
                // the return below handles it.
                file.ShowDialog();
                if (file.FileNames.Length <= 0) return;
                var sb = new StringBuilder();
                foreach (string fn in file.FileNames)
                {
                    bool isExist = false;
                    // Matches on exact full-path string equality. Each new file is added to
                    // _playList inside the loop, so a path picked twice in one batch is also
                    // caught.
                    foreach (var video in _playList)
                    {
                        if (video.Value.FilePath == fn)
                        {
                            MessageBox.Show(video.Value.FilePath + Environment.NewLine + Environment.NewLine + @"该文件已经在播放列表中了",
                                            @"提示", MessageBoxButtons.OK,
                                            MessageBoxIcon.Information);
                            isExist = true;
                            break;
                        }
                    }
                    if (isExist) continue;
                    // Takes the next global key; example: after adding three files ever, the next
                    // file gets key 4 even if the list was cleared.
                    int fileOrder = _fileOrder++;
                    var pf = new PlayFile { FileName = Path.GetFileNameWithoutExtension(fn), FilePath = fn, IsPlaying = false };
                    _playList.Add(fileOrder, pf);
                    // Row ids are a letter plus the key: i row, m icon, t set time, d delete, p
                    // play, s stop; setitem and removeItem find rows by these ids.
                    sb.AppendLine(@"<div id=""i" + fileOrder + @""" class=""item"">");
                    sb.AppendLine(@"<span>" + pf.FileName + @"&nbsp;<img id=""m" + fileOrder + @""" style=""display:none"" src=""http://127.0.0.1:18944/LiveVideoNowPlay.png""></span>");
                    sb.AppendLine(@"<a id=""t" + fileOrder + "\" href=\"javascript:window.external.SetPlayTime('" + fileOrder + @"')"">设置</a>");
                    sb.AppendLine(@"<a id=""d" + fileOrder + "\" href=\"javascript:window.external.RemoveFile('" + fileOrder + @"')"">删除</a>");
                    sb.AppendLine(@"<a id=""p" + fileOrder + "\" href=\"javascript:window.external.PlayFile('" + fileOrder + @"')"">播放</a>");
                    sb.AppendLine(@"<a id=""s" + fileOrder + @""" style=""display:none"" href=""javascript:window.external.StopPlay()"">停止</a>");
                    sb.AppendLine(@"<div class=""clear"">");
                    sb.AppendLine(@"</div>");
                    sb.AppendLine(@"</div>");
                }
                var elem = _htmlDocument.GetElementById("playlist");
                System.Diagnostics.Debug.Assert(elem != null, "elem != null");
                // One append for the whole batch, so the page re-parses the list once.
                elem.InnerHtml += sb.ToString();
            }

            /// <summary>
            /// Unknown keys are ignored. If the time dialog is not confirmed, nothing changes.
            /// Otherwise the current broadcast stops and the chosen file restarts from the selected
            /// time; the row is marked only when _video reports the start back through PlayingFile.
            /// </summary>
            public void SetPlayTime(int fileId)
            {
                if (!_playList.ContainsKey(fileId))
                    return;
                var pf = _playList[fileId];
                var selectVideo = new FormSelectVideoTime(0);
                if (selectVideo.ShowDialog() != DialogResult.OK)
                    return;
                int selectedPlayTime = selectVideo.SelectPlayTime;
                if (OnStopPlay != null) OnStopPlay();
                if (OnPlayFile != null) OnPlayFile(pf.FilePath, selectedPlayTime);
            }

            /// <summary>
            /// Unknown keys are ignored. If the removed file is playing, it keeps playing;
            /// PlayNextFile later moves on to the next higher key.
            /// </summary>
            public void RemoveFile(int fileId)
            {
                if (!_playList.ContainsKey(fileId))
                    return;
                _playList.Remove(fileId);
                _htmlDocument.InvokeScript("removeItem", new object[] { fileId });
            }

            /// <summary>
            /// Stops any broadcast and unmarks the old row, then asks the form to play from time 0.
            /// fileId must exist, because the SortedList indexer throws for a missing key.
            /// _playingFileId changes only when PlayingFile reports the start.
            /// </summary>
            public void PlayFile(int fileId)
            {
                if (OnStopPlay != null) OnStopPlay();
                if (_playList.ContainsKey(_playingFileId))
                {
                    _playList[_playingFileId].IsPlaying = false;
                    SetHtmlPlayitem(_playingFileId, false);
                }
                if (OnPlayFile != null) OnPlayFile(_playList[fileId].FilePath, 0);
            }

            /// <summary>
            /// Unmarks the row first, then stops; playback moves on afterwards only if _video
            /// reports the stop through PlayStop.
            /// </summary>
            public void StopPlay()
            {
                if (_playList.ContainsKey(_playingFileId))
                {
                    _playList[_playingFileId].IsPlaying = false;
                    SetHtmlPlayitem(_playingFileId, false);
                }
                if (OnStopPlay != null) OnStopPlay();
            }

            /// <summary>
            /// Called when _video reports a start. The first entry whose full path matches becomes
            /// the playing one and its row is highlighted; a path not in the list changes nothing.
            /// </summary>
            internal void PlayingFile(string fName)
            {
                foreach (var video in _playList)
                {
                    if (video.Value.FilePath == fName)
                    {
                        _playingFileId = video.Key;
                        video.Value.IsPlaying = true;
                        SetHtmlPlayitem(_playingFileId, true);
                        break;
                    }
                }
            }

            /// <summary>
            /// Called when _video reports a stop. The row is unmarked unless the mode is 1, where
            /// the same file is about to replay. The next file is chosen even when no path matched.
            /// </summary>
            internal void PlayStop(string fName)
            {
                foreach (var video in _playList)
                {
                    if (video.Value.FilePath == fName)
                    {
                        video.Value.IsPlaying = false;
                        if (_playMode != 1 || (_playMode == 2 && _playList.Count == 1))
                            SetHtmlPlayitem(video.Key, false);
                        break;
                    }
                }
                PlayNextFile();
            }

            /// <summary>
            /// Keys come from the increasing _fileOrder, so key order is insertion order, which
            /// PlayNextFile uses to find the next file.
            /// </summary>
            readonly SortedList<int, PlayFile> _playList = new SortedList<int, PlayFile>();

            /// <summary>
            /// Picks what follows the current file. Example with keys 1, 3, 4: playing 3 gives 4.
            /// Playing 4 finds no higher key, so mode 2 wraps to 1 and other modes stop. If 3 was
            /// removed while playing, the search still finds 4.
            /// </summary>
            void PlayNextFile()
            {
                if (_playList.Count == 0)
                    return;
                if (_playList.ContainsKey(_playingFileId))
                {
                    _playList[_playingFileId].IsPlaying = false;
                    var elem = _htmlDocument.GetElementById("i" + _playingFileId);
                    System.Diagnostics.Debug.Assert(elem != null, "elem != null");
                    elem.SetAttribute("class", "item");
                }
                int id = 0;
                foreach (var item in _playList)
                {
                    if (_playMode == 1)
                    {
                        if (item.Key == _playingFileId)
                        {
                            id = item.Key;
                            break;
                        }
                    }
                    else
                    {
                        if (item.Key > _playingFileId)
                        {
                            id = item.Key;
                            break;
                        }
                    }
                }
                // id > 0 means a match was found, because keys start at 1 and 0 is the not-found
                // value.
                if (id > 0 && OnPlayFile != null)
                {
                    _playingFileId = id;
                    OnPlayFile(_playList[id].FilePath, 0);
                }
                else if (_playMode == 2 && OnPlayFile != null)
                {
                    // Keys[0] is the smallest key, i.e. the oldest remaining file.
                    _playingFileId = _playList.Keys[0];
                    OnPlayFile(_playList[_playingFileId].FilePath, 0);
                }
            }

            /// <summary>
            /// Static, so keys and the row ids built from them stay unique across every playlist
            /// instance in the process.
            /// </summary>
            private static int _fileOrder = 1;
        }

        /// <summary>
        /// One playlist entry: FileName is the path's name without extension, shown in the row, and
        /// FilePath is the full path matched against the names _video reports.
        /// </summary>
        private class PlayFile
        {
            public string FileName { get; set; }
            public string FilePath { get; set; }
            public bool IsPlaying { private get; set; }
        }

        /// <summary>
        /// startTime is the value from the time dialog, or 0 to start at the beginning.
        /// </summary>
        internal delegate void PlayFileHandler(string filePath, int startTime);

        internal delegate void StopPlayHandler();

        #endregion 播放列表

        internal delegate void CreateHtmlHandler(string htmlstring);
    }
}
