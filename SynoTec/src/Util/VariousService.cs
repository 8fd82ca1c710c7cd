/*
 * Single-purpose database helpers: checking and replacing tanto links between riy and hlp,
 * updating a service row's text and colors, looking up a login, picking a booking's first helper,
 * and deleting a month of bookings. Each method opens its own PeldevexDbCore from
 * PeldevexUtil.peldevex_config and closes it before returning.
 */
using System.Linq;
using System.Text;
using System.Data;

namespace SynoTec.Util
{
	public class VariousService
	{
        /// <summary>
        /// 担当情報に存在するか
        /// </summary>
        /// <param name="riy"></param>
        /// <param name="hlp"></param>
        /// <returns></returns>
        public static bool IsTanto(int riy, int hlp)
        {
            string sql = string.Format("SELECT COUNT(*) FROM tanto WHERE riy={0} AND hlp={1}", riy, hlp);
            PeldevexDbCore db = new PeldevexDbCore(PeldevexUtil.peldevex_config);
            int n = int.Parse(db.ExecuteScalar(sql).ToString());
            db.Close();
            return n > 0;
        }

        /// <summary>
        /// 担当情報保存
        /// </summary>
        /// <param name="riy"></param>
        /// <param name="hlps"></param>
        public static void SaveTanto(int riy, int[] hlps)
        {
            PeldevexDbCore db = new PeldevexDbCore(PeldevexUtil.peldevex_config);
            string sql = string.Format("DELETE FROM tanto WHERE riy={0}", riy);
            db.ExecSqlQuery(sql);

            if (hlps.Length == 0)
            {
                db.Close();
                return;
            }

            foreach (int hlp in hlps)
            {
                sql = string.Format("INSERT INTO tanto(riy,hlp) VALUES ({0},{1})", 
                    riy, hlp);
                db.ExecSqlQuery(sql);
            }
            db.Close();
        }

        /// <summary>
        /// サービス情報を更新する
        /// </summary>
        /// <param name="code"></param>
        /// <param name="txtS"></param>
        /// <param name="red"></param>
        /// <param name="green"></param>
        /// <param name="blue"></param>
        /// <param name="hatch"></param>
        public static void UpdateService(string code, string txtS, byte red, byte green, byte blue, byte hatch)
        {
            PeldevexDbCore db = new PeldevexDbCore(PeldevexUtil.peldevex_config);

            // code and txtS are text, so they pass through SafeSqlLiteral and are quoted. The
            // color bytes and hatch are written as plain numbers.
            string sql = string.Format(
                "UPDATE service SET txtS = '{1}', red = {2}, green = {3}, blue = {4}, hatch = {5} WHERE code = '{0}'", 
                PeldevexDb.SafeSqlLiteral(code), PeldevexDb.SafeSqlLiteral(txtS),
                red, green, blue, hatch);
            db.ExecSqlQuery(sql);
            db.Close();
        }

        /// <summary>
        /// ログインユーザー情報取得
        /// </summary>
        /// <param name="user"></param>
        /// <param name="id"></param>
        /// <param name="pass"></param>
        /// <returns></returns>
        public static bool GetLoginUser(string user, out int id, out string pass)
        {
            string sql = string.Format("SELECT id,pass FROM helper WHERE {1}='{0}'", 
                PeldevexDb.SafeSqlLiteral(user), SynoTec.Repository.User.HelperRepository.CUser);

            using (PeldevexDbCore db = new PeldevexDbCore(PeldevexUtil.peldevex_config))
            using (PeldevexDbCoreReader dr = db.GetSqlReader(sql))
            {
                if (dr.Read())
                {
                    id = dr.GetInt32(0);
                    pass = dr.GetString(1);
                    return true;
                }
            }

            id = 0;
            pass = "";
            return false;
        }

        /// <summary>
        /// 予約時に利用する理容師Idを取得する
        /// </summary>
        /// <param name="skd">予約Id</param>
        /// <returns></returns>
        public static int GetFirstAttendHelperId(int skd)
        {
            StringBuilder sb = new StringBuilder(128);
            sb.Append("SELECT t.hlp");
            sb.Append(" FROM ").Append("scdsub").Append(" t");
            sb.Append(" JOIN ").Append("helper").Append(" t2 ON t2.id = t.hlp");
            sb.AppendFormat(" WHERE t.scd={0} ORDER BY t.seiq DESC, t2.kana", skd);

            int hlp = 0;
            using (PeldevexDbCore db = new PeldevexDbCore(PeldevexUtil.peldevex_config))
            using (PeldevexDbCoreReader dr = db.GetSqlReader(sb.ToString()))
            {
                if (dr.Read())
                {
                    hlp = dr.GetInt32(0);
                }
            }

            return hlp;
        }

        /// <summary>
        /// 指定年月と指定所属の予約を全て削除する
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="riy"></param>
        public static void DeleteAllSkd(int year, int month, int riy)
        {
            using (PeldevexDbCore db = new PeldevexDbCore(PeldevexUtil.peldevex_config))
            {
                // ym is year*100+month. For month 3, the BETWEEN bounds become that value followed
                // by 01 and by 31, covering every day of the month.
                int ym = year * 100 + month;

                // scdsub rows are removed first because they are found through the scd ids.
                // Deleting scd first would leave that subquery empty and orphan the sub rows.
                string sql = string.Format(
                    "DELETE FROM scdsub WHERE scd IN (SELECT id FROM scd WHERE riy={0} AND ymd BETWEEN '{1}01' AND '{1}31')",
                    riy, ym);
                db.ExecSqlQuery(sql);

                sql = string.Format(
                    "DELETE FROM scd WHERE riy={0} AND ymd BETWEEN '{1}01' AND '{1}31'",
                    riy, ym);
                db.ExecSqlQuery(sql);

                // Unlike the two deletes above, this one is not filtered by riy, so scdupdate rows
                // for the whole month go for every owner.
                sql = string.Format(
                    "DELETE FROM scdupdate WHERE ymd BETWEEN '{0}01' AND '{0}31'",
                    ym);
                db.ExecSqlQuery(sql);
            }
        }
	}
}
