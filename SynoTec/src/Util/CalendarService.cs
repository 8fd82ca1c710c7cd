/*
 * Reads and writes the holiday table, whose rows pair an integer yyyymmdd ymd with a text label.
 * The read methods each open their own PeldevexDbCore connection, run one SELECT and copy the rows
 * into a list, dictionary or CalendarDayBox array before closing it. SmartSave takes the edited
 * array and the array loaded earlier by InitializeCalendarData. It works out the difference by ymd
 * and sends the needed UPDATE, INSERT and DELETE statements as one batch.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SynoTec.Util
{
    public class CalendarService
    {
        /// <summary>
        /// 休日リストを取得する
        /// </summary>
        public static List<int> GetHolidays()
        {
            // Rows come back in the database's order because there is no ORDER BY, and nothing
            // here removes duplicate ymd values.
            var holidays = new List<int>();
            var db = new PeldevexDbCore(PeldevexUtil.peldevex_config);
            var sql = "SELECT ymd FROM holiday";
            var reader = db.GetSqlReader(sql);
            while (reader.Read())
            {
                holidays.Add(reader.GetInt32(0));
            }
            reader.Close();
            db.Close();
            return holidays;
        }
        /// <summary>
        /// 指定年月のカレンダーメモリストを取得する
        /// </summary>
        public static Dictionary<int, string> GetHolidayNames(int y, int m)
        {
            var dic = new Dictionary<int, string>();
            using (var db = new PeldevexDbCore(PeldevexUtil.peldevex_config))
            {
                // Selectでカレンダーイベントの配列を取得する。
                // 日付の最終日を指定しなくても、月を跨いだ指定でSQLは失敗せず、うまいこと取得してくれる。
                var sql = string.Format("SELECT ymd,text FROM holiday WHERE ymd BETWEEN '{0}01' AND '{0}31'", y * 100 + m);

                // The query's y * 100 + m gives a yyyymm prefix, so m must be 1..12 to give two
                // month digits: month 3 of year y becomes y03, and appending 01 and 31 brackets
                // the month as yyyymmdd text.
                using (var reader = db.GetSqlReader(sql))
                {
                    // ymd % 100 keeps only the day digits, so the key is the day of month (a ymd
                    // ending in 07 gives 7), and a repeated ymd overwrites the earlier entry
                    // instead of throwing.
                    while (reader.Read())
                        dic[reader.GetInt32(0) % 100] = reader.GetString(1);
                }
            }
            return dic;
        }

        /// <summary>
        /// 指定年月のカレンダーメモリストを取得する
        /// </summary>
        public static Dictionary<int, string> GetHolidayNames2(int y, int m)
        {
            var dic = new Dictionary<int, string>();
            using (var db = new PeldevexDbCore(PeldevexUtil.peldevex_config))
            {
                // Selectでカレンダーイベントの配列を取得する。
                // 日付の最終日を指定しなくても、月を跨いだ指定でSQLは失敗せず、うまいこと取得してくれる。
                var sql = string.Format("SELECT ymd,text FROM holiday WHERE ymd BETWEEN '{0}01' AND '{0}31'", y * 100 + m);

                using (var reader = db.GetSqlReader(sql))
                {
                    // Unlike GetHolidayNames, the key here is the full yyyymmdd value.
                    while (reader.Read())
                        dic[reader.GetInt32(0)] = reader.GetString(1);
                }
            }
            return dic;
        }

        /// <summary>
        /// 休日データを読み出して登録カレンダー配列を取得する
        /// </summary>
        public static CalendarDayBox[] InitializeCalendarData()
        {
            var boxes = new List<CalendarDayBox>();
            var db = new PeldevexDbCore(PeldevexUtil.peldevex_config);
            // Ascending order returns the array in date order.
            var reader = db.GetSqlReader("SELECT ymd,text FROM holiday ORDER BY ymd ASC");
            while (reader.Read())
            {
                var box = new CalendarDayBox();
                box.ymd = reader.GetInt32("ymd");
                box.summary = reader.GetString("text");
                boxes.Add(box);
            }
            reader.Close();
            db.Close();
            return boxes.ToArray();
        }

        /// <summary>
        /// 変更された休日情報をスマートに登録する
        /// </summary>
        public static void SmartSave(CalendarDayBox[] newHolidays, CalendarDayBox[] preHolidays)
        {
            var insertStatement = new StringBuilder();
            var tmpStatement = new StringBuilder(1024);
            // Working copy of the old entries: each entry matched by ymd below is removed, so
            // whatever is left is the set of dates that disappeared and must be deleted.
            var preRemainder = new List<CalendarDayBox>(preHolidays);
            // 変更が発生したところに実行する
            foreach (var value in newHolidays)
            {
                var flag = false;
                // Linear search over the old array for each new entry, so the cost grows with the
                // product of both sizes.
                for (int i = 0; i < preHolidays.Length; i++)
                {
                    if (preHolidays[i].ymd == value.ymd)
                    {
                        preRemainder.Remove(preHolidays[i]);
                        // Only a changed label produces an UPDATE, and a matched date with the
                        // same label adds nothing.
                        if (preHolidays[i].summary != value.summary)
                            insertStatement.AppendFormat("UPDATE holiday SET text = '{1}' WHERE ymd = {0};", preHolidays[i].ymd, PeldevexDb.SafeSqlLiteral(value.summary));
                        flag = true;
                        break;
                    }
                }
                if (!flag)
                {
                    // New dates are collected as ",(ymd,'text')" fragments so they can be sent as
                    // one multi-row INSERT.
                    tmpStatement.AppendFormat(",({0},'{1}')", value.ymd, PeldevexDb.SafeSqlLiteral(value.summary));
                }
            }
            if (tmpStatement.Length > 0)
            {
                insertStatement.Append("INSERT INTO holiday (ymd,text) VALUES ");
                // Removing the first character drops the leading comma, so ",(1,'a'),(2,'b')"
                // becomes "(1,'a'),(2,'b')".
                insertStatement.Append(tmpStatement.Remove(0, 1).ToString()).Append(";");
                tmpStatement.Clear();
            }
            // These deletes cannot clash with the inserts, because an inserted ymd was not found
            // in preHolidays and every one of these comes from it.
            foreach (var box in preRemainder)
            {
                insertStatement.AppendFormat("DELETE FROM holiday WHERE ymd = {0};", box.ymd);
            }

            // With old {A:"x", B:"y"} and new {A:"z", C:"w"}, the batch is UPDATE A, INSERT C,
            // DELETE B; when nothing differs, no connection is opened.
            if (insertStatement.Length > 0)
            {
                var db = new PeldevexDbCore(PeldevexUtil.peldevex_config);
                db.ExecSqlQuery(insertStatement.ToString());
                db.Close();
            }
        }
    }
}
