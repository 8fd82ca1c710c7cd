/*
 * Maintains the riyou table of users. Each row holds name fields, kana, nickname, mail, byte codes
 * for gender and nouse, a memo, the numeric psbcd and string seqcd codes, and two flags.
 * Single-row Add and Update follow the same only-informative-columns scheme as the schedule
 * repositories, with name1 always inserted. Rows whose psbcd is -1 form a separate group:
 * GetHelperOthers lists the active ones, and GetNewId numbers them by seqcd instead of psbcd.
 * AddRange inserts many users in one statement without returning their ids.
 */
using System;
using System.Text;
using System.Collections.Generic;
using SynoTec.Model.User;

namespace SynoTec.Repository.User
{
    internal class RiyouRepository : BaseRepository<Riyou>
    {
        public const string TableName = "riyou";

        /// <summary>
        /// Add indexes these thirteen columns by position, and SetDataCore reads them in this
        /// order.
        /// </summary>
        public static readonly string[] TableColumns = new string[]
        {
            "id", "name1", "name2", "kana", "nickname", "mail", "gender", "nouse",
            "memo", "psbcd", "seqcd", "syukflag", "mailflag"
        };

        public RiyouRepository()
        {
            this.db = new PeldevexDbCore(PeldevexUtil.peldevex_config);
            this.db.Close();
        }

        // --------------------------------------------------------------------------

        protected override Riyou SetDataCore(PeldevexDbCoreReader reader)
        {
            // gender and nouse stay raw bytes. syukflag and mailflag are true only for a stored 1.
            return new Riyou
            {
                id = reader.GetInt32(0),
                name1 = reader.GetString(1),
                name2 = reader.GetString(2),
                kana = reader.GetString(3),
                nickname = reader.GetString(4),
                mail = reader.GetString(5),
                gender = reader.GetByte(6),
                nouse = reader.GetByte(7),
                memo = reader.GetString(8),
                psbcd = reader.GetInt32(9),
                seqcd = reader.GetString(10),
                syukflag = reader.GetByte(11) == 1,
                mailflag = reader.GetByte(12) == 1
            };
        }

        // --------------------------------------------------------------------------

        public override Riyou FindByPk(int pk)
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
            StringBuilder sb = new StringBuilder(40);
            sb.Append("DELETE FROM ");
            sb.Append(TableName);
            sb.Append(" WHERE id = ");
            sb.Append(pk);
            this.db.Open();
            this.db.ExecSqlQuery( sb.ToString() );
            this.db.Close();
        }

        // --------------------------------------------------------------------------

        public override void Delete(Riyou entity) { DeleteByPk(entity.id); }

        // --------------------------------------------------------------------------

        public override void Add(Riyou entity)
        {
            // re_init holds the values of a freshly constructed Riyou, and fields equal to them
            // are left out of the INSERT.
            Riyou re_init = new Riyou();
            StringBuilder sb = new StringBuilder(64);
            StringBuilder sv = new StringBuilder(64);
            sb.Append("INSERT INTO ");
            sb.Append(TableName);
            sb.Append('(');
            sv.Append(" VALUES (");

            // name1 is always written, quoted after SafeSqlLiteral, even when it is empty.
            // Example: name1 AB and kana ab with the rest at initial values gives INSERT INTO
            // riyou(name1,kana) VALUES ('AB','ab').
            sb.Append( TableColumns[1] );
            sv.AppendFormat( "'{0}'", PeldevexDb.SafeSqlLiteral(entity.name1) );

            if (entity.name2 != re_init.name2)
            {
                sb.Append( ',' ).Append( TableColumns[2] );
                sv.AppendFormat(",'{0}'", PeldevexDb.SafeSqlLiteral(entity.name2));
            }

            if (entity.kana != re_init.kana)
            {
                sb.Append( ',' ).Append( TableColumns[3] );
                sv.AppendFormat(",'{0}'", PeldevexDb.SafeSqlLiteral(entity.kana));
            }

            if (entity.nickname != re_init.nickname)
            {
                sb.Append( ',' ).Append( TableColumns[4] );
                sv.AppendFormat(",'{0}'", PeldevexDb.SafeSqlLiteral(entity.nickname));
            }

            if (entity.mail != re_init.mail)
            {
                sb.Append( ',' ).Append( TableColumns[5] );
                sv.AppendFormat(",'{0}'", PeldevexDb.SafeSqlLiteral(entity.mail));
            }

            if (entity.gender != re_init.gender)
            {
                sb.Append( ',' ).Append( TableColumns[6] );
                sv.Append(',').Append(entity.gender);
            }

            if (entity.nouse != re_init.nouse)
            {
                sb.Append(',').Append( TableColumns[7] );
                sv.Append(',').Append(entity.nouse);
            }

            if (entity.memo != re_init.memo)
            {
                sb.Append( ',' ).Append( TableColumns[8] );
                sv.AppendFormat(",'{0}'", PeldevexDb.SafeSqlLiteral(entity.memo));
            }

            if (entity.psbcd != re_init.psbcd)
            {
                sb.Append( ',' ).Append( TableColumns[9] );
                sv.Append(',').Append(entity.psbcd);
            }

            if (entity.seqcd != re_init.seqcd)
            {
                sb.Append( ',' ).Append( TableColumns[10] );
                sv.AppendFormat(",'{0}'", PeldevexDb.SafeSqlLiteral(entity.seqcd));
            }

            if (entity.syukflag != re_init.syukflag)
            {
                sb.Append( ',' ).Append( TableColumns[11] );
                sv.Append(',').Append(entity.syukflag ? 1 : 0);
            }

            if (entity.mailflag != re_init.mailflag)
            {
                sb.Append( ',' ).Append( TableColumns[12] );
                sv.Append(',').Append(entity.mailflag ? 1 : 0);
            }

            sv.Append(')');
            sb.Append(')');

            sb.Append( sv.ToString() );

            this.db.Open();
            this.db.ExecSqlQuery( sb.ToString() );
            // The new key is read before Close and stored in entity.id.
            entity.id = (int)this.db.GetLastId();
            this.db.Close();
        }

        // --------------------------------------------------------------------------

        public override void Update(Riyou target, Riyou orig)
        {
            // Each changed field adds a ",col=value" fragment with strings quoted, and an
            // unchanged record sends nothing. Example: mailflag turned on for orig.id 3 gives
            // UPDATE riyou SET mailflag=1 WHERE id = 3.
            StringBuilder sb = new StringBuilder(64);

            if (target.name1 != orig.name1)
            {
                sb.AppendFormat(",name1='{0}'", PeldevexDb.SafeSqlLiteral(target.name1));
            }

            if (target.name2 != orig.name2)
            {
                sb.AppendFormat(",name2='{0}'", PeldevexDb.SafeSqlLiteral(target.name2));
            }

            if (target.kana != orig.kana)
            {
                sb.AppendFormat(",kana='{0}'", PeldevexDb.SafeSqlLiteral(target.kana));
            }

            if (target.nickname != orig.nickname)
            {
                sb.AppendFormat(",nickname='{0}'", PeldevexDb.SafeSqlLiteral(target.nickname));
            }

            if (target.mail != orig.mail)
            {
                sb.AppendFormat(",mail='{0}'", PeldevexDb.SafeSqlLiteral(target.mail));
            }

            if (target.gender != orig.gender)
            {
                sb.AppendFormat(",gender={0}", target.gender);
            }

            if (target.nouse != orig.nouse)
            {
                sb.AppendFormat(",nouse={0}", target.nouse);
            }

            if (target.memo != orig.memo)
            {
                sb.AppendFormat(",memo='{0}'", PeldevexDb.SafeSqlLiteral(target.memo));
            }

            if (target.psbcd != orig.psbcd)
            {
                sb.AppendFormat(",psbcd={0}", target.psbcd);
            }

            if (target.seqcd != orig.seqcd)
            {
                sb.AppendFormat(",seqcd='{0}'", PeldevexDb.SafeSqlLiteral(target.seqcd));
            }

            if (target.syukflag != orig.syukflag)
            {
                sb.AppendFormat(",syukflag={0}", target.syukflag ? 1 : 0);
            }

            if (target.mailflag != orig.mailflag)
            {
                sb.AppendFormat(",mailflag={0}", target.mailflag ? 1 : 0);
            }

            if (sb.Length == 0) { return; }

            // Removes the leading comma before UPDATE riyou SET is prefixed. The row is located by
            // orig.id.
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

        public Riyou[] GetHelperOthers()
        {
            var list_riyou = new List<Riyou>();
            // Selects only id, name1 and seqcd of rows with psbcd -1 and nouse 0, in id order. The
            // other fields of each returned Riyou keep the values a new instance has.
            string sql = "SELECT id,name1,seqcd FROM riyou WHERE psbcd=-1 AND nouse=0 ORDER BY id";
            this.db.Open();
            // The using block disposes the reader before the connection is closed.
            using (PeldevexDbCoreReader reader = this.db.GetSqlReader(sql))
            {
                while (reader.Read())
                {
                    Riyou temp = new Riyou();
                    temp.id = reader.GetInt32(0);
                    temp.name1 = reader.GetString(1);
                    temp.seqcd = reader.GetString(2);
                    list_riyou.Add(temp);
                }
            }
            this.db.Close();
            return list_riyou.ToArray();
        }

        // --------------------------------------------------------------------------

        public int GetNewId(bool isOther = false)
        {
            string sql;
            if (isOther)
            {
                // For the psbcd -1 group, the next number comes from the largest seqcd read as an
                // integer. On SQL Server, seqcd values that IsNumeric rejects count as 0, while
                // the other branch casts with SIGNED.
                if (PeldevexUtil.peldevex_config.DbType == DatabaseType.SQLServer)
                {
                    sql = "SELECT MAX(CASE WHEN IsNumeric(seqcd) = 1 THEN cast(seqcd as INTEGER) ELSE 0 END) FROM riyou WHERE psbcd = -1";
                }
                else
                {
                    sql = "SELECT MAX(cast(seqcd as SIGNED)) FROM riyou WHERE psbcd = -1";
                }
            }
            else { sql = "SELECT MAX(psbcd) FROM riyou"; }

            int temp = 0;
            this.db.Open();
            // MAX over no rows yields NULL. Convert.ToString turns that into an empty string,
            // TryParse fails and temp stays 0.
            int.TryParse( Convert.ToString(this.db.ExecuteScalar(sql)), out temp );
            this.db.Close();
            // A maximum of -1 is first raised to 0 and then incremented like any other value.
            // Examples: 41 gives 42, -1 gives 1, and no rows gives 1.
            if( temp == -1 ) { temp++; } temp++;
            return temp;
        }

        // --------------------------------------------------------------------------

        public void AddRange(Riyou[] riyous)
        {
            // An empty array sends nothing. Otherwise every user becomes one VALUES tuple of a
            // single INSERT.
            if (riyous.Length == 0) return;

            StringBuilder sb = new StringBuilder();
            sb.Append("INSERT INTO riyou (psbcd, name1, name2, kana, memo) VALUES\n");
            foreach (var re in riyous)
            {
                // Only psbcd, name1, name2, kana and memo are written, with strings passed through
                // SafeSqlLiteral. After the loop the final comma and newline are cut and a
                // semicolon is appended. The ids created are not read back into the Riyou objects.
                sb.AppendFormat("({0}, '{1}', '{2}', '{3}', '{4}'),\n",
                    re.psbcd,
                    PeldevexDb.SafeSqlLiteral(re.name1),
                    PeldevexDb.SafeSqlLiteral(re.name2),
                    PeldevexDb.SafeSqlLiteral(re.kana),
                    PeldevexDb.SafeSqlLiteral(re.memo));
            }
            string sql = sb.Remove( sb.Length - 2, 2).Append(';').ToString();

            this.db.Open();
            this.db.ExecSqlQuery(sql);
            this.db.Close();
        }
    }
}
