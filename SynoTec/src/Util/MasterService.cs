/*
 * Loads helper, user (riyou) and service master rows into arrays of lists for pickers. Each method
 * builds a SELECT from the repository's column list and a mode-dependent WHERE clause, then
 * fetches the rows with FindAll inside a using block. The two name loaders spread the rows over 11
 * lists: index 0 holds every row, and indexes 1 to 10 hold the rows grouped by
 * StringUtil.IndexOfHalfKana of their kana.
 */
using System.Collections.Generic;
using System.Text;
using SynoTec.Model.Care;
using SynoTec.Model.User;
using SynoTec.Repository.Care;
using SynoTec.Repository.User;

namespace SynoTec.Util
{
    /// <summary>
    /// マスタ・保守系のサービス
    /// </summary>
    public class MasterService
    {
        /// <summary>
        /// ヘルパー利用者をDBから取得する
        /// </summary>
        public static List<Helper>[] InitHlpList(int mode)
        {
            List<Helper>[] ret;

            StringBuilder sql = new StringBuilder(128);
            sql.Append("SELECT ");
            sql.Append(string.Join(",", HelperRepository.TableColumns));
            sql.Append(" FROM ").Append("helper");
            // Modes 1 and 2 narrow mode 0 by nouse, mode 3 selects level 112 only, and -1 selects
            // the logged-in helper. Any other mode returns an empty array rather than an array of
            // 11 lists.
            switch (mode)
            {
                case 0: sql.Append(" WHERE level < 112 ORDER BY kana"); break;
                case 1: sql.Append(" WHERE level < 112 AND nouse = 0 ORDER BY kana"); break;
                case 2: sql.Append(" WHERE level < 112 AND nouse = 1 ORDER BY kana"); break;
                case 3: sql.Append(" WHERE level = 112 ORDER BY kana"); break;
                // This branch has no ORDER BY.
                case -1: sql.Append(" WHERE id=").Append(LoginHelper.id); break;
                default: return new List<Helper>[0];
            }

            ret = new List<Helper>[11];
            for (int k = 0; k < 11; k++) ret[k] = new List<Helper>();

            Helper[] hlpArr;
            using (var repo = new HelperRepository())
            {
                hlpArr = repo.FindAll(sql.ToString());
            }
            foreach (var hlp in hlpArr)
            {
                int kanaIndex = StringUtil.IndexOfHalfKana(hlp.kana);
                // kanaIndex + 1 must fall in 0..10, so IndexOfHalfKana must return -1..9 or the
                // indexer throws; a -1 would put the row into list 0 twice.
                ret[kanaIndex + 1].Add(hlp);
                ret[0].Add(hlp);
            }
            return ret;
        }

        /// <summary>
        /// DBから利用者マスタを読み出して配列に入れて返す
        /// </summary>
        public static List<Riyou>[] InitRiyList(int mode)
        {
            List<Riyou>[] array;

            StringBuilder sql = new StringBuilder(128);
            sql.Append("SELECT ");
            sql.Append(string.Join(",", RiyouRepository.TableColumns));
            sql.Append(" FROM ").Append("riyou");
            // Modes 0 to 2 mirror InitHlpList with psbcd >= 0 in place of the level test, and mode
            // 3 picks rows with psbcd = -1 ordered by id.
            switch (mode)
            {
                case 0: sql.Append(" WHERE psbcd >= 0 ORDER BY kana"); break;
                case 1: sql.Append(" WHERE psbcd >= 0 AND nouse = 0 ORDER BY kana"); break;
                case 2: sql.Append(" WHERE psbcd >= 0 AND nouse = 1 ORDER BY kana"); break;
                case 3: sql.Append(" WHERE psbcd = -1 ORDER BY id"); break;
                default: return new List<Riyou>[0];
            }

            if (mode != 3)
            {
                array = new List<Riyou>[0xb];
                for (int k = 0; k < 0xb; k++) array[k] = new List<Riyou>();
            }
            else
            {
                // Mode 3 is not split by kana, so callers get a one-element array.
                array = new List<Riyou>[1];
                array[0] = new List<Riyou>();
            }

            Riyou[] riyouList;
            using (var repo = new RiyouRepository())
            {
                riyouList = repo.FindAll(sql.ToString());
            }
            foreach (var riy in riyouList)
            {
                int kanaIndex = StringUtil.IndexOfHalfKana(riy.kana);
                // The grouped modes follow the same index rule as InitHlpList.
                if (mode != 3)
                    array[kanaIndex + 1].Add(riy);
                array[0].Add(riy);
            }
            return array;
        }

        /// <summary>
        /// DBから事業内訳を取り出して配列に入れて返す
        /// </summary>
        public static List<Service>[] InitSrvList()
        {
            // Wrapped in a one-element array to match the shape of the other loaders; rows are in
            // database order.
            var srvlist = new List<Service>[1];

            StringBuilder sql = new StringBuilder(64);
            sql.Append("SELECT ");
            sql.Append(string.Join(",", ServiceRepository.TableColumns));
            sql.Append(" FROM ").Append("service");

            using (var repo = new ServiceRepository())
            {
                srvlist[0] = new List<Service>(repo.FindAll(sql.ToString()));
            }
            return srvlist;
        }
    }
}
