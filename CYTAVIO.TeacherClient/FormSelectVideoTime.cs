using System;
using System.Drawing;
using System.Windows.Forms;
using CYTAVIO.Controls;

namespace CYTAVIO.TeacherClient
{
    /// <summary>
    /// 选择视频从第几秒开始播放
    /// </summary>
    public class FormSelectVideoTime : FormBase
    {
        private NumericUpDown nudHour;
        private NumericUpDown nudMinute;
        private NumericUpDown nudSecond;
        private Button btnOk;
        private Button btnCancel;

        public FormSelectVideoTime(int seconds)
        {
            InitializeComponent();
            // seconds must not be negative, because it would fall below the controls' minimum of 0
            // and throw. Hours are capped at the 99 maximum. For example, 3725 gives 1 h 2 min 5
            // s.
            nudHour.Value = Math.Min(seconds / 3600, 99);
            nudMinute.Value = seconds / 60 % 60;
            nudSecond.Value = seconds % 60;
            btnOk.Click += (o, e) =>
            {
                // The largest result is 99*3600 + 59*60 + 59 = 359999 seconds.
                SelectPlayTime = (int)(nudHour.Value * 3600 + nudMinute.Value * 60 + nudSecond.Value);
                DialogResult = DialogResult.OK;
            };
        }

        /// <summary>
        /// 选择的开始时间(秒)
        /// </summary>
        public int SelectPlayTime { get; private set; }

        private void InitializeComponent()
        {
            nudHour = new NumericUpDown { Location = new Point(20, 50), Size = new Size(50, 24), Maximum = 99 };
            nudMinute = new NumericUpDown { Location = new Point(100, 50), Size = new Size(50, 24), Maximum = 59 };
            nudSecond = new NumericUpDown { Location = new Point(180, 50), Size = new Size(50, 24), Maximum = 59 };
            btnOk = new Button { Text = "确定", Location = new Point(70, 92), Size = new Size(80, 28) };
            btnCancel = new Button { Text = "取消", Location = new Point(160, 92), Size = new Size(80, 28), DialogResult = DialogResult.Cancel };
            Controls.Add(new Label { Text = "从以下时间开始播放：", Location = new Point(20, 16), AutoSize = true });
            Controls.Add(new Label { Text = "时", Location = new Point(74, 53), AutoSize = true });
            Controls.Add(new Label { Text = "分", Location = new Point(154, 53), AutoSize = true });
            Controls.Add(new Label { Text = "秒", Location = new Point(234, 53), AutoSize = true });
            Controls.AddRange(new Control[] { nudHour, nudMinute, nudSecond, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            BackColor = Color.FromArgb(232, 247, 255);
            ClientSize = new Size(260, 136);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "设置播放时间";
        }
    }
}
