/*
 * Copies care users from the source table riyousyamsf into riyou and their care-insurance periods
 * into riyousub. Each source row is matched to a riyou id through the cache, then a direct query,
 * then a new insert. Its period is then added or updated under service code KG. Every command runs
 * on the caller's transaction, and infoList collects one log row per add, update or name mismatch.
 */
using SynoTec;
using SynoTec.Model.User;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Peldevex
{
    public partial class PsbImpExp : Form
    {
        /// <summary>
        /// The caller owns trans and decides whether to commit it; rows that already match are
        /// skipped without any log entry.
        /// </summary>
        private void ImportPsbRK(PeldevexDbCore fromdb, PeldevexDbCore todb, List<string[]> infoList, dynamic trans)
        {
            using (PeldevexDbCoreReader r = fromdb.GetSqlReader("SELECT 利用者コード,利用者名,フリガナ,性別,認定有効期間開始,認定有効期間終了 FROM riyousyamsf"))
            using (dynamic cmd = todb.GetCommand())
            {
                // All statements on cmd, including the id lookups just after inserts, must share
                // the transaction so they see each other's uncommitted rows.
                cmd.Transaction = trans;

                while (r.Read())
                {
                    var psbcd = r.GetString(0);
                    var name = r.GetString(1);
                    var kana = r.GetString(2);
                    var gender = r.GetString(3);
                    var stymd = r.GetString(4);
                    var edymd = r.GetString(5);

                    // A half-width space is tried first, then a full-width one; a name without
                    // exactly one separator stays whole in name1.
                    string[] names = name.Split(' ');
                    if (names.Length != 2)
                        names = name.Split('　');

                    string name1, name2;
                    if (names.Length == 2)
                    {
                        name1 = names[0];
                        name2 = names[1];
                    }
                    else
                    {
                        name1 = name;
                        name2 = "";
                    }

                    // Dates are read as one prefix character, a two-digit year offset by 1988,
                    // then MMDD, so "X300401" gives 30+1988=2018 and "20180401".
                    int year = int.Parse(stymd.Substring(1, 2)) + 1988;
                    stymd = year.ToString() + stymd.Substring(3, 4);
                    year = int.Parse(edymd.Substring(1, 2)) + 1988;
                    edymd = year.ToString() + edymd.Substring(3, 4);

                    // The cache may not hold the user, so a null here leads to a database lookup
                    // by psbcd.
                    object riyID = PeldevexCache.GetRiyouByCode(Convert.ToInt32(psbcd)) == null ? (object)null : PeldevexCache.GetRiyouByCode(Convert.ToInt32(psbcd)).id;

                    if (riyID == null)
                    {
                        cmd.Parameters.Clear();
                        cmd.Parameters.AddWithValue("@psbcd", psbcd);
                        cmd.CommandText = "SELECT id FROM riyou WHERE psbcd=@psbcd";
                        riyID = cmd.ExecuteScalar();
                    }

                    // After the insert, the id is read back with the @psbcd parameter still bound
                    // from the insert.
                    if (riyID == null)
                    {
                        cmd.Parameters.Clear();
                        cmd.Parameters.AddWithValue("@psbcd", psbcd);
                        cmd.Parameters.AddWithValue("@name1", name1);
                        cmd.Parameters.AddWithValue("@name2", name2);
                        cmd.Parameters.AddWithValue("@kana", kana);
                        cmd.Parameters.AddWithValue("@gender", gender);
                        cmd.CommandText = "INSERT INTO riyou(psbcd,name1,name2,kana,gender) VALUES (@psbcd,@name1,@name2,@kana,@gender)";
                        cmd.ExecuteNonQuery();

                        infoList.Add(new string[] { "ADD", psbcd, "RK" + name1 });
                        cmd.CommandText = "SELECT id FROM riyou WHERE psbcd=@psbcd";
                        riyID = cmd.ExecuteScalar();
                    }

                    int interId = Convert.ToInt32(riyID);
                    Riyou rrid = PeldevexCache.GetRiyouByID(interId);
                    // A user missing from the cache, such as one just inserted, skips the name
                    // check; name1 also counts as matching when stored with a leading "○".
                    if (rrid != null)
                    {
                        var rrname1 = rrid.name1;
                        var rrname2 = rrid.name2;
                        var rrkana = rrid.kana;
                        if (((rrname1 != name1) && (rrname1 != ("○" + name1))) || rrname2 != name2 || rrkana != kana)
                        {
                            infoList.Add(new string[] { "INFO", "名前不一致", "RK" + psbcd });
                        }
                    }

                    var info = new string[] { "", psbcd, "介護保険" };
                    // Any existing KG row means the period is updated rather than a second row
                    // inserted.
                    if (Convert.ToInt32(todb.ExecuteScalar(String.Format("SELECT COUNT(*) FROM riyousub WHERE riy={0} AND srv='KG'", interId))) > 0)
                    {
                        cmd.Parameters.Clear();
                        cmd.Parameters.AddWithValue("@stymd", stymd);
                        cmd.Parameters.AddWithValue("@edymd", edymd);
                        cmd.CommandText = String.Format("SELECT id FROM riyousub WHERE riy={0} AND srv='KG' AND stymd=@stymd AND edymd=@edymd", interId);
                        // An identical period needs no write, so the row is skipped without a log
                        // entry.
                        if (cmd.ExecuteScalar() == null)
                        {
                            info[0] = "UP";

                            cmd.Parameters.Clear();
                            cmd.Parameters.AddWithValue("@riy", interId);
                            cmd.Parameters.AddWithValue("@stymd", stymd);
                            cmd.Parameters.AddWithValue("@edymd", edymd);
                            // This overwrites the dates on every KG row this user has.
                            cmd.CommandText = "UPDATE riyousub SET stymd=@stymd,edymd=@edymd WHERE riy=@riy AND srv='KG'";
                        }
                        else
                            continue;
                    }
                    else
                    {
                        info[0] = "ADD";

                        cmd.Parameters.Clear();
                        cmd.Parameters.AddWithValue("@riy", interId);
                        cmd.Parameters.AddWithValue("@stymd", stymd);
                        cmd.Parameters.AddWithValue("@edymd", edymd);
                        cmd.CommandText = "INSERT INTO riyousub(riy,srv,stymd,edymd) VALUES (@riy,'KG',@stymd,@edymd)";
                    }

                    // Runs whichever UPDATE or INSERT the branch above prepared.
                    cmd.ExecuteNonQuery();

                    infoList.Add(info);
                }
            }
        }
    }
}
