/*
 * Reads and writes history log rows through PeldevexDbCore, using the realtime database settings
 * from PeldevexUtil. Queries are built with Criteria under the alias "t" and run through the
 * inherited FindAll, which opens the connection, maps each row with SetDataCore and closes it
 * again. Add builds its INSERT text by hand and reads back the new id on the same open connection.
 */
using System;
using SynoTec;
using SynoTec.Model;
using SynoTec.Util;

namespace SynoTec.Repository
{
    internal class HistoryLogRepository : BaseRepository<HistoryLog>
    {
        /// <summary>
        /// Order matters: SetDataCore reads by ordinal, Add picks columns by index, and
        /// CreateFindCommand lists these names in this order when select is left as "*".
        /// </summary>
        public static readonly string[] TableColumns = { "id", "usrid", "evntype", "created", "memo", "scd", "ymd", "typ" };
        public const string             TableName    = "historylog";
        /// <summary>
        /// Read once at construction; FindAllBy uses it to pick the paging syntax.
        /// </summary>
        private DatabaseType dbType;

        public HistoryLogRepository()
        {
            dbType = PeldevexUtil.peldevex_realtime.DbType;
            this.db = new PeldevexDbCore(PeldevexUtil.peldevex_realtime);
            db.Close();
        }

        #region BaseRepository members

        /// <summary>
        /// Ordinals 0 to 7 must line up with TableColumns; typ is read as a single byte.
        /// </summary>
        protected override HistoryLog SetDataCore(PeldevexDbCoreReader reader)
        {
            return new HistoryLog()
            {
                id      = reader.GetInt32(0),
                usrid   = reader.GetInt32(1),
                evntype = reader.GetInt32(2),
                created = reader.GetDateTime(3),
                memo    = reader.GetString(4),
                scd     = reader.GetInt32(5),
                ymd     = reader.GetInt32(6),
                typ     = reader.GetByte(7)
            };
        }

        public override HistoryLog FindByPk(int pk)
        {
            throw new NotImplementedException();
        }

        public override void DeleteByPk(int pk)
        {
            throw new NotImplementedException();
        }

        public override void Delete(HistoryLog entity)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// usrid is always written; each other column except id is written only when its value
        /// differs from a freshly constructed HistoryLog, so unchanged fields are left out of the
        /// statement. Example: usrid 5, evntype 2, created and memo "x" differing from a new
        /// HistoryLog and the rest equal gives "INSERT INTO historylog(usrid,evntype,created,memo)
        /// VALUES (5,2,'...','x')".
        /// </summary>
        public override void Add(HistoryLog entity)
        {
            var orig = new HistoryLog();
            var sbColumn = new System.Text.StringBuilder(64);
            var sbValue  = new System.Text.StringBuilder(64);
            sbColumn.Append("INSERT INTO ");
            sbColumn.Append(TableName);
            sbColumn.Append('(');
            sbValue.Append(" VALUES (");
            sbColumn.Append(TableColumns[1]);
            sbValue.Append(entity.usrid);
            if (entity.evntype != orig.evntype)
            {
                sbColumn.Append(',');
                sbColumn.Append(TableColumns[2]);
                sbValue.Append(',');
                sbValue.Append(entity.evntype);
            }
            if (entity.created != orig.created)
            {
                sbColumn.Append(',');
                sbColumn.Append(TableColumns[3]);
                // Written as a quoted literal in year-month-day hour:minute:second form.
                sbValue.AppendFormat(",'{0}'", entity.created.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            if (entity.memo != orig.memo)
            {
                sbColumn.Append(',');
                sbColumn.Append(TableColumns[4]);
                // The memo text passes through SafeSqlLiteral before it is put between quotes.
                sbValue.AppendFormat(",'{0}'", SynoTec.PeldevexDb.SafeSqlLiteral(entity.memo));
            }
            if (entity.scd != orig.scd)
            {
                sbColumn.Append(',');
                sbColumn.Append(TableColumns[5]);
                sbValue.Append(',');
                sbValue.Append(entity.scd);
            }
            if (entity.ymd != orig.ymd)
            {
                sbColumn.Append(',');
                sbColumn.Append(TableColumns[6]);
                sbValue.Append(',');
                sbValue.Append(entity.ymd);
            }
            if (entity.typ != orig.typ)
            {
                sbColumn.Append(',');
                sbColumn.Append(TableColumns[7]);
                sbValue.Append(',');
                sbValue.Append(entity.typ);
            }
            sbValue.Append(')');
            sbColumn.Append(')');
            // Both lists are closed first, then the VALUES part is appended to the column part to
            // form one statement.
            sbColumn.Append(sbValue.ToString());
            db.Open();
            db.ExecSqlQuery(sbColumn.ToString());
            // GetLastId is read before Close on the same open connection and narrowed to int, so
            // the caller's entity receives the new key.
            entity.id = (int)db.GetLastId();
            db.Close();
        }

        public override void Update(HistoryLog target, HistoryLog orig)
        {
            throw new System.NotImplementedException();
        }

        #endregion /* BaseRepository members */

        #region HistoryLogRepository members

        /// <summary>
        /// Paging rides in the order string because CreateFindCommand appends ORDER BY last. With
        /// offset 0 and limit 100, SQL Server gets "t.created DESC OFFSET 0 ROWS FETCH NEXT 100
        /// ROWS ONLY"; any other DatabaseType gets "t.created DESC LIMIT 0, 100".
        /// </summary>
        public HistoryLog[] FindAllBy(int offset = 0, int limit = 100)
        {
            string order;
            if (dbType == SynoTec.DatabaseType.SQLServer)
                order = string.Format("t.created DESC OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY", offset, limit);
            else
                order = string.Format("t.created DESC LIMIT {0}, {1}", offset, limit);
            Criteria c = new Criteria()
            {
                name    = TableName,
                columns = TableColumns,
                order   = order
            };
            return this.FindAll(c.CreateFindCommand());
        }

        /// <summary>
        /// Returns rows whose scd equals skd, newest first, with no row limit.
        /// </summary>
        public HistoryLog[] FindAllBySkd(int skd)
        {
            Criteria c = new Criteria()
            {
                name      = TableName,
                columns   = TableColumns,
                condition = "t.scd = " + skd.ToString(),
                order     = "t.created DESC"
            };
            return this.FindAll(c.CreateFindCommand());
        }

        public HistoryLog[] FindAllByDay(int ymd, bool exhlp)
        {
            string condition;
            // With exhlp set, only rows with typ 0 are kept, dropping those HistoryLogSvc flags
            // with typ 1.
            if (exhlp)
                condition = string.Format("t.ymd = {0} AND typ = 0", ymd);
            else
                condition = string.Format("t.ymd = {0}", ymd);
            // Results run from the highest scd down, newest first within each scd.
            Criteria c = new Criteria()
            {
                name      = TableName,
                columns   = TableColumns,
                condition = condition,
                order     = "t.scd DESC, t.created DESC"
            };
            return this.FindAll(c.CreateFindCommand());
        }

        #endregion /* HistoryLogRepository members */
    }
}
