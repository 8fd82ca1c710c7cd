/*
 * A login dialog. The static CheckLogin finds the uid and stored hash for the helper ID, then
 * compares HelperEx.EncryptedPassword(pass) with that hash. It returns the uid, or 0 with a
 * message. OK trims the ID but not the password. On failure the form stays open. On success it
 * sets LoginUID and closes with OK.
 */
using System;
using System.Windows.Forms;
using SynoTec.Domain;
using SynoTec.Util;
using SynoTec.View;

namespace Peldevex
{
    /// <summary>
    /// ログイン画面
    /// ヘルパーIDとパスワードを確認し、OK で閉じたときは LoginUID にヘルパーの id が入る。
    /// </summary>
    public partial class Login : Form
    {
        public int LoginUID;

        public Login()
        {
            InitializeComponent();
            PeldevexForm.InitPeldevexForm(this);
        }

        /// <summary>
        /// ヘルパーIDとパスワードを確認する
        /// パスワードは SHA1 の Base64 で保存されている。
        /// </summary>
        /// <returns>ログインできたヘルパーの id、できなければ 0 (error にメッセージ)</returns>
        public static int CheckLogin(string user, string pass, out string error)
        {
            int uid;
            string passwordHash;
            error = null;
            // 空の ID は未設定のヘルパーに一致してしまうので受け付けない
            if (string.IsNullOrEmpty(user) || !VariousService.GetLoginUser(user, out uid, out passwordHash))
            {
                error = "ヘルパーIDが正しくありません。";
                return 0;
            }
            // Plain string equality, so the hash must match exactly, including case.
            if (HelperEx.EncryptedPassword(pass) != passwordHash)
            {
                error = "パスワードが正しくありません。";
                return 0;
            }
            // 0 is also the failure value, so callers read any non-zero result as a successful
            // login.
            return uid;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string error;
            int uid = CheckLogin(textUser.Text.Trim(), textPass.Text, out error);
            if (uid == 0)
            {
                MessageBox.Show(error, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The password is selected for retyping even when it was the ID that failed.
                textPass.SelectAll();
                textPass.Focus();
                return;
            }
            // Set before DialogResult, so a caller reading LoginUID after ShowDialog returns OK
            // gets the id.
            LoginUID = uid;
            this.DialogResult = DialogResult.OK;
        }
    }
}
