/*
 * Turns RiyouEvent values into the display strings used by input fields, selection lists, schedule
 * cells and a memo history. ymd is split by division into a four-digit, two-digit and two-digit
 * part. sthm and edhm are split into hours and minutes, so 930 prints as 9:30 or 09:30 depending
 * on the format. Service, riyou and helper names come from PeldevexCache. The riyou and helper
 * view types are read from peldevex_config2 on each call, so a settings change applies to the next
 * string built.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SynoTec.Model.Schedule;
using SynoTec.Model.User;
using SynoTec.Repository.Schedule;
using SynoTec.Repository.User;

namespace SynoTec.Util
{
    public static class RiyouEventFormatter
    {
        public static string ToScInputRiyString(RiyouEvent riyouEvent)
        {
            // Month and day are not zero-padded: ymd 12340105 gives 1234/1/5.
            return string.Format("{0}/{1}/{2}",
                riyouEvent.ymd / 10000,
                riyouEvent.ymd % 10000 / 100,
                riyouEvent.ymd % 100);
        }

        public static string ToScInputHlpString(RiyouEvent riyouEvent)
        {
            // Hours are unpadded and minutes have two digits: sthm 930 and edhm 1100 give
            // 9:30～11:00.
            return string.Format("{0}/{1}/{2} {3}:{4:00}～{5}:{6:00}",
                riyouEvent.ymd / 10000,
                riyouEvent.ymd % 10000 / 100,
                riyouEvent.ymd % 100,
                riyouEvent.sthm / 100,
                riyouEvent.sthm % 100,
                riyouEvent.edhm / 100,
                riyouEvent.edhm % 100);
        }

        public static string ToScSelectRiyString(RiyouEvent riyouEvent)
        {
            // Hours are padded here, so sthm 930 gives 09:30. The service short text follows the
            // time range.
            return string.Format("{0:00}:{1:00}～{2:00}:{3:00} {4}",
                riyouEvent.sthm / 100,
                riyouEvent.sthm % 100,
                riyouEvent.edhm / 100,
                riyouEvent.edhm % 100,
                PeldevexCache.GetService(riyouEvent.srv).txtS);
        }

        public static string ToScSelectNoHlpString(RiyouEvent riyouEvent)
        {
            // The service short text comes first, followed by the riyou name in the configured
            // view type.
            RiyViewType rt = PeldevexUtil.peldevex_config2.RiyouViewType;
            return string.Format("{0:00}:{1:00}～{2:00}:{3:00} {4} {5}",
                riyouEvent.sthm / 100,
                riyouEvent.sthm % 100,
                riyouEvent.edhm / 100,
                riyouEvent.edhm % 100,
                PeldevexCache.GetService(riyouEvent.srv).txtS,
                PeldevexCache.GetRiyouByID(riyouEvent.riy).GetName(rt));
        }

        public static string ToScSelectHlpString(RiyouEvent riyouEvent)
        {
            RiyViewType rt = PeldevexUtil.peldevex_config2.RiyouViewType;
            Riyou riyou = PeldevexCache.GetRiyouByID(riyouEvent.riy);
            // For a riyou where IsSpScd is true, the full name is shown and the service is left
            // out. Otherwise the configured name comes first and the service text second, the
            // reverse of ToScSelectNoHlpString.
            if (riyou.IsSpScd())
            {
                return string.Format("{0:00}:{1:00}～{2:00}:{3:00} {4}",
                    riyouEvent.sthm / 100,
                    riyouEvent.sthm % 100,
                    riyouEvent.edhm / 100,
                    riyouEvent.edhm % 100,
                    riyou.GetName(RiyViewType.Fullname));
            }

            return string.Format("{0:00}:{1:00}～{2:00}:{3:00} {4} {5}",
                riyouEvent.sthm / 100,
                riyouEvent.sthm % 100,
                riyouEvent.edhm / 100,
                riyouEvent.edhm % 100,
                riyou.GetName(rt),
                PeldevexCache.GetService(riyouEvent.srv).txtS);
        }

        public static string ToScdRiyouString(RiyouEvent riyouEvent)
        {
            HlpViewType ht = PeldevexUtil.peldevex_config2.HelperViewType;
            var builder = new StringBuilder(128);
            // With no attendants the helper part reads 未設定, and memo1 is still appended after it.
            if (riyouEvent.attend.Length == 0)
            {
                builder.Append("未設定");
            }
            else
            {
                // At most two helpers are named. An attendant with seiq 1 appears as is and any
                // other in parentheses. Each name is followed by a space, and the last one is
                // trimmed below.
                foreach (var attend in riyouEvent.attend.Take(2))
                {
                    if (attend.seiq == 1)
                    {
                        builder.AppendFormat("{0}", PeldevexCache.GetHelperByID(attend.hlp).GetName(ht));
                    }
                    else
                    {
                        builder.AppendFormat("({0})", PeldevexCache.GetHelperByID(attend.hlp).GetName(ht));
                    }
                    builder.Append(' ');
                }
                if (builder.Length > 0)
                {
                    builder.Remove(builder.Length - 1, 1);
                }
                // When there are more than two attendants, 他 is appended directly after the second
                // name. Example: seiq 1, 2, 2 gives 'A (B)他'.
                if (riyouEvent.attend.Skip(2).Any()) builder.Append("他");
            }
            if (!string.IsNullOrEmpty(riyouEvent.memo1))
            {
                builder.AppendFormat(" {0}", riyouEvent.memo1);
            }
            // The times are joined with a hyphen here, unlike the ～ used in the input and select
            // formats.
            return string.Format("{0:00}:{1:00}-{2:00}:{3:00} {4}",
                riyouEvent.sthm / 100,
                riyouEvent.sthm % 100,
                riyouEvent.edhm / 100,
                riyouEvent.edhm % 100,
                builder);
        }

        public static string ToScdHelperString(RiyouEvent riyouEvent)
        {
            RiyViewType rt = PeldevexUtil.peldevex_config2.RiyouViewType;
            Riyou riyou = PeldevexCache.GetRiyouByID(riyouEvent.riy);
            // A riyou where IsSpScd is true shows its full name; any other riyou uses the
            // configured view type.
            return string.Format("{0:00}:{1:00}-{2:00}:{3:00} {4}",
                riyouEvent.sthm / 100,
                riyouEvent.sthm % 100,
                riyouEvent.edhm / 100,
                riyouEvent.edhm % 100,
                riyou.IsSpScd() ? riyou.GetName(RiyViewType.Fullname) : riyou.GetName(rt));
        }

        public static string ToScdNoHelperString(RiyouEvent riyouEvent)
        {
            HlpViewType ht = PeldevexUtil.peldevex_config2.HelperViewType;
            RiyViewType rt = PeldevexUtil.peldevex_config2.RiyouViewType;
            var builder = new StringBuilder(32);
            // Only the first attendant is shown, with no mark for any others. The leading space
            // belongs to this text, so item {5} follows the riyou name directly.
            if (riyouEvent.attend.Length != 0)
            {
                var attend = riyouEvent.attend[0];
                if (attend.seiq == 1)
                {
                    builder.AppendFormat(" {0}", PeldevexCache.GetHelperByID(attend.hlp).GetName(ht));
                }
                else
                {
                    builder.AppendFormat(" ({0})", PeldevexCache.GetHelperByID(attend.hlp).GetName(ht));
                }
            }
            if (!string.IsNullOrEmpty(riyouEvent.memo1))
            {
                builder.AppendFormat(" {0}", riyouEvent.memo1);
            }
            return string.Format("{0:00}:{1:00}-{2:00}:{3:00} {4}{5}",
                riyouEvent.sthm / 100,
                riyouEvent.sthm % 100,
                riyouEvent.edhm / 100,
                riyouEvent.edhm % 100,
                PeldevexCache.GetRiyouByID(riyouEvent.riy).GetName(rt),
                builder);
        }

        public static string ToScdHelperOtherString(RiyouEvent riyouEvent)
        {
            var builder = new StringBuilder();
            builder.AppendFormat("{0:00}:{1:00}-{2:00}:{3:00}", riyouEvent.sthm / 100, riyouEvent.sthm % 100, riyouEvent.edhm / 100, riyouEvent.edhm % 100);
            builder.Append(' ');
            foreach (var line in riyouEvent.attend)
            {
                // Uses name1 directly and ignores HelperViewType. Names are separated by commas
                // without spaces.
                builder.Append(PeldevexCache.GetHelperByID(line.hlp).name1).Append(',');
            }
            // Removes the last comma. With no attendants it removes the space after the time range
            // instead, leaving only the times.
            return builder.Remove(builder.Length - 1, 1).ToString();
        }

        public static string ToScdMemoString(RiyouEvent[] riyouEvents)
        {
            // Entries are numbered from 1 in array order and show only month and day, without the
            // year.
            int i = 0;
            var builder = new StringBuilder();
            foreach (var line in riyouEvents)
            {
                builder.AppendFormat("{0}. ", ++i);
                builder.AppendFormat("{0}/{1} {2}:{3:00}～{4}:{5:00} {6}\r\n",
                    line.ymd % 10000 / 100,
                    line.ymd % 100,
                    line.sthm / 100,
                    line.sthm % 100,
                    line.edhm / 100,
                    line.edhm % 100,
                    PeldevexCache.GetService(line.srv).txtS);
                // memo2 under 【事後】 is written before memo1 under 【事前】, and each is followed by a
                // blank line.
                if (!string.IsNullOrEmpty(line.memo2))
                {
                    builder.Append("【事後】\r\n")
                           .Append(line.memo2)
                           .Append("\r\n\r\n");
                }
                if (!string.IsNullOrEmpty(line.memo1))
                {
                    builder.Append("【事前】\r\n")
                           .Append(line.memo1)
                           .Append("\r\n\r\n");
                }
                builder.Append("\r\n");
            }
            // The builder only grows inside the loop, so it is empty only for an empty array,
            // which returns the fixed no-memo message.
            if (builder.Length == 0) return "過去メモはありません。";
            return builder.Remove(builder.Length - 1, 1).ToString();
        }
    }
}
