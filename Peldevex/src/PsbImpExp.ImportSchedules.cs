using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;

using SynoTec;
using SynoTec.Model;


namespace Peldevex
{
    /// <summary>
    /// ダイアログ
    /// </summary>
    public partial class PsbImpExp : Form
    {
        /// <summary>
        /// Imports one month of schedules from fromdb into todb: planned rows from keikakudat
        /// first, then unplanned rows from non_psb_scd. A row whose 利用者コード has no matching
        /// riyou.psbcd is skipped and logged as ERR. An existing scd row with the same day, user,
        /// service and times is reused, not duplicated.
        /// </summary>
        private void ImportPsbSkd(PeldevexDbCore fromdb, PeldevexDbCore todb, List<string[]> infoList, int y, int m, dynamic trans)
        {
            // Shared value buffer for both readers. The second query has only six columns, so d[6]
            // keeps the previous row's value and is never read there.
            var d = new object[7];
            var riyousyaIdLookup = new Dictionary<int, int>();
            // If two riyou rows share a psbcd, the last one read wins.
            using (var rdr = todb.GetSqlReader(string.Format("SELECT id,psbcd FROM riyou")))
            {
                while (rdr.Read())
                {
                    riyousyaIdLookup[rdr.GetInt32(1)] = rdr.GetInt32(0);
                }
            }

            var helperIdLookup = new Dictionary<string, int>();
            using (var rdr = todb.GetSqlReader(string.Format("SELECT id,user FROM helper")))
            {
                while (rdr.Read())
                {
                    helperIdLookup[rdr.GetString(1)] = rdr.GetInt32(0);
                }
            }

            using (dynamic cmd = todb.GetCommand())
            {
                cmd.Transaction = trans;

                //IMP計画支給
                var sql = string.Format("SELECT 利用者コード,支給サービス,ヘルパーコード,利用日,計画開始時間,計画終了時間,計画移動時間 FROM keikakudat WHERE 利用日 LIKE '{0}{1:00}%'", y, m);
                // The pattern is the year followed by the month padded to two digits (month 3
                // gives "03"), so it matches only days of the requested month.
                var rdr2 = fromdb.GetSqlReader(sql);
                while (rdr2.Read())
                {
                    rdr2.GetValues(d);
                    // These columns must hold integers. A value that does not parse throws, and
                    // the import stops at that row.
                    var cstcd = int.Parse(d[0].ToString());
                    var srv = d[1].ToString();
                    var hlpcd = d[2].ToString();
                    var ymd = int.Parse(d[3].ToString());
                    var sthm = int.Parse(d[4].ToString());
                    var edhm = int.Parse(d[5].ToString());
                    var mvhm = int.Parse(d[6].ToString());

                    //利用者
                    if (!riyousyaIdLookup.ContainsKey(cstcd))
                    {
                        infoList.Add(new[] { "ERR", "スキップ", "R" + d[0] });
                        continue;
                    }

                    //予定
                    sql = string.Format("SELECT id FROM scd WHERE ymd={0} AND riy={1} AND srv='{2}' AND sthm={3} AND edhm={4}",
                                                ymd, riyousyaIdLookup[cstcd], srv.Replace("'", "''"), sthm, edhm);
                    // The lookup ignores mvhm and memo1. When a match exists, nothing is inserted
                    // or logged, and the stored row keeps its own values.
                    var sid = todb.ExecuteScalar(sql);
                    if (sid == null) //INSERT
                    {
                        cmd.Parameters.Clear();
                        cmd.CommandText = "INSERT INTO scd(ymd,riy,srv,sthm,edhm,mvhm,memo1) VALUES (@ymd,@riy,@srv,@sthm,@edhm,@mvhm,@memo1)";
                        cmd.Parameters.AddWithValue("@ymd", ymd);
                        cmd.Parameters.AddWithValue("@riy", riyousyaIdLookup[cstcd]);
                        cmd.Parameters.AddWithValue("@srv", srv);
                        cmd.Parameters.AddWithValue("@sthm", sthm);
                        cmd.Parameters.AddWithValue("@edhm", edhm);
                        cmd.Parameters.AddWithValue("@mvhm", mvhm);
                        cmd.Parameters.AddWithValue("@memo1", "");
                        cmd.ExecuteNonQuery();
                        infoList.Add(new[] { "ADD", string.Format("{0} {1:0000}-{2:0000} {3}", ymd, sthm, edhm, srv), "R" + riyousyaIdLookup[cstcd] });

                        // The insert does not return the new id, so it is read back with the same
                        // key as the lookup above.
                        sql = string.Format("SELECT id FROM scd WHERE ymd={0} AND riy={1} AND srv='{2}' AND sthm={3} AND edhm={4}",
                                                ymd, riyousyaIdLookup[cstcd], srv.Replace("'", "''"), sthm, edhm);
                        sid = todb.ExecuteScalar(sql);
                    }

                    //支給(case Hard)
                    if (helperIdLookup.ContainsKey(hlpcd))
                    {
                        // A helper code with no matching helper.user row adds no scdsub row and no
                        // log entry. From here sid holds the scdsub lookup result.
                        var id = Convert.ToInt32(sid); //予定のid
                        sql = string.Format("SELECT id FROM scdsub WHERE scd={0} AND hlp={1}", id, helperIdLookup[hlpcd]);
                        sid = todb.ExecuteScalar(sql);
                        if (sid == null) //INSERT
                        {
                            cmd.Parameters.Clear();
                            cmd.CommandText = "INSERT INTO scdsub(scd,hlp,seiq) VALUES (@scd,@hlp,@seiq)";
                            cmd.Parameters.AddWithValue("@scd", id);
                            cmd.Parameters.AddWithValue("@hlp", helperIdLookup[hlpcd]);
                            // Planned assignments get seiq 1. Unplanned ones below get 0.
                            cmd.Parameters.AddWithValue("@seiq", 1);
                            cmd.ExecuteNonQuery();
                            infoList.Add(new[] { "ADD", string.Format("{0} {1:0000}-{2:0000} {3}", ymd, sthm, edhm, srv), "H" + helperIdLookup[hlpcd] });
                        }
                    }
                }
                // Must be closed before rdr2 is reassigned to the second query.
                rdr2.Close();

                //IMP非計画
                sql = string.Format("SELECT riyousya,helper,day,st,ed,inf FROM non_psb_scd WHERE day LIKE '{0}{1:00}%'", y, m);
                // If non_psb_scd cannot be read, the method returns without a log entry. Planned
                // rows already inserted are kept.
                try
                {
                    rdr2 = fromdb.GetSqlReader(sql);
                }
                catch (Exception)
                {
                    rdr2.Close();
                    return;
                }
                while (rdr2.Read())
                {
                    rdr2.GetValues(d);
                    var cstcd = int.Parse(d[0].ToString());
                    var hlpcd = d[1].ToString();
                    var ymd = int.Parse(d[2].ToString());
                    var sthm = int.Parse(d[3].ToString());
                    var edhm = int.Parse(d[4].ToString());
                    var memo = d[5].ToString();
                    // This service code is a constant without quotes, so the SQL below builds it
                    // in without escaping.
                    const string srv = "OT";

                    //利用者
                    if (!riyousyaIdLookup.ContainsKey(cstcd))
                    {
                        infoList.Add(new[] { "ERR", "スキップ", "R" + d[0] });
                        continue;
                    }

                    //予定
                    sql = string.Format("SELECT id FROM scd WHERE ymd={0} AND riy={1} AND srv='{2}' AND sthm={3} AND edhm={4}",
                                                ymd, riyousyaIdLookup[cstcd], srv, sthm, edhm);
                    var sid = todb.ExecuteScalar(sql);
                    if (sid == null) //INSERT
                    {
                        cmd.Parameters.Clear();
                        cmd.CommandText = "INSERT INTO scd(ymd,riy,srv,sthm,edhm,mvhm,memo1) VALUES (@ymd,@riy,@srv,@sthm,@edhm,@mvhm,@memo1)";
                        cmd.Parameters.AddWithValue("@ymd", ymd);
                        cmd.Parameters.AddWithValue("@riy", riyousyaIdLookup[cstcd]);
                        cmd.Parameters.AddWithValue("@srv", srv);
                        cmd.Parameters.AddWithValue("@sthm", sthm);
                        cmd.Parameters.AddWithValue("@edhm", edhm);
                        cmd.Parameters.AddWithValue("@mvhm", 0);
                        // inf is stored only when the scd row is created. An existing matching row
                        // keeps its memo1.
                        cmd.Parameters.AddWithValue("@memo1", memo);
                        cmd.ExecuteNonQuery();
                        infoList.Add(new[] { "ADD", string.Format("{0} {1:0000}-{2:0000} {3}", ymd, sthm, edhm, srv), "R" + riyousyaIdLookup[cstcd] });

                        sql = string.Format("SELECT id FROM scd WHERE ymd={0} AND riy={1} AND srv='{2}' AND sthm={3} AND edhm={4}",
                                                ymd, riyousyaIdLookup[cstcd], srv, sthm, edhm);
                        sid = todb.ExecuteScalar(sql);
                    }

                    //支給(case Hard)
                    if (helperIdLookup.ContainsKey(hlpcd))
                    {
                        var id = Convert.ToInt32(sid); //予定のid
                        sql = string.Format("SELECT id FROM scdsub WHERE scd={0} AND hlp={1}", id, helperIdLookup[hlpcd]);
                        sid = todb.ExecuteScalar(sql);
                        if (sid == null) //INSERT
                        {
                            cmd.Parameters.Clear();
                            cmd.CommandText = "INSERT INTO scdsub(scd,hlp,seiq) VALUES (@scd,@hlp,@seiq)";
                            cmd.Parameters.AddWithValue("@scd", id);
                            cmd.Parameters.AddWithValue("@hlp", helperIdLookup[hlpcd]);
                            cmd.Parameters.AddWithValue("@seiq", 0);
                            cmd.ExecuteNonQuery();
                            infoList.Add(new[] { "ADD", string.Format("{0} {1:0000}-{2:0000} {3}", ymd, sthm, edhm, srv), "H" + helperIdLookup[hlpcd] });
                        }
                    }
                }
                rdr2.Close();
            }
        }
    }

}
