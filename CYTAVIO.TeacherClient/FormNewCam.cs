/*
 * Shows live video from the capture device picked by videoIndex inside panel1, in a topmost window
 * with no taskbar button. The zoom button toggles the panel between 320×240 and double that size,
 * and grows or shrinks the form by the same amount. It then calls ShowCap to rebuild the capture
 * for the new size. Closing the form, by the header button or any other way, stops the capture and
 * calls closeCallback.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CYTAVIO.Controls;
using CYTAVIO.Video;
using CYTAVIO.Utility;

#endregion

namespace CYTAVIO.TeacherClient
{
    public class FormNewCam : FormBase
    {
        #region Instance members

        private IContainer components = null;
        private readonly Capture _cap;
        private readonly int _videoIndex;
        private Panel panel1;
        private ImageButton imageButton1;
        private ImageButton IBMin;
        private Panel panel2;

        #endregion

        public FormNewCam(int videoIndex, Action<object> closeCallback)
        {
            _cap = new Capture();
            InitializeComponent();
            _videoIndex = videoIndex;

            IBMin.Click += (o, e) => Close();

            imageButton1.Click += (o, e) =>
                {
                    // Any width other than exactly 320 counts as the enlarged state; from 320×240
                    // the panel becomes 640×480 and the form grows by 320×240, the area the panel
                    // gains.
                    if (panel1.Width == 320)
                    {
                        imageButton1.Text = "缩 小";

                        panel1.Width *= 2;
                        panel1.Height *= 2;

                        Width += 320;
                        Height += 240;
                    }
                    else
                    {
                        imageButton1.Text = "放 大";

                        panel1.Width /= 2;
                        panel1.Height /= 2;

                        Width -= 320;
                        Height -= 240;
                    }
                    ShowCap();
                };

            FormClosing += (o, e) =>
                {
                    _cap.CloseCapture();
                    if (closeCallback != null)
                        closeCallback(null);
                };

            Load += (o, e) => ShowCap();
        }

        private void ShowCap()
        {
            try
            {
                // Closing first lets ShowCap run again on every zoom; the capture is rebuilt
                // against the panel's current size and this form's handle.
                _cap.CloseCapture();
                _cap.SetupCapture(panel1.Width, panel1.Height, panel1, Handle);
                _cap.ShowCapture(_videoIndex, false);
            }
            catch
            {
                MessageBox.Show("视频显示失败", "提示", MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
            }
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
            panel1 = new Panel();
            panel2 = new Panel();
            IBMin = new ImageButton();
            imageButton1 = new ImageButton();
            panel2.SuspendLayout();
            ((ISupportInitialize)(IBMin)).BeginInit();
            ((ISupportInitialize)(imageButton1)).BeginInit();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.BackColor = Color.Transparent;
            panel1.Location = new Point(1, 33);
            panel1.Name = "panel1";
            panel1.Size = new Size(320, 240);
            panel1.TabIndex = 0;
            // 
            // panel2
            // 
            panel2.BackColor = Color.Transparent;
            panel2.BackgroundImage = ResTeacher.NewTitleBg;
            panel2.Controls.Add(IBMin);
            panel2.Controls.Add(imageButton1);
            panel2.Dock = DockStyle.Top;
            panel2.Location = new Point(0, 0);
            panel2.Name = "panel2";
            panel2.Size = new Size(322, 33);
            panel2.TabIndex = 3;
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
            IBMin.Location = new Point(292, 6);
            IBMin.MouseDownColor = Color.Black;
            IBMin.Name = "IBMin";
            IBMin.Size = new Size(26, 20);
            IBMin.TabIndex = 2;
            IBMin.TabStop = false;
            IBMin.Text = null;
            // 
            // imageButton1
            // 
            imageButton1.BackColor = Color.Transparent;
            imageButton1.Cursor = Cursors.Hand;
            imageButton1.ForeColor = Color.White;
            imageButton1.Image = ResTeacher.NewBtnSmall;
            imageButton1.ImageDisabled = null;
            imageButton1.ImageMouseDown = null;
            imageButton1.ImageMouseOver = null;
            imageButton1.ImageNormal = null;
            imageButton1.ImageState = ImageButton.PbState.Normal;
            imageButton1.Location = new Point(7, 2);
            imageButton1.MouseDownColor = Color.Black;
            imageButton1.Name = "imageButton1";
            imageButton1.Size = new Size(63, 28);
            imageButton1.TabIndex = 1;
            imageButton1.TabStop = false;
            imageButton1.Text = "放 大";
            // 
            // FormNewCam
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(41, 127, 214);
            BackgroundImageLayout = ImageLayout.Stretch;
            ClientSize = new Size(322, 277);
            Controls.Add(panel2);
            Controls.Add(panel1);
            Name = "FormNewCam";
            ShowInTaskbar = false;
            Text = "示例直播课堂";
            TopMost = true;
            panel2.ResumeLayout(false);
            ((ISupportInitialize)(IBMin)).EndInit();
            ((ISupportInitialize)(imageButton1)).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
