/*
 * A topmost window with no taskbar entry that shows a board page from a local HTTP port in an
 * embedded WebBrowser. The page is loaded on Load. The title strip doubles as a drag handle. Its
 * close-image button reports to the caller's callback instead of closing the form itself.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CYTAVIO.Controls;

namespace CYTAVIO.TeacherClient
{
    public class FormDesktopBoard : FormBase
    {
        private IContainer components = null; //必需的设计器变量。
        private WebBrowser WebBoard;
        private Panel panel2;
        private ImageButton IBMin;
        private PictureBox pictureBox1;
        public FormDesktopBoard(Action<object> callback)
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
            // The click passes null to the callback and leaves closing or hiding to the caller;
            // with a null callback the button does nothing.
            IBMin.Click += (o, e) => { if (callback != null) callback(null); };
            // Set in Load rather than the constructor, so navigation starts only once the form is
            // about to be shown.
            Load += (o, e) => WebBoard.Url = new Uri("http://127.0.0.1:18944/Board.html");
            // Pressing anywhere on the title panel starts a window drag through FormBase.SetMove.
            panel2.MouseDown += (o, e) => SetMove(Handle);
        }


        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.WebBoard = new System.Windows.Forms.WebBrowser();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.IBMin = new CYTAVIO.Controls.ImageButton();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBMin)).BeginInit();
            this.SuspendLayout();
            // 
            // WebBoard
            // 
            this.WebBoard.Location = new System.Drawing.Point(1, 34);
            this.WebBoard.MinimumSize = new System.Drawing.Size(20, 20);
            this.WebBoard.Name = "WebBoard";
            this.WebBoard.Size = new System.Drawing.Size(715, 529);
            this.WebBoard.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.BackgroundImage = ResTeacher.NewTitleBg;
            this.panel2.Controls.Add(this.pictureBox1);
            this.panel2.Controls.Add(this.IBMin);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(717, 33);
            this.panel2.TabIndex = 5;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ResTeacher.NewIconBoard;
            this.pictureBox1.Location = new System.Drawing.Point(10, 6);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(21, 21);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 25;
            this.pictureBox1.TabStop = false;
            // 
            // IBMin
            // 
            this.IBMin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.IBMin.BackColor = System.Drawing.Color.Transparent;
            this.IBMin.Cursor = System.Windows.Forms.Cursors.Hand;
            this.IBMin.Image = ResTeacher.NewSmallClose;
            this.IBMin.ImageDisabled = null;
            this.IBMin.ImageMouseDown = null;
            this.IBMin.ImageMouseOver = null;
            this.IBMin.ImageNormal = null;
            this.IBMin.ImageState = CYTAVIO.Controls.ImageButton.PbState.Normal;
            this.IBMin.Location = new System.Drawing.Point(687, 6);
            this.IBMin.MouseDownColor = System.Drawing.Color.Black;
            this.IBMin.Name = "IBMin";
            this.IBMin.Size = new System.Drawing.Size(26, 20);
            this.IBMin.TabIndex = 2;
            this.IBMin.TabStop = false;
            this.IBMin.Text = null;
            // 
            // FormDesktopBoard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(41, 127, 214);
            this.ClientSize = new System.Drawing.Size(717, 564);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.WebBoard);
            this.Name = "FormDesktopBoard";
            this.ShowInTaskbar = false;
            this.Text = "远航直播课堂";
            this.TopMost = true;
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBMin)).EndInit();
            this.ResumeLayout(false);

        }

        private void FormDesktopBoard_Load(object sender, EventArgs e)
        {
            WebBoard.Url = new Uri("http://127.0.0.1:18944/Board.html");
        }


        private void CPanelTitle_MouseDown(object sender, MouseEventArgs e)
        {
            SetMove(Handle);
        }
        #endregion
    }
}
