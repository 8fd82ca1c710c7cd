/*
 * Keeps five tables in static dictionaries that are filled only by the Build methods; lookups
 * never touch the database, so a table whose Build has not run looks empty. Each Build selects
 * every repository column, reads all rows and then replaces the dictionary's contents. Keys are
 * code, id or the (riy, srv) pair, and a later row with a duplicate key overwrites an earlier one.
 * The state is shared, static and not locked.
 */
using System.Collections.Generic;
using SynoTec.Model.Care;
using SynoTec.Model.User;
using SynoTec.Repository.Care;
using SynoTec.Repository.User;
using System.Linq;
using System.Text;
using System;

namespace SynoTec
{
    public static class PeldevexCache
    {
        static Dictionary<int, ServiceKaigo> servicekDic = new Dictionary<int, ServiceKaigo>();
        static Dictionary<string, Service> serviceDic = new Dictionary<string, Service>();
        static Dictionary<int, Helper> helperDic = new Dictionary<int, Helper>();
        static Dictionary<int, Riyou> riyouDic = new Dictionary<int, Riyou>();
        /// <summary>
        /// Keyed by the riy and srv pair, so one plan can hold several services.
        /// </summary>
        static Dictionary<Tuple<int, string>, RiyouService> riyouServiceDic = new Dictionary<Tuple<int, string>, RiyouService>();

        /// <summary>
        /// Produces SQL such as SELECT c1,c2 FROM servicek from the repository's column list.
        /// </summary>
        public static void BuildKaigoServiceCache()
        {
            StringBuilder sql = new StringBuilder(64);
            sql.Append("SELECT ");
            sql.Append(string.Join(",", ServiceKaigoRepository.TableColumns));
            sql.Append(" FROM ").Append("servicek");

            ServiceKaigo[] items;

            using (var repo = new ServiceKaigoRepository())
            {
                // 最初にDBを全部読んでキャッシュに格納しちゃう
                items = repo.FindAll(sql.ToString());
            }

            // The clear comes after FindAll has returned, so a failed read leaves the previous
            // cache in place.
            servicekDic.Clear();
            foreach (var item in items)
            {
                servicekDic[item.code] = item;
            }
        }

        public static void BuildServiceCache()
        {
            StringBuilder sql = new StringBuilder(64);
            sql.Append("SELECT ");
            sql.Append(string.Join(",", ServiceRepository.TableColumns));
            sql.Append(" FROM ").Append("service");

            Service[] items;

            using (var repo = new ServiceRepository())
            {
                // 最初にDBを全部読んでキャッシュに格納しちゃう
                items = repo.FindAll(sql.ToString());
            }

            serviceDic.Clear();
            for (int i = 0; i < items.Length; i++)
            {
                // no is the row's position in the FindAll result, and GetServiceByNo looks it up.
                // If two rows share a code, only the later one is kept, so Count can be smaller
                // than items.Length.
                items[i].no = i;
                serviceDic[items[i].code] = items[i];
            }
        }

        public static void BuildHelperCache()
        {
            StringBuilder sql = new StringBuilder(64);
            sql.Append("SELECT ");
            sql.Append(string.Join(",", HelperRepository.TableColumns));
            sql.Append(" FROM ").Append("helper");

            Helper[] items;

            using (var repo = new HelperRepository())
            {
                items = repo.FindAll(sql.ToString());
            }

            helperDic.Clear();
            foreach(var item in items)
            {
                helperDic[item.id] = item;
            }
        }

        public static void BuildRiyouCache()
        {
            StringBuilder sql = new StringBuilder(64);
            sql.Append("SELECT ");
            sql.Append(string.Join(",", RiyouRepository.TableColumns));
            sql.Append(" FROM ").Append("riyou");

            Riyou[] items;

            using (var repo = new RiyouRepository())
            {
                items = repo.FindAll(sql.ToString());
            }

            riyouDic.Clear();
            foreach (var item in items)
            {
                riyouDic[item.id] = item;
            }
        }

        public static void BuildRiyouServiceCache()
        {
            StringBuilder sql = new StringBuilder(64);
            sql.Append("SELECT ");
            sql.Append(string.Join(",", RiyouServiceRepository.TableColumns));
            sql.Append(" FROM ").Append("riyousub");

            RiyouService[] items;

            using (var repo = new RiyouServiceRepository())
            {
                items = repo.FindAll(sql.ToString());
            }

            riyouServiceDic.Clear();
            foreach (var item in items)
            {
                // A later row with the same riy and srv replaces the earlier one.
                riyouServiceDic[Tuple.Create(item.riy, item.srv)] = item;
            }
        }

        /// <summary>
        /// Uses the indexer, so an unknown code throws KeyNotFoundException instead of returning
        /// null like the other lookups.
        /// </summary>
        public static ServiceKaigo GetServiceK(int code)
        {
            return servicekDic[code];
        }

        /// <summary>
        /// Counts distinct service codes, not the rows read.
        /// </summary>
        public static int GetSrvNum()
        {
            return serviceDic.Count;
        }

        /// <summary>
        /// Linear scan over the cached services; returns null if no service has that position.
        /// </summary>
        public static Service GetServiceByNo(int no)
        {
            foreach (var k in serviceDic)
            {
                if (k.Value.no == no)
                    return k.Value;
            }

            return null;
        }

        /// <summary>
        /// Returns null for an unknown code.
        /// </summary>
        public static Service GetService(string code)
        {
            Service ret;
            serviceDic.TryGetValue(code, out ret);
            return ret;
        }

        public static Helper GetHelperByID(int id)
        {
            Helper ret;
            helperDic.TryGetValue(id, out ret);
            return ret;
        }

        public static Riyou GetRiyouByID(int id)
        {
            Riyou ret;
            riyouDic.TryGetValue(id, out ret);
            return ret;
        }

        public static Helper GetHelperByCode(string code)
        {
            // A single-space code returns null at once; any other code is matched by a linear scan
            // of the user field.
            if (code == " ")
                return null;

            foreach (var k in helperDic)
            {
                if (k.Value.user == code)
                    return k.Value;
            }

            return null;
        }

        /// <summary>
        /// Linear scan on psbcd; returns the first match in dictionary order, or null.
        /// </summary>
        public static Riyou GetRiyouByCode(int code)
        {
            foreach (var k in riyouDic)
            {
                if (k.Value.psbcd == code)
                    return k.Value;
            }

            return null;
        }

        /// <summary>
        /// Scans every cached entry rather than using the key, and orders the result by the srv
        /// string.
        /// </summary>
        public static RiyouService[] GetRiyouServicesByYmd(int riy, int ymd)
        {
            return riyouServiceDic
                .Where(n => n.Key.Item1 == riy).Select(n => n.Value) // ケアプランIDを絞って
                .Where(n => n.edymd >= ymd).OrderBy(n => n.srv).ToArray(); // 指定日付より有効なものに絞って返す
        }

        /// <summary>
        /// Returns null when no entry has this pair.
        /// </summary>
        public static RiyouService GetRiyouService(int riy, string srv)
        {
            RiyouService ret;
            riyouServiceDic.TryGetValue(Tuple.Create(riy, srv), out ret);
            return ret;
        }
    }
}
