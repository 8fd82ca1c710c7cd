/*
 * Answers scheduling questions against the scd table and its scdsub rows: whether an owner (riy)
 * or a helper (hlp) is already booked in a time range, how a helper's clash is classified, and
 * which helpers or events clash with a given event. Times are HHMM integers, for example 930 for
 * 9:30. Most helper checks first widen the range through GetStEdWithInterScdMin, so bookings that
 * only fall into the configured gap count separately from true overlaps. The class also loads
 * helper lists through HelperRepository with Criteria filters. Id lists supplied by callers are
 * filtered by SanitizeIdList before they go into a condition.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;
using SynoTec;
using SynoTec.Model.Schedule;
using SynoTec.Model.User;
using SynoTec.Repository;
using SynoTec.Repository.Schedule;
using SynoTec.Repository.User;
using Helper = SynoTec.Model.User.Helper;

namespace SynoTec.Util
{
    public class UserService
    {
        /// <summary>
        /// 開催時間の最小間隔を考慮したStEdを取得する
        /// </summary>
        /// <param name="st">変更前開始時間</param>
        /// <param name="ed">変更前終了時間</param>
        /// <returns></returns>
        public static StEd GetStEdWithInterScdMin(int st, int ed)
        {
            int interScdMin = PeldevexUtil.peldevex_config2.InterScdMin;
            // HHMM to minutes since midnight, so the gap can cross an hour boundary: 930 becomes
            // 9*60+30, which is 570.
            int chengedSt = st / 100 * 60 + st % 100;
            int chengedEd = ed / 100 * 60 + ed % 100;
            // 開催時間の最小間隔あり
            if (interScdMin > 0)
            {
                chengedSt -= interScdMin;
                chengedEd += interScdMin;
                if (chengedSt < 0)
                {
                    // Only the start is clamped, so an early start such as 5 with a gap of 15
                    // becomes 0 rather than a negative time.
                    chengedSt = 0;
                }
            }

            return new StEd(chengedSt/60*100 + chengedSt%60, chengedEd/60*100+chengedEd%60);
        }

        /// <summary>
        /// スケジュール重複チェック－所有者
        /// </summary>
        /// <param name="st">開始時刻</param>
        /// <param name="ed">終了時刻</param>
        /// <param name="r">所有者</param>
        /// <param name="ymd">年月日</param>
        /// <param name="srv">種別</param>
        /// <param name="scd">相談Id(変更時のキーId)</param>
        /// <returns></returns>
        public static bool IsBookingR(int r, int ymd, int st, int ed, string srv, int scd = 0)
        {
            bool ret = false;
            StringBuilder sb = new StringBuilder(160);
            sb.Append("SELECT id,sthm,edhm,riy,srv");
            sb.Append(" FROM ").Append("scd");
            // Overlap test: a row clashes unless it ends at or before st, or starts at or after
            // ed. Ranges that only touch, such as 900-1000 against 1000-1100, do not clash.
            sb.AppendFormat(" WHERE ymd={0} AND riy={1} AND NOT (edhm<={2} OR sthm>={3})", ymd, r, st, ed);
            
            PeldevexDbCore db = new PeldevexDbCore(PeldevexUtil.peldevex_config);
            PeldevexDbCoreReader dr = db.GetSqlReader(sb.ToString());
            while (dr.Read())
            {
                int scdId = dr.GetInt32(0);
                dr.GetInt32(1);
                dr.GetInt32(2);
                dr.GetInt32(3);
                dr.GetString(4);

                if (scdId != scd)
                {
                    ret = true;
                    break;
                }
            }
            dr.Close();
            db.Close();

            return ret;
        }

        /// <summary>
        /// スケジュール重複チェック－利用者
        /// </summary>
        /// <param name="h"></param>
        /// <returns></returns>
        public static bool IsBookingH(int h, int ymd, int st, int ed, int scd = 0, int r = 0, bool flg = false)
        {
            StEd stEd;
            if (!flg)
                stEd = GetStEdWithInterScdMin(st, ed);
            else
                stEd = new StEd(st, ed);

            bool ret = false;
            StringBuilder sb = new StringBuilder(160);
            sb.Append("SELECT t.id,t.riy,t.sthm,t.edhm");
            sb.Append(" FROM ").Append("scd").Append(" t");
            sb.Append(" JOIN ").Append("scdsub").Append(" t2 ON t2.scd = t.id");
            sb.AppendFormat(" WHERE t.ymd={0} AND t2.hlp={1} AND NOT (t.edhm<={2} OR t.sthm>={3})", ymd, h, stEd.St, stEd.Ed);

            PeldevexDbCore db = new PeldevexDbCore(PeldevexUtil.peldevex_config);
            PeldevexDbCoreReader dr = db.GetSqlReader(sb.ToString());
            while (dr.Read())
            {
                int scdId = dr.GetInt32(0);
                dr.GetInt32(1);
                dr.GetInt32(2);
                dr.GetInt32(3);

                if (scdId != scd)
                {
                    ret = true;
                    break;
                }
            }
            dr.Close();
            db.Close();

            return ret;
        }

        /// <summary>
        /// スケジュール重複チェック－利用者
        /// </summary>
        /// <param name="hlp"></param>
        /// <returns></returns>
        public static BookingState GetBookingStateH(int hlp, int ymd, int origst, int origed, int origid = 0)
        {
            var chengeStEd = GetStEdWithInterScdMin(origst, origed);

            StringBuilder sb = new StringBuilder(160);
            sb.Append("SELECT t.id,t.sthm,t.edhm,t.riy");
            sb.Append(" FROM ").Append("scd").Append(" t");
            sb.Append(" JOIN ").Append("scdsub").Append(" t2 ON t2.scd = t.id");
            sb.AppendFormat(" WHERE t.ymd = {0} AND t2.hlp = {1} AND NOT (t.edhm <= {2} OR t.sthm >= {3})", ymd, hlp, chengeStEd.St, chengeStEd.Ed);

            var bookingState = false;
            using (PeldevexDbCore db = new PeldevexDbCore(PeldevexUtil.peldevex_config))
            using (var dr = db.GetSqlReader(sb.ToString()))
            {
                while (dr.Read())
                {
                    int scdId = dr.GetInt32(0);
                    dr.GetInt32(3);
                    int sthm = dr.GetInt32(1);
                    int edhm = dr.GetInt32(2);

                    if (scdId != origid)
                    {
                        // && binds tighter than ||: the row either ends within widened
                        // start..origst, or starts within origed..widened end. Example with gap 15
                        // and orig 1000-1100 (widened 945-1115): 930-1000 is margin-only, while
                        // 1030-1130 is a real overlap.
                        if (origst >= edhm && edhm >= chengeStEd.St || origed <= sthm && sthm <= chengeStEd.Ed)
                            bookingState = true;
                        else
                            return BookingState.Booking;
                    }
                }
            }

            if (bookingState)
                return BookingState.InterBooking;

            return BookingState.None;
        }

        /// <summary>
        /// Splits the helpers of every scd row on the event's day that clashes with the widened
        /// event range into two arrays. Margin-only clashes, by the same test as GetBookingStateH,
        /// go to interbkhlps and real overlaps go to bkhlps. A helper appears once per matching
        /// row, so it can repeat or appear in both arrays.
        /// </summary>
        public static void GetBookingH(RiyouEvent riyouEvent, out int[] bkhlps, out int[] interbkhlps)
        {
            var bkhlp = new List<int>();
            var interbkhlp = new List<int>();

            // 開催時間の最小間隔を考慮したStEdを取得
            var chengeStEd = GetStEdWithInterScdMin(riyouEvent.sthm, riyouEvent.edhm);

            StringBuilder sb = new StringBuilder(160);
            sb.Append("SELECT t.sthm,t.edhm,t.riy,t2.hlp");
            sb.Append(" FROM ").Append("scd").Append(" t");
            sb.Append(" JOIN ").Append("scdsub").Append(" t2 ON t2.scd = t.id");
            sb.AppendFormat(" WHERE t.ymd = {0} AND NOT (t.edhm <= {1} OR t.sthm >= {2})", riyouEvent.ymd, chengeStEd.St, chengeStEd.Ed);

            using (PeldevexDbCore db = new PeldevexDbCore(PeldevexUtil.peldevex_config))
            using (var dr = db.GetSqlReader(sb.ToString()))
            {
                while (dr.Read())
                {
                    int sthm = dr.GetInt32(0);
                    int edhm = dr.GetInt32(1);

                    if (riyouEvent.sthm >= edhm && edhm >= chengeStEd.St || riyouEvent.edhm <= sthm && sthm <= chengeStEd.Ed)
                    {
                        interbkhlp.Add(dr.GetInt32(3));
                    }
                    else
                    {
                        bkhlp.Add(dr.GetInt32(3));
                    }
                }
            }

            bkhlps = bkhlp.ToArray();
            interbkhlps = interbkhlp.ToArray();
        }

        /// <summary>
        /// 担当理容師取得
        /// </summary>
        /// <param name="riy"></param>
        /// <returns></returns>
        public static Helper[] GetTantoHelpers(int riy)
        {
            var helpCriteria = new Criteria
                                   {
                                       name = "helper",
                                       columns = HelperRepository.TableColumns
                                   };
            helpCriteria.join = "tanto t2 ON t2.hlp = t.id";
            helpCriteria.condition = "t.nouse = 0 AND t2.riy = " + riy.ToString();
            helpCriteria.order = "t.kana";

            using (HelperRepository repo = new HelperRepository())
            {
                return repo.FindAll(helpCriteria.CreateFindCommand("t"));
            }
        }

        /// <summary>
        /// 担当理容師取得
        /// </summary>
        /// <param name="riy"></param>
        /// <param name="hlp_not_in"></param>
        /// <returns></returns>
        public static Helper[] GetTantoHelpers(int riy, string hlp_not_in)
        {
            var helpCriteria = new Criteria
            {
                name = "helper",
                columns = HelperRepository.TableColumns
            };
            helpCriteria.join = "tanto t2 ON t2.hlp = t.id";
            helpCriteria.condition = string.Format("t.id NOT IN ({0}) AND t.nouse=0 AND t.level<=80 AND t2.riy={1}"
                    , SanitizeIdList(hlp_not_in), riy);
            helpCriteria.order = "t.kana";

            using (HelperRepository repo = new HelperRepository())
            {
                return repo.FindAll(helpCriteria.CreateFindCommand("t"));
            }
        }

        /// <summary>
        /// 理容師取得
        /// </summary>
        /// <param name="hlp_not_in"></param>
        /// <returns></returns>
        public static Helper[] GetHelpers(string hlp_not_in)
        {
            var helpCriteria = new Criteria
            {
                name = "helper",
                columns = HelperRepository.TableColumns
            };
            helpCriteria.condition = string.Format("t.id NOT IN ({0}) AND t.nouse=0 AND t.level<=80"
                    , SanitizeIdList(hlp_not_in));
            helpCriteria.order = "t.kana";

            using (HelperRepository repo = new HelperRepository())
            {
                return repo.FindAll(helpCriteria.CreateFindCommand("t"));
            }
        }

        /// <summary>
        /// Returns the full scd rows assigned to helper h that clash with the gap-widened st..ed
        /// range on ymd. The event with id scd is left out by the query itself rather than skipped
        /// while reading.
        /// </summary>
        public static RiyouEvent[] GetBookingRiyouEvents(int h, int ymd, int st, int ed, int scd)
        {
            // 開催時間の最小間隔を考慮したStEdを取得
            var chengeStEd = GetStEdWithInterScdMin(st, ed);

            StringBuilder sb = new StringBuilder(160);
            // Column list comes from RiyouEventRepository.TableColumns, each prefixed with the t
            // alias, so FindAll can map the rows.
            sb.Append("SELECT t.").Append(string.Join(",t.", RiyouEventRepository.TableColumns));
            sb.Append(" FROM ").Append("scd").Append(" t");
            sb.Append(" JOIN ").Append("scdsub").Append(" t2 ON t2.scd = t.id");
            sb.AppendFormat(" WHERE t.ymd={0} AND t2.hlp={1} AND NOT (t.edhm<={2} OR t.sthm>={3}) AND t.id<>{4}", ymd, h, chengeStEd.St, chengeStEd.Ed, scd);

            using (RiyouEventRepository repo = new RiyouEventRepository())
            {
                return repo.FindAll(sb.ToString());
            }
        }

        /// <summary>
        /// Id一覧から数字・カンマ・符号・空白以外を除く
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        private static string SanitizeIdList(string ids)
        {
            // Keeps only digits, commas, minus signs and spaces, so "1, 2;3x" becomes "1, 23".
            // Null passes through unchanged.
            if (ids == null)
                return null;
            return new string(ids.Where(c => char.IsDigit(c) || c == ',' || c == '-' || c == ' ').ToArray());
        }
    }
}
