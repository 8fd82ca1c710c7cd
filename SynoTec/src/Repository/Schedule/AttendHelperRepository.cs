/*
 * Reads and writes rows of the scdsub table, each tying a helper (hlp) to a schedule entry (scd)
 * with in/out times and a seiq byte. Statements are assembled as SQL text. Inserts leave out
 * fields that still hold their initial values, and updates send only the fields that changed.
 * SmartSave combines Add, Update and Delete so that the stored rows for one scd match a new list.
 * The shared db connection is kept closed between calls, and each method that runs SQL directly
 * opens it, executes and closes it again.
 */
using System.Text;
using System.Collections.Generic;
using SynoTec.Model.Schedule;

namespace SynoTec.Repository.Schedule
{
    internal class AttendHelperRepository : BaseRepository<AttendHelper>
    {
        public const string TableName = "scdsub";

        /// <summary>
        /// The column order here is the ordinal order SetDataCore reads, because the Criteria
        /// queries take this array as their select list.
        /// </summary>
        public static readonly string[] TableColumns = new string[]
        {
            "id", "scd", "hlp", "inhm", "outhm", "seiq"
        };

        public AttendHelperRepository()
        {
            // The connection is closed right after construction, so the Open/Close pairs in the
            // methods below start from a closed connection.
            this.db = new PeldevexDbCore(PeldevexUtil.peldevex_config);
            this.db.Close();
        }

        // --------------------------------------------------------------------------

        protected override AttendHelper SetDataCore(PeldevexDbCoreReader reader)
        {
            // Ordinals 0 to 5 follow TableColumns. seiq is read as a byte and the other five as
            // 32-bit integers.
            return new AttendHelper
            {
                id = reader.GetInt32(0),
                scd = reader.GetInt32(1),
                hlp = reader.GetInt32(2),
                inhm = reader.GetInt32(3),
                outhm = reader.GetInt32(4),
                seiq = reader.GetByte(5)
            };
        }

        // --------------------------------------------------------------------------

        public override AttendHelper FindByPk(int pk)
        {
            // The condition uses the same alias t that CreateFindCommand receives. The key is
            // appended as a number, so pk 12 gives the condition t.id = 12.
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
            // For pk 12 this builds DELETE FROM scdsub WHERE id = 12. The 44 is only the starting
            // capacity.
            StringBuilder sb = new StringBuilder(44);
            sb.Append("DELETE FROM ");
            sb.Append(TableName);
            sb.Append(" WHERE id = ");
            sb.Append(pk);
            this.db.Open();
            this.db.ExecSqlQuery( sb.ToString() );
            this.db.Close();
        }

        // --------------------------------------------------------------------------

        public override void Delete(AttendHelper entity) { DeleteByPk(entity.id); }

        // --------------------------------------------------------------------------

        public override void Add(AttendHelper entity)
        {
            // ah_init holds the values of a freshly constructed AttendHelper. Any field equal to
            // its value there is left out of the INSERT, and that column takes the table's
            // default.
            AttendHelper ah_init = new AttendHelper();
            StringBuilder sb = new StringBuilder(64);
            StringBuilder sv = new StringBuilder(64);
            sb.Append("INSERT INTO ");
            sb.Append(TableName);
            sb.Append('(');
            sv.Append(" VALUES (");

            // scd is always written and id never is. Columns go into sb and values into sv in
            // matching order, so a new field must be added to both. Example: scd 5, hlp 3 and the
            // rest at initial values gives INSERT INTO scdsub(scd,hlp) VALUES (5,3).
            sb.Append( TableColumns[1] );
            sv.Append( entity.scd );

            if (entity.hlp != ah_init.hlp)
            {
                sb.Append(',').Append( TableColumns[2] );
                sv.Append(',').Append(entity.hlp);
            }

            if (entity.inhm != ah_init.inhm)
            {
                sb.Append(',').Append( TableColumns[3] );
                sv.Append(',').Append(entity.inhm);
            }

            if (entity.outhm != ah_init.outhm)
            {
                sb.Append(',').Append( TableColumns[4] );
                sv.Append(',').Append(entity.outhm);
            }

            if (entity.seiq != ah_init.seiq)
            {
                sb.Append(',').Append( TableColumns[5] );
                sv.Append(',').Append(entity.seiq);
            }

            sv.Append(')');
            sb.Append(')');

            sb.Append( sv.ToString() );

            this.db.Open();
            this.db.ExecSqlQuery( sb.ToString() );
            // The generated key is read on the still-open connection right after the INSERT, cast
            // to int and stored in entity.id.
            entity.id = (int)this.db.GetLastId();
            this.db.Close();
        }

        // --------------------------------------------------------------------------

        public override void Update(AttendHelper target, AttendHelper orig)
        {
            // Each field that differs between target and orig adds a ",col=value" fragment. id is
            // not compared, and the row is located by orig.id.
            StringBuilder sb = new StringBuilder(64);

            if (target.scd != orig.scd)
            {
                sb.AppendFormat(",scd={0}", target.scd);
            }

            if (target.hlp != orig.hlp)
            {
                sb.AppendFormat(",hlp={0}", target.hlp);
            }

            if (target.inhm != orig.inhm)
            {
                sb.AppendFormat(",inhm={0}", target.inhm);
            }

            if (target.outhm != orig.outhm)
            {
                sb.AppendFormat(",outhm={0}", target.outhm);
            }

            if (target.seiq != orig.seiq)
            {
                sb.AppendFormat(",seiq={0}", target.seiq);
            }

            // When nothing changed, no statement is sent.
            if (sb.Length == 0) { return; }

            // Drops the leading comma and then wraps the list. Example: hlp changed to 7 and outhm
            // to 1730 with orig.id 9 gives UPDATE scdsub SET hlp=7,outhm=1730 WHERE id = 9.
            sb.Remove( 0, 1 );
            sb.Append(" WHERE id = ").Append(orig.id);
            sb.Insert(0, " SET ");
            sb.Insert(0, TableName);
            sb.Insert(0, "UPDATE ");

            this.db.Open();
            this.db.ExecSqlQuery( sb.ToString() );
            this.db.Close();
        }

        // --------------------------------------------------------------------------
        // --------------------------------------------------------------------------

        public AttendHelper[] FindAllBySkd(int skd)
        {
            // Joins helper on t.hlp only so that the rows of one scd can be ordered by the
            // helper's kana column.
            var c = new Criteria
            {
                name = TableName,
                columns = TableColumns,
                join = "helper h ON h.id = t.hlp",
                condition = "t.scd = " + skd,
                order = "h.kana"
            };
            return FindAll(c.CreateFindCommand("t"));
        }

        // --------------------------------------------------------------------------

        public AttendHelper FindBySkd(int skd, int hlp)
        {
            var c = new Criteria
            {
                name = TableName,
                columns = TableColumns,
                condition = string.Format("t.scd={0} AND t.hlp={1}",
                    skd, hlp)
            };
            return Find(c.CreateFindCommand("t"));
        }

        // --------------------------------------------------------------------------

        public void DeleteAllBySkd(int skd)
        {
            // Removes every scdsub row of that scd in one statement.
            var sb = new StringBuilder(40);
            sb.Append("DELETE FROM ");
            sb.Append(TableName);
            sb.AppendFormat(" WHERE scd={0}", skd);
            this.db.Open();
            this.db.ExecSqlQuery(sb.ToString());
            this.db.Close();
        }

        // --------------------------------------------------------------------------

        public void DeleteBySkd(int skd, int hlp)
        {
            var sb = new StringBuilder(64);
            sb.Append("DELETE FROM ");
            sb.Append(TableName);
            sb.AppendFormat(" WHERE scd={0} AND hlp={1}", skd, hlp);
            this.db.Open();
            this.db.ExecSqlQuery(sb.ToString());
            this.db.Close();
        }

        // --------------------------------------------------------------------------

        public void SmartSave(int skd, AttendHelper[] newAh, AttendHelper[] oldAh)
        {
            // Old rows are keyed by hlp. If oldAh holds two entries with the same hlp, only the
            // last stays in the map, so the earlier one is neither updated nor deleted here.
            var dicOldAh = new Dictionary<int, AttendHelper>();
            foreach (var a in oldAh) { dicOldAh[a.hlp] = a; }

            // Each new entry is stamped with skd. On a hlp match it takes over the old id and is
            // updated with its changed columns only. The first new entry for a hlp claims the old
            // row, and a later duplicate is added. Example: old hlp 1 and 2 with new hlp 2 and 3
            // updates 2, adds 3 and deletes 1.
            foreach (var a in newAh)
            {
                a.scd = skd;
                if (dicOldAh.ContainsKey(a.hlp))
                {
                    var orig = dicOldAh[a.hlp];
                    dicOldAh.Remove(a.hlp);
                    a.id = orig.id;
                    this.Update(a, orig);
                }
                else { this.Add(a); }
            }

            // The old entries that no new entry claimed are deleted by id.
            foreach (var a in dicOldAh)
            {
                this.Delete(a.Value);
            }
        }
    }
}
