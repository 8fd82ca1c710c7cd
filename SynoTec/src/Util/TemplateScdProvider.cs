/*
 * Loads template schedules with their helper assignments from the tplscd and tplscdsub tables.
 * Queries cover one cell or a whole sheet, keyed either by client or by helper. Each query method
 * puts parent and child columns into one result set, ordered so that every template's rows are
 * adjacent. SetDataCore then folds those rows into TemplateScd objects, each carrying a
 * TemplateScdSub array. The column lists come from the repositories and SetDataCore reads by
 * position, so parent columns must land at 0–9 and child columns from 10.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SynoTec.Model.Schedule;
using SynoTec.Repository.Schedule;

namespace SynoTec.Util
{
    public class TemplateScdProvider
    {
        public static TemplateScd[] GetCelTplScdByR(byte sheet, int cel, int riy)
        {
            var sql = new StringBuilder(160);
            sql.Append("SELECT t.").Append(string.Join(",t.", TemplateScdRepository.TableColumns));
            sql.Append(",t2.").Append(string.Join(",t2.", TemplateScdSubRepository.TableColumns));
            sql.Append(" FROM ").Append("tplscd").Append(" t");
            // LEFT JOIN keeps templates that have no helper; their child columns read as null. The
            // helper table is joined only to sort helpers by kana.
            sql.Append(" LEFT JOIN ").Append("tplscdsub").Append(" t2 ON t2.scd = t.id");
            sql.Append(" LEFT JOIN ").Append("helper").Append(" t3 ON t3.id = t2.hlp");
            // Sorting by id after the time columns keeps one template's rows together. Within a
            // template, helpers with higher seiq come first, then by kana.
            sql.AppendFormat(" WHERE t.sheet={0} AND t.day_of_wk={1} AND t.riy={2} ORDER BY t.sthm, t.edhm, t.id, t2.seiq DESC, t3.kana", sheet, cel, riy);

            return SetDataCore(sql.ToString());
        }
        /// <summary>
        /// riy is matched against t2.hlp. The inner join returns only that helper's assignment
        /// rows, so each result's scdsub holds just that helper.
        /// </summary>
        public static TemplateScd[] GetCelTplScdByH(byte sheet, int cel, int riy)
        {
            var sql = new StringBuilder(128);
            sql.Append("SELECT t.").Append(string.Join(",t.", TemplateScdRepository.TableColumns));
            sql.Append(",t2.").Append(string.Join(",t2.", TemplateScdSubRepository.TableColumns));
            sql.Append(" FROM ").Append("tplscd").Append(" t");
            sql.Append(" JOIN ").Append("tplscdsub").Append(" t2 ON t2.scd = t.id");
            sql.AppendFormat(" WHERE t.sheet={0} AND t.day_of_wk={1} AND t2.hlp={2} ORDER BY t.sthm", sheet, cel, riy);

            return SetDataCore(sql.ToString());
        }

        public static TemplateScd[] GetMthTplScdByR(byte sheet, int riy)
        {
            var sql = new StringBuilder(160);
            sql.Append("SELECT t.").Append(string.Join(",t.", TemplateScdRepository.TableColumns));
            sql.Append(",t2.").Append(string.Join(",t2.", TemplateScdSubRepository.TableColumns));
            sql.Append(" FROM ").Append("tplscd").Append(" t");
            sql.Append(" LEFT JOIN ").Append("tplscdsub").Append(" t2 ON t2.scd = t.id");
            sql.Append(" LEFT JOIN ").Append("helper").Append(" t3 ON t3.id = t2.hlp");
            sql.AppendFormat(" WHERE t.sheet={0} AND t.riy={1} ORDER BY t.day_of_wk, t.sthm, t.edhm, t.id, t2.seiq DESC, t3.kana", sheet, riy);

            return SetDataCore(sql.ToString());
        }
        public static TemplateScd[] GetMthTplScdByH(byte sheet, int hlp)
        {
            var sql = new StringBuilder(128);
            sql.Append("SELECT t.").Append(string.Join(",t.", TemplateScdRepository.TableColumns));
            sql.Append(",t2.").Append(string.Join(",t2.", TemplateScdSubRepository.TableColumns));
            sql.Append(" FROM ").Append("tplscd").Append(" t");
            sql.Append(" JOIN ").Append("tplscdsub").Append(" t2 ON t2.scd = t.id");
            // The subquery picks every template the helper works on, and the join then brings back
            // all helper rows of those templates, so scdsub also lists co-workers.
            sql.AppendFormat(" WHERE t.sheet={0} AND t2.scd IN(SELECT scd FROM tplscdsub WHERE hlp={1}) ORDER BY t.day_of_wk, t.sthm, t.id", sheet, hlp);

            return SetDataCore(sql.ToString());
        }

        /// <summary>
        /// Reads the rows in order and starts a new TemplateScd whenever the id differs from the
        /// previous row, closing the pending one with its collected children. Rows of one id must
        /// therefore be consecutive, or that template would be emitted twice.
        /// </summary>
        private static TemplateScd[] SetDataCore(string sql)
        {
            var list = new List<TemplateScd>();
            var subList = new List<TemplateScdSub>();
            // -1 makes the first row open a template, as long as no id is -1.
            int scdId = -1;
            TemplateScd scd = null;
            using (var db = new PeldevexDbCore(PeldevexUtil.peldevex_config))
            using (var sdr = db.GetSqlReader(sql))
            {
                while (sdr.Read())
                {
                    // 親テーブル
                    var id = sdr.GetInt32(0);
                    if (id != scdId)
                    {
                        scdId = id;
                        if (scd != null)
                        {
                            // ToArray copies the list, so clearing subList below does not touch
                            // the stored array.
                            scd.scdsub = subList.ToArray();
                            list.Add(scd);
                        }
                        scd = new TemplateScd();
                        scd.id = id;
                        scd.dayOfWk = sdr.GetByte(1);
                        scd.sheet = sdr.GetByte(2);
                        scd.riy = sdr.GetInt32(3);
                        scd.srv = sdr.GetString(4);
                        scd.sthm = sdr.GetInt32(5);
                        scd.edhm = sdr.GetInt32(6);
                        scd.mvhm = sdr.GetInt32(7);
                        scd.memo = sdr.GetString(8);
                        scd.ninzu = sdr.GetByte(9);

                        subList.Clear();
                    }

                    // 子テーブル
                    if (sdr.IsDBNull(10)) continue;

                    // Reached only when column 10 is not null, so a template whose single row had
                    // no child ends with an empty scdsub. Column 11 is not read; scd is taken from
                    // the parent id.
                    var scdsub = new TemplateScdSub();
                    scdsub.scd = scdId;
                    scdsub.id = sdr.GetInt32(10);
                    scdsub.hlp = sdr.GetInt32(12);
                    scdsub.seiq = sdr.GetByte(13);
                    subList.Add(scdsub);
                }

                // The last template has no following id change, so it is flushed here. With no
                // rows at all, the result is an empty array.
                if (scd != null)
                {
                    scd.scdsub = subList.ToArray();
                    list.Add(scd);
                }
            }

            return list.ToArray();
        }
    }
}
