/*
 * Records history log entries and reads them back. The HistoryLog overloads check the config
 * switches, fill an entry from the event (for schedule edits, with a short change memo) and pass
 * it to InsertLog, which stamps the logged-in user and the current time before the shared
 * repository inserts it. The Get methods pass straight through to repository queries, and
 * GetString turns one fetched row into six display strings.
 */
using SynoTec;
using SynoTec.Model;
using SynoTec.Model.Schedule;
using SynoTec.Model.User;
using SynoTec.Repository;
using SynoTec.Util;
using System.Linq;
using System.Text;

namespace SynoTec.Services
{
    public static class HistoryLogSvc
    {
        /// <summary>
        /// One repository for the whole class, created when the class is first used and shared by
        /// every call.
        /// </summary>
        private static HistoryLogRepository historyLogRepository = new HistoryLogRepository();

        /// <summary>
        /// 履歴ログレコードを文字列配列にして返します
        /// </summary>
        public static string[] GetString(HistoryLog hl)
        {
            HistoryLogType type;
            // A numeric string parses even when it names no defined member, so an unknown evntype
            // reaches the switch, matches no case and leaves column 1 empty.
            System.Enum.TryParse<HistoryLogType>(hl.evntype.ToString(), out type);
            //返却する配列を定義
            string[] ret = new string[]
            {
                hl.id.ToString(),
                "", "",
                hl.created.ToString(),
                string.Format("{0}{1}", hl.ymd != 0 ? hl.ymd.ToString() : "", hl.typ == 1 ? "v" : ""),
                hl.memo
            };
            //履歴ログの種類別に説明文字列セット
            switch (type)
            {
                // Only column 1 is set in this switch. The array holds id, event label, operator
                // name, creation time, the ymd followed by "v" when typ is 1 (ymd 0 with typ 1
                // gives just "v"), and memo.
                case HistoryLogType.Login:
                    ret[1] = "ﾛｸﾞｲﾝ";
                    break;
                case HistoryLogType.PsbImport:
                    ret[1] = "PSBｲﾝﾎﾟｰﾄ";
                    break;
                case HistoryLogType.PsbExport:
                    ret[1] = "PSBｴｸｽﾎﾟｰﾄ";
                    break;
                /* skd */
                case HistoryLogType.SkdAdd:
                    ret[1] = "追加";
                    break;
                case HistoryLogType.SkdRemove:
                    ret[1] = "削除";
                    break;
                case HistoryLogType.SkdChange:
                    ret[1] = "変更";
                    break;
                case HistoryLogType.SkdHlpChg:
                    ret[1] = "ﾍﾙﾊﾟ変更";
                    break;
                case HistoryLogType.MailSend:
                    ret[1] = "ﾒｰﾙ送信";
                    break;
                /* service */
                case HistoryLogType.SvcAdd:
                    ret[1] = "ｻｰﾋﾞｽ追加";
                    break;
                case HistoryLogType.SvcRemove:
                    ret[1] = "ｻｰﾋﾞｽ削除";
                    break;
                case HistoryLogType.SvcChange:
                    ret[1] = "ｻｰﾋﾞｽ変更";
                    break;
                /* helper other */
                case HistoryLogType.HlpOthAdd:
                    ret[1] = "ﾍﾙﾊﾟｰ他追加";
                    break;
                case HistoryLogType.HlpOthRemove:
                    ret[1] = "ﾍﾙﾊﾟｰ他削除";
                    break;
                case HistoryLogType.HlpOthChange:
                    ret[1] = "ﾍﾙﾊﾟｰ他変更";
                    break;
                /* helper */
                case HistoryLogType.HlpAdd:
                    ret[1] = "ﾍﾙﾊﾟｰ追加";
                    break;
                case HistoryLogType.HlpRemove:
                    ret[1] = "ﾍﾙﾊﾟｰ削除";
                    break;
                case HistoryLogType.HlpChange:
                    ret[1] = "ﾍﾙﾊﾟｰ変更";
                    break;
                case HistoryLogType.HlpPwdChg:
                    ret[1] = "ﾍﾙﾊﾟｰﾊﾟｽ変更";
                    break;
                /* user */
                case HistoryLogType.RiyAdd:
                    ret[1] = "利用者追加";
                    break;
                case HistoryLogType.RiyRemove:
                    ret[1] = "利用者削除";
                    break;
                case HistoryLogType.RiyChange:
                    ret[1] = "利用者変更";
                    break;
            }
            //履歴ログの操作者のIDから名前を取得してセット
            Helper hlp = PeldevexCache.GetHelperByID(hl.usrid);
            // A helper found in the cache gives the full name; otherwise a usrid of 0 is shown as
            // a guest and any other id as "N/A".
            if (hlp != null)
            {
                ret[2] = hlp.GetName(HlpViewType.Fullname);
            }
            else if (hl.usrid == 0)
            {
                ret[2] = "ゲスト";
            }
            else
            {
                ret[2] = "N/A";
            }

            return ret;
        }

        /// <summary>
        /// 履歴ログを日付が上のものから100件返します
        /// </summary>
        public static HistoryLog[] GetLog()
        {
            // The newest 100 entries, through FindAllBy's database-specific paging.
            return historyLogRepository.FindAllBy(0, 100);
        }
        /// <summary>
        /// 該当するスケジュールの履歴ログを日付が上のものから返します
        /// </summary>
        public static HistoryLog[] GetLogBySkd(int skd)
        {
            return historyLogRepository.FindAllBySkd(skd);
        }
        /// <summary>
        /// 予定のymdの履歴ログを返します
        /// </summary>
        public static HistoryLog[] GetLogByDay(int ymd, bool exhlp)
        {
            // exhlp keeps only entries with typ 0.
            return historyLogRepository.FindAllByDay(ymd, exhlp);
        }

        /// <summary>
        /// 履歴ログを記録します
        /// </summary>
        public static void HistoryLog(HistoryLogType type)
        {
            if (!PeldevexUtil.peldevex_config2.EnableLog) { return; }
            // EnableLog turns all logging off; login events are further gated by EnableLogLogin,
            // which the other overloads do not check.
            if (!PeldevexUtil.peldevex_config2.EnableLogLogin &&
                type == HistoryLogType.Login) { return; }
            // Only the event type is set here; user and time come from InsertLog.
            InsertLog(new HistoryLog() { evntype = (int)type });
        }

        /// <summary>
        /// 説明付きの履歴ログを記録します
        /// </summary>
        public static void HistoryLog(HistoryLogType type, string txt)
        {
            if (!PeldevexUtil.peldevex_config2.EnableLog) { return; }
            // A null description is stored as an empty string.
            InsertLog(new HistoryLog() { evntype = (int)type, memo = txt ?? "" });
        }

        /// <summary>
        /// 予定に関する履歴ログを記録します
        /// </summary>
        public static void HistoryLog(HistoryLogType type, RiyouEvent re, AttendHelper[] ahs)
        {
            if (!PeldevexUtil.peldevex_config2.EnableLog) { return; }
            HistoryLog log = new HistoryLog();
            log.evntype = (int)type;
            log.scd     = re.id;
            log.ymd     = re.ymd;
            // typ is 1 when the event's user reports IsSpScd; GetString shows such entries with
            // "v", and FindAllByDay with exhlp filters them out.
            log.typ     = (byte)(PeldevexCache.GetRiyouByID(re.riy).IsSpScd() ? 1 : 0);
            if (type == HistoryLogType.SkdRemove)
            {
                var sb = new StringBuilder();
                log.memo = sb.ToString();
            }
            InsertLog(log);
        }

        /// <summary>
        /// 予定に関する履歴ログを記録します
        /// </summary>
        public static void HistoryLog(HistoryLogType type, RiyouEvent newRe, AttendHelper[] newAhs, RiyouEvent oldRe, AttendHelper[] oldAhs)
        {
            if (!PeldevexUtil.peldevex_config2.EnableLog) { return; }
            HistoryLog log = new HistoryLog();
            log.evntype = (int)type;
            log.scd     = newRe.id;
            log.ymd     = newRe.ymd;
            log.typ     = (byte)(PeldevexCache.GetRiyouByID(newRe.riy).IsSpScd() ? 1 : 0);
            var memo = new StringBuilder();
            // Each changed field adds a prefixed value and a comma; for example, only sthm
            // changing to 1000 yields "始:1000,", which becomes "始:1000" once the last character is
            // cut. A service change writes the service's txtS from the cache, not its id.
            if (!newRe.Equals(oldRe))
            {
                if (newRe.srv != oldRe.srv) memo.Append("サ:").Append(PeldevexCache.GetService(newRe.srv).txtS).Append(',');
                if (newRe.sthm != oldRe.sthm) memo.Append("始:").Append(newRe.sthm).Append(',');
                if (newRe.edhm != oldRe.edhm) memo.Append("終:").Append(newRe.edhm).Append(',');
                if (newRe.mvhm != oldRe.mvhm) memo.Append("移:").Append(newRe.mvhm).Append(',');
                if (newRe.memo1 != oldRe.memo1) memo.Append("前:").Append(newRe.memo1).Append(',');
                if (newRe.memo2 != oldRe.memo2) memo.Append("後:").Append(newRe.memo2).Append(',');
                // Except compares AttendHelper values with their own equality, while
                // AttendHelperString compares only hlp IDs, so a change that keeps the same IDs
                // adds no text.
                if (newAhs.Except(oldAhs).Union(oldAhs.Except(newAhs)).Any())
                {
                    AttendHelperString(memo, newAhs, oldAhs);
                }
            }
            else if (
                /* 予定本体に違いがない場合はヘルパー編集のログとみなす */
                newAhs.Except(oldAhs).Union(oldAhs.Except(newAhs)).Any()
                )
            {
                // This overrides whatever type the caller passed.
                log.evntype = (int)HistoryLogType.SkdHlpChg;
                AttendHelperString(memo, newAhs, oldAhs);
            }
            else
            {
                // Nothing differs, so no entry is written.
                return;
            }

            //最後の要素(,)を削除
            if (memo.Length > 0)
            {
                // An empty memo is still logged when Equals reports a difference that none of the
                // listed fields shows.
                memo.Remove(memo.Length - 1, 1);
            }
            log.memo = memo.ToString();
            InsertLog(log);
        }

        /// <summary>
        /// Appends one entry per helper ID found in only one of the two lists: "IN:" when it is in
        /// the new list, "OUT:" when only in the old one, then the helper's name1 and a comma.
        /// Example: new {3,5} and old {5,7} give IN for 3, then OUT for 7.
        /// </summary>
        private static void AttendHelperString(StringBuilder sb, AttendHelper[] newAhs, AttendHelper[] oldAhs)
        {
            var newHlps = from n in newAhs select n.hlp;
            var oldHlps = from n in oldAhs select n.hlp;
            foreach (var i in newHlps.Except(oldHlps).Union(oldHlps.Except(newHlps)))
            {
                if (newHlps.Contains(i)) sb.Append("IN:");
                else sb.Append("OUT:");
                sb.Append(PeldevexCache.GetHelperByID(i).name1).Append(',');
            }
        }

        private static void InsertLog(HistoryLog log)
        {
            // Stamps the current login's id and local time, then Add fills in log.id from the
            // database.
            log.usrid = LoginHelper.id;
            log.created = System.DateTime.Now;
            historyLogRepository.Add(log);
        }
    }
}
