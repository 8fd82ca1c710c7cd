/*
 * Checks a typed user ID and password against a stored hash and, on a match, records the user's ID
 * and closes the dialog with a true result.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using SynoTec.Util;

namespace SoldaLix
{
    public partial class LoginWindow : Window
    {
        /// <summary>
        /// Set only on a successful match, so it is meaningful only when the dialog result is true.
        /// </summary>
        public int LoginUID;

        public LoginWindow()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            int uid;
            string passwordHash;
            if (VariousService.GetLoginUser(user.Text, out uid, out passwordHash))
            {
                byte[] passwordBytes = Encoding.ASCII.GetBytes(pass.Password);
                // The password is ASCII-encoded, SHA-1 hashed and Base64-encoded, then compared as
                // a string with the stored hash.
                if (Convert.ToBase64String(SHA1.Create().ComputeHash(passwordBytes)) == passwordHash)
                {
                    LoginUID = uid;
                    DialogResult = true;
                    return;
                }
                MessageBox.Show("パスワードが正しくありません。", "エラー");
                return;
            }
            MessageBox.Show("ヘルパーIDが正しくありません。", "エラー");
        }
    }
}
