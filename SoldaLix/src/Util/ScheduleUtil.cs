/*
 * Builds per-user monthly schedule grids from the database and splits them into Sunday-first
 * calendar weeks. GetWeeklyList drives the work: GetRiyousSchedule reads the month's rows as
 * column-name dictionaries, and GetMonthlyList groups them into one ExcelMonthlyItem per user with
 * one cell per day, using MakeMonthlyItem and SetSS. GetWeeklyList then slices each user's cells
 * into weeks, optionally folds a sixth week into the first, and works out how many rows each
 * service needs in each week. The monthly and weekly structures share the same cell and DayItem
 * objects, so changing one changes the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SynoTec;
using SynoTec.Model.Care;
using SynoTec.Model.User;
using SynoTec.Util;

namespace SoldaLix.Util
{
    static class ScheduleUtil
    {
        public static List<ExcelWeeklyItem> GetWeeklyList (int year, int month, bool enShort)
        {
            int i, j;
            int days;
            int weeks;
            int weekday;
            int startday;
            int endday;
            List<Dictionary<string, string>> list;
            List<ExcelMonthlyItem> monthly;
            ExcelWeeklyItem weekly;
            List<ExcelWeeklyItem> ret;
            List<ExcelWeekItem> weekitems;
            List<ExcelCellItem> cellitems;
            ExcelWeekItem weekitem;

            days = DateTime.DaysInMonth(year, month);
            weekday = (int)(new DateTime(year, month, 1)).DayOfWeek;
            // weekday counts the blank cells before day 1, with Sunday as 0, and adding 6 rounds
            // up: 31 days starting on a Saturday give (31 + 6 + 6) / 7 = 6 weeks, and 28 days
            // starting on a Sunday give 34 / 7 = 4.
            weeks = (days + weekday + 6) / 7;

            ret = new List<ExcelWeeklyItem>();
            list = ScheduleUtil.GetRiyousSchedule(year, month);
            monthly = GetMonthlyList(list);
            foreach (ExcelMonthlyItem item in monthly)
            {
                weekitems = new List<ExcelWeekItem>();
                for (i = 0; i < weeks; i++)
                {
                    // Week i holds days startday + 1 through endday; with weekday 3, week 0 covers
                    // days 1 to 4 and week 1 covers days 5 to 11.
                    startday = i * 7 - weekday;
                    endday = (i + 1) * 7 - weekday;

                    cellitems = new List<ExcelCellItem>();
                    // Only the first week is padded, with cells whose day stays 0, so the first
                    // week always has seven cells while the last may have fewer.
                    if (i == 0 && weekday > 0)
                    {
                        for (j = 0; j < weekday; j++)
                        {
                            cellitems.Add(new ExcelCellItem()
                                              {
                                                  schedules = new List<DayItem>(),
                                                  ss = new List<ExcelDayItem>()
                                              });
                        }
                    }
                    // Breaking once a day passes endday relies on the cells being in ascending day
                    // order, as MakeMonthlyItem creates them.
                    foreach (ExcelCellItem cell in item.items)
                    {
                        if (cell.day <= startday)
                        {
                            continue;
                        }
                        if (cell.day > endday)
                        {
                            break;
                        }
                        cellitems.Add(cell);
                    }

                    weekitem = new ExcelWeekItem();
                    weekitem.week = i;
                    weekitem.items = cellitems.ToArray();
                    weekitems.Add(weekitem);
                }
                weekly = new ExcelWeeklyItem();
                weekly.year = item.year;
                weekly.month = item.month;
                weekly.user = item.user;
                weekly.items = weekitems.ToArray();
                ret.Add(weekly);
            }

            // 6週目がある場合は、6週目の日を1週目の空き枠に移して
            // 6週目は消す
            if (enShort && weeks == 6)
            {
                foreach (ExcelWeeklyItem wk in ret)
                {
                    // The sixth week's cells start at index 0, and the first week's cells at those
                    // indices are padding: for 31 days starting on a Saturday, days 30 and 31
                    // replace the blank Sunday and Monday of week 0, whose array is changed in
                    // place.
                    for (i = 0; i < wk.items[5].items.Length; i++)
                    {
                        if (wk.items[5].items[i].day != 0)
                        {
                            wk.items[0].items[i] = wk.items[5].items[i];
                        }
                    }
                    // Filtering on the week field rather than the index removes only the sixth
                    // week and leaves the rest numbered 0 to 4.
                    wk.items = wk.items.Where(n => n.week != 5).ToArray();
                }
            }

            foreach (ExcelWeeklyItem tmp1 in ret)
            {
                foreach (ExcelWeekItem tmp2 in tmp1.items)
                {
                    int rows = 0;
                    List<SvcNum> serv;

                    foreach (ExcelCellItem day in tmp2.items)
                    {
                        if (rows < day.schedules.Count)
                        {
                            rows = day.schedules.Count;
                        }
                    }

                    serv = new List<SvcNum>();
                    if (rows > 0)
                    {
                        // For each service code, num becomes the most entries that service has on
                        // any single day of the week, and ord its earliest group start time.
                        foreach (ExcelCellItem cell in tmp2.items)
                        {
                            foreach (ExcelDayItem ss in cell.ss)
                            {
                                bool bFind = false;
                                foreach (SvcNum sn in serv)
                                {
                                    if (sn.svc.code == ss.key.code)
                                    {
                                        if (sn.num < ss.values.Count)
                                        {
                                            sn.num = ss.values.Count;
                                        }
                                        if (sn.ord > ss.sthm)
                                        {
                                            sn.ord = ss.sthm;
                                        }
                                        bFind = true;
                                        break;
                                    }
                                }
                                if (!bFind)
                                {
                                    serv.Add(new SvcNum
                                                 {
                                                     svc = ss.key,
                                                     num = ss.values.Count,
                                                     ord = ss.sthm
                                                 });
                                }
                            }
                        }

                        // The week's row count is the sum of these maxima: if Monday has two
                        // entries of service A and Tuesday has one of A and one of B, A needs 2
                        // rows and B needs 1, giving 3.
                        rows = 0;
                        foreach (SvcNum sn in serv)
                        {
                            rows += sn.num;
                        }
                    }

                    tmp2.row = rows;
                    // Services are ordered by earliest start time; a week with no schedules gets
                    // row 0 and an empty array.
                    tmp2.sn = serv.OrderBy(n => n.ord).ToArray();
                }
            }

            return ret;
        }

        private static List<Dictionary<string, string>> GetRiyousSchedule (int year, int month)
        {
            // Gives a yyyymm number, with months below 10 zero-padded by the multiplication, so
            // the LIKE prefix matches every ymd stored as yyyymmdd within that month.
            int ym = year * 100 + month;
            var schedules = new List<Dictionary<string, string>>();
            Dictionary<string, string> dict;
            var sb = new StringBuilder(160);
            sb.Append("SELECT t1.riy");
            sb.Append(", t1.id");
            sb.Append(", t1.ymd");
            sb.Append(", t1.srv");
            sb.Append(", t1.sthm");
            sb.Append(", t1.edhm");
            sb.Append(", t1.memo1");
            sb.Append(", t2.hlp");
            sb.Append(", t2.seiq");
            sb.Append(" FROM scd t1");
            sb.Append(" LEFT OUTER JOIN scdsub t2 ON t1.id=t2.scd");
            sb.Append(" LEFT OUTER JOIN helper t3 ON t2.hlp=t3.id");
            sb.AppendFormat(" WHERE t1.ymd LIKE '{0}%'", ym);
            // Ordering by riy is required because GetMonthlyList starts a new user group whenever
            // riy changes; the left join yields one row per scdsub entry, or one row with null
            // helper columns when there is none.
            sb.Append(" ORDER BY t1.riy, t1.sthm, t1.edhm, t2.seiq DESC, t3.kana");

            var db = new PeldevexDbCore(PeldevexUtil.peldevex_config);
            PeldevexDbCoreReader reader = db.GetSqlReader(sb.ToString());
            while (reader.Read())
            {
                // Rows of users whose IsSpScd returns true are dropped before conversion.
                if (PeldevexCache.GetRiyouByID(reader.GetInt32(0)).IsSpScd ())
                {
                    continue;
                }
                dict = new Dictionary<string, string>();
                for (int i = 0; i < reader.FieldCount; ++i)
                {
                    if (reader.IsDBNull(i))
                    {
                        dict[reader.GetName(i)] = null;
                    }
                    else
                    {
                        dict[reader.GetName(i)] = reader.GetValue(i).ToString();
                    }
                }
                schedules.Add(dict);
            }
            reader.Close();
            db.Close();
            return schedules;
        }

        private static List<ExcelMonthlyItem> GetMonthlyList(List<Dictionary<string, string>> list)
        {
            int server = -1;
            int schid;
            int ymd;
            int sthm;
            int edhm;
            Service service;
            Riyou user;
            int helper = -1;
            int seiq = -1;
            int id = -1;
            var itemlist = new List<ExcelMonthlyItem>();
            ExcelMonthlyItem item = null;

            foreach (var dict in list)
            {
                id = int.Parse(dict["riy"]);
                schid = int.Parse(dict["id"]);
                ymd = int.Parse(dict["ymd"]);
                sthm = int.Parse(dict["sthm"]);
                edhm = int.Parse(dict["edhm"]);
                service = PeldevexCache.GetService(dict["srv"]);
                user = PeldevexCache.GetRiyouByID(id);
                // helper and seiq keep the previous row's values when hlp is null, but they are
                // read only when hlp is not null.
                if (dict["hlp"] != null)
                {
                    helper = int.Parse(dict["hlp"]);
                    seiq = int.Parse(dict["seiq"]);
                }
                // A new group starts when riy changes and the finished group is stored; the last
                // group is stored after the loop.
                if (id != server)
                {
                    if (item != null)
                    {
                        itemlist.Add(item);
                    }
                    server = id;
                    item = ScheduleUtil.MakeMonthlyItem(ymd);
                    item.user = user;
                }

                // 時刻とサービスが同じならば同じ予定と見なす
                bool bSameScd = false;
                // The last two digits of ymd pick the cell, so day 15 maps to index 14.
                ExcelCellItem cell = item.items[ymd % 100 - 1];
                if (dict["hlp"] != null)
                {
                    // For rows with a helper, an existing DayItem with equal start, end and
                    // service code absorbs the row even if its schedule id differs, and the helper
                    // is added to its users map with its seiq.
                    foreach (DayItem day in cell.schedules)
                    {
                        if (day.sthm == sthm && day.edhm == edhm && day.service.code == service.code)
                        {
                            bSameScd = true;
                            day.users[PeldevexCache.GetHelperByID(helper)] = seiq;
                            break;
                        }
                    }
                }
                if (!bSameScd)
                {
                    DayItem dayitem = new DayItem();
                    dayitem.id = schid;
                    dayitem.sthm = sthm;
                    dayitem.edhm = edhm;
                    dayitem.memo1 = dict["memo1"];
                    dayitem.service = service;
                    dayitem.users = new Dictionary<UserBase, int>();
                    if (dict["hlp"] != null)
                    {
                        dayitem.users[PeldevexCache.GetHelperByID(helper)] = seiq;
                    }

                    cell.schedules.Add(dayitem);

                    // The same DayItem goes into both the day's flat list and its per-service
                    // group.
                    SetSS(cell, dayitem, service);
                }
            }
            if (item != null)
            {
                itemlist.Add(item);
            }
            return itemlist;
        }

        private static ExcelMonthlyItem MakeMonthlyItem(int ymd)
        {
            int i;

            // For a yyyymmdd value, the remainder after removing the year is mmdd, and dividing by
            // 100 drops the day, so 0415 gives month 4.
            int year = ymd / 10000;
            int month = (ymd - (year * 10000)) / 100;
            int days = DateTime.DaysInMonth(year, month);

            var e = new ExcelMonthlyItem();
            e.year = year;
            e.month = month;
            e.items = new ExcelCellItem[days];
            // Creates one empty cell per day, numbered 1 through days in ascending order; the week
            // slicing in GetWeeklyList depends on this order.
            for (i = 0; i < days; i++)
            {
                ExcelCellItem cell = new ExcelCellItem();
                cell.day = i + 1;
                cell.schedules = new List<DayItem>();
                cell.ss = new List<ExcelDayItem>();
                e.items[i] = cell;
            }
            return e;
        }

        private static void SetSS(ExcelCellItem cell, DayItem item, Service key)
        {
            // Groups a day's schedules by service code; the first item of each group sets its
            // sthm, which is the group's earliest start because the rows arrive ordered by start
            // time.
            foreach (ExcelDayItem d in cell.ss)
            {
                if (d.key.code == key.code)
                {
                    d.values.Add(item);
                    return;
                }
            }
            var values = new List<DayItem>();
            values.Add(item);
            cell.ss.Add(new ExcelDayItem { key = key, values = values, sthm = item.sthm });
        }
    }

    /// <summary>
    /// Holds one service's row need for a week: num is its largest per-day entry count and ord its
    /// earliest start time, used for sorting.
    /// </summary>
    internal class SvcNum
    {
        public Service svc;
        public int num;
        public int ord;
    }

    internal class ExcelDayItem
    {
        public int sthm;
        public Service key;
        public List<DayItem> values;
    }

    /// <summary>
    /// day stays 0 for the padding cells placed before the first of the month.
    /// </summary>
    internal class ExcelCellItem
    {
        public int day;
        public List<DayItem> schedules;
        public List<ExcelDayItem> ss;
    }

    /// <summary>
    /// row is the number of rows the week needs, which is the sum of the num values in sn.
    /// </summary>
    internal class ExcelWeekItem
    {
        public int week;
        public int row;
        public SvcNum[] sn;
        public ExcelCellItem[] items;
    }

    internal class ExcelWeeklyItem
    {
        public int year;
        public int month;
        public Riyou user;
        public ExcelWeekItem[] items;
    }

    internal class ExcelMonthlyItem
    {
        public int year;
        public int month;
        public Riyou user;
        public ExcelCellItem[] items;
    }
}
