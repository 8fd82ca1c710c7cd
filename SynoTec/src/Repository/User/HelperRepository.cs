/*
 * Reads and writes helper rows, handling the user column, which is written as [user] on SQL Server
 * and as user otherwise. The static constructor fixes that spelling once, and Add, Update and
 * AddRange all build their SQL with it. Reads go through the BaseRepository Find path using
 * SetDataCore, while writes build their statements by hand on the shared db connection. GetNewId
 * and AddRange serve bulk creation: the next numeric user value is computed from the highest
 * existing one, and many rows can be inserted in one statement.
 */
using SynoTec.Model.User;
using System;
using System.Text;

namespace SynoTec.Repository.User
{
    class HelperRepository : BaseRepository<Helper>
    {
        public const string TableName = "helper";

        public static readonly string[] TableColumns;

        static HelperRepository()
        {
            // The order must match the reader ordinals 0 to 11 in SetDataCore and the indexes used
            // in Add.
            TableColumns = new string[]{
                "id", "name1", "name2", "kana", "nickname", "mail", "gender", "nouse", "memo", "user", "pass", "level"
            };

            // Only index 9 depends on the database type; the choice is made once per process.
            if (PeldevexUtil.peldevex_config.DbType == DatabaseType.SQLServer)
                TableColumns[9] = "[user]";
            else
                TableColumns[9] = "user";

            CUser = TableColumns[9];
        }


        /// <summary>
        /// Holds the same spelling of the user column as TableColumns[9], set in the static
        /// constructor.
        /// </summary>
        public static string CUser;


        public HelperRepository() : base()
        {
            db = new PeldevexDbCore(PeldevexUtil.peldevex_config);
            db.Close();
        }

        protected override Helper SetDataCore(PeldevexDbCoreReader reader)
        {
            return new Helper {
                id = reader.GetInt32(0), name1 = reader.GetString(1), name2 = reader.GetString(2),
                kana = reader.GetString(3),
                nickname = reader.GetString(4), mail = reader.GetString(5), gender = reader.GetByte(6),
                nouse = reader.GetByte(7),
                memo = reader.GetString(8), user = reader.GetString(9), pass = reader.GetString(10), level = reader.GetByte(11)
            };
        }

        /// <summary>
        /// The condition uses the alias t, the same alias passed to CreateFindCommand.
        /// </summary>
        public override Helper FindByPk(int pk)
        {
            var crit = new Criteria();
            crit.name = TableName;
            crit.columns = TableColumns;
            crit.condition = "t.id = " + pk;
            return Find(crit.CreateFindCommand("t"));
        }

        public override void DeleteByPk(int pk)
        {
            var query = new StringBuilder(40);
            query.Append("DELETE FROM "); query.Append(TableName); query.Append(" WHERE id = "); query.Append(pk);
            db.Open();
            db.ExecSqlQuery(query.ToString());
            db.Close();
        }

        public override void Delete(Helper entity)
        {
            DeleteByPk(entity.id);
        }

        /// <summary>
        /// name1 is always written. Every other column is written only when it differs from the
        /// default value of a new Helper, and id is filled from the generated key afterwards.
        /// </summary>
        public override void Add(Helper entity)
        {
            var d = new Helper();
            var stmt = new StringBuilder(64);
            var val = new StringBuilder(64);
            stmt.Append("INSERT INTO "); stmt.Append(TableName); stmt.Append('(');
            val.Append(" VALUES (");

            stmt.Append(TableColumns[1]);
            val.AppendFormat("'{0}'", PeldevexDb.SafeSqlLiteral(entity.name1));

            // For example, with only name1 "Sato" and mail "a@b" set, the result is "INSERT INTO
            // helper(name1,mail) VALUES ('Sato','a@b')".
            if (entity.name2 != d.name2)
            {
                stmt.Append(',').Append(TableColumns[2]);
                val.AppendFormat(",'{0}'", PeldevexDb.SafeSqlLiteral(entity.name2));
            }

            if (entity.kana != d.kana)
            {
                stmt.Append(',').Append(TableColumns[3]);
                val.AppendFormat(",'{0}'", PeldevexDb.SafeSqlLiteral(entity.kana));
            }

            if (entity.nickname != d.nickname)
            {
                stmt.Append(',').Append(TableColumns[4]);
                val.AppendFormat(",'{0}'", PeldevexDb.SafeSqlLiteral(entity.nickname));
            }

            if (entity.mail != d.mail)
            {
                stmt.Append(',').Append(TableColumns[5]);
                val.AppendFormat(",'{0}'", PeldevexDb.SafeSqlLiteral(entity.mail));
            }

            if (entity.gender != d.gender)
            {
                stmt.Append(',').Append(TableColumns[6]);
                val.Append(',').Append(entity.gender);
            }

            if (entity.nouse != d.nouse)
            {
                stmt.Append(',').Append(TableColumns[7]);
                val.Append(',').Append(entity.nouse);
            }

            if (entity.memo != d.memo)
            {
                stmt.Append(',').Append(TableColumns[8]);
                val.AppendFormat(",'{0}'", PeldevexDb.SafeSqlLiteral(entity.memo));
            }

            if (entity.user != d.user)
            {
                stmt.Append(',').Append(TableColumns[9]);
                val.AppendFormat(",'{0}'", PeldevexDb.SafeSqlLiteral(entity.user));
            }

            if (entity.pass != d.pass)
            {
                stmt.Append(',').Append(TableColumns[10]);
                val.AppendFormat(",'{0}'", PeldevexDb.SafeSqlLiteral(entity.pass));
            }

            if (entity.level != d.level)
            {
                stmt.Append(',').Append(TableColumns[11]);
                val.Append(',').Append(entity.level);
            }

            val.Append(')');
            stmt.Append(')');
            stmt.Append(val.ToString());
            db.Open();
            db.ExecSqlQuery(stmt.ToString());
            entity.id = db.GetLastId();
            db.Close();
        }

        /// <summary>
        /// Same approach as in the groups repository: changed columns are collected with leading
        /// commas, the first comma is cut, and "UPDATE helper SET ... WHERE id = n" is built around
        /// them. If nothing changed, nothing is sent.
        /// </summary>
        public override void Update(Helper target, Helper orig)
        {
            var stmt = new StringBuilder(64);
            if (target.name1 != orig.name1) stmt.AppendFormat(",name1='{0}'", PeldevexDb.SafeSqlLiteral( target.name1 ));
            if (target.name2 != orig.name2) stmt.AppendFormat(",name2='{0}'", PeldevexDb.SafeSqlLiteral(target.name2 ));
            if (target.kana != orig.kana) stmt.AppendFormat(",kana='{0}'", PeldevexDb.SafeSqlLiteral(target.kana ));
            if (target.nickname != orig.nickname) stmt.AppendFormat(",nickname='{0}'", PeldevexDb.SafeSqlLiteral(target.nickname ));
            if (target.mail != orig.mail) stmt.AppendFormat(",mail='{0}'", PeldevexDb.SafeSqlLiteral(target.mail ));
            if (target.gender != orig.gender) stmt.AppendFormat(",gender={0}", target.gender);
            if (target.nouse != orig.nouse) stmt.AppendFormat(",nouse={0}", target.nouse);
            if (target.memo != orig.memo) stmt.AppendFormat(",memo='{0}'", PeldevexDb.SafeSqlLiteral(target.memo ));
            // Uses TableColumns[9] so the user column is spelled the right way for the database
            // type.
            if (target.user != orig.user) stmt.AppendFormat(",{1}='{0}'", PeldevexDb.SafeSqlLiteral(target.user), TableColumns[9]);
            if (target.pass != orig.pass) stmt.AppendFormat(",pass='{0}'", PeldevexDb.SafeSqlLiteral(target.pass ));
            if (target.level != orig.level) stmt.AppendFormat(",level={0}", target.level);

            if (stmt.Length == 0) return;
            stmt.Remove(0, 1);
            stmt.Append(" WHERE id = ").Append(orig.id);
            stmt.Insert(0, " SET ");
            stmt.Insert(0, TableName);
            stmt.Insert(0, "UPDATE ");
            db.Open();
            db.ExecSqlQuery(stmt.ToString());
            db.Close();
        }

        /// <summary>
        /// Returns one more than the largest numeric user value. An empty table gives a null or
        /// DBNull scalar, which counts as 0, so the result is 1; users "5" and "12" give 13.
        /// </summary>
        public int GetNewId()
        {
            var q = "SELECT MAX(cast(user as SIGNED)) FROM helper";
            if (PeldevexUtil.peldevex_config.DbType == DatabaseType.SQLServer)
            {
                // On SQL Server, values that IsNumeric rejects count as 0 instead of being cast.
                q = "SELECT MAX(CASE WHEN IsNumeric([user]) = 1 THEN cast([user] as INTEGER) ELSE 0 END) FROM helper";
            }
            db.Open();
            var scalar = db.ExecuteScalar(q);
            var max = (scalar == null || scalar is DBNull) ? 0 : int.Parse(scalar.ToString());
            db.Close();
            return max + 1;
        }


        // 担当者IDを設定して INSERT
        // id, name1, name2, kana, mail, memo, user, pass
        public void AddRange(Helper[] helpers)
        {
            // An empty array would leave a VALUES list with no rows, so it returns early.
            if (helpers.Length == 0) return;

            var sb = new StringBuilder(128);
            // Only seven columns are written, so nickname, gender, nouse and level get whatever
            // values the table supplies. The ids of the objects passed in are not updated.
            sb.AppendFormat("INSERT INTO helper ({0}, name1, name2, kana, mail, memo, pass) VALUES\n", TableColumns[9]);

            foreach (var h in helpers)
            {
                sb.AppendFormat("('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}'),\n",
                  PeldevexDb.SafeSqlLiteral( h.user ),PeldevexDb.SafeSqlLiteral( h.name1 ), PeldevexDb.SafeSqlLiteral(h.name2 ),
                  PeldevexDb.SafeSqlLiteral( h.kana ), PeldevexDb.SafeSqlLiteral(h.mail ), PeldevexDb.SafeSqlLiteral(h.memo ),
                  PeldevexDb.SafeSqlLiteral( h.pass ));
            }

            // Each row ends in ",\n". Cutting the last two characters and adding ';' closes the
            // list, so two helpers give "...VALUES\n(...),\n(...);".
            var q = sb.Remove(sb.Length - 2, 2).Append(';').ToString();
            db.Open();
            db.ExecSqlQuery(q);
            db.Close();
        }
    }
}
