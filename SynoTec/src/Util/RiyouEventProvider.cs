/*
 * Loads schedule events by day or by month, optionally filtered by riyou or helper, plus free
 * memos, by building SQL text over scd, scdsub, helper and freememo. Queries that select
 * RiyouEventRepository.TableColumns are run through the repository. Queries that select the fixed
 * eleven columns of scd joined with scdsub go through SetDataCore. SetDataCore folds consecutive
 * rows that share a scd id into one RiyouEvent carrying its AttendHelper array. Arguments are
 * formatted straight into the SQL text; only the memo type has its quotes doubled. Month filters
 * compare ymd against ym followed by 01 and by 31.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SynoTec.Model.Schedule;
using SynoTec.Repository.Schedule;
using SynoTec.Repository.User;

namespace SynoTec.Util
{
    public class RiyouEventProvider
    {
        public static FreeMemo[] GetFreeMemos(char type, int hrid, int ym)
        {
            var builder = new StringBuilder(128);
            builder.Append("SELECT ").Append(string.Join(",", FreeMemoRepository.TableColumns));
            builder.Append(" FROM ").Append("freememo");
            // ymc is bounded as text from ym followed by 00 to ym followed by 99, so any two-digit
            // suffix is included. Example: ym 123456 matches '12345600' through '12345699'.
            builder.AppendFormat(" WHERE type='{0}' AND hrid={1} AND ymc BETWEEN '{2}00' AND '{2}99'", type.ToString().Replace("'", "''"), hrid, ym);
            using (var rep = new FreeMemoRepository())
            {
                return rep.FindAll(builder.ToString());
            }
        }

        /// <summary>
        /// Returns up to lim events of this riy that come strictly before the given day and start
        /// time, newest first. On the same ymd, only events whose sthm is below the given one
        /// count.
        /// </summary>
        public static RiyouEvent[] GetPrevRiyouEvents(int riy, int ymd, int sthm, int lim = 3)
        {
            var builder = new StringBuilder(128);
            builder.Append("SELECT ").Append(string.Join(",", RiyouEventRepository.TableColumns));
            builder.Append(" FROM ").Append("scd");
            builder.AppendFormat(" WHERE riy={0} AND (ymd<{1} OR (ymd={1} AND sthm<{2})) ORDER BY ymd DESC,sthm DESC LIMIT {3}",
                riy, ymd, sthm, lim);
            using (var rep = new RiyouEventRepository())
            {
                return rep.FindAll(builder.ToString());
            }
        }

        /// <summary>
        /// UNION ALL combines two sets: events with no scdsub row, and events with ninzu 2 that
        /// have fewer than two scdsub rows. The second set uses an inner join, so those events have
        /// exactly one row. The final ORDER BY sorts the combined result by sthm.
        /// </summary>
        public static RiyouEvent[] GetDayNotSetRiyouEvents(int ymd)
        {
            var builder = new StringBuilder(160);
            builder.Append("SELECT t.").Append(string.Join(",t.", RiyouEventRepository.TableColumns));
            builder.Append(" FROM ").Append("scd").Append(" t");
            builder.Append(" LEFT JOIN ").Append("scdsub").Append(" t2 ON t2.scd=t.id");
            builder.AppendFormat(" WHERE t.ymd={0} AND t2.scd IS NULL", ymd);
            builder.Append(" UNION ALL ");
            builder.Append("SELECT t.").Append(string.Join(",t.", RiyouEventRepository.TableColumns));
            builder.Append(" FROM ").Append("scd").Append(" t");
            builder.Append(" JOIN ").Append("scdsub").Append(" t2 ON t2.scd=t.id");
            builder.AppendFormat(" WHERE t.ymd={0} AND t.ninzu=2", ymd);
            builder.Append(" GROUP BY t2.scd HAVING COUNT(t2.scd) < 2");
            builder.Append(" ORDER BY sthm");
            using (var rep = new RiyouEventRepository())
            {
                return rep.FindAll(builder.ToString());
            }
        }

        public static RiyouEvent[] GetMthNotSetRiyouEvents(int ym)
        {
            var builder = new StringBuilder(160);
            // SetDataCore reads these eleven columns by position, so their order must not change.
            builder.Append("SELECT t.id,t.ymd,t.riy,t.srv,t.sthm,t.edhm,t.mvhm,t.memo1,t2.id,t2.hlp,t2.seiq");
            builder.Append(" FROM ").Append("scd").Append(" t");
            builder.Append(" LEFT JOIN ").Append("scdsub").Append(" t2 ON t.id=t2.scd");
            // The t2 columns are NULL in the LEFT JOIN half, so those events come back with an
            // empty attend array.
            builder.AppendFormat(" WHERE t.ymd BETWEEN '{0}01' AND '{0}31' AND t2.scd IS NULL", ym);
            builder.Append(" UNION ALL ");
            builder.Append("SELECT t.id,t.ymd,t.riy,t.srv,t.sthm,t.edhm,t.mvhm,t.memo1,t2.id,t2.hlp,t2.seiq");
            builder.Append(" FROM ").Append("scd").Append(" t");
            builder.Append(" JOIN ").Append("scdsub").Append(" t2 ON t.id=t2.scd");
            builder.AppendFormat(" WHERE t.ymd BETWEEN '{0}01' AND '{0}31' AND t.ninzu=2", ym);
            // Grouping leaves one row per event in this half, so each of these events carries its
            // single attendant.
            builder.Append(" GROUP BY t2.scd HAVING COUNT(t2.scd) < 2");
            builder.Append(" ORDER BY ymd, sthm");
            return SetDataCore(builder.ToString());
        }

        public static RiyouEvent[] GetDayRiyouEventsByO(int ymd, int oth)
        {
            var builder = new StringBuilder(160);
            builder.Append("SELECT t.id, t.ymd, t.riy, t.srv, t.sthm, t.edhm, t.mvhm, t.memo1, t2.id, t2.hlp, t2.seiq");
            builder.Append(" FROM ").Append("scd").Append(" t");
            builder.Append(" JOIN ").Append("scdsub").Append(" t2 ON t2.scd = t.id");
            // oth is compared with the riy column. The inner join drops events without any scdsub
            // row, and rows are ordered by sthm only.
            builder.AppendFormat(" WHERE ymd={0} AND riy={1} ORDER BY sthm", ymd, oth);
            return SetDataCore(builder.ToString());
        }

        public static RiyouEvent[] GetDayRiyouEventsByR(int ymd, int riy)
        {
            var builder = new StringBuilder(160);
            builder.Append("SELECT ").Append(string.Join(",", RiyouEventRepository.TableColumns));
            builder.Append(" FROM ").Append("scd");
            // There is no join, so each scd row appears once. Ties on sthm are broken by edhm.
            builder.AppendFormat(" WHERE ymd={0} AND riy={1} ORDER BY sthm, edhm", ymd, riy);
            using (var rep = new RiyouEventRepository())
            {
                return rep.FindAll(builder.ToString());
            }
        }

        public static RiyouEvent[] GetDayRiyouEventsByH(int ymd, int hlp)
        {
            var builder = new StringBuilder(160);
            builder.Append("SELECT t.").Append(string.Join(",t.", RiyouEventRepository.TableColumns));
            builder.Append(" FROM ").Append("scd").Append(" t");
            builder.Append(" JOIN ").Append("scdsub").Append(" t2 ON t2.scd = t.id");
            // Returns only events that have a scdsub row for this helper, sorted by start time.
            builder.AppendFormat(" WHERE t.ymd={0} AND t2.hlp={1} ORDER BY t.sthm", ymd, hlp);
            using (var rep = new RiyouEventRepository())
            {
                return rep.FindAll(builder.ToString());
            }
        }

        public static RiyouEvent[] GetDayRiyouEvents(int ymd)
        {
            var builder = new StringBuilder(128);
            builder.Append("SELECT t.id, t.ymd, t.riy, t.srv, t.sthm, t.edhm, t.mvhm, t.memo1, t2.id, t2.hlp, t2.seiq");
            builder.Append(" FROM ").Append("scd").Append(" t");
            builder.Append(" JOIN ").Append("scdsub").Append(" t2 ON t2.scd = t.id");
            builder.Append(" JOIN ").Append("helper").Append(" t3 ON t3.id = t2.hlp");
            // Sorting by helper kana and id groups each helper's events together. If other rows
            // fall between the two rows of a two-helper event, SetDataCore builds two RiyouEvent
            // objects for it, each with one attendant.
            builder.AppendFormat(" WHERE t.ymd={0} ORDER BY t3.kana, t3.id, t.sthm", ymd);
            return SetDataCore(builder.ToString());
        }

        public static RiyouEvent[] GetDayRiyouEventsA(int ymd)
        {
            var builder = new StringBuilder(128);
            builder.Append("SELECT t.id, t.ymd, t.riy, t.srv, t.sthm, t.edhm, t.mvhm, t.memo1, t2.id, t2.hlp, t2.seiq");
            builder.Append(" FROM ").Append("scd").Append(" t");
            builder.Append(" JOIN ").Append("scdsub").Append(" t2 ON t2.scd = t.id");
            builder.Append(" JOIN ").Append("helper").Append(" t3 ON t3.id = t2.hlp");
            // Ordering by sthm and then id keeps all rows of an event adjacent, so each event is
            // built once with all its attendants; within an event, attendants follow helper kana.
            builder.AppendFormat(" WHERE t.ymd={0} ORDER BY t.sthm, t.id, t3.kana", ymd);
            return SetDataCore(builder.ToString());
        }

        public static RiyouEvent[] GetMthRiyouEventsByR(int ym, int riy)
        {
            var builder = new StringBuilder(128);
            builder.Append("SELECT t.id, t.ymd, t.riy, t.srv, t.sthm, t.edhm, t.mvhm, t.memo1, t2.id, t2.hlp, t2.seiq");
            builder.Append(" FROM ").Append("scd").Append(" t");
            builder.Append(" LEFT JOIN ").Append("scdsub").Append(" t2 ON t.id=t2.scd");
            builder.Append(" LEFT JOIN ").Append("helper").Append(" t3 ON t2.hlp=t3.id");
            // The LEFT JOINs keep events that have no helper. id comes right after sthm and edhm
            // in the sort, so one event's rows stay adjacent. seiq DESC lists attendants with a
            // higher seiq first.
            builder.AppendFormat(" WHERE t.ymd BETWEEN '{0}01' AND '{0}31' AND t.riy={1} ORDER BY t.ymd, t.sthm, t.edhm, t.id, t2.seiq DESC, t3.kana", ym, riy);
            return SetDataCore(builder.ToString());
        }

        public static RiyouEvent[] GetMthRiyouEventsByH(int ym, int hlp)
        {
            var builder = new StringBuilder(160);
            builder.Append("SELECT t.").Append(string.Join(",t.", RiyouEventRepository.TableColumns));
            builder.Append(" FROM ").Append("scd").Append(" t");
            builder.Append(" JOIN ").Append("scdsub").Append(" t2 ON t.id=t2.scd");
            builder.AppendFormat(" WHERE t.ymd BETWEEN '{0}01' AND '{0}31' AND t2.hlp={1} ORDER BY t.ymd, t.sthm", ym, hlp);
            using (var rep = new RiyouEventRepository())
            {
                return rep.FindAll(builder.ToString());
            }
        }

        /// <summary>
        /// Rows must arrive grouped by scd id, because a change of id in column 0 closes the
        /// current event. prevId starts at -1, so the first row always opens a new event.
        /// </summary>
        private static RiyouEvent[] SetDataCore(string sql)
        {
            var riyouEvents = new List<RiyouEvent>();
            var attends = new List<AttendHelper>();
            int prevId = -1;
            RiyouEvent riyouEvent = null;
            using (var db = new PeldevexDbCore(PeldevexUtil.peldevex_config))
            using (var reader = db.GetSqlReader(sql))
            {
                while (reader.Read())
                {
                    int curId = reader.GetInt32(0);
                    if (curId != prevId)
                    {
                        prevId = curId;
                        if (riyouEvent != null)
                        {
                            // ToArray copies the list, so clearing attends afterwards leaves the
                            // stored event untouched.
                            riyouEvent.attend = attends.ToArray();
                            riyouEvents.Add(riyouEvent);
                        }
                        riyouEvent = new RiyouEvent();
                        riyouEvent.id = curId;
                        riyouEvent.ymd = reader.GetInt32(1);
                        riyouEvent.riy = reader.GetInt32(2);
                        riyouEvent.srv = reader.GetString(3);
                        riyouEvent.sthm = reader.GetInt32(4);
                        riyouEvent.edhm = reader.GetInt32(5);
                        riyouEvent.mvhm = reader.GetInt32(6);
                        riyouEvent.memo1 = reader.GetString(7);
                        attends.Clear();
                    }
                    // Column 8 is NULL on LEFT JOIN rows that have no scdsub match, so no
                    // attendant is added for them.
                    if (!reader.IsDBNull(8))
                    {
                        var attend = new AttendHelper();
                        attend.scd = curId;
                        attend.id = reader.GetInt32(8);
                        attend.hlp = reader.GetInt32(9);
                        attend.seiq = reader.GetByte(10);
                        attends.Add(attend);
                    }
                }
                // The last event is never closed by an id change, so it is added here. An empty
                // result set skips this and returns an empty array.
                if (riyouEvent != null)
                {
                    riyouEvent.attend = attends.ToArray();
                    riyouEvents.Add(riyouEvent);
                }
            }
            return riyouEvents.ToArray();
        }
    }
}
