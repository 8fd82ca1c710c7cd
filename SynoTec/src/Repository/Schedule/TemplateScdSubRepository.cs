/*
 * Maps rows of the tplscdsub table, each linking a scd value to a hlp value with a seiq byte, to
 * TemplateScdSub objects and back. Statements are built as text and each method opens the
 * connection, runs one statement and closes it. Lookup is by scd through FindAllBySkd, since
 * FindByPk throws. SmartSave matches new and old lists by hlp and calls Update, Add or Delete for
 * each row, with Add writing the new id back onto the entity.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SynoTec.Model.Schedule;

namespace SynoTec.Repository.Schedule
{
	internal class TemplateScdSubRepository : BaseRepository<TemplateScdSub>
	{
		#region 列定義

		/// <summary>
		/// SetDataCore reads by position in this order and Add picks names by index.
		/// </summary>
		public static readonly string[] TableColumns = {
			"id",
			"scd",
			"hlp",
			"seiq"
		};

		public const string TableName = "tplscdsub";

		#endregion 列定義

		#region コンストラクタ

		public TemplateScdSubRepository()
		{
			// Leaves the connection closed until a method opens it for its own statement.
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
		protected override TemplateScdSub SetDataCore(PeldevexDbCoreReader reader)
		{
			// seiq is read as a byte; the other three values are ints.
			return new TemplateScdSub
			{
				id = reader.GetInt32(0),
				scd = reader.GetInt32(1),
				hlp = reader.GetInt32(2),
				seiq = reader.GetByte(3)
			};
		}

		/// <summary>
		/// 主キー検索
		/// </summary>
		/// <remarks>
		/// 主キー検索には対応していないため、FindAllBySkdを使用する事。
		/// </remarks>
		/// <param name="pk"></param>
		/// <returns></returns>
		public override TemplateScdSub FindByPk(int pk)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// 主キー削除
		/// </summary>
		/// <param name="pk"></param>
		public override void DeleteByPk(int pk)
		{
			// For pk 6 this builds "DELETE FROM tplscdsub WHERE id = 6".
			var q = new StringBuilder(44);
			q.Append("DELETE FROM ");
			q.Append(TemplateScdSubRepository.TableName);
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
		public override void Delete(TemplateScdSub entity)
		{
			this.DeleteByPk(entity.id);
		}

		/// <summary>
		/// エンティティの登録
		/// </summary>
		/// <param name="entity"></param>
		public override void Add(TemplateScdSub entity)
		{
			// A default instance used as the baseline: hlp and seiq are left out of the INSERT
			// while they equal their defaults.
			var org = new TemplateScdSub();
			var head_q = new StringBuilder(64);
			var body_q = new StringBuilder(64);

			head_q.Append("INSERT INTO ");
			head_q.Append(TemplateScdSubRepository.TableName);
			head_q.Append('(');
			body_q.Append(" VALUES (");

			// scd is always written first, so the optional columns prefix a comma; id comes back
			// from GetLastId.
			head_q.Append(TemplateScdSubRepository.TableColumns[1]);
			body_q.Append(entity.scd);
			if (entity.hlp != org.hlp)
			{
				head_q.Append(',');
				head_q.Append(TemplateScdSubRepository.TableColumns[2]);
				body_q.Append(',');
				body_q.Append(entity.hlp);
			}
			if (entity.seiq != org.seiq)
			{
				head_q.Append(',');
				head_q.Append(TemplateScdSubRepository.TableColumns[3]);
				body_q.Append(',');
				body_q.Append(entity.seiq);
			}

			body_q.Append(')');
			head_q.Append(')');

			// With scd 8 and hlp 3 and a default seiq this gives "INSERT INTO tplscdsub(scd,hlp)
			// VALUES (8,3)".
			var q = head_q.Append(body_q).ToString();
			this.db.Open();
			this.db.ExecSqlQuery(q);
			entity.id = this.db.GetLastId();
			this.db.Close();
		}

		/// <summary>
		/// エンティティの更新
		/// </summary>
		/// <param name="target"></param>
		/// <param name="orig"></param>
		public override void Update(TemplateScdSub target, TemplateScdSub orig)
		{
			// Only fields that differ between target and orig become comma-prefixed assignments.
			var q = new StringBuilder(64);

			if (target.scd != orig.scd) 
			{
				q.AppendFormat(",scd={0}", target.scd);
			}
			if (target.hlp != orig.hlp)
			{
				q.AppendFormat(",hlp={0}", target.hlp);
			}
			if (target.seiq != orig.seiq)
			{
				q.AppendFormat(",seiq={0}", target.seiq);
			}

			if (q.Length == 0)
			{
				//更新対象がないので何もしない。
				return;
			}

			// Drops the leading comma and inserts the prefix back to front, giving for example
			// "UPDATE tplscdsub SET seiq=1 WHERE id = 2" with orig.id 2.
			q.Remove(0, 1);
			q.Append(" WHERE id = ").Append(orig.id);
			q.Insert(0, " SET ");
			q.Insert(0, TemplateScdSubRepository.TableName);
			q.Insert(0, "UPDATE ");

			this.db.Open();
			this.db.ExecSqlQuery(q.ToString());
			this.db.Close();
		}

		/// <summary>
		/// スケジュールIDを指定して配列を検索、取得する。
		/// </summary>
		/// <param name="skd"></param>
		/// <returns></returns>
		public TemplateScdSub[] FindAllBySkd(int skd)
		{
			// The helper table is joined on t.hlp so the rows can be ordered by h.kana; the
			// selected columns are still those of tplscdsub.
			var cri = new Criteria
			{
				name = TemplateScdSubRepository.TableName,
				columns = TemplateScdSubRepository.TableColumns,
				join = "helper h ON h.id = t.hlp",
				condition = "t.scd = " + skd.ToString(),
				order = "h.kana"
			};

			return this.FindAll(cri.CreateFindCommand("t"));
		}

		/// <summary>
		/// スケジュールを指定して付帯サービスを全て削除する
		/// </summary>
		/// <param name="skd"></param>
		public void DeleteAllBySkd(int skd)
		{
			var q = new StringBuilder(44);
			q.Append("DELETE FROM ");
			q.Append(TemplateScdSubRepository.TableName);
			// Removes every row whose scd matches, whatever its hlp.
			q.AppendFormat(" WHERE scd={0}", skd);

			this.db.Open();
			this.db.ExecSqlQuery(q.ToString());
			this.db.Close();
		}

		/// <summary>
		/// スケジュールを指定して、指定リストのスケジュールに保存する
		/// </summary>
		/// <param name="skd"></param>
		/// <param name="newAh"></param>
		/// <param name="oldAh"></param>
		public void SmartSave(
			int skd, TemplateScdSub[] newAh, TemplateScdSub[] oldAh)
		{
			//古い配列を処理しやすく辞書データ化しておく
			var oldDic = new Dictionary<int, TemplateScdSub>();
			// Keyed by hlp; if oldAh holds two rows with the same hlp, the later one replaces the
			// earlier in the dictionary, so the earlier row is neither updated nor deleted here.
			foreach (var os in oldAh)
			{
				oldDic[os.hlp] = os;
			}
			//新しい配列を回してリポジトリを更新
			foreach (var ns in newAh)
			{
				// Overwrites scd on the caller's objects before they are compared or inserted.
				ns.scd = skd;
				if (oldDic.ContainsKey(ns.hlp))
				{
					//更新と削除
					var os = oldDic[ns.hlp];
					// Removing the match leaves only unused old rows for the delete loop; a second
					// new entry with the same hlp no longer finds it and is added as a new row.
					oldDic.Remove(ns.hlp);
					ns.id = os.id;
					// Update targets os.id; copying the id above gives the caller's object the
					// stored id too.
					this.Update(ns,os);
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
				// Example: old hlp {1, 2} and new hlp {2, 5} update 2, add 5, and delete 1 here by
				// its id.
				this.Delete(os.Value);
			}
		}
	}
}
