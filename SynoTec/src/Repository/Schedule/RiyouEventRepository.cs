/*
 * Persists schedule events in the scd table: one row per event, holding a riy key, times, two
 * memos, numeric readings, ninzu and three flag bytes. Add and Update write only informative
 * columns, as the scdsub repository does, with strings quoted via SafeSqlLiteral and bools stored
 * as 1 or 0. SpecialAdd builds on Add. Once the event has its id, SpecialAdd bulk-inserts the
 * attending helpers into scdsub and, for dates not before a given day, records each helper/date
 * pair in scdupdate. Deprecated_Add inserts a reduced column set and finds the new id by excluding
 * matching rows that existed before the insert.
 */
using System.Text;
using System.Collections.Generic;
using SynoTec.Model.Schedule;

namespace SynoTec.Repository.Schedule
{
    internal class RiyouEventRepository : BaseRepository<RiyouEvent>
    {
        public const string TableName = "scd";

        /// <summary>
        /// There are twenty columns, and their positions matter: Add picks column names by index
        /// and SetDataCore reads by the same ordinals.
        /// </summary>
        public static readonly string[] TableColumns = new string[]
        {
            "id", "ymd", "riy", "srv", "sthm", "edhm", "mvhm", "memo1", "memo2",
            "taion", "sinpaku", "hainyo", "haiben", "ksthm", "kedhm", "ksvcd", "ninzu",
            "syokai", "kinkyu", "taisei"
        };

        public RiyouEventRepository()
        {
            this.db = new PeldevexDbCore(PeldevexUtil.peldevex_config);
            this.db.Close();
        }

        // --------------------------------------------------------------------------

        protected override RiyouEvent SetDataCore(PeldevexDbCoreReader reader)
        {
            // ninzu stays a byte. syokai, kinkyu and taisei are stored as bytes and become true
            // only for the value 1, so any other stored value reads as false.
            return new RiyouEvent
            {
                id = reader.GetInt32(0),
                ymd = reader.GetInt32(1),
                riy = reader.GetInt32(2),
                srv = reader.GetString(3),
                sthm = reader.GetInt32(4),
                edhm = reader.GetInt32(5),
                mvhm = reader.GetInt32(6),
                memo1 = reader.GetString(7),
                memo2 = reader.GetString(8),
                taion = reader.GetInt32(9),
                sinpaku = reader.GetInt32(10),
                hainyo = reader.GetInt32(11),
                haiben = reader.GetInt32(12),
                ksthm = reader.GetInt32(13),
                kedhm = reader.GetInt32(14),
                ksvcd = reader.GetInt32(15),
                ninzu = reader.GetByte(16),
                syokai = reader.GetByte(17) == 1,
                kinkyu = reader.GetByte(18) == 1,
                taisei = reader.GetByte(19) == 1
            };
        }

        // --------------------------------------------------------------------------

        public override RiyouEvent FindByPk(int pk)
        {
            var c = new Criteria
            {
                name = TableName,
                columns = TableColumns,
                condition = "t.id = " + pk
            };
            return Find(c.CreateFindCommand("t"));
        }

        // --------------------------------------------------------------------------

        public override void DeleteByPk(int pk)
        {
            StringBuilder sb = new StringBuilder(44);
            sb.Append("DELETE FROM ");
            sb.Append(TableName);
            sb.Append(" WHERE id = ");
            sb.Append(pk);
            this.db.Open();
            this.db.ExecSqlQuery(sb.ToString());
            this.db.Close();
        }

        // --------------------------------------------------------------------------

        public override void Delete(RiyouEvent entity) { DeleteByPk(entity.id); }

        // --------------------------------------------------------------------------

        public override void Add(RiyouEvent entity)
        {
            RiyouEvent re_init = new RiyouEvent();
            StringBuilder sb = new StringBuilder(64);
            StringBuilder sv = new StringBuilder(64);
            sb.Append("INSERT INTO ");
            sb.Append(TableName);
            sb.Append('(');
            sv.Append(" VALUES (");

            // riy is always written and id never is. Every other column is included only when it
            // differs from a new RiyouEvent, and string fields are compared by value. Each
            // TableColumns index in sb must sit at the same position as its value in sv.
            sb.Append(TableColumns[2]);
            sv.Append(entity.riy);

            if (entity.ymd != re_init.ymd)
            {
                sb.Append(',').Append(TableColumns[1]);
                sv.Append(',').Append(entity.ymd);
            }

            if (entity.srv != re_init.srv)
            {
                sb.Append(',').Append(TableColumns[3]);
                sv.AppendFormat(",'{0}'", PeldevexDb.SafeSqlLiteral(entity.srv));
            }

            if (entity.sthm != re_init.sthm)
            {
                sb.Append(',').Append(TableColumns[4]);
                sv.Append(',').Append(entity.sthm);
            }

            if (entity.edhm != re_init.edhm)
            {
                sb.Append(',').Append(TableColumns[5]);
                sv.Append(',').Append(entity.edhm);
            }

            if (entity.mvhm != re_init.mvhm)
            {
                sb.Append(',').Append(TableColumns[6]);
                sv.Append(',').Append(entity.mvhm);
            }

            if (entity.memo1 != re_init.memo1)
            {
                sb.Append(',').Append(TableColumns[7]);
                sv.AppendFormat(",'{0}'", PeldevexDb.SafeSqlLiteral(entity.memo1));
            }

            if (entity.memo2 != re_init.memo2)
            {
                sb.Append(',').Append(TableColumns[8]);
                sv.AppendFormat(",'{0}'", PeldevexDb.SafeSqlLiteral(entity.memo2));
            }

            if (entity.taion != re_init.taion)
            {
                sb.Append(',').Append(TableColumns[9]);
                sv.Append(',').Append(entity.taion);
            }

            if (entity.sinpaku != re_init.sinpaku)
            {
                sb.Append(',').Append(TableColumns[10]);
                sv.Append(',').Append(entity.sinpaku);
            }

            if (entity.hainyo != re_init.hainyo)
            {
                sb.Append(',').Append(TableColumns[11]);
                sv.Append(',').Append(entity.hainyo);
            }

            if (entity.haiben != re_init.haiben)
            {
                sb.Append(',').Append(TableColumns[12]);
                sv.Append(',').Append(entity.haiben);
            }

            if (entity.ksthm != re_init.ksthm)
            {
                sb.Append(',').Append(TableColumns[13]);
                sv.Append(',').Append(entity.ksthm);
            }

            if (entity.kedhm != re_init.kedhm)
            {
                sb.Append(',').Append(TableColumns[14]);
                sv.Append(',').Append(entity.kedhm);
            }

            if (entity.ksvcd != re_init.ksvcd)
            {
                sb.Append(',').Append(TableColumns[15]);
                sv.Append(',').Append(entity.ksvcd);
            }

            if (entity.ninzu != re_init.ninzu)
            {
                sb.Append(',').Append(TableColumns[16]);
                sv.Append(',').Append(entity.ninzu);
            }

            if (entity.syokai != re_init.syokai)
            {
                sb.Append(',').Append(TableColumns[17]);
                // A flag that differs from the initial instance is written as 1 or 0, the values
                // SetDataCore maps back.
                sv.Append(',').Append(entity.syokai ? 1 : 0);
            }

            if (entity.kinkyu != re_init.kinkyu)
            {
                sb.Append(',').Append(TableColumns[18]);
                sv.Append(',').Append(entity.kinkyu ? 1 : 0);
            }

            if (entity.taisei != re_init.taisei)
            {
                sb.Append(',').Append(TableColumns[19]);
                sv.Append(',').Append(entity.taisei ? 1 : 0);
            }

            sv.Append(')');
            sb.Append(')');

            sb.Append(sv.ToString());

            this.db.Open();
            this.db.ExecSqlQuery(sb.ToString());
            // The key is read back before Close and stored in entity.id. SpecialAdd depends on it
            // for the scdsub rows it writes next.
            entity.id = (int)this.db.GetLastId();
            this.db.Close();
        }

        // --------------------------------------------------------------------------

        public override void Update(RiyouEvent target, RiyouEvent orig)
        {
            // Only changed fields are sent, and the row is found by orig.id. Example: edhm changed
            // to 1800 and kinkyu to true with orig.id 40 gives UPDATE scd SET edhm=1800,kinkyu=1
            // WHERE id = 40.
            StringBuilder sb = new StringBuilder(64);

            if (target.ymd != orig.ymd)
            {
                sb.AppendFormat(",ymd={0}", target.ymd);
            }

            if (target.riy != orig.riy)
            {
                sb.AppendFormat(",riy={0}", target.riy);
            }

            if (target.srv != orig.srv)
            {
                sb.AppendFormat(",srv='{0}'", PeldevexDb.SafeSqlLiteral(target.srv));
            }

            if (target.sthm != orig.sthm)
            {
                sb.AppendFormat(",sthm={0}", target.sthm);
            }

            if (target.edhm != orig.edhm)
            {
                sb.AppendFormat(",edhm={0}", target.edhm);
            }

            if (target.mvhm != orig.mvhm)
            {
                sb.AppendFormat(",mvhm={0}", target.mvhm);
            }

            if (target.memo1 != orig.memo1)
            {
                sb.AppendFormat(",memo1='{0}'", PeldevexDb.SafeSqlLiteral(target.memo1));
            }

            if (target.memo2 != orig.memo2)
            {
                sb.AppendFormat(",memo2='{0}'", PeldevexDb.SafeSqlLiteral(target.memo2));
            }

            if (target.taion != orig.taion)
            {
                sb.AppendFormat(",taion={0}", target.taion);
            }

            if (target.sinpaku != orig.sinpaku)
            {
                sb.AppendFormat(",sinpaku={0}", target.sinpaku);
            }

            if (target.hainyo != orig.hainyo)
            {
                sb.AppendFormat(",hainyo={0}", target.hainyo);
            }

            if (target.haiben != orig.haiben)
            {
                sb.AppendFormat(",haiben={0}", target.haiben);
            }

            if (target.ksthm != orig.ksthm)
            {
                sb.AppendFormat(",ksthm={0}", target.ksthm);
            }

            if (target.kedhm != orig.kedhm)
            {
                sb.AppendFormat(",kedhm={0}", target.kedhm);
            }

            if (target.ksvcd != orig.ksvcd)
            {
                sb.AppendFormat(",ksvcd={0}", target.ksvcd);
            }

            if (target.ninzu != orig.ninzu)
            {
                sb.AppendFormat(",ninzu={0}", target.ninzu);
            }

            if (target.syokai != orig.syokai)
            {
                sb.AppendFormat(",syokai={0}", target.syokai ? 1 : 0);
            }

            if (target.kinkyu != orig.kinkyu)
            {
                sb.AppendFormat(",kinkyu={0}", target.kinkyu ? 1 : 0);
            }

            if (target.taisei != orig.taisei)
            {
                sb.AppendFormat(",taisei={0}", target.taisei ? 1 : 0);
            }

            if (sb.Length == 0)
            {
                return;
            }

            // Removes the comma in front of the first fragment before the UPDATE scd SET prefix is
            // inserted.
            sb.Remove(0, 1);
            sb.Append(" WHERE id = ").Append(orig.id);
            sb.Insert(0, " SET ");
            sb.Insert(0, TableName);
            sb.Insert(0, "UPDATE ");

            this.db.Open();
            this.db.ExecSqlQuery(sb.ToString());
            this.db.Close();
        }

        // --------------------------------------------------------------------------

        public void SpecialAdd(RiyouEvent re, int nowymd)
        {
            // 利用イベントを追加
            Add(re);

            // Add must run first because re.id is used as scd in every helper row. With no helpers
            // the method stops after the event insert.
            if (re.attend.Length == 0) { return; }

            // シフト入り状況入力
            StringBuilder sb = new StringBuilder(128);
            sb.Append("INSERT INTO scdsub (scd,hlp,seiq) VALUES\n");
            foreach (var a in re.attend)
            {
                // Writes one tuple per helper, each followed by a comma and newline. Example:
                // re.id 40 with helpers (3, seiq 1) and (5, seiq 2) gives (40,3,1) and (40,5,2).
                // The last comma and newline are then cut and a semicolon is appended.
                sb.AppendFormat("({0},{1},{2}),\n", re.id, a.hlp, a.seiq);
            }
            string sql = sb.Remove(sb.Length - 2, 2).Append(';').ToString();
            // The connection opened here stays open through the scdupdate loop and is closed on
            // both exits below.
            this.db.Open();
            this.db.ExecSqlQuery(sql);

            // 過去日なら後パスは不要
            if (re.ymd < nowymd)
            {
                // ymd and nowymd are compared as plain integers. An event earlier than nowymd gets
                // no scdupdate entries.
                this.db.Close();
                return;
            }

            // 当日以降なら更新テーブルに挿入
            foreach (var a in re.attend)
            {
                // A helper/date pair already in scdupdate is skipped. The inserts run on the same
                // connection inside this loop, so a helper listed twice in attend is recorded only
                // once.
                sql = string.Format("SELECT COUNT(*) FROM scdupdate WHERE hlp={0} AND ymd={1}",
                    a.hlp, re.ymd);
                int count = int.Parse(this.db.ExecuteScalar(sql).ToString());
                if (count > 0) { continue; }

                sql = string.Format("INSERT INTO scdupdate(hlp,ymd) VALUES({0},{1})",
                    a.hlp, re.ymd);
                this.db.ExecSqlQuery(sql);
            }
            this.db.Close();
        }

        // --------------------------------------------------------------------------

        public int Deprecated_Add(RiyouEvent riyouEvent)
        {
            StringBuilder sb = new StringBuilder(128);
            // or collects the ids of rows that already match this event's ymd, riy, sthm, edhm and
            // srv, so the row added below can be told apart from them.
            string or = "";

            sb.Append("SELECT id FROM ");
            sb.Append(TableName);
            sb.AppendFormat(" WHERE ymd={0} AND riy={1} AND sthm={2} AND edhm={3} AND srv='{4}'",
                riyouEvent.ymd, riyouEvent.riy, riyouEvent.sthm, riyouEvent.edhm,
                PeldevexDb.SafeSqlLiteral(riyouEvent.srv));
            this.db.Open();
            PeldevexDbCoreReader reader = this.db.GetSqlReader(sb.ToString());
            while (reader.Read())
            {
                or += string.Format("{0},", reader.GetInt32(0));
            }
            // The reader is closed before the same connection runs the INSERT.
            reader.Close();
            if (or != "")
            {
                // Drops the trailing comma, so ids 12 and 15 give AND id NOT IN (12,15). With no
                // earlier matches no filter is added.
                or = string.Format(" AND id NOT IN ({0})", or.Substring(0, or.Length - 1));
            }

            sb.Clear();
            sb.Append("INSERT INTO ");
            sb.Append(TableName);
            // Only ymd, riy, srv, sthm, edhm and memo1 are written, and the other columns take the
            // table's defaults.
            sb.AppendFormat("(ymd,riy,srv,sthm,edhm,memo1) VALUES ({0},{1},'{2}',{3},{4},'{5}')",
                riyouEvent.ymd, riyouEvent.riy, PeldevexDb.SafeSqlLiteral(riyouEvent.srv), riyouEvent.sthm,
                riyouEvent.edhm, PeldevexDb.SafeSqlLiteral(riyouEvent.memo1));
            this.db.ExecSqlQuery(sb.ToString());

            sb.Clear();
            sb.Append("SELECT id FROM ");
            sb.Append(TableName);
            sb.AppendFormat(" WHERE ymd={0} AND riy={1} AND sthm={2} AND edhm={3} AND srv='{4}'{5}",
                riyouEvent.ymd, riyouEvent.riy, riyouEvent.sthm, riyouEvent.edhm,
                PeldevexDb.SafeSqlLiteral(riyouEvent.srv), or);
            // Selects a matching row outside the earlier set, which is the one just inserted. Its
            // id is returned and not stored in riyouEvent.id.
            int id = int.Parse(this.db.ExecuteScalar(sb.ToString()).ToString());
            this.db.Close();
            return id;
        }
    }
}
