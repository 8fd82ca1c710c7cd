/*
 * Copies helper records from the source database into the target helper table, running every
 * statement under the caller's transaction. Each source row has its full name split into two parts
 * and spaces removed from its mail, then is looked up first in PeldevexCache and, on a cache miss,
 * by a COUNT query. Codes that already exist only add messages to infoList (duplicates, name
 * mismatches), while new codes are inserted and reported as ADD entries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using SynoTec;
using SynoTec.Model.User;

namespace Peldevex
{
    public partial class PsbImpExp : Form
    {

        private void ImportPsbH(PeldevexDbCore fromdb, PeldevexDbCore todb, List<string[]> infoList, dynamic trans)
        {

            using (PeldevexDbCoreReader r = fromdb.GetSqlReader("SELECT ヘルパーコード,ヘルパー名,フリガナ,メールアドレス,性別 FROM helpermsf"))
            {
                using (dynamic cmd = todb.GetCommand())
                {

                    // The command joins the caller's transaction so these inserts commit or roll
                    // back together with the rest of the import.
                    cmd.Transaction = trans;

                    while (r.Read())
                    {

                        string user = r.GetString(0);
                        string name = r.GetString(1);
                        string kana = r.GetString(2);
                        string mail = r.GetString(3);
                        string gender = r.GetString(4);

                        // An ASCII space is tried first, then a full-width space; "A B" gives
                        // name1 "A" and name2 "B", while zero or several separators leave the
                        // whole name in name1 and name2 empty.
                        string[] tmp = name.Split(' ');
                        if (tmp.Length != 2) tmp = name.Split('　');

                        string name1, name2;

                        if (tmp.Length == 2)
                        {
                            name1 = tmp[0];
                            name2 = tmp[1];
                        }
                        else
                        {
                            name1 = name;
                            name2 = "";
                        }

                        mail = mail.Replace(" ", "");

                        // A cache hit sets cnt to 1 and skips the database query, so duplicates
                        // are only detected for codes missing from the cache.
                        int cnt = (PeldevexCache.GetHelperByCode(user) == null) ? 0 : 1;

                        if (cnt == 0)
                        {
                            // The one command is reused for every row and both statements, so old
                            // parameters must be cleared first.
                            cmd.Parameters.Clear();
                            cmd.CommandText = "SELECT COUNT(*) FROM helper WHERE user=@user";
                            cmd.Parameters.AddWithValue("@user", user);
                            cnt = Convert.ToInt32(cmd.ExecuteScalar());
                        }

                        if (cnt > 0)
                        {
                            if (cnt > 1)
                                infoList.Add(new string[] { "ERR", "H重複", user });

                            Helper h = PeldevexCache.GetHelperByCode(user);

                            // h is null when the match came only from the database count, so the
                            // comparison runs for cached helpers only; a stored name1 with a
                            // leading "○" still counts as matching.
                            if (h != null && ((h.name1 != name1 && h.name1 != "○" + name1) || h.name2 != name2 || h.kana != kana))
                                infoList.Add(new string[] { "INFO", "名前不一致", "H" + user });

                        }
                        else
                        {

                            cmd.Parameters.Clear();

                            cmd.CommandText = "INSERT INTO helper(user,name1,name2,kana,mail,gender) VALUES (@user,@name1,@name2,@kana,@mail,@gender)";
                            cmd.Parameters.AddWithValue("@user", user);
                            cmd.Parameters.AddWithValue("@name1", name1);
                            cmd.Parameters.AddWithValue("@name2", name2);
                            cmd.Parameters.AddWithValue("@kana", kana);
                            cmd.Parameters.AddWithValue("@mail", mail);
                            cmd.Parameters.AddWithValue("@gender", gender);
                            cmd.ExecuteNonQuery();

                            infoList.Add(new string[] { "ADD", user, "H" + name1 });

                        }

                    }
                }
            }

        }
    }

}
