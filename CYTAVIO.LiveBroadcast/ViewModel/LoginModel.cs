/*
 * Backs a login form by holding the user name, school domain suffix, password and remember flag,
 * and raising PropertyChanged for the bound inputs so a view can track them. LoadSavedInfo fills
 * these fields from a saved file next to the executable. LoadUserDomain asks WebProxy for the
 * domains tied to a user name. DoLogin sends the name joined with the suffix, together with the
 * password. A successful login copies the credentials into static Utility fields, then either
 * writes the protected file that LoadSavedInfo reads back or deletes it, depending on
 * RememberPassword.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using CYTAVIO.Network;
using CYTAVIO.Utility;

namespace CYTAVIO.LiveBroadcast.ViewModel
{
    public class LoginModel : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged 成员

        /// <summary>
        /// 属性值发生改变时发生
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

       /// <summary>
        /// 通知属性改变
        /// </summary>
        /// <param name="info"></param>
        public void NotifyPropertyChanged(String info)
        {
            // The null check avoids an exception when nothing has subscribed yet, as happens
            // during the constructor.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion

        /// <summary>
        /// 用户名 用户输入getter/setter
        /// </summary>
        public string UserName
        {
            get
            {
                return _userName;
            }
            set
            {
                _userName = value;
                NotifyPropertyChanged("UserName");
            }
        }

        private string _userName;

        public string SelectedDomain { get => _domain; set => _domain = value; }

        private string _domain;

        /// <summary>
        /// 密码 用户输入getter/setter
        /// </summary>
        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
                NotifyPropertyChanged("Password");
            }
        }

        private string _password;

        /// <summary>
        /// 是否保存密码 用户输入getter/setter
        /// </summary>
        public bool RememberPassword
        {
            get
            {
                return _rememberPassword;
            }
            set
            {
                _rememberPassword = value;
                NotifyPropertyChanged("RememberPassword");
            }
        }
        private bool _rememberPassword;

        public bool LoginOk { get => _loginOk; set => _loginOk = value; }

        private bool _loginOk;

        public LoginModel()
        {
            // Each Prefix is the suffix appended to the user name at login, so the first entry's
            // empty prefix sends the name unchanged.
            Domains = new List<Domain>()
            {
                new Domain(){Name = "统一开放平台", Prefix = String.Empty},
                new Domain(){Name = "财会学堂", Prefix = "@finance-school.example"},
                new Domain(){Name = "医药学堂", Prefix = "@medical-school.example"},
                new Domain(){Name = "建筑学堂", Prefix = "@building-school.example"},
                new Domain(){Name = "法务学堂", Prefix = "@legal-school.example"},
                new Domain(){Name = "技能学堂", Prefix = "@skills-school.example"},
                new Domain(){Name = "自学学堂", Prefix = "@selfstudy-school.example"},
                new Domain(){Name = "研究生学堂", Prefix = "@graduate-school.example"},
                new Domain(){Name = "少儿学堂", Prefix = "@k12-school.example"},
                new Domain(){Name = "信息技术学堂", Prefix = "@it-school.example"},
                new Domain(){Name = "创新学堂", Prefix = "@startup-school.example"},
                new Domain(){Name = "语言学堂", Prefix = "@language-school.example"},
                new Domain(){Name = "汉语学堂", Prefix = "@mandarin-school.example"},
                new Domain(){Name = "成人学堂", Prefix = "@adult-school.example"},
            };
            // Remembering is on by default; LoadSavedInfo turns it off only when the saved file
            // exists but is empty.
            RememberPassword = true;
        }

        public void LoadSavedInfo()
        {
            // If the file is missing, every field keeps its current value.
            if (File.Exists(Application.StartupPath + "\\logininfo.dll"))
            {
                byte[] bdat = File.ReadAllBytes(Application.StartupPath + "\\logininfo.dll");
                if (bdat.Length > 0)
                {
                    try
                    {
                        // The bytes are normally protected for the current Windows user, so
                        // unprotecting succeeds only under the account that saved them.
                        bdat = ProtectedData.Unprotect(bdat, null, DataProtectionScope.CurrentUser);
                    }
                    catch (CryptographicException)
                    {
                        // Saved before the login was protected for the user: the program's own key.
                        Rc4Crypto.Rc4(bdat, Rc4Crypto.MainKey);
                    }
                    // Encoding.Default (the system code page) must match the encoding DoLogin used
                    // to write the file.
                    string sdat = Encoding.Default.GetString(bdat);
                    // Requiring the separator after index 0 rejects content with no name before
                    // it. In that case the fields stay unchanged, but RememberPassword still
                    // becomes true.
                    if (sdat.IndexOf("|@|", StringComparison.Ordinal) > 0)
                    {
                        // The name runs up to the last separator and the password starts after the
                        // first one, and Trim strips the padding DoLogin adds. For example,
                        // "bob@legal-school.example|@|pw" plus padding gives UserName "bob" and
                        // SelectedDomain "@legal-school.example".
                        var uname = sdat.Substring(0, sdat.LastIndexOf("|@|", StringComparison.Ordinal)).Trim();
                        var at = uname.IndexOf("@", StringComparison.Ordinal);
                        // A name that starts with "@" or contains none is kept whole, with an
                        // empty domain.
                        if (at > 0)
                        {
                            UserName = uname.Substring(0, at);
                            SelectedDomain = uname.Substring(at);
                        }
                        else
                        {
                            UserName = uname;
                            SelectedDomain = String.Empty;
                        }
                        Password = sdat.Substring(sdat.IndexOf("|@|", StringComparison.Ordinal) + 3).Trim();
                    }
                    RememberPassword = true;
                }
                else
                    RememberPassword = false;
            }
        }
        
        /// <summary>
        /// Does nothing, not even calling back, when UserName is empty. Otherwise the callback gets
        /// null for a missing or empty result, or a list mapping SchoolName to Name and Domain to
        /// Prefix.
        /// </summary>
        public void LoadUserDomain(Action<List<Domain>> callback)
        {
            if(String.IsNullOrEmpty(UserName)) return;
            WebProxy proxy = new WebProxy();
            proxy.GetUserDomain(UserName.Trim(), lst =>
            {
                if (callback == null) return;
                if (lst == null || lst.Count == 0)
                    callback(null);
                else
                {
                    List<Domain> dlst = new List<Domain>();
                    lst.ForEach(x => dlst.Add(new Domain() {Name = x.SchoolName, Prefix = x.Domain}));
                    callback(dlst);
                }
            });
        }

        public void DoLogin(Action<object> callback)
        {
            // Validation failures show a message and return without calling the callback.
            if (String.IsNullOrEmpty(UserName))
            {
                MessageBox.Show("用户名不能为空", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (String.IsNullOrEmpty(Password))
            {
                MessageBox.Show("密码不能为空", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // A null SelectedDomain concatenates as empty, so the bare name is sent.
            var thisusername = UserName + SelectedDomain;
            WebProxy proxy = new WebProxy();
            proxy.ExecuteLoginAsync(thisusername, Password, (uid, msg) =>
            {
                // A user id of zero marks failure: msg is shown and the callback is never called.
                if (uid == 0)
                {
                    MessageBox.Show(msg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    // The shared static state receives the full name including the suffix, not the
                    // bare UserName.
                    CYTAVIO.Utility.Utility.UserId = uid;
                    CYTAVIO.Utility.Utility.UserName = thisusername;
                    CYTAVIO.Utility.Utility.Password = Password;
                    if (RememberPassword)
                    {
                        //保存登录信息
                        var name = thisusername.Length < 16 ? thisusername + new string(' ', 16 - thisusername.Length) : thisusername;
                        // Name and password are padded with spaces to at least 16 characters, so
                        // "bob" gets 13 trailing spaces while longer values are unchanged.
                        var pass = Password.Length < 16 ? Password + new string(' ', 16 - Password.Length) : Password;
                        var str = name + "|@|" + pass;
                        var binstr = Encoding.Default.GetBytes(str);
                        // Protection is tied to the current Windows user, matching the Unprotect
                        // call in LoadSavedInfo.
                        binstr = ProtectedData.Protect(binstr, null, DataProtectionScope.CurrentUser);
                        File.WriteAllBytes(Application.StartupPath + "\\logininfo.dll", binstr);
                    }
                    else
                    {
                        // With remembering off, any earlier saved login is removed, and a failed
                        // delete is ignored so the login still completes.
                        if (File.Exists(Application.StartupPath + "\\logininfo.dll"))
                        {
                            try
                            {
                                File.Delete(Application.StartupPath + "\\logininfo.dll");
                            }
                            catch (Exception e)
                            {
                            }
                        }
                    }

                    // On success the callback receives null.
                    if (callback != null) callback(null);
                }
            });
        }

        /// <summary>
        /// domain
        /// </summary>
        public List<Domain> Domains { get; private set; }
    }

    /// <summary>
    /// Pairs a display name with the suffix appended to the user name, whether it comes from the
    /// constructor's fixed list or from LoadUserDomain.
    /// </summary>
    public class Domain
    {
        public string Name { get => _name; set => _name = value; }

        private string _name;

        public string Prefix { get => _prefix; set => _prefix = value; }

        private string _prefix;
    }
}
