/*
 * A picker window for the camera and microphone. On Load it fills one combo box with video input
 * devices and another with audio input devices. The chosen camera is previewed in PNCam through a
 * Capture object, and a new microphone choice is raised as AudioDeviceChanged. Picking a camera
 * only enables Timer_Cam; the timer's tick closes the current capture and opens the chosen device.
 * So the first open waits the designer's 5000 ms interval and later switches wait 500 ms.
 * Util.CamId and Util.MicName hold the last choices and are read back on Load. Closing the form
 * disposes the capture.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using CYTAVIO.Controls;
using CYTAVIO.Video;

namespace CYTAVIO.TeacherClient
{
    public class FormDesktopCam : FormBase
    {
        public event OnAudioDeviceChanged AudioDeviceChanged;
        /// <summary>
        /// Static, so it counts Loads across every instance; only the first Load in the process
        /// places the window.
        /// </summary>
        private static int _runCount;
        private readonly Capture _cap;
        private IContainer components = null;
        private Panel PNCam;
        private Label label2;
        private ComboBox CBCamList;
        private Timer Timer_Cam;
        private ImageButton IBNewVideo;
        private FormNewCam _capForm;
        private Panel panel1;
        private ImageButton IBClose;
        private PictureBox pictureBox1;
        private Label label1;
        private Label label3;
        private ComboBox cbAudioList;
        /// <summary>
        /// Starts at 0, so restoring the saved microphone on Load raises AudioDeviceChanged only
        /// when that microphone is not the first row.
        /// </summary>
        private int _audioIndex;

        public FormDesktopCam(Action<object> callback)
        {
            _cap = new Capture();
            InitializeComponent();
            // Must follow InitializeComponent because it needs PNCam; the preview is 320x240
            // inside the panel.
            _cap.SetupCapture(320, 240, PNCam, Handle);
            IBClose.Click += (o, e) =>
            {
                // The form does not close itself; a null callback makes the close button do
                // nothing.
                if (callback != null)
                    callback(null);
            };
            RegistEvent();
        }

        private void RegistEvent()
        {
            Load += (o, e) =>
            {
                if (_runCount == 0)
                {
                    // If Width is 277, this gives Left = 1024 - 277 - 120 = 627.
                    Left = 1024 - Width - 120;
                    Top = 40;
                }
                _runCount++;
                var lst = EquipmentManager.GetVideoInputDevice();
                foreach (var u in lst) CBCamList.Items.Add(u.Name);
                // The Equipment list is kept so the timer tick can map a row to its device Index;
                // rows are added in list order.
                CBCamList.Tag = lst;

                lst = EquipmentManager.GetAudioInputDevice();
                foreach (var u in lst) cbAudioList.Items.Add(u.Name);

                if (CBCamList.Items.Count > 0)
                {
                    // Setting the index raises SelectedIndexChanged, which starts the first camera
                    // open. A saved id past the rows (a camera since unplugged) opens the first one.
                    CBCamList.SelectedIndex = Util.CamId < CBCamList.Items.Count ? Util.CamId : 0;
                }
                if (cbAudioList.Items.Count > 0)
                {
                    // Setting Text selects the row whose name matches the saved microphone.
                    cbAudioList.Text = Util.MicName;
                }

                // Another camera can be opened only when at least two are listed.
                IBNewVideo.ImageState = CBCamList.Items.Count > 1 ? ImageButton.PbState.Normal : ImageButton.PbState.Disable;
            };

            cbAudioList.SelectedIndexChanged += (o, e) =>
            {
                // Skips repeated events for the same row.
                if (cbAudioList.SelectedIndex == _audioIndex) return;
                _audioIndex = cbAudioList.SelectedIndex;
                // With no subscriber, the index is still recorded but Util.MicName stays
                // unchanged.
                if (AudioDeviceChanged != null)
                {
                    Util.MicName = cbAudioList.Text;
                    AudioDeviceChanged(cbAudioList.Text);
                }
            };

            CBCamList.SelectedIndexChanged += (o, e) => { Timer_Cam.Enabled = true; };

            Timer_Cam.Tick += (o, e) =>
            {
                // The timer is one-shot per selection, and every later switch waits 500 ms.
                Timer_Cam.Enabled = false;
                Timer_Cam.Interval = 500;
                try
                {
                    _cap.CloseCapture();
                }
                catch (Exception ex)
                {
                    // A close failure is only logged, so the new camera is still opened.
                    Trace.WriteLine(ex);
                }
                try
                {
                    var idx = ((List<Equipment>)CBCamList.Tag)[CBCamList.SelectedIndex].Index;
                    // Stores the device Index from the Equipment list, not the combo row.
                    Util.CamId = idx;
                    _cap.ShowCapture(idx, false);
                }
                catch (Exception ex)
                {
                    // Any open failure, including an index or cast error, is shown to the user in
                    // a message box.
                    MessageBox.Show("打开摄像头失败，错误原因" + Environment.NewLine + ex, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            };
            IBNewVideo.Click += (o, e) =>
            {
                if (IBNewVideo.ImageState == ImageButton.PbState.Disable)
                    return;
                // The button and the combo box stay disabled until FormNewCam calls back.
                IBNewVideo.ImageState = ImageButton.PbState.Disable;
                CBCamList.Enabled = false;

                // Picks the first row other than the current one: if row 0 is selected, cnt
                // becomes 1; if row 2 is selected, cnt becomes 0.
                var cnt = -1;
                for (var i = 0; i < CBCamList.Items.Count; i++)
                {
                    if (CBCamList.SelectedIndex != i)
                    {
                        cnt = i;
                        break;
                    }
                }
                _capForm = new FormNewCam(cnt, obj =>
                    {
                        IBNewVideo.ImageState = ImageButton.PbState.Normal;
                        CBCamList.Enabled = true;
                    }
                    );
                _capForm.Show();
            };
            panel1.MouseDown += (o, e) => SetMove(Handle);
            // The capture is released before the form closes.
            FormClosing += (o, e) => StopCap();
        }



        private void StopCap()
        {
            try
            {
                // Errors are logged so that closing still goes ahead.
                _cap.Dispose();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
            }
        }

        #region 清理资源

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion 清理资源

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.PNCam = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.CBCamList = new System.Windows.Forms.ComboBox();
            this.Timer_Cam = new System.Windows.Forms.Timer(this.components);
            this.IBNewVideo = new CYTAVIO.Controls.ImageButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.IBClose = new CYTAVIO.Controls.ImageButton();
            this.label3 = new System.Windows.Forms.Label();
            this.cbAudioList = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.IBNewVideo)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBClose)).BeginInit();
            this.SuspendLayout();
            // 
            // PNCam
            // 
            this.PNCam.BackgroundImage = global::CYTAVIO.TeacherClient.ResTeacher.NewCamDefault;
            this.PNCam.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PNCam.Location = new System.Drawing.Point(5, 32);
            this.PNCam.Name = "PNCam";
            this.PNCam.Size = new System.Drawing.Size(268, 201);
            this.PNCam.TabIndex = 12;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(13, 242);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 14;
            this.label2.Text = "视频设备：";
            // 
            // CBCamList
            // 
            this.CBCamList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBCamList.FormattingEnabled = true;
            this.CBCamList.Location = new System.Drawing.Point(90, 238);
            this.CBCamList.Name = "CBCamList";
            this.CBCamList.Size = new System.Drawing.Size(183, 20);
            this.CBCamList.TabIndex = 13;
            // 
            // Timer_Cam
            // 
            this.Timer_Cam.Interval = 5000;
            // 
            // IBNewVideo
            // 
            this.IBNewVideo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.IBNewVideo.ImageDisabled = null;
            this.IBNewVideo.ImageMouseDown = null;
            this.IBNewVideo.ImageMouseOver = null;
            this.IBNewVideo.ImageNormal = null;
            this.IBNewVideo.ImageState = CYTAVIO.Controls.ImageButton.PbState.Normal;
            this.IBNewVideo.Location = new System.Drawing.Point(97, 109);
            this.IBNewVideo.MouseDownColor = System.Drawing.Color.Black;
            this.IBNewVideo.Name = "IBNewVideo";
            this.IBNewVideo.Size = new System.Drawing.Size(80, 25);
            this.IBNewVideo.TabIndex = 21;
            this.IBNewVideo.TabStop = false;
            this.IBNewVideo.Text = "打开新设备";
            this.IBNewVideo.Visible = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.IBClose);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(277, 32);
            this.panel1.TabIndex = 23;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(36, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 12);
            this.label1.TabIndex = 25;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::CYTAVIO.TeacherClient.ResTeacher.NewIconCam;
            this.pictureBox1.Location = new System.Drawing.Point(8, 5);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(20, 20);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 24;
            this.pictureBox1.TabStop = false;
            // 
            // IBClose
            // 
            this.IBClose.BackColor = System.Drawing.Color.Transparent;
            this.IBClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.IBClose.Image = global::CYTAVIO.TeacherClient.ResTeacher.NewSmallClose;
            this.IBClose.ImageDisabled = null;
            this.IBClose.ImageMouseDown = null;
            this.IBClose.ImageMouseOver = null;
            this.IBClose.ImageNormal = null;
            this.IBClose.ImageState = CYTAVIO.Controls.ImageButton.PbState.Normal;
            this.IBClose.Location = new System.Drawing.Point(250, 2);
            this.IBClose.MouseDownColor = System.Drawing.Color.Black;
            this.IBClose.Name = "IBClose";
            this.IBClose.Size = new System.Drawing.Size(26, 22);
            this.IBClose.TabIndex = 23;
            this.IBClose.TabStop = false;
            this.IBClose.Text = null;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(13, 267);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 25;
            this.label3.Text = "音频设备：";
            // 
            // cbAudioList
            // 
            this.cbAudioList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAudioList.FormattingEnabled = true;
            this.cbAudioList.Location = new System.Drawing.Point(90, 263);
            this.cbAudioList.Name = "cbAudioList";
            this.cbAudioList.Size = new System.Drawing.Size(183, 20);
            this.cbAudioList.TabIndex = 24;
            // 
            // FormDesktopCam
            // 
            this.BackgroundImage = global::CYTAVIO.TeacherClient.ResTeacher.NewDesktopCamBg;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(277, 291);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbAudioList);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.PNCam);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.CBCamList);
            this.Controls.Add(this.IBNewVideo);
            this.Name = "FormDesktopCam";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.IBNewVideo)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IBClose)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion
    }
}
