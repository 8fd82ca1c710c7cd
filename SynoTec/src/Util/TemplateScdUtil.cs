/*
 * Checks template schedules for time clashes and copies a month of templates into dated client
 * events. The IsBooking and GetBooking methods query tplscd for entries in the same sheet and day
 * cell whose time range overlaps a given one, by client or by helper, optionally using the range
 * from UserService.GetStEdWithInterScdMin. MonthCopyR and MonthCopyH load templates through
 * TemplateScdProvider and group them by cell. MonthCopy then maps each calendar day to its cell,
 * checks the service and bookings, and writes RiyouEvent rows unless it is only checking. Each
 * skipped template or dropped helper is reported back as a ListViewItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SynoTec.Model.User;
using SynoTec.Model.Care;
using SynoTec.Model.Schedule;
using SynoTec.Repository.Schedule;
using SynoTec.Services;

namespace SynoTec.Util
{
    public static class TemplateScdUtil
    {
        /// <summary>
        /// Returns true when any other template for client r in the same cell overlaps st–ed. scd
        /// is the template being edited and is excluded from the check; it is 0 when adding.
        /// </summary>
        public static bool IsBookingR(byte sheet, int r, byte dayOfWk, int st, int ed, string srv, int scd = 0)
        {
            var sql = new StringBuilder(160);

            sql.Append("SELECT id,sthm,edhm,riy,srv");
            sql.Append(" FROM ").Append("tplscd");
            // NOT (edhm<=st OR sthm>=ed) is a strict overlap test, so touching ranges such as
            // 900–1000 and 1000–1100 do not clash.
            sql.AppendFormat(" WHERE sheet={0} AND day_of_wk={1} AND riy={2} AND NOT (edhm<={3} OR sthm>={4})",
                sheet, dayOfWk, r, st, ed);
            using (var db = new PeldevexDbCore(PeldevexUtil.peldevex_config))
            using (var sdr = db.GetSqlReader(sql.ToString()))
            {
                while (sdr.Read())
                {
                    var id = sdr.GetInt32(0);//id
                    sdr.GetInt32(1);//sthm
                    sdr.GetInt32(2);//edhm
                    sdr.GetInt32(3);//riy
                    sdr.GetString(4);//srv
                    if (id != scd)
                        return true;// -> not add
                }
            }
            return false;
        }

        /// <summary>
        /// Same overlap test for helper h, through tplscdsub. With flg false the range checked is
        /// the one GetStEdWithInterScdMin returns for st–ed; with flg true the raw times are used.
        /// </summary>
        public static bool IsBookingH(byte sheet, int h, byte dayOfWk, int st, int ed, int scd = 0, bool flg = false)
        {
            StEd stEd;
            if (!flg)
                stEd = UserService.GetStEdWithInterScdMin(st, ed);
            else
                stEd = new StEd(st, ed);

            var sql = new StringBuilder(128);
            sql.Append("SELECT t.id,t.riy,t.sthm,t.edhm");
            sql.Append(" FROM ").Append("tplscd").Append(" t");
            sql.Append(" JOIN ").Append("tplscdsub").Append(" t2 ON t2.scd = t.id");
            sql.AppendFormat(" WHERE t.sheet={0} AND t.day_of_wk={1} AND t2.hlp={2} AND NOT (t.edhm<={3} OR t.sthm>={4})",
                sheet, dayOfWk, h, stEd.St, stEd.Ed);

            using (var db = new PeldevexDbCore(PeldevexUtil.peldevex_config))
            using (var sdr = db.GetSqlReader(sql.ToString()))
            {
                while (sdr.Read())
                {
                    var id = sdr.GetInt32(0); //id
                    sdr.GetInt32(1); //riy
                    sdr.GetInt32(2); //sthm
                    sdr.GetInt32(3); //edhm
                    if (id != scd)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Collects the helpers of every template in the same cell whose range overlaps the range
        /// from GetStEdWithInterScdMin. They are split into helpers that overlap templateScd's own
        /// times (bkhlps) and those that fall only in the extra range outside them (interbkhlps). A
        /// helper is added once per matching row, so duplicates are possible.
        /// </summary>
        public static void GetBookingH(TemplateScd templateScd, out int[] bkhlps, out int[] interbkhlps)
        {
            var bkhlpsList = new List<int>();
            var interbkhlpsList = new List<int>();

            var se = UserService.GetStEdWithInterScdMin(templateScd.sthm, templateScd.edhm);

            var sql = new StringBuilder(160);
            sql.Append("SELECT t.sthm,t.edhm,t.riy,t2.hlp");
            sql.Append(" FROM ").Append("tplscd").Append(" t");
            sql.Append(" JOIN ").Append("tplscdsub").Append(" t2 ON t2.scd = t.id");
            sql.AppendFormat(
                " WHERE t.sheet={0} AND t.day_of_wk={1} AND NOT (t.edhm <= {2} OR t.sthm >= {3})",
                templateScd.sheet, templateScd.dayOfWk, se.St, se.Ed);
            using (var db = new PeldevexDbCore(PeldevexUtil.peldevex_config))
            using (var sdr = db.GetSqlReader(sql.ToString()))
            {
                while (sdr.Read())
                {
                    var sthm = sdr.GetInt32(0);
                    var edhm = sdr.GetInt32(1);

                    // A row counts as outside-only when it ends at or before templateScd starts
                    // but not before se.St, or starts at or after templateScd ends but not after
                    // se.Ed. Every other row overlaps the real times.
                    if (templateScd.sthm >= edhm && edhm >= se.St || templateScd.edhm <= sthm && sthm <= se.Ed)
                        interbkhlpsList.Add(sdr.GetInt32(3));
                    else
                        bkhlpsList.Add(sdr.GetInt32(3));
                }
            }

            bkhlps = bkhlpsList.ToArray();
            interbkhlps = interbkhlpsList.ToArray();
        }

        /// <summary>
        /// Returns full templates assigned to helper h that overlap the GetStEdWithInterScdMin
        /// range for st–ed in the cell, excluding template scd. Despite its name, flg holds that
        /// range.
        /// </summary>
        public static TemplateScd[] GetBookingTemplateScds(byte sheet, int h, byte dayOfWk, int st, int ed, int scd)
        {
            var flg = UserService.GetStEdWithInterScdMin(st, ed);

            var sql = new StringBuilder(160);
            sql.Append("SELECT t.").Append(string.Join(",t.", TemplateScdRepository.TableColumns));
            sql.Append(" FROM ").Append("tplscd").Append(" t");
            sql.Append(" JOIN ").Append("tplscdsub").Append(" t2 ON t2.scd = t.id");
            sql.AppendFormat(
                " WHERE t.sheet={0} AND t.day_of_wk={1} AND t2.hlp={2} AND NOT (t.edhm<={3} OR t.sthm>={4}) AND t.id<>{5}",
                sheet, dayOfWk, h, flg.St, flg.Ed, scd);
            using (var templateScdRepos = new TemplateScdRepository())
                return templateScdRepos.FindAll(sql.ToString());
        }

        /// <summary>
        /// Fills the list box with one line per assigned helper, suspending redraw between
        /// BeginUpdate and EndUpdate. Helpers found in interbkhlps get a trailing *, and any seiq
        /// other than 1 is shown in parentheses.
        /// </summary>
        public static void SetHlpList(ListBox listHlp, IList<TemplateScdSub> dkhlps, int[] interbkhlps)
        {
            listHlp.BeginUpdate();
            listHlp.Items.Clear();
            foreach (var scdsub in dkhlps)
            {
                var hlpName = PeldevexCache.GetHelperByID(scdsub.hlp).GetName();
                if (interbkhlps.Where(bk => bk == scdsub.hlp).Any())
                    hlpName += "*";

                if (scdsub.seiq == 1)
                    listHlp.Items.Add(hlpName);
                else
                    listHlp.Items.Add($"({hlpName})");
            }
            listHlp.EndUpdate();
        }
        
        /// <summary>
        /// Copies every template of client riy on the sheet into year y, month m. With onlychk set,
        /// the result is only a report.
        /// </summary>
        public static ListViewItem[] MonthCopyR(byte sheet, int y, int m, int riy, bool onlychk = false)
        {
            var templateScds =
                TemplateScdProvider.GetMthTplScdByR(sheet, riy)
                    .GroupBy(n => n.dayOfWk)
                    .ToDictionary(n => n.Key,n=>n.ToList());

            return MonthCopy(y, m, templateScds, onlychk);
        }

        /// <summary>
        /// Works like MonthCopyR for helper hlp, but templates whose id is in skips are left out.
        /// The second tuple item lists the distinct ids of all templates found, skipped ones
        /// included.
        /// </summary>
        public static Tuple<ListViewItem[], IEnumerable<int>> MonthCopyH(byte sheet, int y, int m, int hlp, bool onlychk, IEnumerable<int> skips)
        {
            var scds = TemplateScdProvider.GetMthTplScdByH(sheet, hlp);
            var templateScds =
                scds.Where(n => !(skips.Contains(n.id)))
                    .GroupBy(n => n.dayOfWk)
                    .ToDictionary(n => n.Key, n => n.ToList());

            return Tuple.Create(MonthCopy(y, m, templateScds, onlychk), scds.Select(n => n.id).Distinct());
        }

        /// <summary>
        /// Returns one ListViewItem per skipped template or dropped helper, with a code in the
        /// first column: N for an unregistered service, E for an expired or too-long service, C for
        /// a clash. Successful additions add no item.
        /// </summary>
        private static ListViewItem[] MonthCopy(int y, int m, Dictionary<byte, List<TemplateScd>> templateScds, bool onlychk)
        {
            var list = new List<ListViewItem>();

            int lastDay = DateTime.DaysInMonth(y, m);
            var dt = new DateTime(y, m, 1);
            int sDay = (int)dt.DayOfWeek;
            // blanks[i] is true when weekday i falls on or after the weekday of the 1st, that is,
            // when its first occurrence lies in the first calendar row.
            var blanks = new bool[7];

            for (int i = 0; i < 7; i++)
            {
                if (i < sDay) blanks[i] = false;
                else blanks[i] = true;
            }
            
            // Today as a yyyymmdd integer, passed to SpecialAdd with each new event.
            var toDay = DateTime.Today;
            var toDayLong = toDay.Year * 10000 + toDay.Month * 100 + toDay.Day;

            var repo = new RiyouEventRepository();

            for (int sheetDay = 1, dayOfWk = sDay; sheetDay <= lastDay; sheetDay++, dayOfWk++)
            {
                // Maps the day to cell (n-1)*7 + weekday, where n counts occurrences of that
                // weekday in the month. For a month starting on Wednesday (sDay 3), the 1st gives
                // cell 3. Sunday the 5th gives dayOfWk 7, and blanks[0] is false, so it maps to
                // cell 0, the first Sunday. Sunday the 12th gives 14-7 = 7, the second Sunday.
                var applyDowk = (byte)(blanks[dayOfWk % 7] ? dayOfWk : (dayOfWk - 7));

                if (!templateScds.ContainsKey(applyDowk)) continue;

                // ymd is a yyyymmdd integer, so it compares directly with edymd.
                var ymd = (y * 10000 + m * 100 + sheetDay);
                foreach (var ts in templateScds[applyDowk])
                {
                    var riyou = PeldevexCache.GetRiyouByID(ts.riy);
                    // "OT" entries skip the service registration, expiry and length checks.
                    if (ts.srv != "OT")
                    {
                        // Length in minutes from HHMM values: 930 to 1045 gives 645 - 570 = 75.
                        var span = ts.edhm / 100 * 60 + ts.edhm % 100 - (ts.sthm / 100 * 60 + ts.sthm % 100);

                        RiyouService riyService = PeldevexCache.GetRiyouService(ts.riy, ts.srv);
                        if (riyService == null)
                        {
                            list.Add(new ListViewItem(new[] { "N", riyou.GetName(), $"{ymd} {PeldevexCache.GetService(ts.srv).txtS} 未登録のサービスのためスキップしました" }));
                            continue;
                        }
                        else if (riyService.edymd < ymd)
                        {
                            list.Add(new ListViewItem(new[] { "E", riyou.GetName(), $"{ymd} {PeldevexCache.GetService(ts.srv).txtS} 期限切れサービスのためスキップしました" }));
                            continue;
                        }
                        else if (riyService.onemax > 0 && span > riyService.onemax)
                        {
                            list.Add(new ListViewItem(new[] { "E", riyou.GetName(), $"{ymd} {PeldevexCache.GetService(ts.srv).txtS} 最大時間超えサービスのためスキップしました" }));
                            continue;
                        }
                    }

                    // The client clash check runs only when EnableRiyBk is set; a clash skips the
                    // whole template.
                    if (PeldevexUtil.peldevex_config2.EnableRiyBk && UserService.IsBookingR(ts.riy, ymd, ts.sthm, ts.edhm, ts.srv))
                    {
                        list.Add(new ListViewItem(new[] { "C", riyou.GetName(), $"{ymd} {PeldevexCache.GetService(ts.srv).txtS} 前後のサービスに重なるためスキップしました" }));
                    }
                    else
                    {
                        var scd = new RiyouEvent();
                        scd.ymd = ymd;
                        scd.riy = ts.riy;
                        scd.srv = ts.srv;
                        scd.sthm = ts.sthm;
                        scd.edhm = ts.edhm;
                        scd.mvhm = ts.mvhm;
                        // ksthm and kedhm start equal to the planned times.
                        scd.ksthm = ts.sthm;
                        scd.kedhm = ts.edhm;
                        if (PeldevexUtil.peldevex_config2.CopyWithMemo1)
                            scd.memo1 = ts.memo;
                        scd.ninzu = ts.ninzu;

                        // Each helper is checked for a clash on that date with the raw times.
                        // Clashing helpers are dropped and reported, but the event is still
                        // created, even with no helpers left.
                        var attends = new List<AttendHelper>(ts.scdsub.Length);
                        for (int i1 = 0; i1 < ts.scdsub.Length; i1++)
                        {
                            if (!UserService.IsBookingH(ts.scdsub[i1].hlp, scd.ymd, scd.sthm, scd.edhm, 0, 0, true))
                            {
                                attends.Add(new AttendHelper
                                {
                                    hlp = ts.scdsub[i1].hlp,
                                    seiq = ts.scdsub[i1].seiq,
                                });
                            }
                            else
                            {
                                var hl = PeldevexCache.GetHelperByID(ts.scdsub[i1].hlp);
                                list.Add(new ListViewItem(new[] { "C", riyou.GetName(), $"{ymd} {hl.GetName()} ダブルブッキングのためはずしました" }));
                            }
                        }
                        scd.attend = attends.ToArray();

                        // With onlychk set, nothing is written and the list serves as a dry-run
                        // report.
                        if (!onlychk)
                        {
                            repo.SpecialAdd(scd, toDayLong);
                            HistoryLogSvc.HistoryLog(HistoryLogType.SkdAdd, scd, scd.attend);
                        }
                    }
                }
            }

            return list.ToArray();
        }
    }

    /// <summary>
    /// Holds a start and end time as HHMM integers; the values are compared directly with the sthm
    /// and edhm columns.
    /// </summary>
    public class StEd
    {
        public int St;
        public int Ed;

        public StEd(int st, int ed)
        {
            St = st;
            Ed = ed;
        }
    }
}
