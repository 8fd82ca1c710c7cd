/*
 * Loads the Riyou and Helper records chosen by SQL filters and sorted by kana, resolving each id
 * through PeldevexCache; both methods close the reader and then the connection before returning an
 * array.
 */
using System.Collections.Generic;
using SynoTec;
using SynoTec.Model.User;

namespace SoldaLix.Util
{
    internal static class UserUtil
    {
        public static Riyou[] GetRiyous()
        {
            var ret = new List<Riyou>();
            // Only rows with psbcd of 0 or more and nouse equal to 0 are kept, and the array
            // follows the kana order of the query.
            string sql = "SELECT id FROM riyou WHERE psbcd >= 0 AND nouse = 0 ORDER BY kana";
            var kdc = new PeldevexDbCore(PeldevexUtil.peldevex_config);
            PeldevexDbCoreReader reader = kdc.GetSqlReader(sql);
            while (reader.Read())
            {
                ret.Add(PeldevexCache.GetRiyouByID(reader.GetInt32(0)));
            }
            reader.Close();
            kdc.Close();
            return ret.ToArray();
        }

        public static Helper[] GetHelpers()
        {
            var ret = new List<Helper>();
            // Caregivers at level 80 or above, and those flagged nouse, are excluded.
            string sql = "SELECT id FROM helper WHERE level < 80 AND nouse = 0 ORDER BY kana";
            var kdc = new PeldevexDbCore(PeldevexUtil.peldevex_config);
            PeldevexDbCoreReader reader = kdc.GetSqlReader(sql);
            while (reader.Read() )
            {
                ret.Add(PeldevexCache.GetHelperByID(reader.GetInt32(0)));
            }
            reader.Close();
            kdc.Close();
            return ret.ToArray();
        }
    }
}
