using System.Drawing;
using System.Windows.Forms;
using CYTAVIO.Controls;
using CYTAVIO.Network;

namespace CYTAVIO.LiveBroadcast
{
    /// <summary>
    /// 自动升级窗口：显示新版本的说明，“下载安装”执行升级
    /// </summary>
    public class FormUpdate : FormBase
    {
        private readonly Update _update = new Update();
        private Panel PNHeader;
        private Label lblClose;
        private Label lblNotice;
        private TextBox txtDetail;
        private Label lblProgress;
        private Button btnUpdate;

        public FormUpdate()
        {
            InitializeComponent();
            Shown += (o, e) =>
            {
                // This lets the window paint first, because CheckUpdate downloads on this thread
                // and calls back before it returns.
                Application.DoEvents();
                _update.CheckUpdate((hasNewVer, notifyInfo, updateDetail) =>
                {
                    lblNotice.Text = notifyInfo;
                    txtDetail.Text = updateDetail;
                    // The button is enabled only when a newer version was found.
                    btnUpdate.Enabled = hasNewVer;
                });
            };
            btnUpdate.Click += (o, e) =>
            {
                // The button stays disabled if a download fails: DoUpdate then reports only
                // through the progress callback, and the window stays open.
                btnUpdate.Enabled = false;
                _update.DoUpdate(msg =>
                {
                    lblProgress.Text = msg;
                    Application.DoEvents();
                }, msg =>
                {
                    lblProgress.Text = msg;
                    MessageBox.Show(msg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // This is not reached when locked files hand over to upforthis.exe, because
                    // the application exits instead.
                    Close();
                });
            };
            lblClose.Click += (o, e) => Close();
            PNHeader.MouseDown += (o, e) => SetMove(Handle);
        }

        private void InitializeComponent()
        {
            PNHeader = new Panel { Dock = DockStyle.Top, Height = 36, BackColor = Color.FromArgb(0, 122, 204) };
            lblClose = new Label { Text = "×", ForeColor = Color.White, Location = new Point(408, 9), Size = new Size(24, 20), Cursor = Cursors.Hand };
            PNHeader.Controls.Add(new Label { Text = "云途直播课堂 - 自动升级", ForeColor = Color.White, Location = new Point(12, 9), AutoSize = true });
            PNHeader.Controls.Add(lblClose);
            lblNotice = new Label { Text = "正在检查新版本...", Location = new Point(16, 50), Size = new Size(408, 36) };
            txtDetail = new TextBox { Location = new Point(16, 90), Size = new Size(408, 150), Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
            lblProgress = new Label { Location = new Point(16, 252), Size = new Size(280, 24) };
            btnUpdate = new Button { Text = "下载安装", Location = new Point(314, 248), Size = new Size(110, 30), Enabled = false };
            Controls.AddRange(new Control[] { PNHeader, lblNotice, txtDetail, lblProgress, btnUpdate });
            BackColor = Color.White;
            ClientSize = new Size(440, 292);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "云途直播课堂 - 自动升级";
        }
    }
}
