/*
 * Hosts a web chat page in a topmost window with no taskbar button, and lets script in that page
 * close the client through an ObjectForExit bridge set as ObjectForScripting. The constructor
 * wires everything. The bridge's close event hides the window, shows the page's message, sets
 * Util.ExitNow, closes and calls exit. The header button only hides the window and calls act. Load
 * places the window and loads the chat URL.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CYTAVIO.Controls;
using CYTAVIO.StudyClient;
using CYTAVIO.Utility;

#endregion

namespace CYTAVIO.TeacherClient
{
    public class FormDesktopChat : FormBase
    {
        /// <summary>
        /// Static, so it is shared by every instance: only the first window ever loaded is placed
        /// at the fixed corner, and later ones keep their default position.
        /// </summary>
        private static int _runCount;
        private IContainer components = null;

        #region Instance members

        private WebBrowser webBrowser1;
        private Panel panel2;
        private ImageButton IBMin;
        private PictureBox pictureBox1;

        #endregion

        public FormDesktopChat(Action<object> act, Action<object> exit)
        {
            InitializeComponent();

            var objectForExit = new ObjectForExit();
            objectForExit.OnChatCallCloseClient += msg =>
                {
                    // The window is hidden before the message box, so it is gone while the prompt
                    // waits; a null or empty message skips the prompt.
                    Visible = false;

                    if (!string.IsNullOrEmpty(msg))
                        MessageBox.Show(msg, "提示", MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation);

                    Util.ExitNow = true;
                    Close();

                    if (exit != null)
                        exit(null);
                };

            webBrowser1.ObjectForScripting = objectForExit;

            IBMin.Click += (o, e) =>
                {
                    Visible = false;

                    if (act != null)
                        act(null);
                };

            Load += (o, e) =>
                {
                    if (_runCount == 0)
                    {
                        // These are fixed 1024×768 coordinates; with a width of 282, Left = 1024 −
                        // 282 − 120 = 622.
                        Left = 1024 - Width - 120;
                        Top = 768 - Height - 30;
                    }
                    _runCount++;
                    webBrowser1.Url = new Uri(Util.GetWebChatUrl2(webBrowser1.Height - 80));
                };
            panel2.MouseDown += (o, e) => this.SetMove(Handle);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            webBrowser1 = new WebBrowser();
            panel2 = new Panel();
            IBMin = new ImageButton();
            pictureBox1 = new PictureBox();
            panel2.SuspendLayout();
            ((ISupportInitialize)(IBMin)).BeginInit();
            ((ISupportInitialize)(pictureBox1)).BeginInit();
            SuspendLayout();
            // 
            // webBrowser1
            // 
            webBrowser1.IsWebBrowserContextMenuEnabled = false;
            webBrowser1.Location = new Point(1, 33);
            webBrowser1.MinimumSize = new Size(20, 20);
            webBrowser1.Name = "webBrowser1";
            webBrowser1.ScrollBarsEnabled = false;
            webBrowser1.Size = new Size(280, 300);
            webBrowser1.TabIndex = 1;
            webBrowser1.WebBrowserShortcutsEnabled = false;
            // 
            // panel2
            // 
            panel2.BackColor = Color.Transparent;
            panel2.BackgroundImage = ResTeacher.NewTitleBg;
            panel2.Controls.Add(pictureBox1);
            panel2.Controls.Add(IBMin);
            panel2.Dock = DockStyle.Top;
            panel2.Location = new Point(0, 0);
            panel2.Name = "panel2";
            panel2.Size = new Size(282, 33);
            panel2.TabIndex = 4;
            // 
            // IBMin
            // 
            IBMin.Anchor = ((AnchorStyles.Top | AnchorStyles.Right));
            IBMin.BackColor = Color.Transparent;
            IBMin.Cursor = Cursors.Hand;
            IBMin.Image = ResTeacher.NewSmallClose;
            IBMin.ImageDisabled = null;
            IBMin.ImageMouseDown = null;
            IBMin.ImageMouseOver = null;
            IBMin.ImageNormal = null;
            IBMin.ImageState = ImageButton.PbState.Normal;
            IBMin.Location = new Point(252, 6);
            IBMin.MouseDownColor = Color.Black;
            IBMin.Name = "IBMin";
            IBMin.Size = new Size(26, 20);
            IBMin.TabIndex = 2;
            IBMin.TabStop = false;
            IBMin.Text = null;
            // 
            // pictureBox1
            // 
            pictureBox1.Image = ResTeacher.NewIconChat;
            pictureBox1.Location = new Point(7, 6);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(20, 20);
            pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox1.TabIndex = 25;
            pictureBox1.TabStop = false;
            // 
            // FormDesktopChat
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(41, 127, 214);
            ClientSize = new Size(282, 334);
            Controls.Add(panel2);
            Controls.Add(webBrowser1);
            Name = "FormDesktopChat";
            ShowInTaskbar = false;
            Text = "示例直播课堂";
            TopMost = true;
            panel2.ResumeLayout(false);
            ((ISupportInitialize)(IBMin)).EndInit();
            ((ISupportInitialize)(pictureBox1)).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
