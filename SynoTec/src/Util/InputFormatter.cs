/*
 * Small converters between minutes, hhmm integers, yyyymmdd integers and display strings, plus
 * normalising of typed times into four-digit hhmm text.
 */
using System;
using System.Text.RegularExpressions;

namespace SynoTec.Util
{
    public static class InputFormatter
    {

        public static int ConvMin2HHMM(int min)
        {
            // Integer division splits hours and minutes, so 135 becomes 2*100 + 15 = 215; hours
            // are not wrapped, so 1500 gives 2500.
            return ((min / 60) * 100) + (min % 60);
        }

        public static int ConvHHMM2Min(int hhmm)
        {
            // Inverse of ConvMin2HHMM: 215 becomes 2*60 + 15 = 135.
            return (hhmm / 100) * 60 + (hhmm % 100);
        }

        public static string YmdToString(int ymd)
        {
            var y = ymd / 10000;
            // Subtracting the year digits from yyyymm leaves the month; nothing checks ranges, and
            // the parts are printed without zero padding.
            var m = ymd / 100 - y * 100;
            var d = ymd % 100;
            return string.Format("{0}年{1}月{2}日", y, m, d);
        }

        public static string BytesToFormat(this double size)
        {
            string[] sizes = { "B", "KB", "MB", "GB", "TB", "PB" };
            int i = 0;
            // Divides by 1024 until the value is at most 1024, so 1536 becomes 1.5 with index 1,
            // giving "1.5 KB"; exactly 1024 stays "1024 B".
            while (size > 1024)
            {
                size /= 1024;
                i++;
            }
            return string.Format("{0:#.##} {1}", size, sizes[i]);
        }

        /// <summary>
        /// PSBモードによるID調整を行う
        /// <remarks>PSBモード時には5桁になるように0でパディングを行う</remarks>
        /// </summary>
        public static string GetAdjustmentId(string user)
        {
            if (!PeldevexUtil.IsPsbMode())
                return user;
            // PadLeft leaves strings of five or more characters unchanged, and "42" becomes
            // "00042".
            return user.PadLeft(5, '0');
        }

        /// <summary>
        /// 時間のフォーマットを強制する
        /// </summary>
        public static string TimeFormat(String str)
        {
            // 数値の場合
            int i;
            if (int.TryParse(str, out i))
            {
                // Short digit strings are read as hours when one or two digits long and as hmm
                // when three. So "9" becomes "0900", "12" becomes "1200" and "930" becomes "0930",
                // while four or more digits pass through unchanged.
                switch (str.Length)
                {
                    case 3:
                        str = "0" + str;
                        break;
                    case 2:
                        str = str + "00";
                        break;
                    case 1:
                        str = "0" + str + "00";
                        break;
                }
            }
            else
            {
                // 小数点・コロンが使われている場合は補完する
                var regex = new Regex(@"^([0-9]+)?(:|\.)([0-9]+)?$");
                var m = regex.Match(str);
                // Either side of the colon or dot may be empty; a one-digit hour is left-padded
                // and a one-digit minute right-padded. So "9:5" becomes "0950" and ".3" becomes
                // "0030", while longer parts are kept whole and non-matching strings are returned
                // unchanged.
                if (m.Success)
                {
                    var hour = m.Groups[1].Value;
                    var min = m.Groups[3].Value;

                    switch (hour.Length)
                    {
                        case 0:
                            hour = "00";
                            break;
                        case 1:
                            hour = "0" + hour;
                            break;
                    }

                    switch (min.Length)
                    {
                        case 0:
                            min = "00";
                            break;
                        case 1:
                            min = min + "0";
                            break;
                    }

                    str = hour + min;
                }
            }

            return str;
        }
    }
}
