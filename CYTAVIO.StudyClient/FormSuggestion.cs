using System.Drawing;
using System.Windows.Forms;
using CYTAVIO.Controls;
using CYTAVIO.Network;

namespace CYTAVIO.StudyClient
{
    /// <summary>
    /// 下课后请学生留下对本次课的建议
    /// </summary>
    public class FormSuggestion : FormBase
    {
        private Panel PNHeader;
        private Label lblClose;
        private TextBox txtSuggestion;
        private Button btnSend;

        public FormSuggestion()
        {
            InitializeComponent();
            btnSend.Click += (o, e) =>
            {
                // Whitespace-only text is rejected, but the untrimmed text is what gets sent.
                if (txtSuggestion.Text.Trim() == string.Empty)
                {
                    MessageBox.Show("请输入您的建议", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // Disabling blocks duplicate sends; the button is re-enabled only after a failure.
                btnSend.Enabled = false;
                // BeginInvoke keeps the message boxes and control changes on the UI thread,
                // whatever thread raises the completion.
                new WebProxy().UploadQuestion(Util.UserName, Util.CourseCode, txtSuggestion.Text, ok => BeginInvoke(new MethodInvoker(() =>
                {
                    if (ok)
                    {
                        MessageBox.Show("感谢您的建议！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Close();
                    }
                    else
                    {
                        MessageBox.Show("建议发送失败，请稍后再试", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        btnSend.Enabled = true;
                    }
                })));
            };
            lblClose.Click += (o, e) => Close();
            PNHeader.MouseDown += (o, e) => SetMove(Handle);
        }

        private void InitializeComponent()
        {
            PNHeader = new Panel { Dock = DockStyle.Top, Height = 36, BackColor = Color.FromArgb(0, 122, 204) };
            lblClose = new Label { Text = "×", ForeColor = Color.White, Location = new Point(368, 9), Size = new Size(24, 20), Cursor = Cursors.Hand };
            PNHeader.Controls.Add(new Label { Text = "课程建议", ForeColor = Color.White, Location = new Point(12, 9), AutoSize = true });
            PNHeader.Controls.Add(lblClose);
            txtSuggestion = new TextBox { Location = new Point(16, 72), Size = new Size(368, 140), Multiline = true };
            btnSend = new Button { Text = "发送", Location = new Point(284, 222), Size = new Size(100, 30) };
            Controls.Add(new Label { Text = "本次课程结束了，请留下您对本课的建议：", Location = new Point(16, 48), AutoSize = true });
            Controls.AddRange(new Control[] { PNHeader, txtSuggestion, btnSend });
            BackColor = Color.White;
            ClientSize = new Size(400, 266);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "课程建议";
        }
    }
}
