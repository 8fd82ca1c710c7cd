/*
 * Reads care schedules from the scd and scdsub tables, plus users, helpers and free memos, with
 * SQL built as text and run through PeldevexDbCore. Every ID that is read is turned into an object
 * through PeldevexCache. Results come in two shapes: per-day lists (DailyItem holding DayItem
 * visits) and calendar months (MonthlyItem holding CellItem days and ServiceTotal sums).
 * GetRiyouListBySql and GetHelperListBySql return flat dictionaries with all schedule rows first
 * and then the freememo rows. The public GetMonthlyList depends on that order and tells memo rows
 * apart by their "memo" key. Each month filter takes year*100+month as a six-digit yyyymm number
 * and wraps it as the text range yyyymm01 to yyyymm31.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SynoTec.Model.Care;
using SynoTec.Model.User;
using System.Data.SqlClient;
using System.Text;
using SynoTec.Util;

namespace SynoTec.Util
{
	/// <summary>
	/// Peldevexプロジェクトのユーティリティクラスです。
	/// </summary>
	public static class SkdUtil
	{
		/// <summary>
		/// モード
		/// </summary>
		public enum ModeFlag
		{
			/// <summary>ヘルパー</summary>
			Helper,
			/// <summary>利用者</summary>
			Riyou,
			/// <summary>ヘルパー他予定</summary>
			HelperOther,
			/// <summary>未設定予定</summary>
			NotSet,
		}

		/// <summary>
		/// 利用終了者リストを取得します。
		/// </summary>
		public static List<ExpireUser> GetExpireUserList()
		{
			var list = new List<ExpireUser>();

			var sbSql = new StringBuilder(160);
			sbSql.Append("SELECT t2.stymd, t2.edymd, t2.sikyu, t2.riy, t2.srv");
			sbSql.Append(" FROM riyou AS t1");
			sbSql.Append(" JOIN riyousub AS t2 ON t1.id=t2.riy");
			// Only users with nouse=0 are read. Each riyousub row of such a user becomes one
			// ExpireUser, so a user with several services appears several times, ordered by end
			// date and then by kana.
			sbSql.Append(" WHERE t1.nouse=0");
			sbSql.Append(" ORDER BY t2.edymd, t1.kana");
			using (var dbCore = new PeldevexDbCore(PeldevexUtil.peldevex_config))
			using (var reader = dbCore.GetSqlReader(sbSql.ToString()))
			{
				while (reader.Read())
				{
					var edymd = reader.GetInt32(1);
					var item = new ExpireUser();
					item.edymd = edymd;
					item.stymd = reader.GetInt32(0);
					item.sikyu = reader.GetInt32(2);
					// The user and service objects come from PeldevexCache by the IDs in columns 3
					// and 4, not from further columns of this query.
					item.user = PeldevexCache.GetRiyouByID(reader.GetInt32(3));
					item.service = PeldevexCache.GetService(reader.GetString(4));
					list.Add(item);
				}
				reader.Close();
			}
			return list;
		}

		/// <summary>
		/// 利用者日別リストを取得します。
		/// </summary>
		/// <param name="year">年</param>
		/// <param name="month">月</param>
		/// <param name="startSort">開始時刻ソートフラグ</param>
		public static List<DailyItem> GetRiyouDailyList(int year, int month, bool startSort = false)
		{
			var list = new List<DailyItem>();

			// year*100+month packs the month as yyyymm. The text range yyyymm01 to yyyymm31 in the
			// WHERE clause covers every day of any month.
			var ym = year * 100 + month;

			var sbSql = new StringBuilder(160);
			sbSql.Append("SELECT t1.id, t1.ymd, t1.sthm, t1.edhm, t1.mvhm, t1.ksthm, t1.kedhm, t1.memo1, t1.ksvcd, t1.srv, t1.riy, t2.hlp, t2.seiq");
			sbSql.Append(" FROM ").Append("scd").Append(" AS t1");
			// The left joins keep schedules that have no scdsub row; such rows arrive with NULL
			// hlp and seiq.
			sbSql.Append(" LEFT OUTER JOIN ").Append("scdsub").Append(" AS t2 ON t1.id=t2.scd");
			sbSql.Append(" LEFT OUTER JOIN helper AS t3 ON t2.hlp=t3.id");
			sbSql.Append(" JOIN riyou AS t4 ON t1.riy=t4.id");
			sbSql.AppendFormat(" WHERE t1.ymd BETWEEN '{0}01' AND '{0}31' AND t4.psbcd <> -1", ym);
			// With startSort each day is ordered by time before user kana. One user's rows on a
			// day can then be split by other users' rows, and the grouping below opens a new
			// DailyItem each time the user changes.
			if (startSort) {
				sbSql.Append(" ORDER BY t1.ymd, t1.sthm, t1.edhm, t4.kana, t2.seiq DESC, t3.kana");
			} else {
				sbSql.Append(" ORDER BY t1.ymd, t4.kana, t1.sthm, t1.edhm, t2.seiq DESC, t3.kana");
			}

			// Both start at 0 and ymd is never 0 inside the month range, so the first row always
			// opens a new DailyItem.
			var lastRiyou = 0;
			var lastDay = 0;

			DailyItem daily = null;
			DayItem day = null;
			PeldevexDbCoreReader reader = null;
			using (var dbCore = new PeldevexDbCore(PeldevexUtil.peldevex_config))
			using (reader = dbCore.GetSqlReader(sbSql.ToString()))
				while (reader.Read()) {
					var id = reader.GetInt32(0);
					var ymd = reader.GetInt32(1);
					var sthm = reader.GetInt32(2);
					var edhm = reader.GetInt32(3);
					var mvhm = reader.GetInt32(4);
					var ksthm = reader.GetInt32(5);
					var kedhm = reader.GetInt32(6);
					var memo1 = reader.GetString(7);
					var ksvcd = reader.GetInt32(8);
					var service = PeldevexCache.GetService(reader.GetString(9));
					var riyou = reader.GetInt32(10);

					// -1 marks a row with no scdsub row; such a visit gets an empty users map.
					int helper = -1, seiq = -1;
					if (!reader.IsDBNull(11)) {
						helper = reader.GetInt32(11);
						seiq = reader.GetInt32(12);
					}

					// A change of user or day closes the current DailyItem: its pending DayItem is
					// added first, then the DailyItem goes into the list. day stays open across
					// rows so that later helper rows of the same visit can join it.
					if (riyou != lastRiyou || ymd != lastDay) {
                        if (daily != null)
                        {
                            daily.items.Add(day);
                            list.Add(daily);
						}
						lastRiyou = riyou;
						lastDay = ymd;

						daily = new DailyItem();
						daily.ymd = ymd;
						daily.user = PeldevexCache.GetRiyouByID(riyou);
						daily.items = new List<DayItem>();

						day = new DayItem();
						day.id = id;
						day.sthm = sthm;
						day.edhm = edhm;
						day.mvhm = mvhm;
						day.ksthm = ksthm;
						day.kedhm = kedhm;
						day.memo1 = memo1;
						day.ksvcd = ksvcd;
						day.service = service;
						day.users = new Dictionary<UserBase, int>();

						if (helper != -1)
							day.users[PeldevexCache.GetHelperByID(helper)] = seiq;
					} else if (sthm == day.sthm && edhm == day.edhm && service == day.service && helper != -1) {
						day.users[PeldevexCache.GetHelperByID(helper)] = seiq;
					} else {
						// Any other row for the same user and day starts a new visit, so the
						// finished DayItem is stored first.
						daily.items.Add(day);
						day = new DayItem();
						day.id = id;
						day.sthm = sthm;
						day.edhm = edhm;
						day.mvhm = mvhm;
						day.ksthm = ksthm;
						day.kedhm = kedhm;
						day.memo1 = memo1;
						day.ksvcd = ksvcd;
						day.service = service;
						day.users = new Dictionary<UserBase, int>();

						if (helper != -1)
							day.users[PeldevexCache.GetHelperByID(helper)] = seiq;
					}
				}

            // The loop never stores the last DayItem and DailyItem, so they are added here; with
            // no rows both are null and the list stays empty.
            if (daily != null)
            {
                daily.items.Add(day);
                list.Add(daily);
			}
			reader.Close();
			return list;
		}

		/// <summary>
		/// 利用者未スケジュールリストを取得します。
		/// </summary>
		/// <param name="year">年</param>
		/// <param name="month">月</param>
		public static List<EnScheduledUser> GetRiyouEnScheduled(int year, int month)
		{
			var list = new List<EnScheduledUser>();

			var ym = year * 100 + month;

			var sbSql = new StringBuilder(160);
			// Counts schedule rows per user in the month, skipping users whose psbcd is -1.
			// MIN(t2.kana) only makes the kana usable in ORDER BY under GROUP BY, since each group
			// is one user.
			sbSql.Append("SELECT t1.riy, COUNT(t1.id) AS totalscd");
			sbSql.Append(" FROM ").Append("scd").Append(" AS t1");
			sbSql.Append(" INNER JOIN riyou AS t2 ON t1.riy=t2.id");
			sbSql.AppendFormat(" WHERE t1.ymd BETWEEN '{0}01' AND '{0}31' AND t2.psbcd <> '-1'", ym);
			sbSql.Append(" GROUP BY t1.riy ORDER BY MIN(t2.kana)");

			using (var dbCore = new PeldevexDbCore(PeldevexUtil.peldevex_config))
			using (var reader = dbCore.GetSqlReader(sbSql.ToString()))
			{
				while (reader.Read())
				{
					var scd = new EnScheduledUser();
					scd.user = PeldevexCache.GetRiyouByID(reader.GetInt32(0));
					scd.count = reader.GetInt32(1);
					list.Add(scd);
				}
				reader.Close();
			}

			return list;
		}

		/// <summary>
		/// 利用者スケジュールを取得します。
		/// </summary>
		/// <param name="year">年</param>
		/// <param name="month">月</param>
		/// <param name="riyouId">利用者ID</param>
		public static List<Dictionary<string, string>> GetRiyouSchedule(int year, int month, int riyouId)
		{
			// The filter is passed as SQL text that follows t1.riy; for ID 5 it is "= 5".
			return GetRiyouListBySql(year * 100 + month, "= " + riyouId.ToString());
		}

		/// <summary>
		/// 利用者スケジュールを取得します。
		/// </summary>
		/// <param name="year">年</param>
		/// <param name="month">月</param>
		/// <param name="riyous">利用者IDList</param>
		public static List<Dictionary<string, string>> GetRiyouSchedule(int year, int month, int[] riyous)
		{
			// An empty array returns null, not an empty list, so callers must handle null.
			if (riyous.Length == 0) return null;

			var sbSql = new StringBuilder();
			// Builds the IN list from the IDs; {4, 7, 9} gives "IN(4, 7, 9)".
			sbSql.Append("IN(").Append(riyous[0]);
			for (int i = 1; i < riyous.Length; i++) {
				sbSql.Append(", ").Append(riyous[i]);
			}
			sbSql.Append(")");

			return GetRiyouListBySql(year * 100 + month, sbSql.ToString());
		}

		private static List<Dictionary<string, string>> GetRiyouListBySql(int ym, string riyoustr)
		{
			// Gives one dictionary per row, keyed by column name: first every schedule row, then
			// the freememo rows for the same users. Memo rows carry only hrid, ymc and memo.
			var list = new List<Dictionary<string, string>>();

			var sbSql = new StringBuilder(160);
			sbSql.Append("SELECT t1.riy");
			sbSql.Append(", t1.id");
			sbSql.Append(", t1.ymd");
			sbSql.Append(", t1.ksvcd");
			sbSql.Append(", t1.srv");
			sbSql.Append(", t1.sthm");
			sbSql.Append(", t1.edhm");
			sbSql.Append(", t1.mvhm");
			sbSql.Append(", t1.ksthm");
			sbSql.Append(", t1.kedhm");
			sbSql.Append(", t1.memo1");
			sbSql.Append(", t2.hlp");
			sbSql.Append(", t2.seiq");
			sbSql.Append(" FROM ").Append("scd").Append(" AS t1");
			sbSql.Append(" LEFT OUTER JOIN ").Append("scdsub").Append(" AS t2 ON t1.id=t2.scd");
			sbSql.Append(" LEFT OUTER JOIN helper AS t3 ON t2.hlp=t3.id");
			sbSql.AppendFormat(" WHERE t1.ymd BETWEEN '{0}01' AND '{0}31' AND t1.riy {1}", ym, riyoustr);
			// Sorting by riy first keeps each user's rows together, which the public
			// GetMonthlyList needs in order to open one MonthlyItem per user. Within a visit,
			// helpers come in descending seiq.
			sbSql.Append(" ORDER BY t1.riy, t1.ymd, t1.sthm, t1.edhm, t1.srv, t2.seiq DESC, t3.kana");

			using (var dbCore = new PeldevexDbCore(PeldevexUtil.peldevex_config))
			{
				var reader = dbCore.GetSqlReader(sbSql.ToString());
				Dictionary<string, string> di;
				while (reader.Read())
				{
					di = new Dictionary<string, string>();
					for (var i = 0; i < reader.FieldCount; i++)
					{
						// NULL columns are stored as null values, not left out, so indexer reads
						// such as riyouschedules["hlp"] work on every schedule row.
						if(reader.IsDBNull(i)){
							di[reader.GetName(i)] = null;
						}
						else{
							di[reader.GetName(i)] = reader.GetValue(i).ToString();
						}
					}
					list.Add(di);
				}
				reader.Close();

				// The same connection serves the memo query once the first reader is closed.
				sbSql.Clear();
				sbSql.Append("SELECT hrid, ymc, memo");
				sbSql.Append(" FROM ").Append("freememo");
				// ymc is matched as the text range yyyymm00 to yyyymm99. Type 'r' is the memo type
				// read alongside user schedules, and hrid uses the same filter text as riy.
				sbSql.AppendFormat(" WHERE type='r' AND hrid {0} AND ymc BETWEEN '{1}00' AND '{1}99'", riyoustr, ym);
				sbSql.Append(" ORDER BY ymc");

				reader = dbCore.GetSqlReader(sbSql.ToString());
				while (reader.Read())
				{
					di = new Dictionary<string, string>();
					for (var i = 0; i < reader.FieldCount; i++)
					{
						// Memo columns are stored without the null check used for schedule rows.
						di[reader.GetName(i)] = reader.GetValue(i).ToString();
					}
					list.Add(di);
				}
				reader.Close();
			}

			return list;
		}

		/// <summary>
		/// ヘルパー日別リストを取得します。
		/// </summary>
		/// <param name="year">年</param>
		/// <param name="month">月</param>
		/// <param name="startSort">開始時刻ソートフラグ</param>
		public static List<DailyItem> GetHelperDailyList(int year, int month, bool startSort = false)
		{
			var list = new List<DailyItem>();

			var ym = year * 100 + month;

			var sbSql = new StringBuilder(160);
			sbSql.Append("SELECT t2.scd, t2.hlp, t2.seiq, t1.ymd, t1.sthm, t1.edhm, t1.mvhm, t1.ksthm, t1.kedhm, t1.memo1, t1.riy, t1.ksvcd, t1.srv");
			sbSql.Append(" FROM ").Append("scd").Append(" AS t1");
			// Inner joins keep only schedules with at least one helper, giving one row per helper
			// assignment.
			sbSql.Append(" JOIN ").Append("scdsub").Append(" AS t2 ON t1.id=t2.scd");
			sbSql.Append(" JOIN helper AS t3 ON t2.hlp=t3.id");
			sbSql.AppendFormat(" WHERE t1.ymd BETWEEN '{0}01' AND '{0}31'", ym);
			// With startSort one helper's rows on a day can be split by other helpers, which gives
			// several DailyItems for the same helper and day.
			if (startSort) {
				sbSql.Append(" ORDER BY t1.ymd, t1.sthm, t3.kana");
			} else {
				sbSql.Append(" ORDER BY t1.ymd, t3.kana, t3.id, t1.sthm");
			}

			// A new DailyItem opens whenever the helper or day changes. Rows are never merged:
			// each row becomes its own DayItem, whose users map holds the one user with the row's
			// seiq.
			var lastHelper = 0;
			var lastDay = 0;

			DailyItem daily = null;
			using (var dbCore = new PeldevexDbCore(PeldevexUtil.peldevex_config))
			using (var reader = dbCore.GetSqlReader(sbSql.ToString()))
				while (reader.Read()) {
					var id = reader.GetInt32(0);
					var sthm = reader.GetInt32(4);
					var edhm = reader.GetInt32(5);
					var mvhm = reader.GetInt32(6);
					var ksthm = reader.GetInt32(7);
					var kedhm = reader.GetInt32(8);
					var seiq = reader.GetInt32(2);
					var memo1 = reader.GetString(9);
					var ksvcd = reader.GetInt32(11);
					var service = PeldevexCache.GetService(reader.GetString(12));
					var ymd = reader.GetInt32(3);
					var riyou = reader.GetInt32(10);
					var helper = reader.GetInt32(1);

					if (helper != lastHelper || ymd != lastDay) {
						if (daily != null)
							list.Add(daily);
						lastHelper = helper;
						lastDay = ymd;

						daily = new DailyItem();
						daily.ymd = ymd;
						daily.user = PeldevexCache.GetHelperByID(helper);
						daily.items = new List<DayItem>();
					}

					var day = new DayItem();
					day.id = id;
					day.sthm = sthm;
					day.edhm = edhm;
					day.mvhm = mvhm;
					day.ksthm = ksthm;
					day.kedhm = kedhm;
					day.memo1 = memo1;
					day.ksvcd = ksvcd;
					day.service = service;
					day.users = new Dictionary<UserBase, int>();
					day.users[PeldevexCache.GetRiyouByID(riyou)] = seiq;
					daily.items.Add(day);
				}

			// The last DailyItem is never stored inside the loop, so it is added here.
			if (daily != null)
				list.Add(daily);
			return list;
		}

		/// <summary>
		/// ヘルパーの未スケジュールリストを取得します。
		/// </summary>
		/// <param name="year">年</param>
		/// <param name="month">月</param>
		public static List<EnScheduledUser> GetHelperEnScheduled(int year, int month)
		{
			var list = new List<EnScheduledUser>();

			var ym = year * 100 + month;

			var sbSql = new StringBuilder(160);
			// Counts scdsub rows per helper for the month, so a schedule counts once for each
			// helper on it.
			sbSql.Append("SELECT t2.hlp, COUNT(t1.id) AS totalscd");
			sbSql.Append(" FROM ").Append("scd").Append(" AS t1");
			sbSql.Append(" INNER JOIN ").Append("scdsub").Append(" AS t2 ON t1.id=t2.scd");
			sbSql.Append(" INNER JOIN helper AS t3 ON t2.hlp=t3.id");
			sbSql.AppendFormat(" WHERE t1.ymd BETWEEN '{0}01' AND '{0}31'", ym);
			sbSql.Append(" GROUP BY t2.hlp ORDER BY MIN(t3.kana)");

			using (var dbCore = new PeldevexDbCore(PeldevexUtil.peldevex_config))
			using (var reader = dbCore.GetSqlReader(sbSql.ToString()))
			{
				while (reader.Read())
				{
					var scd = new EnScheduledUser();
					scd.user = PeldevexCache.GetHelperByID(reader.GetInt32(0));
					scd.count = reader.GetInt32(1);
					list.Add(scd);
				}
				reader.Close();
			}

			return list;
		}


		/// <summary>
		/// ヘルパースケジュールを取得します。
		/// </summary>
		/// <param name="year">年</param>
		/// <param name="month">月</param>
		/// <param name="helperId">ヘルパーID</param>
		public static List<Dictionary<string, string>> GetHelperSchedule(int year, int month, int helperId)
		{
			// Same filter text form as GetRiyouSchedule, applied to t2.hlp.
			return GetHelperListBySql(year * 100 + month, "= " + helperId.ToString());
		}

		/// <summary>
		/// ヘルパーのスケジュール配列を取得します。
		/// </summary>
		/// <param name="year">年</param>
		/// <param name="month">月</param>
		/// <param name="helpers">ヘルパーIDの配列</param>
		public static List<Dictionary<string, string>> GetHelperSchedule(int year, int month, int[] helpers)
		{
			// An empty array returns null, not an empty list.
			if (helpers.Length == 0) return null;

			var sbSql = new StringBuilder();
			sbSql.Append("IN(").Append(helpers[0]);
			for (int i = 1; i < helpers.Length; i++)
			{
				sbSql.Append(", ").Append(helpers[i]);
			}
			sbSql.Append(")");

			return GetHelperListBySql(year * 100 + month, sbSql.ToString());
		}

		private static List<Dictionary<string, string>> GetHelperListBySql(int ym, string helperstr)
		{
			var list = new List<Dictionary<string, string>>();

			var sbSql = new StringBuilder(160);
			sbSql.Append("SELECT t1.riy");
			sbSql.Append(", t1.id");
			sbSql.Append(", t1.ymd");
			sbSql.Append(", t1.ksvcd");
			sbSql.Append(", t1.srv");
			sbSql.Append(", t1.sthm");
			sbSql.Append(", t1.edhm");
			sbSql.Append(", t1.mvhm");
			sbSql.Append(", t1.ksthm");
			sbSql.Append(", t1.kedhm");
			sbSql.Append(", t1.memo1");
			sbSql.Append(", t2.hlp");
			sbSql.Append(", t2.seiq");
			sbSql.Append(" FROM ").Append("scd").Append(" AS t1");
			// The inner join keeps only schedules with a helper, one row per helper. Sorting by
			// hlp first keeps each helper's rows together for the public GetMonthlyList.
			sbSql.Append(" INNER JOIN ").Append("scdsub").Append(" AS t2 ON t1.id=t2.scd");
			sbSql.AppendFormat(" WHERE t1.ymd BETWEEN '{0}01' AND '{0}31' AND t2.hlp {1}", ym, helperstr);
			sbSql.Append(" ORDER BY t2.hlp, t1.ymd, t1.sthm");

			using (var dbCore = new PeldevexDbCore(PeldevexUtil.peldevex_config))
			{
				var reader = dbCore.GetSqlReader(sbSql.ToString());
				Dictionary<string, string> di;
				while (reader.Read())
				{
					di = new Dictionary<string, string>();
					for (var i = 0; i < reader.FieldCount; i++)
					{
						// There is no null check here: NULL columns go through
						// GetValue().ToString() and are not stored as null, unlike in
						// GetRiyouListBySql.
						di[reader.GetName(i)] = reader.GetValue(i).ToString();
					}
					list.Add(di);
				}
				reader.Close();

				sbSql.Clear();
				sbSql.Append("SELECT hrid, ymc, memo");
				sbSql.Append(" FROM ").Append("freememo");
				// Type 'h' is the memo type read alongside helper schedules.
				sbSql.AppendFormat(" WHERE type='h' AND hrid {0} AND ymc BETWEEN '{1}00' AND '{1}99'", helperstr, ym);
				sbSql.Append(" ORDER BY ymc");

				reader = dbCore.GetSqlReader(sbSql.ToString());
				while (reader.Read())
				{
					di = new Dictionary<string, string>();
					for (var i = 0; i < reader.FieldCount; i++)
					{
						di[reader.GetName(i)] = reader.GetValue(i).ToString();
					}
					list.Add(di);
				}
				reader.Close();
			}

			return list;
		}

		/// <summary>
		/// ヘルパー配置予定を取得します。
		/// </summary>
		/// <param name="year">年</param>
		/// <param name="month">月</param>
		/// <param name="riyouId">利用者ID</param>
		public static List<MonthlyItem> GetHelperOtherSchedule(int year, int month, int riyouId)
		{
			var ym = year * 100 + month;
			// Reuses the user schedule query but folds every row into a single MonthlyItem through
			// the private GetMonthlyList, which stores helpers with the value 1 instead of their
			// seiq.
			return GetMonthlyList(GetRiyouListBySql(ym, "= " + riyouId.ToString()), ym, riyouId);
		}

		/// <summary>
		/// 未設定予定を取得します。
		/// </summary>
		/// <param name="year">年</param>
		/// <param name="month">月</param>
		public static List<MonthlyItem> GetNotSetSchedule(int year, int month)
		{
			var ym = year * 100 + month;
			// id keeps its default of 0, so the MonthlyItem gets a new, empty Riyou as its user.
			return GetMonthlyList(GetNotSetListBySql(ym), ym);
		}

		private static List<Dictionary<string, string>> GetNotSetListBySql(int ym)
		{
			var list = new List<Dictionary<string, string>>();

			var sbSql = new StringBuilder(160);
			// First branch: schedules that have no scdsub row at all, since t2.scd is NULL after
			// the left join.
			sbSql.Append("SELECT t.id,t.riy,t.ymd,t.srv,t.sthm,t.edhm,t.mvhm,t.ksthm,t.kedhm,t.memo1,t2.hlp");
			sbSql.Append(" FROM ").Append("scd").Append(" t");
			sbSql.Append(" LEFT JOIN ").Append("scdsub").Append(" t2 ON t.id=t2.scd");
			sbSql.AppendFormat(" WHERE t.ymd BETWEEN '{0}01' AND '{0}31' AND t2.scd IS NULL", ym);
			sbSql.Append(" UNION ALL ");
			// Second branch: schedules with ninzu=2 that have fewer than two scdsub rows. The
			// inner join makes that exactly one, so these rows carry their single helper.
			sbSql.Append("SELECT t.id,t.riy,t.ymd,t.srv,t.sthm,t.edhm,t.mvhm,t.ksthm,t.kedhm,t.memo1,t2.hlp");
			sbSql.Append(" FROM ").Append("scd").Append(" t");
			sbSql.Append(" JOIN ").Append("scdsub").Append(" t2 ON t.id=t2.scd");
			sbSql.AppendFormat(" WHERE t.ymd BETWEEN '{0}01' AND '{0}31' AND t.ninzu=2", ym);
			sbSql.Append(" GROUP BY t2.scd HAVING COUNT(t2.scd) < 2");
			// This ORDER BY applies to the whole union, sorting by day, then start, then end.
			sbSql.Append(" ORDER BY ymd, sthm, edhm");

			using (var dbCore = new SynoTec.PeldevexDbCore(PeldevexUtil.peldevex_config))
			using (var reader = dbCore.GetSqlReader(sbSql.ToString()))
			{
				Dictionary<string, string> di;
				while (reader.Read())
				{
					di = new Dictionary<string, string>();
					for (var i = 0; i < reader.FieldCount; i++)
					{
						// NULL columns are left out of the dictionary entirely, so rows from the
						// first branch have no hlp key. The private GetMonthlyList reads hlp
						// through TryGetValue, which copes with the missing key.
						if (!reader.IsDBNull(i))
						{
							di[reader.GetName(i)] = reader.GetValue(i).ToString();
						}
					}
					list.Add(di);
				}
				reader.Close();
			}
			return list;
		}

		private static List<MonthlyItem> GetMonthlyList(List<Dictionary<string, string>> list, int ym, int id = 0)
		{
			var monthlies = new List<MonthlyItem>(1);
			// One MonthlyItem covers the whole month. ym*100 hands MakeMonthlyItem a day part of
			// 00, which it ignores.
			var monthly = MakeMonthlyItem(ym * 100);
			monthly.user = id == 0 ? new Riyou() : PeldevexCache.GetRiyouByID(id);
			foreach (var riyouschedules in list)
			{
				// Memo rows carry no schedule columns and are skipped.
				if (riyouschedules.ContainsKey("memo"))
					continue;
				var sthm = int.Parse(riyouschedules["sthm"]);
				var edhm = int.Parse(riyouschedules["edhm"]);
				var mvhm = int.Parse(riyouschedules["mvhm"]);
				var ksthm = int.Parse(riyouschedules["ksthm"]);
				var kedhm = int.Parse(riyouschedules["kedhm"]);
				var service = PeldevexCache.GetService(riyouschedules["srv"]);
				var riyou = PeldevexCache.GetRiyouByID(int.Parse(riyouschedules["riy"]));

				// Day of month from yyyymmdd; a ymd ending in 15 gives 15.
				var day = int.Parse(riyouschedules["ymd"]) % 100;

				var isData = false;
				// Looks for the calendar cell holding this day; padding cells have day 0 and never
				// match.
				foreach (var cell in monthly.items)
				{
					if (cell.day == day)
					{
						string helperid;
						// TryGetValue leaves helperid null when the key is absent, so one check
						// covers both a missing and a null hlp. Visits match on start and end time
						// only, not on service; a match adds the helper with value 1 and sets
						// isData.
						if (riyouschedules.TryGetValue("hlp", out helperid) && helperid != null)
							foreach (var schedule in cell.schedules)
								if (schedule.sthm == sthm && schedule.edhm == edhm)
								{
									isData = true;
									schedule.users[PeldevexCache.GetHelperByID(int.Parse(helperid))] = 1;
									break;
								}
						if (isData)
							break;
						// With no matching visit a new DayItem is added to the cell; ksvcd is not
						// filled in here.
						var dayItem = new DayItem();
						dayItem.id = int.Parse(riyouschedules["id"]);
						dayItem.sthm = sthm;
						dayItem.edhm = edhm;
						dayItem.mvhm = mvhm;
						dayItem.ksthm = ksthm;
						dayItem.kedhm = kedhm;
						dayItem.memo1 = riyouschedules["memo1"];
						dayItem.service = service;
						dayItem.users = new Dictionary<UserBase, int>();
						if (helperid != null)
							dayItem.users[PeldevexCache.GetHelperByID(int.Parse(helperid))] = 1;
						cell.schedules.Add(dayItem);
						break;
					}
				}

				var key = new ServiceKey(riyou, service);
				// One ServiceTotal per user and service. Its visibility follows the user's
				// syukflag, and its name is the user's name1 when IsSpScd is true, otherwise the
				// service's short text.
				if (!monthly.totals.ContainsKey(key))
				{
					monthly.totals[key] = new ServiceTotal();
					monthly.totals[key].visible = riyou.syukflag;
					if (riyou.IsSpScd())
					{
						monthly.totals[key].name = riyou.name1;
					}
					else
					{
						monthly.totals[key].name = service.txtS;
					}
				}
				// A row that only added a helper to an existing visit does not count the visit again.
				if (service.sisetsu == 1 && !isData)
					monthly.totals[key].totalcount++;
				// Times are hhmm, converted to minutes: 945 to 1330 gives (13*60+30)-(9*60+45) =
				// 810-585 = 225. Time is added for every row, including rows merged into an
				// existing visit.
				monthly.totals[key].totaltime += (edhm / 100 * 60 + edhm % 100) - (sthm / 100 * 60 + sthm % 100);
				// In PSB mode, the travel time mvhm of a service where IsJudo is true is summed
				// under a separate key built with the service of code "09"; an mvhm of 130 adds 90
				// minutes.
				if (PeldevexUtil.IsPsbMode() && service.IsJudo())
				{
					key = new ServiceKey(riyou, PeldevexCache.GetService("09"));
					if (!monthly.totals.ContainsKey(key))
					{
						monthly.totals[key] = new ServiceTotal();
						monthly.totals[key].visible = true;
						monthly.totals[key].name = key.service.txtS;
					}

					monthly.totals[key].totaltime += (mvhm / 100 * 60 + mvhm % 100);
				}
			}
			monthlies.Add(monthly);

			return monthlies;
		}

		/// <summary>
		/// 支給決定を取得
		/// </summary>
		public static string GetSikyukettei(Riyou riyou, Service service)
		{
			var sikyukettei = "";

			// Quotes in the service code are doubled for the SQL literal, and a null code becomes
			// an empty string.
			string query = string.Format("SELECT sikyu FROM riyousub WHERE riy = {0} AND srv = '{1}'", riyou.id, (service.code ?? "").Replace("'", "''"));
			var dbcore = new PeldevexDbCore(PeldevexUtil.peldevex_config);
			object obj = dbcore.ExecuteScalar(query);
			// A null result means no riyousub row for this user and service, and the method
			// returns the empty string.
			if (obj != null) {
				int sikyu = int.Parse(obj.ToString());
				// A sikyu equal to 99999999 also yields the empty string.
				if (sikyu != 99999999) {
					// For sisetsu 1 the value is shown as a plain count, "/150". Otherwise it is
					// taken as minutes and shown as h:mm: 150 gives "/2:30" and 605 gives
					// "/10:05".
					if (service.sisetsu == 1) {
						sikyukettei = "/" + sikyu;
					} else {
						sikyukettei = string.Format("/{0}:{1:00}", sikyu / 60, sikyu % 60);
					}
				}
			}
			// The connection is not in a using block, so it is closed here.
			dbcore.Close();

			return sikyukettei;
		}

		/// <summary>
		/// Maps each helper on schedule scd to its seiq; a schedule with no scdsub rows gives an
		/// empty dictionary.
		/// </summary>
		public static Dictionary<Helper, int> GetDoukouHelper(int scd)
		{
			var doukouList = new Dictionary<Helper, int>();

			var sbSql = new StringBuilder(160);
			sbSql.Append("SELECT t2.hlp, t2.seiq");
			sbSql.Append(" FROM ").Append("scd").Append(" AS t1");
			sbSql.Append(" JOIN ").Append("scdsub").Append(" AS t2 ON t1.id=t2.scd");
			sbSql.AppendFormat(" WHERE t1.id = {0}", scd);
			sbSql.Append(" ORDER BY t1.sthm");

			using (var dbCore = new PeldevexDbCore(PeldevexUtil.peldevex_config))
			using (var reader = dbCore.GetSqlReader(sbSql.ToString()))
			{
				while (reader.Read())
				{
					var helper = reader.GetInt32(0);
					var coefficient = reader.GetInt32(1);
					// Assigning by key means a helper listed twice keeps the last seiq.
					doukouList[PeldevexCache.GetHelperByID(helper)] = coefficient;
				}
				reader.Close();
			}
			return doukouList;
		}

		/// <summary>月次日マップを作成</summary>
		public static MonthlyItem MakeMonthlyItem(int ymd)
		{
			// ymd is yyyymmdd. The year is ymd/10000 and the month is the hundreds left after
			// removing it; the day part is ignored, so yyyymm00 works too.
			var y = ymd / 10000;
			var m = (ymd - (y * 10000)) / 100;
			var days = DateTime.DaysInMonth(y, m);
			var baseDt = new DateTime(y, m, 1);
			// Weekday of the 1st, with Sunday as 0, gives the number of leading blank cells.
			var start = (int)baseDt.DayOfWeek;

			// Rounds the days plus leading blanks up to whole weeks. 31 days starting on a Friday
			// (5) give (31+5+6)/7*7 = 42 cells; 28 days starting on a Sunday give 28.
			var cellLen = (days + start + 6) / 7 * 7;
			var monthly = new MonthlyItem();
			monthly.year = y;
			monthly.month = m;
			monthly.items = new CellItem[cellLen];

			for (int i = 0, j = 1; i < monthly.items.Length; i++)
			{
				var item = new CellItem();
				// Cells before the 1st and after the last day get day 0.
				if (i >= start && j <= days)
				{
					item.day = j++;
				}
				else
				{
					item.day = 0;
				}
				item.schedules = new List<DayItem>();
				item.memos = new List<string>();

				monthly.items[i] = item;
			}

			// Total keys are compared through ServiceKeyComparer.
			monthly.totals = new Dictionary<ServiceKey, ServiceTotal>(new ServiceKeyComparer());
			return monthly;
		}

		/// <summary>月別スケジュールリストを作成</summary>
		/// <param name="list">アイテムリスト</param>
		/// <param name="mode">モード</param>
		/// <remarks>指定の月のスケジュールを日付ごとにクラスを作成する</remarks>
		public static List<MonthlyItem> GetMonthlyList(List<Dictionary<string, string>> list, ModeFlag mode)
		{
			// Runs two passes over rows from GetRiyouListBySql or GetHelperListBySql. The first
			// builds one MonthlyItem per user (Riyou mode) or per helper (Helper mode) from
			// schedule rows. The second adds memo rows to the MonthlyItem whose user id equals
			// hrid.
			var monthlies = new List<MonthlyItem>();
			MonthlyItem monthly = null;
			// Holds the last user ID in Riyou mode or the last helper ID in Helper mode; -1 forces
			// a new MonthlyItem on the first schedule row.
			var lasthelper = -1;

			foreach (var riyouschedules in list)
			{
				// Schedule rows precede memo rows, so the first memo row ends this pass. If no
				// schedule row came before it, a MonthlyItem is built from this memo's ymc and
				// hrid so the memo pass has somewhere to write.
				if (riyouschedules.ContainsKey("memo"))
				{
					if (monthly != null)
						break;
					monthly = MakeMonthlyItem(int.Parse(riyouschedules["ymc"]));
					monthly.user = mode == ModeFlag.Riyou ? (UserBase)PeldevexCache.GetRiyouByID(int.Parse(riyouschedules["hrid"])) : (UserBase)PeldevexCache.GetHelperByID(int.Parse(riyouschedules["hrid"]));
					break;
				}

				var riyou = int.Parse(riyouschedules["riy"]);
				var scd = int.Parse(riyouschedules["id"]);
				var ymd = int.Parse(riyouschedules["ymd"]);
				var sthm = int.Parse(riyouschedules["sthm"]);
				var edhm = int.Parse(riyouschedules["edhm"]);
				var mvhm = int.Parse(riyouschedules["mvhm"]);
				var ksthm = int.Parse(riyouschedules["ksthm"]);
				var kedhm = int.Parse(riyouschedules["kedhm"]);
				var ksvcd = int.Parse(riyouschedules["ksvcd"]);
				var service = PeldevexCache.GetService(riyouschedules["srv"]);
				var _riyou = PeldevexCache.GetRiyouByID(riyou);

				int helper = -1, seiq = -1;
				// Helper mode always parses hlp and seiq. Riyou mode parses them only when the row
				// has a helper and otherwise keeps -1.
				if ((riyouschedules["hlp"] != null && mode == ModeFlag.Riyou) || mode == ModeFlag.Helper)
				{
					helper = int.Parse(riyouschedules["hlp"]);
					seiq = int.Parse(riyouschedules["seiq"]);
				}

				// A new MonthlyItem opens when the grouping ID changes, dated by this row's ymd.
				// Only Riyou and Helper modes open one here.
				if ((riyou != lasthelper && mode == ModeFlag.Riyou) || (helper != lasthelper && mode == ModeFlag.Helper))
				{
					if (monthly != null)
						monthlies.Add(monthly);

					lasthelper = mode == ModeFlag.Riyou ? riyou : helper;
					monthly = MakeMonthlyItem(ymd);
					monthly.user = mode == ModeFlag.Riyou ? (UserBase)_riyou : (UserBase)PeldevexCache.GetHelperByID(helper);
				}

				var day = ymd % 100;

				var isData = false;

				foreach (var cell in monthly.items)
				{
                    if (cell.day == day)
                    {
						// In Riyou mode a helper row joins an existing visit with the same start,
						// end and service code, stored with its seiq.
						if (riyouschedules["hlp"] != null && mode == ModeFlag.Riyou)
						{
							foreach (var schedule in cell.schedules)
								if (schedule.sthm == sthm && schedule.edhm == edhm && schedule.service.code == service.code)
								{
									isData = true;
									schedule.users[PeldevexCache.GetHelperByID(helper)] = seiq;
									break;
								}
						}
						if (isData)
							break;
                        var dayItem = new DayItem();
                        dayItem.id = scd;
                        dayItem.sthm = sthm;
                        dayItem.edhm = edhm;
                        dayItem.mvhm = mvhm;
                        dayItem.ksthm = ksthm;
                        dayItem.kedhm = kedhm;
                        dayItem.memo1 = riyouschedules["memo1"];
                        dayItem.ksvcd = ksvcd;
                        dayItem.service = service;
                        dayItem.users = new Dictionary<UserBase, int>();
                        // In Riyou mode the visit's users map holds helpers; in Helper mode it
                        // holds the user, keyed with this helper's seiq.
                        if (riyouschedules["hlp"] != null && mode == ModeFlag.Riyou)
                            dayItem.users[PeldevexCache.GetHelperByID(helper)] = seiq;
                        else if (mode == ModeFlag.Helper)
                            dayItem.users[_riyou] = seiq;
                        cell.schedules.Add(dayItem);
                        break;
                    }
				}

				// Riyou mode totals rows with no helper or with a seiq above 0, so a visit with
				// helpers counts only through rows with positive seiq. Helper mode totals every
				// row.
				if ((mode == ModeFlag.Riyou && (riyouschedules["hlp"] == null || (riyouschedules["seiq"] != null && seiq > 0))) || mode == ModeFlag.Helper)
				{
					var key = new ServiceKey(_riyou, service);
					if (!monthly.totals.ContainsKey(key))
					{
						monthly.totals[key] = new ServiceTotal();
						monthly.totals[key].visible = _riyou.syukflag;
						if(_riyou.IsSpScd()){
							monthly.totals[key].name = _riyou.name1;
						}
						else{
							monthly.totals[key].name = service.txtS;
						}
					}

					// The visit count rises only for sisetsu 1 services and not for rows merged
					// into an existing visit, while the hhmm-to-minutes time is added for every
					// row that reaches this point.
					if (service.sisetsu == 1 && !isData)
						monthly.totals[key].totalcount++;
					monthly.totals[key].totaltime += (edhm / 100 * 60 + edhm % 100) - (sthm / 100 * 60 + sthm % 100);

					// Travel time under the "09" service key is summed only in Riyou mode.
					if (mode == ModeFlag.Riyou && PeldevexUtil.IsPsbMode() && service.IsJudo())
					{
						key = new ServiceKey(_riyou, PeldevexCache.GetService("09"));
						if (!monthly.totals.ContainsKey(key))
						{
							monthly.totals[key] = new ServiceTotal();
							monthly.totals[key].visible = true;
							monthly.totals[key].name = key.service.txtS;
						}

						monthly.totals[key].totaltime += (mvhm / 100 * 60 + mvhm % 100);
					}
				}
			}

			// The last MonthlyItem is never stored inside the loop, so it is added here.
			if (monthly != null)
				monthlies.Add(monthly);

            //メモ
			monthly = null;
			// Second pass over the same rows; lasthelper is reused to remember the hrid of the
			// last memo.
			lasthelper = -1;

			foreach (var riyouschedules in list)
			{
				if (riyouschedules.ContainsKey("memo"))
				{
					var id = int.Parse(riyouschedules["hrid"]);
					var ymd = int.Parse(riyouschedules["ymc"]);
					var memo = riyouschedules["memo"];

					// The MonthlyItem search runs only when hrid changes from the previous memo,
					// and an hrid with no matching MonthlyItem throws.
					if (id != lasthelper)
					{
						lasthelper = id;
						var exist = false;
						foreach (var mly in monthlies)
							if (id == mly.user.id)
							{
								exist = true;
								monthly = mly;
								break;
							}
						if(!exist)
                            throw new Exception("Cannot find this item hrid: " + id.ToString());
					}

					// The memo goes to the cell at index ymc % 100, the two digits after yyyymm,
					// not to the cell whose day field equals that number. Values of 42 or more are
					// dropped.
					int day = ymd % 100;
					if (day < 42)
						monthly.items[day].memos.Add(memo);
				}
			}
			return monthlies;
		}
	}
}
