/*
 * Formats template schedule entries as one-line display strings. ToLabelString builds a cell label
 * for a day index. The other four formatters start with an HH:MM range from SetTimeString, then
 * add the service name, the client name, helper names or the memo, depending on whether the view
 * is per client (R) or per helper (H). Names come from PeldevexCache, using the display types in
 * peldevex_config2.
 */
using System.Linq;
using System.Text;
using SynoTec.Model.User;
using SynoTec.Model.Schedule;

namespace SynoTec.Util
{
    public static class TemplateScdFormatter
    {
        public static string ToLabelString(byte dayOfWk)
        {
            return string.Format("{0}番　第{1}週（{2}）",
                (dayOfWk + 1), (dayOfWk / 7 + 1), "日月火水木金土".Substring(dayOfWk % 7, 1));
        }

        public static string ToScSelectTplStringR(TemplateScd templateScd)
        {
            var sb = new StringBuilder(40);
            SetTimeString(sb, templateScd);
            sb.Append(' ').Append(PeldevexCache.GetService(templateScd.srv).txtS);
            SetHlpString(sb, templateScd.scdsub);

            return sb.ToString();
        }

        public static string ToScInputTplStringR(TemplateScd templateScd)
        {
            var sb = new StringBuilder(40);
            SetTimeString(sb, templateScd);
            SetHlpString(sb, templateScd.scdsub);
            if (!string.IsNullOrEmpty(templateScd.memo)) sb.Append(' ').Append(templateScd.memo);

            return sb.ToString();
        }

        public static string ToScSelectTplStringH(TemplateScd templateScd)
        {
            var riyViewType = PeldevexUtil.peldevex_config2.RiyouViewType;
            var riyou = PeldevexCache.GetRiyouByID(templateScd.riy);

            var sb = new StringBuilder(40);
            SetTimeString(sb, templateScd);
            sb.Append(' ').Append(riyou.GetName(riyViewType));
            sb.Append(' ').Append(PeldevexCache.GetService(templateScd.srv).txtS);

            return sb.ToString();
        }

        public static string ToScInputTplStringH(TemplateScd templateScd, int h)
        {
            var riyViewType = PeldevexUtil.peldevex_config2.RiyouViewType;
            var riyou = PeldevexCache.GetRiyouByID(templateScd.riy);

            var sb = new StringBuilder(40);
            SetTimeString(sb, templateScd);
            sb.Append(' ').Append(riyou.GetName(riyViewType));
            // Leaves helper h itself out of the list. blank=true drops the 未設定 placeholder when no
            // other helper remains.
            SetHlpString(sb, templateScd.scdsub.Where(n=>n.hlp != h).ToArray(), true);
            if (!string.IsNullOrEmpty(templateScd.memo)) sb.Append(' ').Append(templateScd.memo);

            return sb.ToString();
        }

        private static void SetTimeString(StringBuilder sb, TemplateScd scd)
        {
            // sthm and edhm hold times as HHMM integers, so 930 and 1045 print as "09:30～10:45".
            sb.AppendFormat("{0:00}:{1:00}～{2:00}:{3:00}", 
                scd.sthm / 100, scd.sthm % 100, scd.edhm / 100, scd.edhm % 100);
        }
        /// <summary>
        /// Appends a space and at most the first two helper names, each followed by a space, with
        /// seiq 0 helpers in parentheses. The trailing space is then trimmed, and 他 marks a list
        /// longer than two. Example: helpers A (seiq 1), B (seiq 0) and C give " A (B)他".
        /// </summary>
        private static void SetHlpString(StringBuilder sb, TemplateScdSub[] scdsubs, bool blank=false)
        {
            var helperViewType = PeldevexUtil.peldevex_config2.HelperViewType;

            sb.Append(' ');

            var subs = scdsubs.Take(2);
            foreach (var sub in subs)
            {
                if (sub.seiq == 0)
                    sb.AppendFormat("({0}) ", PeldevexCache.GetHelperByID(sub.hlp).GetName(helperViewType));
                else
                    sb.AppendFormat("{0} ", PeldevexCache.GetHelperByID(sub.hlp).GetName(helperViewType));
            }
            if (!subs.Any())
            {
                if (blank)
                {
                    // With blank set and no helpers, removing the leading space leaves the builder
                    // exactly as it was before the call.
                    sb.Remove(sb.Length - 1, 1);
                    return;
                }
                // The placeholder carries its own trailing space, so the shared trim below works
                // for both paths.
                sb.Append("未設定 ");
            }

            sb.Remove(sb.Length - 1, 1);
            if (scdsubs.Length > 2)
                sb.Append('他');
        }

    }
}
