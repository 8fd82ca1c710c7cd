/*
 * Imports helpers, service users and one month's care schedule from PSB .mdb databases into the
 * application's own database while a small dialog shows progress. The constructor starts a
 * BackgroundWorker whose DoWork runs ImportPsbH, ImportPsbR and ImportPsbK in that order, and each
 * step posts a two-line status through ReportProgress. ImportPsbK finds users and helpers through
 * PeldevexCache, which the first two steps rebuild when they finish, so it must run last. An
 * exception stops the remaining steps and is shown when the worker completes, and the dialog then
 * closes itself.
 */
using System;
using System.Windows.Forms;
using SynoTec;
using SynoTec.Model.User;
using SynoTec.Util;

namespace Peldevex
{
	public partial class PsbImport : Form
	{
		/// <summary>
		/// PSBインポートダイアログのコンストラクタ
		/// </summary>
		public PsbImport(int y, int m)
		{
			InitializeComponent();

			SynoTec.View.PeldevexForm.InitPeldevexDlg(this);

			// Year and month travel as one int, e.g. 2015 and 7 become 201507, which DoWork splits
			// back with / 100 and % 100.
			bgWorker.RunWorkerAsync(y * 100 + m);
		}

		private void PsbImport_Load(object sender, EventArgs e)
		{
			SynoTec.View.PeldevexForm.MoveFormToMouse(this);
		}

		private void bgWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			int ym = (int)e.Argument;
			int y = ym / 100;
			int m = ym % 100;

			//ヘルパーインポート
			ImportPsbH(y, m);

			//利用者インポート
			ImportPsbR(y, m);

			//スケジュールインポート
			ImportPsbK(y, m);
		}

		private void bgWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
		{
			// UserState is the two-element array each step builds. This handler runs on the UI
			// thread, so the labels can be set here.
			string[] msg = (string[])e.UserState;

			label1.Text = msg[0];
			label2.Text = msg[1];
		}

		private void bgWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				// e.Error holds what DoWork threw, for example Int32.Parse failing on a blank PSB
				// field. Rows written before the failure stay in the database.
				MessageBox.Show(e.Error.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			// Closes after success and failure alike. ControlBox is false, so the user has no
			// other way to close the dialog.
			Close();
		}

		private static string EscapeSql(string value)
		{
			// Doubles single quotes so a value fits inside a '...' SQL literal, e.g. a'b becomes
			// a''b. Null stays null, which concatenation and string.Format render as empty text.
			return value == null ? null : value.Replace("'", "''");
		}

		private void ImportPsbH(int y, int m)
		{
			string[] msg = new string[2];
			msg[0] = "ヘルパーインポート（更新）中";
			msg[1] = "";
			bgWorker.ReportProgress(0, msg);

			string path = String.Format(@"{0}自立支援{1:00}{2:00}{3:00}.mdb",
				PeldevexUtil.peldevex_config.PsbPath,
				PeldevexUtil.peldevex_config2.PsbJigNo,
				y - 2000, m);

			PeldevexDbCore db_psb = new PeldevexDbCore();
			// A file that is missing or fails to open skips this step quietly, and the helper
			// cache rebuild is skipped with it.
			if (!db_psb.Open(path))
			{
				return;
			}

			PeldevexDbCore db = new PeldevexDbCore(PeldevexUtil.peldevex_config);

			string sql = "SELECT ヘルパーコード, ヘルパー名, フリガナ, " +
				"メールアドレス FROM helpermsf";

			PeldevexDbCoreReader reader_psb = db_psb.GetSqlReader(sql);
			while (reader_psb.Read())
			{
				string user = reader_psb.GetString(0);
				string name = reader_psb.GetString(1);
				string kana = reader_psb.GetString(2);
				string mail = reader_psb.GetString(3);

				// Splits at a half-width space, or else at a full-width one. For example, "山田 太郎"
				// gives name1 山田 and name2 太郎, while a name with no space or with several spaces
				// goes wholly into name1 and name2 is left empty.
				string[] n = name.Split(' ');
				if (n.Length != 2)
				{
					//全角スペースで分割
					n = name.Split('　');
				}

				string name1, name2;
				if (n.Length == 2)
				{
					name1 = n[0];
					name2 = n[1];
				}
				else
				{
					name1 = name;
					name2 = "";
				}

				mail = mail.Replace(" ", "");

				sql = "SELECT * FROM helper WHERE user = '" + EscapeSql(user) + "';";

				PeldevexDbCoreReader reader = db.GetSqlReader(sql);
				// A helper code that already exists is left untouched. Only unknown codes are
				// inserted, so later PSB changes to name, kana or mail are not copied.
				if (reader.Read())
				{
					reader.Close();
				}
				else
				{
					reader.Close();

					sql = "INSERT INTO helper(user, name1, name2, kana, mail) VALUES (";
					sql = sql + "'" + EscapeSql(user) + "', ";
					sql = sql + "'" + EscapeSql(name1) + "', ";
					sql = sql + "'" + EscapeSql(name2) + "', ";
					sql = sql + "'" + EscapeSql(kana) + "', ";
					sql = sql + "'" + EscapeSql(mail) + "');";

					db.ExecSqlQuery(sql);
				}
			}
			reader_psb.Close();

			db.Close();
			db_psb.Close();

			// Rebuilt so that GetHelperByCode in ImportPsbK sees the helpers inserted above.
			PeldevexCache.BuildHelperCache();
		}

		private void ImportPsbR(int y, int m)
		{
			string[] msg = new string[2];
			msg[0] = "利用者インポート（更新）中";
			msg[1] = "";
			bgWorker.ReportProgress(0, msg);

			// Holds one riyousyasub row. Position 0 is サービス種類, followed by four groups of 16
			// (start dates, end dates, 支給量, 決定量), each listed from slot 16 down to slot 01, so
			// slot N of group k sits at k*16 + 17 - N. index[k] receives the position chosen in
			// group k.
			object[] tmp = new object[65];
			int[] index = new int[4];
			string sql;

			PeldevexDbCore db = new PeldevexDbCore(PeldevexUtil.peldevex_config);

			string pathR = String.Format(@"{0}自立支援{1:00}{2:00}{3:00}.mdb",
				PeldevexUtil.peldevex_config.PsbPath,
				PeldevexUtil.peldevex_config2.PsbJigNo,
				y - 2000, m);
			string pathK = String.Format(@"{0}介護保険{1:00}{2:00}{3:00}.mdb",
				PeldevexUtil.peldevex_config.PsbPath,
				PeldevexUtil.peldevex_config2.PsbJigNo,
				y - 2000, m);

			PeldevexDbCore dbR = new PeldevexDbCore();
			PeldevexDbCore dbK = new PeldevexDbCore();

			// Each file is optional. A file that does not open skips its half of the import, but
			// the user cache is still rebuilt at the end.
			if (dbR.Open(pathR))
			{
				sql = "SELECT 利用者コード, 利用者名, フリガナ, " +
					"児童氏名, 児童フリガナ," +
					"請求先コード FROM riyousyamsf";
				PeldevexDbCoreReader reader_psb = dbR.GetSqlReader(sql);
				while (reader_psb.Read())
				{
					string psbcd = reader_psb.GetString(0);
					string name = reader_psb.GetString(1);
					string kana = reader_psb.GetString(2);

					string psbname = reader_psb.GetString(3);
					string psbkana = reader_psb.GetString(4);
					string seqcd = reader_psb.GetString(5);

					psbname = psbname.Replace(" ", "");
					psbkana = psbkana.Replace(" ", "");

					if (psbname != "")
					{
						//児童情報
						name = psbname;
						kana = psbkana;
					}

					string[] n = name.Split(' ');
					if (n.Length != 2)
					{
						//全角スペースで分割
						n = name.Split('　');
					}

					string name1, name2;
					if (n.Length == 2)
					{
						name1 = n[0];
						name2 = n[1];
					}
					else
					{
						name1 = name;
						name2 = "";
					}

					// Inserts the user only when psbcd is unknown, so existing rows keep their
					// names. It then queries again to read the id in either case.
					sql = string.Format(
						"SELECT id FROM riyou WHERE psbcd='{0}'",
						EscapeSql(psbcd));
					PeldevexDbCoreReader reader = db.GetSqlReader(sql);
					bool found = reader.Read();
					reader.Close();
					if (!found)
					{
						sql = string.Format("INSERT INTO riyou(psbcd,name1,name2,kana,seqcd) " +
							"VALUES ('{0}','{1}','{2}','{3}','{4}')",
							EscapeSql(psbcd), EscapeSql(name1), EscapeSql(name2), EscapeSql(kana), EscapeSql(seqcd));
						db.ExecSqlQuery(sql);
					}

					sql = string.Format(
						"SELECT id FROM riyou WHERE psbcd='{0}'",
						EscapeSql(psbcd));
					PeldevexDbCoreReader reader2 = db.GetSqlReader(sql);
					reader2.Read();
					int rid = reader2.GetInt32("id");
					reader2.Close();

					//サブファイル
					sql = "SELECT サービス種類, ";
					sql += "開始年月日16, 開始年月日15, 開始年月日14, 開始年月日13, 開始年月日12, 開始年月日11, 開始年月日10, 開始年月日09, 開始年月日08, 開始年月日07, 開始年月日06, 開始年月日05, 開始年月日04, 開始年月日03, 開始年月日02, 開始年月日01, ";
					sql += "終了年月日16, 終了年月日15, 終了年月日14, 終了年月日13, 終了年月日12, 終了年月日11, 終了年月日10, 終了年月日09, 終了年月日08, 終了年月日07, 終了年月日06, 終了年月日05, 終了年月日04, 終了年月日03, 終了年月日02, 終了年月日01, ";
					sql += "支給量16, 支給量15, 支給量14, 支給量13, 支給量12, 支給量11, 支給量10, 支給量09, 支給量08, 支給量07, 支給量06, 支給量05, 支給量04, 支給量03, 支給量02, 支給量01, ";
					sql += "決定量16, 決定量15, 決定量14, 決定量13, 決定量12, 決定量11, 決定量10, 決定量09, 決定量08, 決定量07, 決定量06, 決定量05, 決定量04, 決定量03, 決定量02, 決定量01 ";
					sql += "FROM riyousyasub WHERE 利用者コード = '" + EscapeSql(psbcd) + "'";

					PeldevexDbCoreReader reader2_psb = dbR.GetSqlReader(sql);
					while (reader2_psb.Read())
					{
						reader2_psb.GetValues(tmp);

						//利用時間が入っている月初の位置を取得
						for (int k = 0; k < 4; k++)
						{
							// Scans group k from slot 16 toward slot 01 and stops at the first
							// value that is neither blank nor "0" after spaces are removed. For
							// example, if only 開始年月日03 is set, index[0] is 14. Each group is
							// scanned on its own, so start, end and 支給量 may come from different
							// slots.
							index[k] = (k * 16) + 1;
							while (index[k] < ((k * 16) + 17))
							{
								string s = tmp[index[k]].ToString();
								s = s.Replace(" ", "");
								if (s != "" && s != "0")
								{
									break;
								}
								index[k]++;
							}
							// A group with no value runs to k*16 + 17, one past its end, and is
							// pulled back to slot 01 so that tmp[index[k]] stays in range.
							if (index[k] == ((k * 16) + 17))
							{
								index[k]--;
							}
						}

						if (tmp[index[0]].ToString().Replace(" ", "") == "" ||
							tmp[index[1]].ToString().Replace(" ", "") == "")
						{
							continue;
						}

						string srv = tmp[0].ToString();

						sql = string.Format(
							"SELECT * FROM riyousub WHERE riy={0} AND srv='{1}'",
							rid, EscapeSql(srv));

						PeldevexDbCoreReader readrsub = db.GetSqlReader(sql);
						bool sbook = readrsub.Read();
						readrsub.Close();

						//障害ならば、支給量を30分固定
						int sikyu;
						// Services whose cached sisetsu is 1 always get 30. Otherwise the chosen
						// 支給量 goes through Int32.Parse, which throws on blank or non-numeric text
						// and ends the whole import.
						if (PeldevexCache.GetService(srv).sisetsu == 1)
						{
							sikyu = 30;
						}
						else
						{
							sikyu = InputFormatter.ConvHHMM2Min(
								Int32.Parse(tmp[index[2]].ToString()));
						}

						// riyousub keeps one row per user and service type. An existing row has
						// its dates and 支給量 overwritten; otherwise a new row is inserted.
						if (sbook)
						{
							sql = string.Format(
								"UPDATE riyousub SET stymd={0},edymd={1},sikyu={2} WHERE riy={3} AND srv='{4}'",
								Int64.Parse(tmp[index[0]].ToString()),
								Int64.Parse(tmp[index[1]].ToString()),
								sikyu,
								rid, EscapeSql(srv));
						}
						else
						{
							sql = string.Format(
								"INSERT INTO riyousub(riy,srv,stymd,edymd,sikyu) VALUES ({0},'{1}',{2},{3},{4})",
								rid,
								EscapeSql(srv),
								Int64.Parse(tmp[index[0]].ToString()),
								Int64.Parse(tmp[index[1]].ToString()),
								sikyu);
						}
						db.ExecSqlQuery(sql);
					}
					reader2_psb.Close();
				}
				reader_psb.Close();

				dbR.Close();
			}

			if (dbK.Open(pathK))
			{
				sql = "SELECT 利用者コード, 利用者名, フリガナ, " +
					"認定有効期間開始, 認定有効期間終了 " +
					"FROM riyousyamsf";
				PeldevexDbCoreReader reader_psb = dbK.GetSqlReader(sql);
				while (reader_psb.Read())
				{
					string psbcd = reader_psb.GetString(0);
					string name = reader_psb.GetString(1);
					string kana = reader_psb.GetString(2);
					string from = reader_psb.GetString(3);
					string to = reader_psb.GetString(4);

					string[] n = name.Split(' ');
					if (n.Length != 2)
					{
						//全角スペースで分割
						n = name.Split('　');
					}

					string name1, name2;
					if (n.Length == 2)
					{
						name1 = n[0];
						name2 = n[1];
					}
					else
					{
						name1 = name;
						name2 = "";
					}

					//和暦→西暦
					int year = (Int32.Parse(from.Substring(1, 2)) + 1988);
					// Characters 1–2 become a year offset by 1988, and characters 3–6 are
					// appended, so "x270401" gives 20150401. Character 0 is not read, and
					// Int32.Parse throws if the result is not numeric.
					from = Int32.Parse(year + from.Substring(3, 4)).ToString();

					year = (Int32.Parse(to.Substring(1, 2)) + 1988);
					to = Int32.Parse(year + to.Substring(3, 4)).ToString();

					sql = string.Format(
						"SELECT id FROM riyou WHERE psbcd='{0}'",
						EscapeSql(psbcd));
					PeldevexDbCoreReader reader = db.GetSqlReader(sql);
					bool found = reader.Read();
					reader.Close();
					if (!found)
					{
						sql = string.Format("INSERT INTO riyou(psbcd,name1,name2,kana) " +
							"VALUES ('{0}','{1}','{2}','{3}')",
							EscapeSql(psbcd), EscapeSql(name1), EscapeSql(name2), EscapeSql(kana));
						db.ExecSqlQuery(sql);
					}

					sql = string.Format(
						"SELECT id FROM riyou WHERE psbcd='{0}'",
						EscapeSql(psbcd));
					PeldevexDbCoreReader reader2 = db.GetSqlReader(sql);
					reader2.Read();
					int rid = reader2.GetInt32("id");
					reader2.Close();

					sql = string.Format(
						"SELECT * FROM riyousub WHERE riy={0} AND srv='KG'",
						rid);

					//サブファイル
					PeldevexDbCoreReader readrsub = db.GetSqlReader(sql);
					bool sbook = readrsub.Read();
					readrsub.Close();

					if (sbook)
					{
						sql = string.Format(
							"UPDATE riyousub SET stymd={0},edymd={1} WHERE riy={2} AND srv='KG'",
							from, to, rid);
					}
					else
					{
						sql = string.Format(
							"INSERT INTO riyousub(riy,srv,stymd,edymd) VALUES ({0},'KG',{1},{2})",
							rid, from, to);
					}
					db.ExecSqlQuery(sql);
				}
				reader_psb.Close();
				
				dbK.Close();
			}

			db.Close();

			// Rebuilt so that GetRiyouByCode in ImportPsbK finds users inserted from either file.
			PeldevexCache.BuildRiyouCache();
		}

		private void ImportPsbK(int y, int m)
		{
			string[] msg = new string[2];
			msg[0] = "介護保険スケジュールインポート中";
			msg[1] = "もうすぐ完了します";
			bgWorker.ReportProgress(0, msg);

			string path = String.Format(@"{0}介護保険{1:00}{2:00}{3:00}.mdb",
				PeldevexUtil.peldevex_config.PsbPath,
				PeldevexUtil.peldevex_config2.PsbJigNo,
				y - 2000, m);

			PeldevexDbCore db_psb = new PeldevexDbCore();
			if (!db_psb.Open(path))
			{
				return;
			}

			PeldevexDbCore db = new PeldevexDbCore(PeldevexUtil.peldevex_config);

			string sql;

			// For y = 2015 and m = 7 the filter is 利用日 LIKE '201507%', and rows arrive in order of
			// day and then start time.
			sql = string.Format("SELECT keikakudat.利用者コード,keikakudat.内部コード,keikakudat.サービスコード,keikakudat.利用日," +
				"keikakudat.ヘルパーコード1,keikakudat.ヘルパーコード2,keikakudat.計画開始時間,keikakudat.計画終了時間,servicemsf_new.統合サービス名称略称 " +
				"FROM keikakudat,servicemsf_new " +
				"WHERE keikakudat.利用日 LIKE '{0}{1:00}%' " +
				"AND servicemsf_new.サービスコード=keikakudat.サービスコード " +
				"ORDER BY keikakudat.利用日,keikakudat.計画開始時間", y, m);

			PeldevexDbCoreReader reader_psb = db_psb.GetSqlReader(sql);
			while (reader_psb.Read())
			{
				string s = reader_psb.GetString("利用者コード");

				int rid = PeldevexCache.GetRiyouByCode(Int32.Parse(s)).id;
				string naibu = reader_psb.GetString("内部コード");
				string s2 = reader_psb.GetString("サービスコード");
				int sc = Int32.Parse(s2);
				s2 = reader_psb.GetString("利用日");
				int day = Int32.Parse(s2);
				string h1 = reader_psb.GetString("ヘルパーコード1");
				string h2 = reader_psb.GetString("ヘルパーコード2");

				// A helper code missing from the cache leaves the id at 0, which the hid > 0
				// checks below treat as no helper.
				int hid1 = 0;
				Helper h;
				h = PeldevexCache.GetHelperByCode(h1);
				if (h != null)
				{
					hid1 = h.id;
				}

				int hid2 = 0;
				h = PeldevexCache.GetHelperByCode(h2);
				if (h != null)
				{
					hid2 = h.id;
				}

				short ts = reader_psb.GetInt16("計画開始時間");
				short te = reader_psb.GetInt16("計画終了時間");

				// Rows whose planned start equals the planned end are skipped, and the service
				// table update is skipped with them.
				if (ts != te)
				{
					s = reader_psb.GetString("統合サービス名称略称");

					// sdummy keeps the full name for txtL, while s becomes the short form for
					// txtS. The order of replacements matters: 身体介護 is replaced before 身体, so
					// "身体介護２・生活１" becomes "身2/生1" rather than "身介護2/生1".
					string sdummy = s;
					s = s.Replace("身体介護", "身");
					s = s.Replace("身体", "身");
					s = s.Replace("生活", "生");
					s = s.Replace("夜朝", "夜");
					s = s.Replace("緊急時訪問介護加算", "緊");
					s = s.Replace("援助", "援");
					s = s.Replace("予防訪問介護", "予");
					s = s.Replace("０", "0");
					s = s.Replace("１", "1");
					s = s.Replace("２", "2");
					s = s.Replace("３", "3");
					s = s.Replace("４", "4");
					s = s.Replace("５", "5");
					s = s.Replace("６", "6");
					s = s.Replace("７", "7");
					s = s.Replace("８", "8");
					s = s.Replace("９", "9");
					s = s.Replace("・", "/");

					int ninzu = 1;
					// The first two characters of 内部コード set ninzu. A prefix of 13 gives 2, 11
					// gives 2 only when character 6 is "1", and any other prefix gives 1.
					int id = Int32.Parse(naibu.Substring(0, 2));
					switch (id)
					{
						case 11:
							if (naibu.Substring(6, 1) == "1")
							{
								ninzu = 2;
							}
							break;
						case 13:
							ninzu = 2;
							break;
					}

					sql = string.Format(
							"SELECT id FROM servicek WHERE code={0}",
							sc);
					PeldevexDbCoreReader readrs = db.GetSqlReader(sql);
					bool sbook = readrs.Read();
					readrs.Close();

					if (sbook)
					{
						sql = string.Format(
							"UPDATE servicek SET ninzu={0},txtS='{1}',txtL='{2}' WHERE code={3}",
							ninzu, EscapeSql(s), EscapeSql(sdummy), sc);
					}
					else
					{
						sql = string.Format("INSERT INTO servicek(code,ninzu,txtS,txtL) " +
							"VALUES ({0},{1},'{2}','{3}')",
							sc, ninzu, EscapeSql(s), EscapeSql(sdummy));
					}
					db.ExecSqlQuery(sql);

					int scd = 0;

					sql = string.Format(
						"SELECT * FROM scd WHERE ymd={0} AND riy={1} AND ksthm={2} AND srv='KG'",
						day, rid, ts);

					readrs = db.GetSqlReader(sql);
					sbook = readrs.Read();
					if (sbook)
					{
						scd = readrs.GetInt32("id");
					}
					readrs.Close();

					// A new entry gets ksthm/kedhm and sthm/edhm both from the PSB times, and its
					// id is then read back by the same key. An existing entry keeps its times and
					// only gains helper links.
					if (!sbook)
					{
						sql = string.Format(
							"INSERT INTO scd(ymd,riy,srv,ksvcd,ksthm,kedhm,sthm,edhm) " +
							"VALUES ({0},{1},'KG',{2},{3},{4},{5},{6})",
							day, rid,
							sc, ts, te,
							ts, te);
						db.ExecSqlQuery(sql);

						sql = string.Format(
								"SELECT * FROM scd WHERE ymd={0} AND riy={1} AND ksthm={2} AND srv='KG'",
								day, rid, ts);
						readrs = db.GetSqlReader(sql);

						readrs.Read();
						scd = readrs.GetInt32("id");
						readrs.Close();
					}

					// Each helper is linked to an entry once, with seiq 1. If both codes name the
					// same helper, the second lookup finds the first link and adds nothing.
					if (hid1 > 0)
					{
						sql = string.Format(
							"SELECT id FROM scdsub WHERE scd={0} AND hlp={1}",
							scd, hid1);

						readrs = db.GetSqlReader(sql);
						sbook = readrs.Read();
						readrs.Close();

						if (!sbook)
						{
							sql = string.Format("INSERT INTO scdsub(scd,hlp,seiq) " +
								"VALUES ({0},{1},1)",
								scd, hid1);
							db.ExecSqlQuery(sql);
						}
					}

					if (hid2 > 0)
					{
						sql = string.Format(
							"SELECT id FROM scdsub WHERE scd={0} AND hlp={1}",
							scd, hid2);

						readrs = db.GetSqlReader(sql);
						sbook = readrs.Read();
						readrs.Close();

						if (!sbook)
						{
							sql = string.Format("INSERT INTO scdsub(scd,hlp,seiq) " +
								"VALUES ({0},{1},1)",
								scd, hid2);
							db.ExecSqlQuery(sql);
						}
					}
				}
			}
			reader_psb.Close();

			db_psb.Close();

			db.Close();
		}
	}
}
