using System;
using System.Drawing;
using System.Windows.Forms;
using CYTAVIO.Controls;
using CYTAVIO.Network;

namespace CYTAVIO.TeacherClient
{
    /// <summary>
    /// 选择视频服务器线路，并可测试网速
    /// </summary>
    public class FormDesktopSpeed : FormBase
    {
        // 线路名称与 getfmsserver 的服务器类型
        private static readonly string[,] Lines = { { "电信线路", "0" }, { "联通线路", "1" }, { "教育网线路", "2" } };

        private readonly Action _lineChanged;
        private readonly SpeedTest _speedTest = new SpeedTest();
        private Panel PNHeader;
        private Label lblClose;
        private ProgressBar PBSpeed;
        private Label lblSpeed;
        private Button btnTest;

        public FormDesktopSpeed(Action lineChanged)
        {
            _lineChanged = lineChanged;
            InitializeComponent();
            btnTest.Click += (o, e) =>
            {
                lblSpeed.Text = "正在测速...";
                // Both callbacks are posted through BeginInvoke, so the bar and label are touched
                // only on the UI thread.
                _speedTest.RunTest((rate, speed) => BeginInvoke(new MethodInvoker(() =>
                {
                    // Clamped because the bar's range is 0 to 100 and setting Value outside it
                    // throws. A rate of 0.456 shows 45.
                    PBSpeed.Value = Math.Max(0, Math.Min(100, (int)(rate * 100)));
                    // Bytes per second shown as KB/s, e.g. 204800 reads 200.
                    lblSpeed.Text = "正在测速... " + (int)(speed / 1024) + " KB/s";
                })), (time, speed) => BeginInvoke(new MethodInvoker(() =>
                {
                    PBSpeed.Value = 100;
                    lblSpeed.Text = "您的网速：" + (int)(speed / 1024) + " KB/s";
                })));
            };
            lblClose.Click += (o, e) => Close();
            PNHeader.MouseDown += (o, e) => SetMove(Handle);
        }

        /// <summary>
        /// Asks the server for the address of the chosen line type and, on success, makes it the
        /// current server before notifying the owner.
        /// </summary>
        private void SelectLine(string serverType)
        {
            // Disabled while the request is pending, so a second line cannot be picked before the
            // first answers.
            Enabled = false;
            new WebProxy().GetFmsipAsync(ip => BeginInvoke(new MethodInvoker(() =>
            {
                // An empty answer keeps the current server and skips the callback, but the form
                // still closes.
                if (!string.IsNullOrEmpty(ip))
                {
                    Util.ServerIp = ip;
                    _lineChanged();
                }
                // Mono ignores Close() on a disabled modal form.
                Enabled = true;
                Close();
            })), serverType);
        }

        private void InitializeComponent()
        {
            PNHeader = new Panel { Dock = DockStyle.Top, Height = 32, BackColor = Color.FromArgb(54, 122, 187) };
            lblClose = new Label { Text = "×", ForeColor = Color.White, Location = new Point(272, 8), Size = new Size(20, 20), Cursor = Cursors.Hand };
            PNHeader.Controls.Add(new Label { Text = "网络线路", ForeColor = Color.White, Location = new Point(10, 8), AutoSize = true });
            PNHeader.Controls.Add(lblClose);
            Controls.Add(PNHeader);
            for (int i = 0; i < Lines.GetLength(0); i++)
            {
                var serverType = Lines[i, 1];
                var button = new Button { Text = Lines[i, 0], Location = new Point(20, 44 + i * 36), Size = new Size(260, 30) };
                button.Click += (o, e) => SelectLine(serverType);
                Controls.Add(button);
            }
            PBSpeed = new ProgressBar { Location = new Point(20, 158), Size = new Size(260, 16) };
            lblSpeed = new Label { Location = new Point(20, 184), Size = new Size(170, 24) };
            btnTest = new Button { Text = "测试网速", Location = new Point(196, 180), Size = new Size(84, 28) };
            Controls.AddRange(new Control[] { PBSpeed, lblSpeed, btnTest });
            BackColor = Color.FromArgb(232, 247, 255);
            ClientSize = new Size(300, 222);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "网络线路";
        }
    }
}
