/*
 * Reads and records the actual in and out times (inhm, outhm) stored for a schedule and helper
 * pair through AttendHelperRepository, with -1 meaning a time not yet entered.
 */
using SynoTec.Model.Schedule;

namespace SynoTec.Util
{
    public class JissekiService
    {
        public static Jisseki GetJisseki(PeldevexConfig cfg, int scd, int hlp)
        {
            var repo = new Repository.Schedule.AttendHelperRepository();
            var existing = repo.FindBySkd(scd, hlp);
            Jisseki jisseki = null;
            // Returns null when the pair has no record; otherwise only the two times are copied.
            if (existing != null)
            {
                jisseki = new Jisseki();
                jisseki.inhm = existing.inhm;
                jisseki.outhm = existing.outhm;
            }

            return jisseki;
        }

        /// <summary>
        /// スケジュールに実績を入力する
        /// </summary>
        public static bool SetScdJisseki(PeldevexConfig cfg, int scd, int hlp, JissekiType type, int inhm, int outhm)
        {
            // Both times being -1 means there is nothing to record.
            if (inhm == -1 && outhm == -1)
            {
                return false;
            }

            var repo = new Repository.Schedule.AttendHelperRepository();
            var existing = repo.FindBySkd(scd, hlp);
            if (existing == null)
            {
                return false;
            }

            bool success = false;
            int i = existing.inhm;
            int o = existing.outhm;
            // A time is written only while the stored one is still -1, so this method never
            // overwrites a recorded time; Update receives the edited clone together with the
            // stored record.
            if (inhm != -1 && i == -1)
            {
                var clone = existing.DeepClone();
                clone.inhm = inhm;
                repo.Update(clone, existing);
                success = true;
            }

            if (outhm != -1 && o == -1)
            {
                var clone = existing.DeepClone();
                clone.outhm = outhm;
                repo.Update(clone, existing);
                success = true;
            }

            // True when at least one update was issued.
            return success;
        }
    }
}
