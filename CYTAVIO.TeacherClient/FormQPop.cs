/*
 * Pops up at the bottom right of the primary screen's working area to show a question from
 * userName. It closes itself after a 20-second countdown, or earlier when the close button is
 * clicked; either way the callback runs from FormClosing.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CYTAVIO.Controls;
using CYTAVIO.Utility;

#endregion

namespace CYTAVIO.TeacherClient
{
    public class FormQPop : FormBase
    {
        private IContainer components = null;
        #region Instance members

        private ImageButton IBClose;
        private Label lblCap;
        private Label label1;
        private Timer timer1;

        #endregion

        public FormQPop(string userName, string content, Action<object> callback)
        {
            InitializeComponent();

            // The Tick handler captures this count. The timer is enabled with a 1000 ms interval
            // in InitializeComponent, so each tick is one second: the first tick shows 19, and the
            // twentieth reaches 0 and closes the form.
            int count = 20;

            Load += (o, e) =>
                {
                    Left = Screen.PrimaryScreen.WorkingArea.Width - Width - 5;
                    Top = Screen.PrimaryScreen.WorkingArea.Height - Height - 3;
                    // This caption has no countdown until the first tick replaces it.
                    lblCap.Text = userName + "向您提问";
                    label1.Text = content;
                };

            FormClosing += (o, e) =>
                {
                    if (callback != null)
                        callback(null);
                };

            IBClose.Click += (o, e) => Close();

            timer1.Tick += (o, e) =>
                {
                    count--;
                    lblCap.Text = userName + "向您提问  (" + count + "秒后关闭)";

                    if (count <= 0)
                        Close();
                };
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
            components = new System.ComponentModel.Container();
            IBClose = new ImageButton();
            lblCap = new Label();
            label1 = new Label();
            timer1 = new Timer(components);
            ((ISupportInitialize)(IBClose)).BeginInit();
            SuspendLayout();
            // 
            // IBClose
            // 
            IBClose.Anchor = ((AnchorStyles.Top | AnchorStyles.Right));
            IBClose.BackColor = Color.Transparent;
            IBClose.Cursor = Cursors.Hand;
            IBClose.Image = ResTeacher.NewVideoClose;
            IBClose.ImageDisabled = null;
            IBClose.ImageMouseDown = null;
            IBClose.ImageMouseOver = null;
            IBClose.ImageNormal = null;
            IBClose.ImageState = ImageButton.PbState.Normal;
            IBClose.Location = new Point(233, 5);
            IBClose.MouseDownColor = Color.Black;
            IBClose.Name = "IBClose";
            IBClose.Size = new Size(18, 18);
            IBClose.TabIndex = 15;
            IBClose.TabStop = false;
            IBClose.Text = null;
            // 
            // lblCap
            // 
            lblCap.AutoSize = true;
            lblCap.BackColor = Color.Transparent;
            lblCap.ForeColor = System.Drawing.Color.White;
            lblCap.Location = new System.Drawing.Point(31, 11);
            lblCap.Name = "lblCap";
            lblCap.Size = new System.Drawing.Size(29, 12);
            lblCap.TabIndex = 16;
            lblCap.Text = "提问";
            // 
            // label1
            // 
            label1.BackColor = Color.Transparent;
            label1.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(134)));
            label1.ForeColor = Color.FromArgb(23, 109, 215);
            label1.Location = new Point(7, 35);
            label1.Name = "label1";
            label1.Size = new Size(244, 132);
            label1.TabIndex = 17;
            label1.Text = "label1";
            label1.UseMnemonic = false;
            // 
            // timer1
            // 
            timer1.Enabled = true;
            timer1.Interval = 1000;
            // 
            // FormQPop
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            BackgroundImage = ResTeacher.NewStudentQuestion;
            BackgroundImageLayout = ImageLayout.Stretch;
            ClientSize = new Size(258, 176);
            Controls.Add(IBClose);
            Controls.Add(label1);
            Controls.Add(lblCap);
            DoubleBuffered = true;
            Name = "FormQPop";
            ShowInTaskbar = false;
            Text = "示例直播课堂";
            TopMost = true;
            ((ISupportInitialize)(IBClose)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
