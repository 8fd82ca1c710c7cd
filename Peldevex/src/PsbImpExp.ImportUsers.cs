/*
 * Copies user records and their per-service sub-records from a source database into a target
 * database, writing outcome entries to infoList. For each source user row it builds a name, then
 * finds the matching riyou id through the cache, a lookup or an insert. It logs a name mismatch
 * and updates the billing code if that differs. It then reads that user's service sub-rows, picks
 * one value per column group, converts units, and inserts or updates riyousub. The shared command
 * runs in the caller's transaction, and log entries are tagged ADD, UP, INFO or ERR.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;

using SynoTec;
using SynoTec.Model.User;
using SynoTec.Model.Care;
using SynoTec.Util;

namespace Peldevex
{
	public partial class PsbImpExp : System.Windows.Forms.Form
	{
		private void ImportPsbR(PeldevexDbCore fromdb, PeldevexDbCore todb, List<string[]> infoList, dynamic trans)
		{
			// Holds one sub-row: index 0 is the service kind, followed by six groups of 16 columns
			// ordered slot 16 down to 01 (start date, end date, supply, decided amount, max time,
			// two-person care), 97 entries in all; id_buf[j] receives the column chosen for group
			// j.
			object[] buf = new object[16 * 6 + 1];
			int[] id_buf = new int[6];

			using (PeldevexDbCoreReader dr = fromdb.GetSqlReader("SELECT 利用者コード,利用者名,フリガナ,児童氏名,児童フリガナ,性別,請求先コード FROM riyousyamsf"))
			{
				using (dynamic cm = todb.GetCommand())
				{
					cm.Transaction = trans;
					while (dr.Read())
					{
						string psbcd = dr.GetString(0);
						string name = dr.GetString(1);
						string kana = dr.GetString(2);
						string name2 = dr.GetString(3);
						string kana2 = dr.GetString(4);
						string gender = dr.GetString(5);
						string seqcd = dr.GetString(6);

						name2 = name2.Replace(" ", "");
						kana2 = kana2.Replace(" ", "");
						// A non-blank child name, with half-width spaces removed, replaces the
						// user name and kana.
						if(name2 != "")
						{
							name = name2;
							kana = kana2;
						}

						// Tries a half-width then a full-width space; only exactly two tokens
						// split the name, so "山田 太郎" gives name1 "山田" and name3 "太郎", while any
						// other count keeps the whole name in name1.
						string[] tks = name.Split(' ');
						if(tks.Length != 2) tks = name.Split('　');
						string name1, name3;
						if(tks.Length == 2)
						{
							name1 = tks[0];
							name3 = tks[1];
						}
						else
						{
							name1 = name;
							name3 = "";
						}

						//利用者マスタチェック
						object riy_value = (PeldevexCache.GetRiyouByCode(Convert.ToInt32(psbcd)) != null) ? (object)PeldevexCache.GetRiyouByCode(Convert.ToInt32(psbcd)).id : null;
						// On a cache miss the id is looked up by psbcd; if that also finds
						// nothing, a row is inserted and queried again to get its id.
						if(riy_value == null)
						{
							cm.Parameters.Clear();
							cm.CommandText = "SELECT id FROM riyou WHERE psbcd=@psbcd";
							cm.Parameters.AddWithValue("@psbcd", psbcd);
							riy_value = cm.ExecuteScalar();
						}
						if(riy_value == null)
						{
							//追加
							cm.Parameters.Clear();
							cm.CommandText = "INSERT INTO riyou(psbcd,name1,name2,kana,gender,seqcd) VALUES (@psbcd,@name1,@name2,@kana,@gender,@seqcd)";
							cm.Parameters.AddWithValue("@psbcd", psbcd);
							cm.Parameters.AddWithValue("@name1", name1);
							cm.Parameters.AddWithValue("@name2", name3);
							cm.Parameters.AddWithValue("@kana", kana);
							cm.Parameters.AddWithValue("@gender", gender);
							cm.Parameters.AddWithValue("@seqcd", seqcd);
							cm.ExecuteNonQuery();
							infoList.Add(new string[]{"ADD",psbcd,"R" + name1});
							cm.Parameters.Clear();
							cm.CommandText = "SELECT id FROM riyou WHERE psbcd=@psbcd";
							cm.Parameters.AddWithValue("@psbcd", psbcd);
							riy_value = cm.ExecuteScalar();
						}
						int riy_id = Convert.ToInt32(riy_value);

						//利用者マスタ情報チェック
						SynoTec.Model.User.Riyou ride = PeldevexCache.GetRiyouByID(riy_id);
						if(ride != null)
						{
							// A stored name1 prefixed with "○" still counts as a match; a mismatch
							// is only logged, never written.
							if((ride.name1 != name1 && ride.name1 != "○" + name1) || ride.name2 != name3 || ride.kana != kana)
							{
								infoList.Add(new string[] {"INFO", "名前不一致", "R" + psbcd});
							}
							// The billing code is the only user field that gets overwritten.
							if(ride.seqcd != seqcd)
							{
								//変更
								cm.Parameters.Clear();
								cm.CommandText = "UPDATE riyou SET seqcd=@seqcd WHERE id=@id";
								cm.Parameters.AddWithValue("@seqcd", seqcd);
								cm.Parameters.AddWithValue("@id", riy_id);
								cm.ExecuteNonQuery();
								infoList.Add(new string[]{"UP", "請求先コード", "R" + ride.name1});
							}
						}

						//サブ利用者マスタ
						string sqltxt;
						sqltxt = string.Format("SELECT サービス種類,開始年月日16,開始年月日15,開始年月日14,開始年月日13,開始年月日12,開始年月日11,開始年月日10,開始年月日09,開始年月日08,開始年月日07,開始年月日06,開始年月日05,開始年月日04,開始年月日03,開始年月日02,開始年月日01,終了年月日16,終了年月日15,終了年月日14,終了年月日13,終了年月日12,終了年月日11,終了年月日10,終了年月日09,終了年月日08,終了年月日07,終了年月日06,終了年月日05,終了年月日04,終了年月日03,終了年月日02,終了年月日01,支給量16,支給量15,支給量14,支給量13,支給量12,支給量11,支給量10,支給量09,支給量08,支給量07,支給量06,支給量05,支給量04,支給量03,支給量02,支給量01,決定量16,決定量15,決定量14,決定量13,決定量12,決定量11,決定量10,決定量09,決定量08,決定量07,決定量06,決定量05,決定量04,決定量03,決定量02,決定量01,最大時間16,最大時間15,最大時間14,最大時間13,最大時間12,最大時間11,最大時間10,最大時間09,最大時間08,最大時間07,最大時間06,最大時間05,最大時間04,最大時間03,最大時間02,最大時間01,二人介護16,二人介護15,二人介護14,二人介護13,二人介護12,二人介護11,二人介護10,二人介護09,二人介護08,二人介護07,二人介護06,二人介護05,二人介護04,二人介護03,二人介護02,二人介護01 FROM riyousyasub WHERE 利用者コード='{0}'", psbcd.Replace("'", "''"));
						PeldevexDbCoreReader sbReader = fromdb.GetSqlReader(sqltxt);
						while(sbReader.Read())
						{
							sbReader.GetValues(buf);
							// Scans each group from slot 16 toward 01, stopping at the first value
							// that is neither blank nor "0"; e.g. for the supply group (indices 33
							// to 48), blanks at 33 to 35 and "1530" at 36 give id_buf[2] = 36.
							for(int j = 0; j < 6; j++)
							{
								id_buf[j] = j * 16 + 1;
								while(id_buf[j] < j * 16 + 17)
								{
									var buf_txt = buf[id_buf[j]].ToString();
									buf_txt = buf_txt.Replace(" ", "");
									if(buf_txt != "" && buf_txt != "0") break;
									id_buf[j] ++;
								}
								// When every slot in a group is blank or zero, the index falls
								// back to the group's last column (slot 01) rather than running
								// past the group; a blank or null slot there is read as 0.
								if(id_buf[j] == j * 16 + 17) id_buf[j]--;
								if(buf[id_buf[j]].ToString().Replace(" ", "") == "") buf[id_buf[j]] = 0;
							}
							string srv = buf[0].ToString();
							// An existing row for this user and service selects the update path
							// instead of an insert.
							var use_value = todb.ExecuteScalar(string.Format("SELECT COUNT(*) FROM riyousub WHERE riy={0} AND srv='{1}'", riy_id, srv.Replace("'", "''")));
							int use_count = Convert.ToInt32(use_value);
							Service sve = PeldevexCache.GetService(srv);
							// Services missing from the cache or with psb 0 are logged as ERR and
							// skipped.
							if(sve == null || sve.psb == 0)
							{
								var cols = new string[]{"ERR", "サービスコード", srv};
								infoList.Add(cols);
								continue;
							}

							int sikyu, ninzu, onemax;
							// With sisetsu 1 the supply value is divided by 100 and truncated
							// (3000 gives 30); otherwise it is read as HHMM and converted to
							// minutes.
							if(sve.sisetsu == 1) sikyu = (int)(Convert.ToInt32(buf[id_buf[2]]) / 100.0); else sikyu = InputFormatter.ConvHHMM2Min(Convert.ToInt32(buf[id_buf[2]]));
							ninzu = Convert.ToInt32(buf[id_buf[5]]);
							// Only 9 maps to 1; every other value, including a 0 fallback, maps to
							// 2.
							ninzu = (ninzu == 9) ? 1 : 2;
							onemax = Convert.ToInt32(buf[id_buf[4]]);
							// The leading digits are hours and the last digit is tens of minutes:
							// 25 gives 2*60 + 5*10 = 170.
							onemax = onemax / 10 * 60 + (onemax % 10) * 10;

							var wk = new string[]{"", psbcd, sve.txtS};
							if(use_count > 0)
							{
								//データが存在する
								cm.Parameters.Clear();
								// A row matching on every field means nothing changed, so the
								// sub-row is skipped without a log entry; otherwise the update
								// rewrites all rows for this user and service.
								cm.CommandText = "SELECT id FROM riyousub WHERE riy=@riy AND srv=@srv AND stymd=@stymd AND edymd=@edymd AND sikyu=@sikyu AND ninzu=@ninzu AND onemax=@onemax";
								cm.Parameters.AddWithValue("@riy", riy_id);
								cm.Parameters.AddWithValue("@srv", srv);
								cm.Parameters.AddWithValue("@stymd", buf[id_buf[0]].ToString());
								cm.Parameters.AddWithValue("@edymd", buf[id_buf[1]].ToString());
								cm.Parameters.AddWithValue("@sikyu", sikyu);
								cm.Parameters.AddWithValue("@ninzu", ninzu);
								cm.Parameters.AddWithValue("@onemax", onemax);
								var id_val = cm.ExecuteScalar();
								if(id_val != null) continue;
								//変更
								wk[0] = "UP";
								cm.Parameters.Clear();
								cm.CommandText = "UPDATE riyousub SET stymd=@stymd,edymd=@edymd,sikyu=@sikyu,ninzu=@ninzu,onemax=@onemax WHERE riy=@riy AND srv=@srv";
							}
							else
							{
								//追加
								wk[0] = "ADD";
								cm.Parameters.Clear();
								cm.CommandText = "INSERT INTO riyousub(riy,srv,stymd,edymd,sikyu,ninzu,onemax) VALUES (@riy,@srv,@stymd,@edymd,@sikyu,@ninzu,@onemax)";
							}
							// The update and insert texts use the same seven parameters, so one
							// binding serves either path.
							cm.Parameters.AddWithValue("@srv", srv);
							cm.Parameters.AddWithValue("@riy", riy_id);
							cm.Parameters.AddWithValue("@stymd", buf[id_buf[0]].ToString());
							cm.Parameters.AddWithValue("@edymd", buf[id_buf[1]].ToString());
							cm.Parameters.AddWithValue("@sikyu", sikyu);
							cm.Parameters.AddWithValue("@ninzu", ninzu);
							cm.Parameters.AddWithValue("@onemax", onemax);
							cm.ExecuteNonQuery();
							infoList.Add(wk);
						}
						sbReader.Close();
					}
				}
			}
		}
	}
}
