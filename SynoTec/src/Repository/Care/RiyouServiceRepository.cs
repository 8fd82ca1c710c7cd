/*
 * Maps rows of the riyousub table to RiyouService objects and back, building SQL as text and
 * running it through the inherited db connection. Each statement method written here opens the
 * connection, runs one statement and closes it again. Add inserts only the columns that differ
 * from a fresh RiyouService and writes the new row id back onto the entity; Update sets only the
 * columns that changed. SmartSave combines Add, Update and Delete, matching new and old lists by
 * srv to choose which one each row needs.
 */
using System.Collections.Generic;
using System.Text;
using SynoTec.Model.Care;

namespace SynoTec.Repository.Care
{
	internal class RiyouServiceRepository : BaseRepository<RiyouService>
	{
		#region 列定義

		/// <summary>
		/// Order matters: SetDataCore reads values by position in this order and Add picks column
		/// names by index, so reordering or inserting a name shifts both.
		/// </summary>
		public static readonly string[] TableColumns = {
			"id",
			"riy",
			"srv",
			"stymd",
			"edymd",
			"sikyu",
			"ninzu",
			"onemax"
		};

		public const string TableName = "riyousub";

		#endregion 列定義

		#region コンストラクタ

		public RiyouServiceRepository()
		{
			// Leaves the connection closed; the methods below open it only around their own
			// statement.
			db = new PeldevexDbCore(PeldevexUtil.peldevex_config);
			db.Close();
		}

		#endregion コンストラクタ

		/// <summary>
		/// DBCoreのReaderからモデルクラスを初期化する。
		/// </summary>
		/// <remarks>
		/// テーブル定義が変わらない限り直接の変更点はありません。
		/// </remarks>
		/// <param name="reader"></param>
		/// <returns></returns>
		protected override RiyouService SetDataCore(PeldevexDbCoreReader reader)
		{
			// Reader indexes 0 to 7 follow TableColumns; ninzu is read as a byte.
			return new RiyouService
			{
				id = reader.GetInt32(0),
				riy = reader.GetInt32(1),
				srv = reader.GetString(2),
				stymd = reader.GetInt32(3),
				edymd = reader.GetInt32(4),
				sikyu = reader.GetInt32(5),
				ninzu = reader.GetByte(6),
				onemax = reader.GetInt32(7)
			};
		}

		/// <summary>
		/// 主キー検索
		/// </summary>
		/// <param name="pk"></param>
		/// <returns></returns>
		public override RiyouService FindByPk(int pk)
		{
			// The condition uses the alias t, which must match the alias passed to
			// CreateFindCommand below.
			var cri = new Criteria
			{
				name = RiyouServiceRepository.TableName,
				columns = RiyouServiceRepository.TableColumns,
				condition = "t.id = " + pk.ToString()
			};

			return this.Find(cri.CreateFindCommand("t"));
		}

		/// <summary>
		/// 主キー削除
		/// </summary>
		/// <param name="pk"></param>
		public override void DeleteByPk(int pk)
		{
			// For pk 12 this builds "DELETE FROM riyousub WHERE id = 12".
			var q = new StringBuilder(40);
			q.Append("DELETE FROM ");
			q.Append(RiyouServiceRepository.TableName);
			q.Append(" WHERE id = ");
			q.Append(pk);

			this.db.Open();
			this.db.ExecSqlQuery(q.ToString());
			this.db.Close();
		}

		/// <summary>
		/// エンティティによる削除
		/// </summary>
		/// <param name="entity"></param>
		public override void Delete(RiyouService entity)
		{
			this.DeleteByPk(entity.id);
		}

		/// <summary>
		/// エンティティの登録
		/// </summary>
		/// <param name="entity"></param>
		public override void Add(RiyouService entity)
		{
			// A default instance used as the baseline: any field still equal to its default here
			// is left out of the INSERT, leaving that column to whatever the table gives it.
			var org = new RiyouService();
			var head_q = new StringBuilder(64);
			var body_q = new StringBuilder(64);

			head_q.Append("INSERT INTO ");
			head_q.Append(RiyouServiceRepository.TableName);
			head_q.Append('(');
			body_q.Append(" VALUES (");

			// riy is always written and written first, so every later column can simply prefix a
			// comma; id (index 0) is never written and comes back from GetLastId.
			head_q.Append(RiyouServiceRepository.TableColumns[1]);
			body_q.AppendFormat("{0}", entity.riy);
			// srv is a string, so it is quoted and passed through SafeSqlLiteral, unlike the
			// numeric columns.
			if (entity.srv != org.srv)
			{
				head_q.Append(',');
				head_q.Append(RiyouServiceRepository.TableColumns[2]);
				body_q.AppendFormat(",'{0}'", PeldevexDb.SafeSqlLiteral(entity.srv));
			}
			if (entity.stymd != org.stymd)
			{
				head_q.Append(',');
				head_q.Append(RiyouServiceRepository.TableColumns[3]);
				body_q.Append(',');
				body_q.Append(entity.stymd);
			}
			if (entity.edymd != org.edymd)
			{
				head_q.Append(',');
				head_q.Append(RiyouServiceRepository.TableColumns[4]);
				body_q.Append(',');
				body_q.Append(entity.edymd);
			}
			if (entity.sikyu != org.sikyu)
			{
				head_q.Append(',');
				head_q.Append(RiyouServiceRepository.TableColumns[5]);
				body_q.Append(',');
				body_q.Append(entity.sikyu);
			}
			if (entity.ninzu != org.ninzu)
			{
				head_q.Append(',');
				head_q.Append(RiyouServiceRepository.TableColumns[6]);
				body_q.Append(',');
				body_q.Append(entity.ninzu);
			}
			if (entity.onemax != org.onemax)
			{
				head_q.Append(',');
				head_q.Append(RiyouServiceRepository.TableColumns[7]);
				body_q.Append(',');
				body_q.Append(entity.onemax);
			}

			body_q.Append(')');
			head_q.Append(')');

			// With riy 5, sikyu 3 and everything else default this gives "INSERT INTO
			// riyousub(riy,sikyu) VALUES (5,3)".
			var q = head_q.Append(body_q).ToString();
			this.db.Open();
			this.db.ExecSqlQuery(q);
			// Read before Close, while the connection that ran the INSERT is still open.
			entity.id = this.db.GetLastId();
			this.db.Close();
		}

		/// <summary>
		/// エンティティの更新
		/// </summary>
		/// <param name="target"></param>
		/// <param name="orig"></param>
		public override void Update(RiyouService target, RiyouService orig)
		{
			// Each changed field adds a comma-prefixed assignment; fields equal in target and orig
			// are not written.
			var q = new StringBuilder(64);

			if (target.riy != orig.riy)
			{
				q.AppendFormat(",riy={0}", target.riy);
			}
			if (target.srv != orig.srv)
			{
				q.AppendFormat(",srv='{0}'", PeldevexDb.SafeSqlLiteral(target.srv));
			}
			if (target.stymd != orig.stymd)
			{
				q.AppendFormat(",stymd={0}", target.stymd);
			}
			if (target.edymd != orig.edymd)
			{
				q.AppendFormat(",edymd={0}", target.edymd);
			}
			if (target.sikyu != orig.sikyu)
			{
				q.AppendFormat(",sikyu={0}", target.sikyu);
			}
			if (target.ninzu != orig.ninzu)
			{
				q.AppendFormat(",ninzu={0}", target.ninzu);
			}
			if (target.onemax != orig.onemax)
			{
				q.AppendFormat(",onemax={0}", target.onemax);
			}

			// Nothing differs, so no statement is sent and the connection is not opened.
			if (q.Length == 0)
			{
				//更新対象がないので何もしない。
				return;
			}

			// Drops the leading comma, then the prefix is inserted back to front; with riy 2 and
			// onemax 4 changed and orig.id 7 this gives "UPDATE riyousub SET riy=2,onemax=4 WHERE
			// id = 7". The row is chosen by orig.id, not target.id.
			q.Remove(0, 1);
			q.Append(" WHERE id = ").Append(orig.id);
			q.Insert(0, " SET ");
			q.Insert(0, RiyouServiceRepository.TableName);
			q.Insert(0, "UPDATE ");

			this.db.Open();
			this.db.ExecSqlQuery(q.ToString());
			this.db.Close();
		}
		/// <summary>
		/// 特定の利用者に対しその日に契約サービスがあるかどうかサービスIDを取得する
		/// </summary>
		/// <param name="riy"></param>
		/// <param name="ymd"></param>
		/// <returns></returns>
		public string[] Deprecated_GetRiyouServices(int riy, int ymd)
		{
			var lis = new List<string>();
			var q = new StringBuilder(100);
			q.Append("SELECT srv FROM ");
			q.Append(RiyouServiceRepository.TableName);
			// Only the end value is compared: rows with edymd on or after ymd are returned, sorted
			// by srv, whatever their stymd.
			q.AppendFormat(" WHERE riy={0} AND edymd>={1} ORDER BY srv", riy, ymd);

			db.Open();
			// The reader is disposed by the using block before the connection is closed.
			using (var rec = db.GetSqlReader(q.ToString()))
			{
				while (rec.Read())
				{
					lis.Add(rec.GetString(0));
				}
			}
			db.Close();

			return lis.ToArray();
		}

		/// <summary>
		/// 利用者IDを指定して配列を検索、取得する。
		/// </summary>
		/// <param name="riy"></param>
		/// <returns></returns>
		public RiyouService[] FindAllByRiy(int riy)
		{
			// Results come back ordered by stymd.
			var cri = new Criteria
			{
				name = RiyouServiceRepository.TableName,
				columns = RiyouServiceRepository.TableColumns,
				condition = "t.riy = " + riy.ToString(),
				order = "t.stymd"
			};

			return this.FindAll(cri.CreateFindCommand("t"));
		}

		/// <summary>
		/// 利用者IDを指定して付帯サービスを全て削除する
		/// </summary>
		/// <param name="riy"></param>
		public void DeleteAllByRiy(int riy)
		{
			// Removes every row for this riy, whatever its srv.
			var q = new StringBuilder(40);
			q.Append("DELETE FROM ");
			q.Append(RiyouServiceRepository.TableName);
			q.Append(" WHERE riy = ").Append(riy);

			this.db.Open();
			this.db.ExecSqlQuery(q.ToString());
			this.db.Close();
		}

		/// <summary>
		/// 利用者を指定して、指定リストの契約サービスに保存する
		/// </summary>
		/// <param name="riy"></param>
		/// <param name="newSub"></param>
		/// <param name="oldSub"></param>
		public void SmartSave(int riy,
			RiyouService[] newSub, RiyouService[] oldSub)
		{
			//古い配列を処理しやすく辞書データ化しておく
			var oldDic = new Dictionary<string, RiyouService>();
			// Keyed by srv; if oldSub holds two rows with the same srv, the later one replaces the
			// earlier in the dictionary, so the earlier row is neither updated nor deleted here.
			foreach (var os in oldSub)
			{
				oldDic[os.srv] = os;
			}
			//新しい配列を回してリポジトリを更新
			foreach (var ns in newSub)
			{
				// Overwrites riy on the caller's objects before they are compared or inserted.
				ns.riy = riy;
				if (oldDic.ContainsKey(ns.srv))
				{
					//更新と削除
					var os = oldDic[ns.srv];
					// Removing the match leaves only unused old rows for the delete loop; a second
					// new entry with the same srv no longer finds it and is added as a new row.
					oldDic.Remove(ns.srv);
					// Gives the caller's object the stored id; Update itself targets os.id.
					ns.id = os.id;
					// Example: old {A, B} and new {B, C} update B, add C, and the last loop
					// deletes A.
					this.Update(ns, os);
				}
				else
				{
					//追加
					this.Add(ns);
				}
			}
			//保存に使われなかった古いデータを削除
			foreach (var os in oldDic)
			{
				// Each leftover old row is deleted by its id, one statement per row.
				this.Delete(os.Value);
			}
		}

		#region Deprecated

		/// <summary>
		/// 一括で登録をやめてエンティティ登録に変更済み。
		/// </summary>
		/// <param name="riy"></param>
		/// <param name="riyouServices"></param>
		public void Deprecated_AddRange(int riy, RiyouService[] riyouServices)
		{
			// An empty list returns before any SQL is built, since a VALUES list with no rows
			// would be invalid.
			if (riyouServices.Length == 0) return;

			var insert = new StringBuilder(128);//128は初期容量、実行時に増やしてくれる

			// Writes one multi-row INSERT; ninzu and onemax are not included, and the new ids are
			// not read back onto the entities.
			insert.Append("INSERT INTO riyousub (riy, srv, stymd, edymd, sikyu) VALUES\n");
			foreach (RiyouService riyouService in riyouServices)
			{
				insert.AppendFormat(" ({0}, '{1}', {2}, {3}, {4}),\n",
									riy,
									PeldevexDb.SafeSqlLiteral(riyouService.srv),
									riyouService.stymd,
									riyouService.edymd,
									riyouService.sikyu);
			}
			// Removes the trailing ",\n" (two characters) left by the last row.
			insert.Remove(insert.Length - 2, 2);//余計なカンマを削除
			insert.Append(';');

			db.Open();
			db.ExecSqlQuery(insert.ToString());
			db.Close();
		}
		#endregion
	}
}
