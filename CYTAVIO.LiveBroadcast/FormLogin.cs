using System;
using System.Drawing;
using System.Windows.Forms;
using CYTAVIO.Controls;
using CYTAVIO.LiveBroadcast.Controller;
using CYTAVIO.LiveBroadcast.ViewModel;

namespace CYTAVIO.LiveBroadcast
{
    /// <summary>
    /// 登录窗口：字段对应 LoginModel，提示信息由 LoginModel 自己显示
    /// </summary>
    public class FormLogin : FormBase
    {
        /// <summary>
        /// Clicking the header or the title passes the window handle to SetMove.
        /// </summary>
        private Panel PNHeader;
        private Label lblTitle;
        private Label lblClose;
        private Label lblMin;
        private TextBox txtUserName;
        private ComboBox cbSchool;
        private TextBox txtPassword;
        private CheckBox chkRemember;
        private Button btnLogin;

        public FormLogin()
        {
            InitializeComponent();
            Load += (o, e) =>
            {
                // Domains must be bound before SelectedValue is set below, because SelectedValue
                // is matched against each item's Prefix (ValueMember).
                cbSchool.DataSource = ViewModel.Domains;
                ViewModel.LoadSavedInfo();
                txtUserName.Text = ViewModel.UserName;
                // A null saved domain becomes the empty string, which selects the entry whose
                // Prefix is empty.
                cbSchool.SelectedValue = ViewModel.SelectedDomain ?? string.Empty;
                txtPassword.Text = ViewModel.Password;
                chkRemember.Checked = ViewModel.RememberPassword;
            };
            txtUserName.Leave += (o, e) =>
            {
                ViewModel.UserName = txtUserName.Text;
                // The domain list for this user may arrive on another thread, so it is assigned
                // through BeginInvoke. A null list falls back to the full Domains list.
                ViewModel.LoadUserDomain(lst => BeginInvoke(new MethodInvoker(() =>
                {
                    cbSchool.DataSource = lst ?? ViewModel.Domains;
                })));
            };
            btnLogin.Click += (o, e) =>
            {
                ViewModel.UserName = txtUserName.Text;
                ViewModel.SelectedDomain = cbSchool.SelectedValue as string;
                ViewModel.Password = txtPassword.Text;
                ViewModel.RememberPassword = chkRemember.Checked;
                // The callback runs only after a successful login. LoginOk is set before Close so
                // the code that opened this form can read it afterwards.
                ViewModel.DoLogin(obj => BeginInvoke(new MethodInvoker(() =>
                {
                    ViewModel.LoginOk = true;
                    Close();
                })));
            };
            lblClose.Click += (o, e) => Close();
            lblMin.Click += (o, e) => WindowState = FormWindowState.Minimized;
            PNHeader.MouseDown += (o, e) => SetMove(Handle);
            lblTitle.MouseDown += (o, e) => SetMove(Handle);
        }

        public LoginController Controller { get; set; }

        public LoginModel ViewModel { get; set; }

        private void InitializeComponent()
        {
            PNHeader = new Panel { Dock = DockStyle.Top, Height = 36, BackColor = Color.FromArgb(0, 122, 204) };
            lblTitle = new Label { Text = "云途直播课堂 - 登录", ForeColor = Color.White, Location = new Point(12, 9), AutoSize = true };
            lblMin = new Label { Text = "—", ForeColor = Color.White, Location = new Point(300, 9), Size = new Size(24, 20), Cursor = Cursors.Hand };
            lblClose = new Label { Text = "×", ForeColor = Color.White, Location = new Point(328, 9), Size = new Size(24, 20), Cursor = Cursors.Hand };
            PNHeader.Controls.AddRange(new Control[] { lblTitle, lblMin, lblClose });

            txtUserName = new TextBox { Location = new Point(100, 60), Size = new Size(220, 24) };
            cbSchool = new ComboBox { Location = new Point(100, 96), Size = new Size(220, 24), DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name", ValueMember = "Prefix" };
            txtPassword = new TextBox { Location = new Point(100, 132), Size = new Size(220, 24), UseSystemPasswordChar = true };
            chkRemember = new CheckBox { Text = "记住密码", Location = new Point(100, 166), AutoSize = true };
            btnLogin = new Button { Text = "登录", Location = new Point(100, 200), Size = new Size(220, 32) };

            Controls.Add(new Label { Text = "用户名", Location = new Point(30, 63), AutoSize = true });
            Controls.Add(new Label { Text = "学校", Location = new Point(30, 99), AutoSize = true });
            Controls.Add(new Label { Text = "密码", Location = new Point(30, 135), AutoSize = true });
            Controls.AddRange(new Control[] { PNHeader, txtUserName, cbSchool, txtPassword, chkRemember, btnLogin });
            AcceptButton = btnLogin;
            BackColor = Color.White;
            ClientSize = new Size(360, 260);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "云途直播课堂";
        }
    }
}
