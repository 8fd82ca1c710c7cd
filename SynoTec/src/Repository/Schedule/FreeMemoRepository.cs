/*
 * Stores free-text memos in the freememo table, located by a type character together with hrid and
 * ymc. Save is the entry point: it inserts a memo whose id is 0, deletes one that has an id but an
 * empty or null memo, and otherwise updates only the memo text. The base FindByPk and the
 * two-argument Update throw NotSupportedException, so rows are located through Find(type, hrid,
 * ymc). Each write opens and closes the shared connection around its own statement.
 */
using System;
using System.Text;
using SynoTec.Model.Schedule;

namespace SynoTec.Repository.Schedule
{
    internal class FreeMemoRepository : BaseRepository<FreeMemo>
    {
        public const string TableName = "freememo";

        public static readonly string[] TableColumns = new string[]
        {
            "id", "type", "hrid", "ymc", "day", "memo"
        };

        public FreeMemoRepository()
        {
            this.db = new PeldevexDbCore(PeldevexUtil.peldevex_config);
            this.db.Close();
        }

        // --------------------------------------------------------------------------

        protected override FreeMemo SetDataCore(PeldevexDbCoreReader reader)
        {
            // Ordinals follow TableColumns. type is read back as a string, although Find takes it
            // as a single char.
            return new FreeMemo
            {
                id = reader.GetInt32(0),
                type = reader.GetString(1),
                hrid = reader.GetInt32(2),
                ymc = reader.GetInt32(3),
                day = reader.GetInt32(4),
                memo = reader.GetString(5)
            };
        }

        // --------------------------------------------------------------------------

        public override FreeMemo FindByPk(int pk) { throw new NotSupportedException(); }

        // --------------------------------------------------------------------------

        public override void DeleteByPk(int pk)
        {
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

        public override void Delete(FreeMemo entity) { DeleteByPk(entity.id); }

        // --------------------------------------------------------------------------

        public override void Add(FreeMemo entity)
        {
            StringBuilder sb = new StringBuilder(128);
            sb.Append("INSERT INTO ");
            sb.Append(TableName);
            // All five data columns are always written, with string values quoted after
            // SafeSqlLiteral. The new id is not read back into entity.id.
            sb.AppendFormat("(type,hrid,ymc,day,memo) VALUES ('{0}',{1},{2},{3},'{4}')",
                PeldevexDb.SafeSqlLiteral(entity.type),
                entity.hrid,
                entity.ymc,
                entity.day,
                PeldevexDb.SafeSqlLiteral(entity.memo)
            );
            this.db.Open();
            this.db.ExecSqlQuery( sb.ToString() );
            this.db.Close();
        }

        // --------------------------------------------------------------------------

        public override void Update(FreeMemo target, FreeMemo orig)
        {
            throw new NotSupportedException();
        }

        // --------------------------------------------------------------------------

        public FreeMemo Find(char type, int hrid, int ymc)
        {
            // The char is turned into a one-character string so it can go through SafeSqlLiteral
            // and be quoted like the stored type column.
            var c = new Criteria
            {
                name = TableName,
                columns = TableColumns,
                condition = string.Format("type='{0}' AND hrid={1} AND ymc={2}",
                    PeldevexDb.SafeSqlLiteral(type.ToString()), hrid, ymc)
            };
            return Find( c.CreateFindCommand("t") );
        }

        // --------------------------------------------------------------------------

        public void Update(FreeMemo entity)
        {
            StringBuilder sb = new StringBuilder(64);
            sb.Append("UPDATE ");
            sb.Append(TableName);
            // Only memo is rewritten. The row's type, hrid, ymc and day stay as they are.
            sb.AppendFormat(" SET memo='{0}' WHERE id={1}",
                PeldevexDb.SafeSqlLiteral(entity.memo), entity.id );
            this.db.Open();
            this.db.ExecSqlQuery( sb.ToString() );
            this.db.Close();
        }

        // --------------------------------------------------------------------------

        public void Save(FreeMemo entity)
        {
            // The id test comes first, so a new memo with empty text is still inserted.
            if (entity.id == 0)
            {
                Add( entity );
                return;
            }

            // An existing row whose text was cleared is removed rather than kept with an empty
            // memo.
            if (string.IsNullOrEmpty(entity.memo))
            {
                Delete( entity );
                return;
            }

            Update( entity );
        }
    }
}
