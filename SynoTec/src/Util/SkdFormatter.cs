/*
 * Builds HTML fragments for printed schedule pages from DailyItem and MonthlyItem data. The
 * fragments are daily and monthly list tables, timelines divided into time slots, a calendar grid,
 * and per-service time totals. Each public builder returns a string, and most of them render
 * single schedule entries through MakeScheduleField, which appends a styled paragraph to a
 * StringBuilder the caller supplies. Every method reads its display options from the shared static
 * SkdBuilder.PrintSettings at call time, so those settings must be in place before any call. Times
 * are HHMM integers, and they are converted to minutes as hh*60+mm wherever a length or a column
 * count is computed.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Net;
using SynoTec.Util;
using SynoTec.Model.User;

namespace SynoTec.Util
{
    /// <summary>
    /// 印刷用文字列フォーマッタ
    /// </summary>
    class SkdFormatter
    {
        /// <summary>
        /// 日別HTML表作成（並列版）
        /// </summary>
        /// <param name="ymd">指定日</param>
        /// <param name="dailyItems">対象項目郡</param>
        /// <param name="colspan">1行の横セル数</param>
        /// <returns>HTML文字列</returns>
        public static String MakeDailyTableStr(int ymd, List<DailyItem> dailyItems, int colspan)
        {
            // sbhead starts with the header row and then receives each person's block. sb holds
            // the cells of one person at a time and is copied into sbhead once that person's rows
            // are complete.
            StringBuilder sbhead = new StringBuilder();
            StringBuilder sb = new StringBuilder();
            sbhead.Append("<tr>\r\n<th>");
            // The first entry decides whether the name column is headed as helpers or as users.
            // The list must therefore hold at least one entry, because indexing an empty list
            // throws.
            if (dailyItems[0].user is Model.User.Helper) sbhead.Append("ヘルパー");
            else sbhead.Append("利用者");
            sbhead.Append("</th>\r\n<th colspan=\"");
            sbhead.Append(colspan);
            sbhead.Append("\">スケジュール</th>\r\n</tr>\r\n");
            foreach (DailyItem item in dailyItems)
            {
                // Entries dated on other days are skipped, so the result only has blocks for
                // people who have an entry dated ymd.
                if (item.ymd == ymd)
                {
                    // Ceiling division gives the number of rows needed to hold every item at
                    // colspan cells per row. For example, 5 items with colspan 3 give (5+2)/3 = 2
                    // rows, which is 6 cells with the last one void. With no items rowmax is 0, so
                    // no cells are written and the name header gets rowspan 0.
                    int rowmax = (item.items.Count + colspan - 1) / colspan;
                    // A fresh builder is made for each person so that cells from earlier people
                    // are not carried over. It is presized to the previous person's length.
                    sb = new StringBuilder(sb.Length);
                    for (int i = 0; i < colspan * rowmax; i++)
                    {
                        // Positions past the item count pad the last row with void cells, so that
                        // every row has exactly colspan cells.
                        if (i < item.items.Count)
                        {
                            sb.Append("<td>");
                            MakeScheduleField(sb, item.items[i]);
                            sb.Append("</td>\r\n");
                        }
                        else
                        {
                            sb.Append("<td class=\"void\">&nbsp;</td>\r\n");
                        }
                        // Breaks the row after each full group of colspan cells except the last
                        // one, because the final closing tag is appended once after the loop. With
                        // 2 rows of 3 cells, the break comes after index 2 only.
                        if ((i + 1) % colspan == 0 && i + 1 != colspan * rowmax) sb.Append("</tr>\r\n<tr>\r\n");
                    }
                    sb.Append("</tr>\r\n");
                    // The name header spans all rowmax rows. It is written just after the row is
                    // opened and before the cell block, so the first row of cells continues the
                    // same row as the name.
                    sbhead.Append("<tr>\r\n<th class=\"name\" rowspan=\"");
                    sbhead.Append(rowmax);
                    sbhead.Append("\">");
                    // The two name parts are joined and HTML-encoded, so markup characters in a
                    // name appear as text.
                    sbhead.Append(WebUtility.HtmlEncode(item.user.name1 + item.user.name2));
                    sbhead.Append("</th>\r\n");
                    sbhead.Append(sb.ToString());
                }
            }
            return sbhead.ToString();
        }

        /// <summary>
        /// 日別HTML表作成
        /// </summary>
        /// <param name="ymd">指定日</param>
        /// <param name="dailyItems">対象項目郡</param>
        /// <returns>HTML文字列</returns>
        public static String MakeDailyTableStr(int ymd, List<DailyItem> dailyItems)
        {
            StringBuilder builder = new StringBuilder();
            StringBuilder sb = new StringBuilder();
            // Splits ymd as a yyyymmdd integer. Dividing by 10000 leaves the year, ymd/100 minus
            // year*100 leaves the two month digits, and ymd%100 leaves the day.
            int year = ymd / 10000;
            int month = ymd / 100 - year * 100;
            int day = ymd % 100;
            // Weekday names begin at Saturday and are indexed by (weekday of the 1st + day) % 7,
            // where DayOfWeek counts Sunday as 0. If the 1st is a Sunday, day 1 gives index 1,
            // which is Sunday, and day 7 gives index 0, which is Saturday.
            string[] wtxt = { "土", "日", "月", "火", "水", "木", "金" };
            var dt = new DateTime(year, month, 1);
            var wnum = (int)dt.DayOfWeek;
            // The print settings are read once here, and the same values apply to every row below.
            int beforememo_line = SkdBuilder.PrintSettings.BeforeMemoMaxLine;
            bool display_beforememo = SkdBuilder.PrintSettings.DisplayBeforeMemo;
            bool display_servicehours = SkdBuilder.PrintSettings.DisplayServiceHours;
            bool display_servicetype = SkdBuilder.PrintSettings.DisplayServiceType;
            bool viewtimeby_hhmm = SkdBuilder.PrintSettings.ViewTimeByHH;
            HlpViewType hvt = SkdBuilder.PrintSettings.HelperViewType;
            RiyViewType rvt = SkdBuilder.PrintSettings.RiyouViewType;
            builder.Append("<table class=\"tblist\">\r\n");
            builder.Append("<caption>");
            builder.Append(year).Append('/').Append(month).Append('/').Append(day);
            builder.Append('(').Append(wtxt[(wnum + day) % 7]).Append(')');
            builder.Append("</caption>\r\n");
            builder.Append("<tr>\r\n<th>");
            // As in the parallel version, the first entry's user type picks the heading of the
            // name column and the heading of the opposite-side column below. The list must
            // therefore be non-empty.
            if (dailyItems[0].user is Model.User.Helper) builder.Append("ヘルパー");
            else builder.Append("利用者");
            builder.Append("</th><th>開始</th><th>終了</th>");
            // Each optional header here must keep the same order and condition as the matching
            // cell written in the row loop. Otherwise cells shift under the wrong heading.
            if (PeldevexUtil.IsPsbMode())
            {
                builder.Append("<th>移動</th>");
            }
            if (display_servicehours)
            {
                builder.Append("<th>時間</th>");
            }
            if (dailyItems[0].user is Model.User.Helper)
            {
                builder.Append("<th>利用者</th>");
            }
            else
            {
                builder.Append("<th>ヘルパー</th>");
            }
            if (display_servicetype)
            {
                builder.Append("<th>サービス種別</th>");
            }
            // The memo column appears only when memos are enabled and the line limit is positive,
            // so a limit of 0 removes the column entirely.
            if (display_beforememo && beforememo_line > 0)
            {
                builder.Append("<th>メモ</th>");
            }
            builder.Append("\r\n</tr>\r\n");
            // Rows follow dailyItems order and then each person's items in list order. Entries
            // dated on other days are skipped.
            foreach (DailyItem item in dailyItems)
            {
                if (item.ymd == ymd)
                {
                    foreach (DayItem d in item.items)
                    {
                        builder.Append("<tr>\r\n");
                        // The name cell uses GetName() with no view type, while the opposite-side
                        // column below applies the configured view types.
                        builder.Append("<td class=\"helper sch\">" + WebUtility.HtmlEncode(item.user.GetName()) + "</td>\r\n");
                        builder.Append("<td class=\"start sch\">");
                        // In 24-hour mode the hours and minutes are zero-padded, so 930 becomes
                        // 09:30. Otherwise an hour above 12 gets the PM prefix with 12 subtracted,
                        // so 1430 becomes 午後02:30. Hours up to 12 keep the AM prefix, so 1230
                        // shows as 午前12:30.
                        if (viewtimeby_hhmm) builder.AppendFormat("{0:00}:{1:00}", d.sthm / 100, d.sthm % 100);
                        else if (d.sthm / 100 > 12) builder.AppendFormat("午後{0:00}:{1:00}", d.sthm / 100 - 12, d.sthm % 100);
                        else builder.AppendFormat("午前{0:00}:{1:00}", d.sthm / 100, d.sthm % 100);
                        builder.Append("</td>\r\n");
                        builder.Append("<td class=\"end sch\">");
                        builder.Append("<span style=\"background:");
                        // The end cell is coloured with the service colour as #RRGGBB. Each
                        // component in 0-255 becomes two uppercase hex digits, so 255, 128, 0
                        // gives #FF8000.
                        builder.AppendFormat("#{0:X2}{1:X2}{2:X2}", d.service.red, d.service.green, d.service.blue);
                        builder.Append("\">");
                        if (viewtimeby_hhmm) builder.AppendFormat("{0:00}:{1:00}", d.edhm / 100, d.edhm % 100);
                        else if (d.edhm / 100 > 12) builder.AppendFormat("午後{0:00}:{1:00}", d.edhm / 100 - 12, d.edhm % 100);
                        else builder.AppendFormat("午前{0:00}:{1:00}", d.edhm / 100, d.edhm % 100);
                        builder.Append("</span>");
                        builder.Append("</td>\r\n");
                        if (PeldevexUtil.IsPsbMode())
                        {
                            builder.Append("<td class=\"mvt sch\">");
                            // The travel-time cell is filled only when mvhm is positive and the
                            // service's IsJudo() returns true. mvhm prints as H:MM without padding
                            // the hours, so 45 gives 0:45 and 130 gives 1:30.
                            if (d.mvhm > 0 && d.service.IsJudo())
                            {
                                builder.AppendFormat("{0}:{1:00}", d.mvhm / 100, d.mvhm % 100);
                            }
                            else
                            {
                                builder.Append("&nbsp;");
                            }
                            builder.Append("</td>\r\n");
                        }
                        if (display_servicehours)
                        {
                            // The length in minutes comes from the two HHMM values. For example,
                            // 900 to 1030 is 630 - 540 = 90 minutes, printed as 1:30.
                            int totaltime = (d.edhm / 100 * 60 + d.edhm % 100) - (d.sthm / 100 * 60 + d.sthm % 100);
                            builder.Append("<td class=\"srvtime sch\">");
                            builder.AppendFormat("{0}:{1:00}", totaltime / 60, totaltime % 60);
                            builder.Append("</td>\r\n");
                        }
                        builder.Append("<td class=\"user sch\">");
                        // An entry with nobody assigned shows a not-set marker instead of a name.
                        if (d.users.Count == 0)
                        {
                            builder.Append("(未設定)");
                        }
                        else
                        {
                            // On a helper list the opposite side is a user. Only the first key is
                            // shown, and it is cast to Riyou, so that key must be a Riyou or the
                            // cast throws.
                            if (dailyItems[0].user is Model.User.Helper)
                            {
                                var user = (Model.User.Riyou)d.users.First().Key;
                                // Users for whom IsSpScd() is true always show their full name.
                                // Other users follow the RiyouViewType setting.
                                builder.Append(WebUtility.HtmlEncode(user.IsSpScd() ? user.GetName(RiyViewType.Fullname) : user.GetName(rvt)));
                            }
                            else
                            {
                                // On a user list every assigned helper is listed, one per line.
                                // Each key is cast to Helper and named with the HlpViewType
                                // setting.
                                foreach (KeyValuePair<UserBase, int> user in d.users)
                                {
                                    builder.Append(WebUtility.HtmlEncode(((Model.User.Helper)user.Key).GetName(hvt))).Append("<br>");
                                }
                            }
                        }
                        builder.Append("</td>\r\n");
                        if (display_servicetype)
                        {
                            builder.Append("<td class=\"srvtype sch\">");
                            // In PSB mode a service with code KG shows the short text of the entry
                            // found in the cache by ksvcd. Every other service shows its own short
                            // text.
                            if (PeldevexUtil.IsPsbMode() && d.service.code == "KG")
                            {
                                var sk = PeldevexCache.GetServiceK(d.ksvcd);
                                builder.Append(sk.txtS);
                            }
                            else
                            {
                                builder.Append(d.service.txtS);
                            }
                            builder.Append("</td>\r\n");
                        }
                        if (display_beforememo && beforememo_line > 0)
                        {
                            builder.Append("<td class=\"beforememo\">");
                            // A null or empty memo leaves the cell empty, but the cell is still
                            // written so the columns stay aligned.
                            if (!String.IsNullOrEmpty(d.memo1))
                            {
                                // The counter drops before each line is written, so at most
                                // beforememo_line lines appear. With a limit of 2 and a three-line
                                // memo, the third read makes line -1 and stops. TrimEnd removes
                                // trailing whitespace, so trailing blank lines do not produce
                                // extra breaks.
                                int line = beforememo_line;
                                using (StringReader sr = new StringReader(d.memo1.TrimEnd()))
                                {
                                    string s;
                                    while ((s = sr.ReadLine()) != null)
                                    {
                                        if ((line -= 1) < 0) break;
                                        builder.Append(WebUtility.HtmlEncode(s)).Append("<br>");
                                    }
                                }
                            }
                            builder.Append("</td>\r\n");
                        }
                        builder.Append("</tr>\r\n");
                    }
                }
            }
            builder.Append("</table>\r\n");
            return builder.ToString();
        }

        /// <summary>
        /// 日別タイムラインHTML表作成
        /// </summary>
        /// <param name="ymd">指定日</param>
        /// <param name="dailyItems">対象項目郡</param>
        /// <param name="timeInterval">区切り時間(分)</param>
        /// <returns></returns>
        public static String MakeDailyTimelineTableStr(int ymd, List<DailyItem> dailyItems, int timeInterval)
        {
            StringBuilder builder = new StringBuilder();
            // Computes the number of slots per hour, truncated. An interval of 15 gives 4 slots
            // per hour and 96 per day, and 20 gives 3 per hour. An interval above 60 truncates to
            // 0.
            int partime = (int)(60.0 / timeInterval);
            // The header row has an empty corner cell and then one cell per hour, each spanning
            // partime slots.
            builder.Append("<tr>\r\n<th class=\"void\">&nbsp;</th>");
            for (int i = 0; i < 24; i++)
            {
                builder.Append("<th colspan=\"").Append(partime).Append("\">").Append(i).Append("</th>");
            }
            builder.Append("\r\n</tr>\r\n");
            foreach (DailyItem item in dailyItems)
            {
                // People with no items that day get no row at all.
                if (item.ymd == ymd && item.items.Count > 0)
                {
                    // lastedhm starts at midnight, so the first gap is counted from 00:00. blank
                    // tracks how many of the day's slots have not been emitted yet.
                    int col = 0;
                    int lastedhm = 0;
                    int blank = partime * 24;
                    // bfirst makes sure the row opening and the name cell are written exactly
                    // once, before the first item.
                    bool bfirst = false;
                    foreach(DayItem d in item.items)
                    {
                        if (!bfirst)
                        {
                            bfirst = true;
                            builder.Append("<tr>\r\n<td class=\"name\">");
                            builder.Append(WebUtility.HtmlEncode(item.user.name1 + item.user.name2));
                            builder.Append("</td>\r\n");
                        }
                        // Counts the gap slots since the previous end, rounded up. With 15-minute
                        // slots and a first item starting at 09:10, 550/15 = 36.67, which gives 37
                        // void cells. A gap of zero or less, from items that touch or overlap,
                        // emits nothing.
                        if ((col = (int)Math.Ceiling((double)((d.sthm / 100 * 60 + d.sthm % 100) - (lastedhm / 100 * 60 + lastedhm % 100)) / timeInterval)) > 0)
                        {
                            blank -= col;
                            for (int c = 0; c < col; c++)
                            {
                                builder.Append("<td class=\"void\">&nbsp;</td>\r\n");
                            }
                        }
                        lastedhm = d.edhm;
                        // Rounds the item's width up to whole slots. For 09:10-10:00, 50 minutes
                        // gives 4 slots. Together with the gap, blank becomes 96 - 37 - 4 = 55.
                        col = (int)Math.Ceiling((double)((d.edhm / 100 * 60 + d.edhm % 100) - (d.sthm / 100 * 60 + d.sthm % 100)) / timeInterval);
                        blank -= col;
                        builder.Append("<td colspan=\"").Append(col).Append("\">");
                        MakeScheduleField(builder, d);
                        builder.Append("</td>\r\n");
                    }
                    // Leftover slots are padded with void cells to finish the day. Once blank is
                    // zero or below, no padding is added.
                    if (blank > 0)
                    {
                        for (int i = 0; i < blank; i++)
                        {
                            builder.Append("<td class=\"void\">&nbsp;</td>\r\n");
                        }
                    }
                    builder.Append("</tr>\r\n");
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// 日別タイムラインHTML表作成（並列版）
        /// </summary>
        /// <param name="ymd">指定日</param>
        /// <param name="dailyItems">対象項目郡</param>
        /// <param name="timeInterval">区切り時間(分)</param>
        /// <param name="colspan">1行の横セル数</param>
        /// <returns>HTML文字列</returns>
        public static String MakeDailyTimelineTableStr(int ymd, List<DailyItem> dailyItems, int timeInterval, int colspan)
        {
            StringBuilder builder = new StringBuilder();
            // Computes slots per hour exactly as in the single-table timeline.
            int partime = (int)(60.0 / timeInterval);
            string[] wtxt = { "土", "日", "月", "火", "水", "木", "金" };
            // itemList holds one list of cell strings per output column. Entry 0 is the hour axis
            // and each later entry is one person. In every list, index 0 is the column title and
            // indexes 1 to partime*24 are the time slots.
            List<List<String>> itemList = new List<List<String>>();
            {
                // Builds the hour axis. Each hour's header spans partime rows vertically, and the
                // following partime-1 slots hold empty strings because the rowspan already covers
                // them.
                List<String> row = new List<String>();
                row.Add("");
                for (int i = 0; i < 24; i++)
                {
                    row.Add("<th rowspan=\"" + partime.ToString() + "\">" + i.ToString() + "</th>\r\n");
                    for (int j = 1; j < partime; j++)
                    {
                        row.Add("");
                    }
                }
                itemList.Add(row);
            }
            foreach (DailyItem item in dailyItems)
            {
                // Unlike the single-table timeline, a person with no items that day still gets a
                // column, filled entirely with void cells.
                if (item.ymd == ymd)
                {
                    int col = 0;
                    int lastedhm = 0;
                    int blank = partime * 24;
                    StringBuilder sb;
                    List<String> row = new List<String>();
                    // The name is encoded here because the title row later inserts it without
                    // further processing.
                    row.Add(WebUtility.HtmlEncode(item.user.name1 + item.user.name2));
                    foreach (DayItem d in item.items)
                    {
                        // Computes the gap from the previous end, rounded up, as in the
                        // single-table timeline. The void cells here stack vertically, one per
                        // slot.
                        if ((col = (int)Math.Ceiling((double)((d.sthm / 100 * 60 + d.sthm % 100) - (lastedhm / 100 * 60 + lastedhm % 100)) / timeInterval)) > 0)
                        {
                            blank -= col;
                            for (int c = 0; c < col; c++)
                            {
                                row.Add("<td class=\"void\">&nbsp;</td>\r\n");
                            }
                        }
                        lastedhm = d.edhm;
                        col = (int)Math.Ceiling((double)((d.edhm / 100 * 60 + d.edhm % 100) - (d.sthm / 100 * 60 + d.sthm % 100)) / timeInterval);
                        blank -= col;
                        sb = new StringBuilder();
                        MakeScheduleField(sb, d);
                        // Each item spans col rows. The col-1 empty placeholders after it keep the
                        // slot indexes aligned with the hour axis, and they output nothing.
                        row.Add("<td rowspan=\"" + col.ToString() + "\">" + sb.ToString() + "</td>\r\n");
                        for (int j = 1; j < col; j++)
                        {
                            row.Add("");
                        }
                    }
                    if (blank > 0)
                    {
                        for (int i = 0; i < blank; i++)
                        {
                            row.Add("<td class=\"void\">&nbsp;</td>\r\n");
                        }
                    }
                    itemList.Add(row);
                }
            }
            // Emits people side by side in groups of colspan, starting at c = 1 to skip the hour
            // axis. For example, 5 people with colspan 2 give groups starting at 1, 3 and 5, and
            // the last group holds one person.
            for (int c = 1; c < itemList.Count; c += colspan)
            {
                // The title row has an empty corner cell and then one heading per person in the
                // group. The break stops a partial last group at the end of itemList.
                builder.Append("<tr>\r\n<td>&nbsp;</td>\r\n");
                for (int i = 0; i < colspan; i++)
                {
                    if (c + i >= itemList.Count) break;
                    builder.Append("<th class=\"tit\">" + itemList[c + i][0] + "</th>\r\n");
                }
                builder.Append("</tr>\r\n<tr>\r\n");
                // Writes one table row per slot. The hour-axis cell is written before the first
                // person, and it is non-empty only in each hour's first slot. Then each person's
                // cell for that slot follows. Only indexes up to partime*24 are read, so any
                // entries past that are not emitted.
                for (int lx = 1; lx <= partime * 24; lx++)
                {
                    for (int i = 0; i < colspan; i++)
                    {
                        if (c + i >= itemList.Count) break;
                        if (i == 0) builder.Append(itemList[0][lx]);
                        builder.Append(itemList[c + i][lx]);
                    }
                    if (lx != partime * 24) builder.Append("</tr>\r\n<tr>\r\n");
                }
                builder.Append("</tr>\r\n");
            }
            return builder.ToString();
        }

        /// <summary>
        /// 月別HTML表作成（並列版）
        /// </summary>
        /// <param name="monthlyItem">scheduleMonthly/Riyou/Staff書込み対象項目</param>
        /// <param name="colspan">1行の横セル数</param>
        /// <returns>HTML文字列</returns>
        public static String MakeMonthlyListTableStr(MonthlyItem monthlyItem, int colspan)
        {
            StringBuilder sbhead = new StringBuilder();
            StringBuilder sb = new StringBuilder();
            // Each CellItem carries a day number and its schedules, and cells with day 0 are
            // skipped below.
            CellItem[] item = monthlyItem.items;
            sbhead.Append("<tr>\r\n<th class=\"date\">日付</th>\r\n<th colspan=\"");
            sbhead.Append(colspan);
            sbhead.Append("\">スケジュール</th>\r\n</tr>\r\n");
            foreach (CellItem cell in item)
            {
                // Only real days that have at least one schedule get a block. The layout matches
                // the parallel daily table, with the day number as the row header in place of a
                // name.
                if (cell.day != 0 && cell.schedules.Count >= 1)
                {
                    int rowmax = (cell.schedules.Count + colspan - 1) / colspan;
                    sb = new StringBuilder(sb.Length);
                    for (int i = 0; i < colspan * rowmax; i++)
                    {
                        if (i < cell.schedules.Count)
                        {
                            sb.Append("<td class=\"stl\">");
                            // Passing the list owner lets MakeScheduleField leave that person out
                            // when it lists companion helpers.
                            MakeScheduleField(sb, cell.schedules[i], monthlyItem.user);
                            sb.Append("</td>\r\n");
                        }
                        else
                        {
                            sb.Append("<td class=\"void\">&nbsp;</td>\r\n");
                        }
                        if ((i + 1) % colspan == 0 && i + 1 != colspan * rowmax) sb.Append("</tr>\r\n<tr>\r\n");
                    }
                    sb.Append("</tr>\r\n");
                    sbhead.Append("<tr>\r\n<th class=\"day\" rowspan=\"");
                    sbhead.Append(rowmax);
                    sbhead.Append("\">").Append(cell.day).Append("日</th>\r\n");
                    sbhead.Append(sb.ToString());
                }
            }
            return sbhead.ToString();
        }

        /// <summary>
        /// 月別HTML表作成
        /// </summary>
        /// <param name="monthlyItem">scheduleMonthly/Riyou/Staff書込み対象項目</param>
        /// <returns>HTML文字列</returns>
        public static String MakeMonthlyListTableStr(MonthlyItem monthlyItem)
        {
            StringBuilder builder = new StringBuilder();
            CellItem[] item = monthlyItem.items;
            string[] wtxt = { "土", "日", "月", "火", "水", "木", "金" };
            // Only the weekday of the 1st is needed. Each row derives its own weekday from it as
            // in the daily table.
            var dt = new DateTime(monthlyItem.year, monthlyItem.month, 1);
            var wnum = (int)dt.DayOfWeek;
            int beforememo_line = SkdBuilder.PrintSettings.BeforeMemoMaxLine;
            bool display_doko = SkdBuilder.PrintSettings.DisplayDokoHelpers;
            bool display_beforememo = SkdBuilder.PrintSettings.DisplayBeforeMemo;
            bool display_servicehours = SkdBuilder.PrintSettings.DisplayServiceHours;
            bool display_servicetype = SkdBuilder.PrintSettings.DisplayServiceType;
            bool viewtimeby_hhmm = SkdBuilder.PrintSettings.ViewTimeByHH;
            // is_riyou decides which side is shown in the person column. A user's list names
            // helpers, and any other list names users.
            bool is_riyou = monthlyItem.user is Model.User.Riyou;
            builder.Append("<table class=\"tblist\">\r\n");
            builder.Append("<caption><span>");
            builder.Append(WebUtility.HtmlEncode(monthlyItem.user.name1 + monthlyItem.user.name2));
            builder.Append(" ＜スケジュールリスト＞ ");
            builder.Append(monthlyItem.year).Append(" 年 ").Append(monthlyItem.month).Append(" 月");
            builder.Append("</span></caption>\r\n");
            // colcount starts at 4 for the date, start, end and person columns, which are always
            // present. Each optional column below adds one, so the totals row can span the full
            // width. Travel time plus service type, for example, gives 6.
            int colcount = 4;
            builder.Append("<tr>\r\n<th>日付</th><th>開始</th><th>終了</th>");
            if (PeldevexUtil.IsPsbMode())
            {
                colcount += 1;
                builder.Append("<th>移動</th>");
            }
            if (display_servicehours)
            {
                colcount += 1;
                builder.Append("<th>時間</th>");
            }
            if (is_riyou)
            {
                builder.Append("<th>ヘルパー</th>");
            }
            else
            {
                builder.Append("<th>利用者</th>");
            }
            if (display_servicetype)
            {
                colcount += 1;
                builder.Append("<th>サービス種別</th>");
            }
            // The companion column appears only on lists that are not for a Riyou and only when
            // DisplayDokoHelpers is set. The same condition guards the matching cell in the row
            // loop.
            if (!is_riyou && display_doko)
            {
                colcount += 1;
                builder.Append("<th>同行</th>");
            }
            if (display_beforememo && beforememo_line > 0)
            {
                colcount += 1;
                builder.Append("<th>メモ</th>");
            }
            builder.Append("\r\n</tr>\r\n");
            foreach (CellItem cell in item)
            {
                if (cell.day != 0 && cell.schedules.Count >= 1)
                {
                    foreach (DayItem d in cell.schedules)
                    {
                        builder.Append("<tr>\r\n");
                        builder.Append("<td class=\"date sch\">");
                        builder.Append(monthlyItem.month).Append('/').Append(cell.day);
                        // The date cell reads month/day followed by the weekday. The index formula
                        // is the same one traced for the daily caption.
                        builder.Append('(').Append(wtxt[(wnum + cell.day) % 7]).Append(')');
                        builder.Append("</td>\r\n");
                        builder.Append("<td class=\"start sch\">");
                        if (viewtimeby_hhmm) builder.AppendFormat("{0:00}:{1:00}", d.sthm / 100, d.sthm % 100);
                        else if (d.sthm / 100 > 12) builder.AppendFormat("午後{0:00}:{1:00}", d.sthm / 100 - 12, d.sthm % 100);
                        else builder.AppendFormat("午前{0:00}:{1:00}", d.sthm / 100, d.sthm % 100);
                        builder.Append("</td>\r\n");
                        builder.Append("<td class=\"end sch\">");
                        builder.Append("<span style=\"background:");
                        builder.AppendFormat("#{0:X2}{1:X2}{2:X2}", d.service.red, d.service.green, d.service.blue);
                        builder.Append("\">");
                        if (viewtimeby_hhmm) builder.AppendFormat("{0:00}:{1:00}", d.edhm / 100, d.edhm % 100);
                        else if (d.edhm / 100 > 12) builder.AppendFormat("午後{0:00}:{1:00}", d.edhm / 100 - 12, d.edhm % 100);
                        else builder.AppendFormat("午前{0:00}:{1:00}", d.edhm / 100, d.edhm % 100);
                        builder.Append("</span>");
                        builder.Append("</td>\r\n");
                        if (PeldevexUtil.IsPsbMode())
                        {
                            builder.Append("<td class=\"mvt sch\">");
                            if (d.mvhm > 0 && d.service.IsJudo())
                            {
                                builder.AppendFormat("{0}:{1:00}", d.mvhm / 100, d.mvhm % 100);
                            }
                            else
                            {
                                builder.Append("&nbsp;");
                            }
                            builder.Append("</td>\r\n");
                        }
                        if (display_servicehours)
                        {
                            int totaltime = (d.edhm / 100 * 60 + d.edhm % 100) - (d.sthm / 100 * 60 + d.sthm % 100);
                            builder.Append("<td class=\"srvtime sch\">");
                            builder.AppendFormat("{0}:{1:00}", totaltime / 60, totaltime % 60);
                            builder.Append("</td>\r\n");
                        }
                        if (d.users.Count > 0)
                        {
                            if (is_riyou)
                            {
                                builder.Append("<td class=\"user sch\">");
                                // When there is one helper, or DisplayAllHelpers is on, every name
                                // is listed one per line. Otherwise the first name is followed by
                                // a count of the others, so three helpers give the first name and
                                // 他2人.
                                if (d.users.Count == 1 || SkdBuilder.PrintSettings.DisplayAllHelpers)
                                {
                                    foreach (KeyValuePair<UserBase, int> user in d.users)
                                    {
                                        builder.Append(WebUtility.HtmlEncode(user.Key.name1 + user.Key.name2)).Append("<br>");
                                    }
                                }
                                else
                                {
                                    KeyValuePair<UserBase, int> user = d.users.First();
                                    builder.Append(WebUtility.HtmlEncode(user.Key.name1 + user.Key.name2));
                                    builder.Append(" 他").Append(d.users.Count - 1).Append("人");
                                }
                                builder.Append("</td>\r\n");
                            }
                            else
                            {
                                // On lists that are not for a user, only the first assigned person
                                // is shown, with name1 and name2 joined.
                                KeyValuePair<UserBase, int> user = d.users.First();
                                builder.Append("<td class=\"user sch\">");
                                builder.Append(WebUtility.HtmlEncode(user.Key.name1 + user.Key.name2));
                                builder.Append("</td>\r\n");
                            }
                        }
                        else
                        {
                            builder.Append("<td class=\"user sch\">(未設定)</td>\r\n");
                        }
                        if (display_servicetype)
                        {
                            builder.Append("<td class=\"srvtype sch\">");
                            if (PeldevexUtil.IsPsbMode() && d.service.code == "KG")
                            {
                                var sk = PeldevexCache.GetServiceK(d.ksvcd);
                                builder.Append(sk.txtS);
                            }
                            else
                            {
                                builder.Append(d.service.txtS);
                            }
                            builder.Append("</td>\r\n");
                        }
                        if (!is_riyou && display_doko)
                        {
                            builder.Append("<td class=\"person sch\">");
                            // The companion helpers come from SkdUtil.GetDoukouHelper for this
                            // schedule id. The list's own person is left out by id, and entries
                            // whose value is 0 are wrapped in parentheses.
                            foreach (var h in SkdUtil.GetDoukouHelper(d.id))
                            {
                                if (h.Key.id != monthlyItem.user.id)
                                {
                                    if (h.Value == 0) builder.Append('(');
                                    builder.Append(WebUtility.HtmlEncode(h.Key.name1 + h.Key.name2));
                                    if (h.Value == 0) builder.Append(')');
                                    builder.Append("<br>");
                                }
                            }
                            builder.Append("</td>\r\n");
                        }
                        if (display_beforememo && beforememo_line > 0)
                        {
                            builder.Append("<td class=\"beforememo\">");
                            if (!String.IsNullOrEmpty(d.memo1))
                            {
                                int line = beforememo_line;
                                using (StringReader sr = new StringReader(d.memo1.TrimEnd()))
                                {
                                    string s;
                                    while ((s = sr.ReadLine()) != null)
                                    {
                                        if ((line -= 1) < 0) break;
                                        builder.Append(WebUtility.HtmlEncode(s)).Append("<br>");
                                    }
                                }
                            }
                            builder.Append("</td>\r\n");
                        }
                        builder.Append("</tr>\r\n");
                    }
                }
            }
            // The totals row spans colcount cells and lists each visible service total followed by
            // a grand total.
            if (SkdBuilder.PrintSettings.DisplayServiceTotal)
            {
                int totaltime = 0;
                int otherTime = 0;
                // bSeparateOther is the inverse of DisplaySeparateOtherSum. When that setting is
                // off, every OT total is merged into a single line.
                bool bSeparateOther = !SkdBuilder.PrintSettings.DisplaySeparateOtherSum;
                builder.Append("<tr><td colspan=\"")
                    .Append(colcount)
                    .Append("\">");
                foreach (var total in monthlyItem.totals)
                {
                    if (total.Value.visible)
                    {
                        // When merging, OT time goes into both otherTime and totaltime, so the
                        // grand total still includes it once.
                        if (bSeparateOther && total.Key.service.code == "OT")
                        {
                            otherTime += total.Value.totaltime;
                            totaltime += total.Value.totaltime;
                        }
                        else
                        {
                            // Each remaining visible total is written as its coloured name
                            // followed by its minutes as H:MM, then a full-width space.
                            builder.Append("<span style=\"background:");
                            builder.AppendFormat("#{0:X2}{1:X2}{2:X2}",
                                total.Key.service.red, total.Key.service.green, total.Key.service.blue);
                            builder.Append("\">");
                            builder.Append(total.Value.name);
                            builder.Append("</span>\u3000");
                            builder.AppendFormat("{0}:{1:00}", total.Value.totaltime / 60, total.Value.totaltime % 60);
                            builder.Append("\u3000");
                            totaltime += total.Value.totaltime;
                        }
                    }
                }
                // The merged OT line comes after all the others. It uses the colour and text of
                // the OT service from the cache, and it appears only when the merged time is
                // nonzero.
                if (bSeparateOther && otherTime != 0)
                {
                    var serviceOT = PeldevexCache.GetService("OT");

                    builder.Append("<span style=\"background:");
                    builder.AppendFormat("#{0:X2}{1:X2}{2:X2}",
                        serviceOT.red, serviceOT.green, serviceOT.blue);
                    builder.Append("\">");
                    builder.Append(serviceOT.txtS);
                    builder.Append("</span>\u3000");
                    builder.AppendFormat("{0}:{1:00}", otherTime / 60, otherTime % 60);
                    builder.Append("\u3000");
                }
                // The grand total covers every visible entry in H:MM. For example, 90 + 45 minutes
                // gives 2:15.
                builder.Append("トータル\u3000")
                    .AppendFormat("{0}:{1:00}", totaltime / 60, totaltime % 60);
                builder.Append("</td></tr>\r\n");
            }
            builder.Append("</table>\r\n");
            return builder.ToString();
        }

        /// <summary>
        /// 月別タイムラインHTML表作成
        /// </summary>
        /// <param name="monthlyItem">scheduleMonthly/Riyou/Staff書込み対象項目</param>
        /// <param name="timeInterval">区切り時間(分)</param>
        /// <returns>HTML文字列</returns>
        public static String MakeMonthlyTimelineTableStr(MonthlyItem monthlyItem, int timeInterval)
        {
            StringBuilder builder = new StringBuilder();
            CellItem[] item = monthlyItem.items;
            // Computes slots per hour exactly as in the daily timelines.
            int partime = (int)(60.0 / timeInterval);
            builder.Append("<tr>\r\n<th class=\"void\">&nbsp;</th>");
            for (int i = 0; i < 24; i++)
            {
                builder.Append("<th colspan=\"").Append(partime).Append("\">").Append(i).Append("</th>");
            }
            builder.Append("\r\n</tr>\r\n");
            for (int n = 0; n < item.Length; n++)
            {
                // Padding days with day 0 and days with no schedules get no row.
                if (item[n].day != 0 && item[n].schedules.Count >= 1)
                {
                    int col = 1;
                    int blank = partime * 24;
                    // The first schedule is handled on its own, with its HHMM start split into
                    // hours and minutes.
                    int alwHH = item[n].schedules[0].sthm / 100;
                    int alwMI = item[n].schedules[0].sthm - alwHH * 100;
                    int lastedhm = item[n].schedules[0].edhm;
                    builder.Append("<tr>\r\n<th class=\"day\">").Append(item[n].day).Append("日</th>\r\n");
                    // The leading gap from midnight uses integer division and so rounds down. A
                    // 09:10 start with 15-minute slots gives 550/15 = 36 void cells.
                    if ((col = (int)(((alwHH * 60 + alwMI) / timeInterval))) > 0)
                    {
                        blank -= col;
                        for (int i = 0; i < col; i++)
                        {
                            builder.Append("<td class=\"void\">&nbsp;</td>\r\n");
                        }
                    }
                    // Rounds the first schedule's width up to whole slots, as in the daily
                    // timeline.
                    col = (int)Math.Ceiling((double)((lastedhm / 100 * 60 + lastedhm % 100) - (alwHH * 60 + alwMI)) / timeInterval);
                    blank -= col;
                    builder.Append("<td colspan=\"").Append(col).Append("\">");
                    MakeScheduleField(builder, item[n].schedules[0], monthlyItem.user);
                    builder.Append("</td>\r\n");
                    // Later schedules measure their gap from the previous end, rounded up. A gap
                    // of zero or less emits no void cells.
                    for (int i = 1; i < item[n].schedules.Count; i++)
                    {
                        if ((col = (int)Math.Ceiling((double)((item[n].schedules[i].sthm / 100 * 60 + item[n].schedules[i].sthm % 100) - (lastedhm / 100 * 60 + lastedhm % 100)) / timeInterval)) > 0)
                        {
                            blank -= col;
                            for (int c = 0; c < col; c++)
                            {
                                builder.Append("<td class=\"void\">&nbsp;</td>\r\n");
                            }
                        }
                        lastedhm = item[n].schedules[i].edhm;
                        col = (int)Math.Ceiling((double)((item[n].schedules[i].edhm / 100 * 60 + item[n].schedules[i].edhm % 100) - (item[n].schedules[i].sthm / 100 * 60 + item[n].schedules[i].sthm % 100)) / timeInterval);
                        blank -= col;
                        builder.Append("<td colspan=\"").Append(col).Append("\">");
                        MakeScheduleField(builder, item[n].schedules[i], monthlyItem.user);
                        builder.Append("</td>\r\n");
                    }
                    // Pads to the end of the day when slots remain.
                    if (blank > 0)
                    {
                        for (int i = 0; i < blank; i++)
                        {
                            builder.Append("<td class=\"void\">&nbsp;</td>\r\n");
                        }
                    }
                    builder.Append("</tr>\r\n");
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// 月別タイムラインHTML表作成（並列版）
        /// </summary>
        /// <param name="monthlyItem">scheduleMonthly/Riyou/Staff書込み対象項目</param>
        /// <param name="timeInterval">区切り時間(分)</param>
        /// <param name="colspan">1行の横セル数</param>
        /// <returns>HTML文字列</returns>
        public static String MakeMonthlyTimelineTableStr(MonthlyItem monthlyItem, int timeInterval, int colspan)
        {
            StringBuilder builder = new StringBuilder();
            CellItem[] item = monthlyItem.items;
            int partime = (int)(60.0 / timeInterval);
            string[] wtxt = { "土", "日", "月", "火", "水", "木", "金" };
            // Only the weekday of the 1st is needed, for the day titles built below.
            var wnum = (int)new DateTime(monthlyItem.year, monthlyItem.month, 1).DayOfWeek;
            List<List<String>> itemList = new List<List<String>>();
            {
                // Builds the hour axis as in the parallel daily timeline: one header per hour
                // spanning partime rows, plus empty placeholders.
                List<String> row = new List<String>();
                row.Add("");
                for (int i = 0; i < 24; i++)
                {
                    row.Add("<th rowspan=\"" + partime.ToString() + "\">" + i.ToString() + "</th>\r\n");
                    for (int j = 1; j < partime; j++)
                    {
                        row.Add("");
                    }
                }
                itemList.Add(row);
            }
            for (int n = 0; n < item.Length; n++)
            {
                // Only real days that have at least one schedule become a column, so days without
                // schedules are absent rather than blank.
                if (item[n].day != 0 && item[n].schedules.Count >= 1)
                {
                    int col = 1;
                    int blank = partime * 24;
                    List<String> row = new List<String>();
                    // The column title is month/day(weekday), built only from numbers and the
                    // fixed weekday table. For example, if the 1st is a Sunday, day 8 gives index
                    // 9 % 7 = 2, which is Monday.
                    row.Add(monthlyItem.month.ToString() + "/" + item[n].day.ToString() + "(" + wtxt[(wnum + item[n].day) % 7] + ")");
                    int alwHH = item[n].schedules[0].sthm / 100;
                    int alwMI = item[n].schedules[0].sthm - alwHH * 100;
                    int lastedhm = item[n].schedules[0].edhm;
                    // The leading gap rounds down with integer division, as in the single-table
                    // monthly timeline.
                    if ((col = (int)(((alwHH * 60 + alwMI) / timeInterval))) > 0)
                    {
                        blank -= col;
                        for (int i = 0; i < col; i++)
                        {
                            row.Add("<td class=\"void\">&nbsp;</td>\r\n");
                        }
                    }
                    col = (int)Math.Ceiling((double)((lastedhm / 100 * 60 + lastedhm % 100) - (alwHH * 60 + alwMI)) / timeInterval);
                    blank -= col;
                    StringBuilder sb = new StringBuilder();
                    MakeScheduleField(sb, item[n].schedules[0], monthlyItem.user);
                    row.Add("<td rowspan=\"" + col.ToString() + "\">" + sb.ToString() + "</td>\r\n");
                    // Empty placeholders fill the slots covered by the first schedule's rowspan.
                    for (int i = 1; i < col; i++)
                    {
                        row.Add("");
                    }
                    for (int i = 1; i < item[n].schedules.Count; i++)
                    {
                        // Later schedules measure their gap from the previous end and round it up.
                        if ((col = (int)Math.Ceiling((double)((item[n].schedules[i].sthm / 100 * 60 + item[n].schedules[i].sthm % 100) - (lastedhm / 100 * 60 + lastedhm % 100)) / timeInterval)) > 0)
                        {
                            blank -= col;
                            for (int c = 0; c < col; c++)
                            {
                                row.Add("<td class=\"void\">&nbsp;</td>\r\n");
                            }
                        }
                        lastedhm = item[n].schedules[i].edhm;
                        col = (int)Math.Ceiling((double)((item[n].schedules[i].edhm / 100 * 60 + item[n].schedules[i].edhm % 100) - (item[n].schedules[i].sthm / 100 * 60 + item[n].schedules[i].sthm % 100)) / timeInterval);
                        blank -= col;
                        sb = new StringBuilder();
                        MakeScheduleField(sb, item[n].schedules[i], monthlyItem.user);
                        row.Add("<td rowspan=\"" + col.ToString() + "\">" + sb.ToString() + "</td>\r\n");
                        for (int j = 1; j < col; j++)
                        {
                            row.Add("");
                        }
                    }
                    if (blank > 0)
                    {
                        for (int i = 0; i < blank; i++)
                        {
                            row.Add("<td class=\"void\">&nbsp;</td>\r\n");
                        }
                    }
                    itemList.Add(row);
                }
            }
            // Days are emitted side by side in groups of colspan, with the same row-per-slot
            // layout as the parallel daily timeline.
            for (int c = 1; c < itemList.Count; c += colspan)
            {
                builder.Append("<tr>\r\n<td>&nbsp;</td>\r\n");
                for (int i = 0; i < colspan; i++)
                {
                    if (c + i >= itemList.Count) break;
                    builder.Append("<th class=\"tit\">" + itemList[c + i][0] + "</th>\r\n");
                }
                builder.Append("</tr>\r\n<tr>\r\n");
                for (int lx = 1; lx <= partime * 24; lx++)
                {
                    for (int i = 0; i < colspan; i++)
                    {
                        if (c + i >= itemList.Count) break;
                        if (i == 0) builder.Append(itemList[0][lx]);
                        builder.Append(itemList[c + i][lx]);
                    }
                    if (lx != partime * 24) builder.Append("</tr>\r\n<tr>\r\n");
                }
                builder.Append("</tr>\r\n");
            }
            return builder.ToString();
        }

        /// <summary>
        /// 月別HTML表作成
        /// </summary>
        /// <param name="monthlyItem">scheduleMonthly/Riyou/Staff書込み対象項目</param>
        /// <returns>HTML文字列</returns>
        public static String MakeMonthlyTableStr(MonthlyItem monthlyItem)
        {
            StringBuilder builder = new StringBuilder();
            CellItem[] item = monthlyItem.items;
            // The class names run from Sunday to Saturday, and n % 7 picks one. The cell array is
            // therefore laid out week by week, with index 0 in the Sunday column.
            string[] cellclass = { "sun", "mon", "tue", "wed", "thu", "fri", "sat" };
            // The holiday names are keyed by day number. A day that is missing from the map shows
            // no name.
            var day2holiday = CalendarService.GetHolidayNames(monthlyItem.year, monthlyItem.month);
            // The free-memo flag is read once and applies to every cell in the grid.
            bool displayFreeMemo = SkdBuilder.PrintSettings.DisplayFreeMemo;
            builder.Append("<tr>\r\n");
            for (int n = 0; n < item.Length; n++)
            {
                builder.Append("<td>");
                // Cells with day 0 get no day number paragraph but still get a td, so every week
                // row keeps seven cells.
                if (item[n].day != 0)
                {
                    // With holiday names enabled, the day number is left-aligned and a matching
                    // holiday name is added in smaller text. Otherwise only the day number
                    // appears, centred.
                    if (SkdBuilder.PrintSettings.DisplayHolidayName)
                    {
                        builder.AppendFormat("<p class=\"{0}\" style=\"margin-left:1px\">{1}", cellclass[n % 7], item[n].day);
                        if (day2holiday.ContainsKey(item[n].day))
                        {
                            builder.AppendFormat(" <span style=\"font-size:76.9%\">{0}</span>", day2holiday[item[n].day]);
                        }
                        builder.Append("</p>");
                    }
                    else
                    {
                        builder.AppendFormat("<p class=\"{0} aligncenter\">{1}</p>", cellclass[n % 7], item[n].day);
                    }
                }
                // Each schedule is appended as its own paragraph, with the month's owner passed
                // along for the companion helpers.
                foreach (var d in item[n].schedules)
                {
                    MakeScheduleField(builder, d, monthlyItem.user);
                }
                if (displayFreeMemo)
                {
                    foreach (var k in item[n].memos)
                    {
                        builder.Append("<p class=\"memo\">");
                        // Normalises CRLF, and then lone CR, to LF. Encoding before LF is replaced
                        // with <br> keeps the inserted tags from being escaped.
                        String s = k.TrimEnd().Replace("\r\n", "\n");
                        s = s.Replace('\r', '\n');
                        builder.Append(WebUtility.HtmlEncode(s).Replace("\n", "<br>"));
                        builder.Append("</p>");
                    }
                }
                builder.Append("</td>\r\n");
                // Closes the week row after every seventh cell except the last one. For 35 cells,
                // that gives breaks after cells 7, 14, 21 and 28.
                if ((n + 1) % 7 == 0 && n + 1 != item.Length) builder.Append("</tr>\r\n<tr>\r\n");
            }
            builder.Append("</tr>\r\n");
            return builder.ToString();
        }

        /// <summary>
        /// Appends one schedule entry to sb as a paragraph. The time range, travel time and colour
        /// go in the service-coloured span, followed by the duration, the service text, the names,
        /// the companion helpers and the memo lines. usr is the person whose page is being built,
        /// and when it is given, companion helpers other than that person are listed.
        /// </summary>
        public static void MakeScheduleField(StringBuilder sb, DayItem dayItem, UserBase usr = null)
        {
            bool viewtimeby_hhmm = SkdBuilder.PrintSettings.ViewTimeByHH;
            HlpViewType hvt = SkdBuilder.PrintSettings.HelperViewType;
            RiyViewType rvt = SkdBuilder.PrintSettings.RiyouViewType;
            sb.Append("<p class=\"sch\">");
            sb.Append("<span style=\"background:");
            sb.AppendFormat("#{0:X2}{1:X2}{2:X2}", dayItem.service.red, dayItem.service.green, dayItem.service.blue);
            sb.Append("\">");
            if (viewtimeby_hhmm)
            {
                // In 24-hour mode both ends are zero-padded and joined by a full-width tilde, so
                // 900 and 1030 give 09:00～10:30.
                sb.AppendFormat("{0:00}:{1:00}～{2:00}:{3:00}", dayItem.sthm / 100, dayItem.sthm % 100, dayItem.edhm / 100, dayItem.edhm % 100);
            }
            else
            {
                // In 12-hour mode the start always gets an AM or PM prefix. The end gets the PM
                // prefix only when the start was not already PM. So 1130-1330 reads
                // 午前11:30～午後01:30 and 1300-1500 reads 午後01:00～03:00. An end hour of 12 or less
                // gets no prefix, so 0900-1000 gives 午前09:00～10:00.
                if (dayItem.sthm / 100 > 12) sb.AppendFormat("午後{0:00}:{1:00}～", dayItem.sthm / 100 - 12, dayItem.sthm % 100);
                else sb.AppendFormat("午前{0:00}:{1:00}～", dayItem.sthm / 100, dayItem.sthm % 100);
                if (dayItem.edhm / 100 > 12)
                {
                    if (dayItem.sthm / 100 <= 12) sb.Append("午後");
                    sb.AppendFormat("{0:00}:{1:00}", dayItem.edhm / 100 - 12, dayItem.edhm % 100);
                }
                else sb.AppendFormat("{0:00}:{1:00}", dayItem.edhm / 100, dayItem.edhm % 100);
            }
            // In PSB mode, a positive travel time on a service whose IsJudo() returns true is
            // added in parentheses inside the coloured span, for example (0:30).
            if (PeldevexUtil.IsPsbMode() && dayItem.mvhm > 0 && dayItem.service.IsJudo())
            {
                sb.AppendFormat("({0}:{1:00})", dayItem.mvhm / 100, dayItem.mvhm % 100);
            }
            sb.Append("</span>");
            if (SkdBuilder.PrintSettings.DisplayServiceHours)
            {
                // The duration comes after a full-width space. For example, 1300 to 1445 gives 105
                // minutes, printed as 1:45.
                int totaltime = (dayItem.edhm / 100 * 60 + dayItem.edhm % 100) - (dayItem.sthm / 100 * 60 + dayItem.sthm % 100);
                sb.Append("\u3000").AppendFormat("{0}:{1:00}", totaltime / 60, totaltime % 60);
            }
            if (SkdBuilder.PrintSettings.DisplayServiceType)
            {
                // For the service text, PSB mode KG services use the cached text found by ksvcd,
                // the same rule as in the list tables.
                if (PeldevexUtil.IsPsbMode() && dayItem.service.code == "KG")
                {
                    var sk = PeldevexCache.GetServiceK(dayItem.ksvcd);
                    sb.Append("\u3000").Append(sk.txtS);
                }
                else
                {
                    sb.Append("\u3000").Append(dayItem.service.txtS);
                }
            }
            // num counts every assigned person, and it drives both the name display and the
            // companion check below.
            int num = dayItem.users.Count;
            if (num == 0)
            {
                sb.Append("（未設定）");
            }
            else if (!(SkdBuilder.PrintSettings.UnDisplayHelpers && dayItem.users.First().Key is Model.User.Helper))
            {
                // With exactly two people, or with DisplayAllHelpers on, every name is listed.
                // Otherwise only the first name is shown, followed by 他N人 when there are more. For
                // example, 4 people give the first name followed by 他3人, and 1 person gives the
                // name alone.
                if (num == 2 || SkdBuilder.PrintSettings.DisplayAllHelpers)
                {
                    foreach (KeyValuePair<UserBase, int> user in dayItem.users)
                    {
                        sb.Append(' ');
                        // Entries whose value is 0 are wrapped in parentheses. Helpers use
                        // HlpViewType, and users use the full name when IsSpScd() is true and
                        // RiyouViewType otherwise.
                        if (user.Value == 0) sb.Append('(');
                        if (user.Key is Model.User.Helper) sb.Append(WebUtility.HtmlEncode(((Model.User.Helper)user.Key).GetName(hvt)));
                        else
                        {
                            var riyou = (Model.User.Riyou)user.Key;
                            sb.Append(WebUtility.HtmlEncode(riyou.IsSpScd() ? riyou.GetName(RiyViewType.Fullname) : riyou.GetName(rvt)));
                        }
                        if (user.Value == 0) sb.Append(')');
                    }
                }
                else
                {
                    sb.Append(' ');
                    var user = dayItem.users.First();
                    if (user.Key is Model.User.Helper)
                    {
                        // In the single-name branch, only a helper gets the parentheses for a
                        // value of 0. A user is written without them.
                        if (user.Value == 0) sb.Append('(');
                        sb.Append(WebUtility.HtmlEncode(((Model.User.Helper)user.Key).GetName(hvt)));
                        if (user.Value == 0) sb.Append(')');
                    }
                    else
                    {
                        var riyou = (Model.User.Riyou)user.Key;
                        sb.Append(WebUtility.HtmlEncode(riyou.IsSpScd() ? riyou.GetName(RiyViewType.Fullname) : riyou.GetName(rvt)));
                    }
                    // The remaining count is num-1, so three people add 他2人 after the first name.
                    if (num > 1) sb.AppendFormat(" 他{0}人", num - 1);
                }
            }
            // Companion helpers are added only when DisplayDokoHelpers is on, exactly one person
            // is assigned, usr is given, and that person is a Riyou. usr itself is left out by id,
            // and entries whose value is 0 are wrapped in parentheses.
            if (SkdBuilder.PrintSettings.DisplayDokoHelpers && num == 1 && usr != null)
            {
                if (dayItem.users.First().Key is Model.User.Riyou)
                {
                    foreach (var giude in SkdUtil.GetDoukouHelper(dayItem.id))
                    {
                        if (usr.id != giude.Key.id)
                        {
                            sb.Append(' ');
                            if (giude.Value == 0) sb.Append('(');
                            sb.Append(WebUtility.HtmlEncode(giude.Key.GetName(hvt)));
                            if (giude.Value == 0) sb.Append(')');
                        }
                    }
                }
            }
            // The memo follows a line break and uses the same line-limit countdown as the list
            // tables. Here a limit of 0 still writes an empty span, whereas the list tables drop
            // the memo column.
            if (SkdBuilder.PrintSettings.DisplayBeforeMemo && !String.IsNullOrEmpty(dayItem.memo1))
            {
                int line = SkdBuilder.PrintSettings.BeforeMemoMaxLine;
                sb.Append("<br><span class=\"beforememo\">");
                using (StringReader sr = new StringReader(dayItem.memo1.TrimEnd()))
                {
                    string s;
                    while ((s = sr.ReadLine()) != null)
                    {
                        if ((line -= 1) < 0) break;
                        sb.Append(WebUtility.HtmlEncode(s)).Append("<br>");
                    }
                }
                sb.Append("</span>");
            }
            sb.Append("</p>");
        }

        /// <summary>
        /// サービス別集計時間作成
        /// </summary>
        /// <param name="monthlyItem">scheduleMonthly/Riyou/Staff書込み対象項目</param>
        /// <returns>HTML文字列</returns>
        public static String MakeMonthlyTotalStr(MonthlyItem monthlyItem)
        {
            StringBuilder builder = new StringBuilder();
            int totaltime = 0;
            int otherTime = 0;
            // haskis records that at least one facility service was counted in visits rather than
            // time, which adds a note after the total.
            bool haskis = false;
            // bSeparateOther is the inverse of DisplaySeparateOtherSum, so OT totals are merged
            // into one line when that setting is off.
            bool bSeparateOther = !SkdBuilder.PrintSettings.DisplaySeparateOtherSum;
            builder.Append("<p class=\"total\">");
            foreach (var total in monthlyItem.totals)
            {
                if (total.Value.visible)
                {
                    // Merged OT time goes into both otherTime and totaltime, so the grand total
                    // counts it once.
                    if (bSeparateOther && total.Key.service.code == "OT")
                    {
                        otherTime += total.Value.totaltime;
                        totaltime += total.Value.totaltime;
                    }
                    else
                    {
                        builder.Append("<span style=\"background:");
                        builder.AppendFormat("#{0:X2}{1:X2}{2:X2}",
                            total.Key.service.red, total.Key.service.green, total.Key.service.blue);
                        builder.Append("\">");
                        builder.Append(total.Value.name);
                        builder.Append("</span>\u3000");
                        // The exact type comparison means only a user of precisely the Riyou type
                        // takes the per-user branch. Any other type, including a subclass, takes
                        // the plain time branch.
                        if (monthlyItem.user.GetType() == typeof(Model.User.Riyou))
                        {
                            // A service with sisetsu 1 shows a visit count followed by 回 and the
                            // GetSikyukettei text. It is left out of totaltime, so the grand total
                            // covers only services that are measured in time.
                            if (total.Key.service.sisetsu == 1)
                            {
                                haskis = true;
                                builder.AppendFormat("{0}{1}回",
                                    total.Value.totalcount,
                                    SkdUtil.GetSikyukettei((Model.User.Riyou)monthlyItem.user, total.Key.service));
                            }
                            else
                            {
                                // Other services show H:MM followed by the GetSikyukettei text and
                                // are added to the grand total. For example, 150 minutes prints as
                                // 2:30.
                                builder.AppendFormat("{0}:{1:00}{2}",
                                    total.Value.totaltime / 60, total.Value.totaltime % 60,
                                    SkdUtil.GetSikyukettei((Model.User.Riyou)monthlyItem.user, total.Key.service));
                                totaltime += total.Value.totaltime;
                            }
                        }
                        else
                        {
                            // For anyone who is not a user, only the time is shown, and every
                            // visible total is added.
                            builder.AppendFormat("{0}:{1:00}", total.Value.totaltime / 60, total.Value.totaltime % 60);
                            totaltime += total.Value.totaltime;
                        }
                        builder.Append("\u3000");
                    }
                }
            }
            // The merged OT line is written after all the others, using the colour and text of the
            // cached OT service, and only when its time is nonzero.
            if (bSeparateOther && otherTime != 0)
            {
                var serviceOT = PeldevexCache.GetService("OT");

                builder.Append("<span style=\"background:");
                builder.AppendFormat("#{0:X2}{1:X2}{2:X2}",
                    serviceOT.red, serviceOT.green, serviceOT.blue);
                builder.Append("\">");
                builder.Append(serviceOT.txtS);
                builder.Append("</span>\u3000");
                builder.AppendFormat("{0}:{1:00}", otherTime / 60, otherTime % 60);
                builder.Append("\u3000");
            }
            // The grand total is printed as H:MM. When a facility service was counted in visits, a
            // note after the total marks that those services are excluded.
            builder.Append("トータル\u3000")
                .AppendFormat("{0}:{1:00}", totaltime / 60, totaltime % 60);
            if (haskis)
            {
                builder.Append(" 施設除く");
            }
            builder.Append("</p>");
            return builder.ToString();
        }
    }
}
