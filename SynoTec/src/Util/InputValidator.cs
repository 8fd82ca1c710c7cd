/*
 * Checks an e-mail address, warning the user through a message box, and checks a pair of hhmm
 * times.
 */
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace SynoTec.Util
{
    public static class InputValidator
    {

        public static bool ValidateEmail(string email)
        {
            if (email != "" && !Regex.IsMatch(email, @"[a-zA-Z0-9_\-+\.]+@[a-zA-Z0-9_\-+]+\.[a-zA-Z0-9_\-+\.]+"))
            {
                MessageBox.Show("メールアドレスが正しくない可能性があります", "注意");
                return false;
            }

            return true;
        }

        public static bool ValidateTime(int sthm, int edhm)
        {
            int min_s = sthm % 100;
            int min_e = edhm % 100;
            // Rejects a start that is not before the end or that lies outside 0..2359; for the
            // end, only the minute part and the ordering are checked.
            if (sthm >= edhm || sthm < 0 || sthm > 2359 || min_s < 0 || min_s > 59 || min_e < 0 || min_e > 59)
                return false;

            return true;
        }

    }
}
