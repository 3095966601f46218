/*
 * Shows a fixed-size login dialog that is prefilled with the username and password from the
 * default app setting. Clicking Login, or pressing Enter, calls HttpService.Login. A nonzero
 * Errcode shows the error message and keeps the dialog open. On success it copies the token, the
 * user names and the typed password into the static Common fields, and saves both credentials back
 * to the setting. It then hides itself and opens FrmMain.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Cyvalix.WmsWeigh.Models;
using Cyvalix.WmsWeigh.Services;

namespace Cyvalix.WmsWeigh
{
    /// <summary>
    /// 登录窗口
    /// </summary>
    public class FrmLogin : Form
    {
        private readonly TextBox txtUsername = new TextBox { Location = new Point(90, 20), Width = 180 };
        private readonly TextBox txtPassword = new TextBox { Location = new Point(90, 55), Width = 180, PasswordChar = '*' };
        private readonly Button btnLogin = new Button { Text = "登录", Location = new Point(90, 95), Width = 180, Height = 30 };

        public FrmLogin()
        {
            Text = ComponentInfo.ProductName + " V" + ComponentInfo.CurrentVersion;
            ClientSize = new Size(310, 145);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(new Label { Text = "用户名", Location = new Point(20, 23), AutoSize = true });
            Controls.Add(new Label { Text = "密码", Location = new Point(20, 58), AutoSize = true });
            Controls.AddRange(new Control[] { txtUsername, txtPassword, btnLogin });
            // AcceptButton makes Enter in either text box run the same login handler as clicking
            // the button.
            AcceptButton = btnLogin;
            var setting = Util.GetDefaultAppSetting();
            txtUsername.Text = setting.Username;
            txtPassword.Text = setting.Password;
            btnLogin.Click += BtnLogin_Click;
        }

        /// <summary>
        /// 登录
        /// </summary>
        private void BtnLogin_Click(object sender, EventArgs e)
        {
            var result = HttpService.Login(txtUsername.Text, txtPassword.Text);
            if (result.Errcode != 0)
            {
                Util.ShowErrorMessage(result.Errmsg);
                return;
            }
            // result.Data is read only after Errcode was zero, since the error branch returns
            // first.
            Common.Token = result.Data.Token;
            Common.Username = result.Data.User.Username;
            Common.Realname = result.Data.User.Realname;
            Common.Password = txtPassword.Text;
            var setting = Util.GetDefaultAppSetting();
            setting.Username = txtUsername.Text;
            setting.Password = txtPassword.Text;
            setting.Save();
            // Hiding rather than closing keeps this form alive while FrmMain is shown.
            Hide();
            var main = new FrmMain();
            // When the main window closes, the hidden login form is closed too, so it does not
            // linger invisibly.
            main.FormClosed += (o, a) => Close();
            main.Show();
        }
    }
}
