/*
 * Maps rows of the servicek table to ServiceKaigo objects and back, building SQL as text and
 * running it through the inherited db connection. Each statement method opens the connection, runs
 * one statement and closes it. Add inserts code plus only those columns that differ from a fresh
 * ServiceKaigo and stores the new row id on the entity; Update sets only the changed columns of
 * the row found by the original id.
 */
using System.Text;
using SynoTec.Model.Care;

namespace SynoTec.Repository.Care
{
	internal class ServiceKaigoRepository : BaseRepository<ServiceKaigo>
	{
		#region 列定義

		/// <summary>
		/// SetDataCore reads by position in this order and Add picks names by index, so the order
		/// must stay in step with both.
		/// </summary>
		public static readonly string[] TableColumns = {
			"id",
			"code",
			"ninzu",
			"txtS",
			"txtL"
		};

		public const string TableName = "servicek";

		#endregion 列定義

		#region コンストラクタ

		public ServiceKaigoRepository()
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
		protected override ServiceKaigo SetDataCore(PeldevexDbCoreReader reader)
		{
			// Here code is read as an int, so it is written unquoted in Add and Update.
			return new ServiceKaigo
			{
				id = reader.GetInt32(0),
				code = reader.GetInt32(1),
				ninzu = reader.GetInt32(2),
				txtS = reader.GetString(3),
				txtL = reader.GetString(4)
			};
		}

		/// <summary>
		/// 主キー検索
		/// </summary>
		/// <param name="pk"></param>
		/// <returns></returns>
		public override ServiceKaigo FindByPk(int pk)
		{
			// The alias t in the condition must match the alias passed to CreateFindCommand.
			var cri = new Criteria
			{
				name = ServiceKaigoRepository.TableName,
				columns = ServiceKaigoRepository.TableColumns,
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
			var q = new StringBuilder(40);
			q.Append("DELETE FROM ");
			q.Append(ServiceKaigoRepository.TableName);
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
		public override void Delete(ServiceKaigo entity)
		{
			this.DeleteByPk(entity.id);
		}

		/// <summary>
		/// エンティティの登録
		/// </summary>
		/// <param name="entity"></param>
		public override void Add(ServiceKaigo entity)
		{
			// A default instance used as the baseline: fields still equal to their defaults are
			// left out of the INSERT.
			var org = new ServiceKaigo();
			var head_q = new StringBuilder(64);
			var body_q = new StringBuilder(64);

			head_q.Append("INSERT INTO ");
			head_q.Append(ServiceKaigoRepository.TableName);
			head_q.Append('(');
			body_q.Append(" VALUES (");

			// code is always written first, so the optional columns that follow each prefix a
			// comma; id is left to the table and read back with GetLastId.
			head_q.Append(ServiceKaigoRepository.TableColumns[1]);
			body_q.AppendFormat("{0}", entity.code);
			if (entity.ninzu != org.ninzu)
			{
				head_q.Append(',');
				head_q.Append(ServiceKaigoRepository.TableColumns[2]);
				body_q.Append(',');
				body_q.Append(entity.ninzu);
			}
			if (entity.txtS != org.txtS)
			{
				head_q.Append(',');
				head_q.Append(ServiceKaigoRepository.TableColumns[3]);
				body_q.AppendFormat(",'{0}'", PeldevexDb.SafeSqlLiteral(entity.txtS));
			}
			if (entity.txtL != org.txtL)
			{
				head_q.Append(',');
				head_q.Append(ServiceKaigoRepository.TableColumns[4]);
				body_q.AppendFormat(",'{0}'", PeldevexDb.SafeSqlLiteral(entity.txtL));
			}

			body_q.Append(')');
			head_q.Append(')');

			// With code 12 and ninzu 2 and default texts this gives "INSERT INTO
			// servicek(code,ninzu) VALUES (12,2)".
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
		public override void Update(ServiceKaigo target, ServiceKaigo orig)
		{
			// Only fields that differ between target and orig become comma-prefixed assignments;
			// text fields are quoted and passed through SafeSqlLiteral.
			var q = new StringBuilder(64);

			if (target.code != orig.code)
			{
				q.AppendFormat(",code={0}", target.code);
			}
			if (target.ninzu != orig.ninzu)
			{
				q.AppendFormat(",ninzu={0}", target.ninzu);
			}
			if (target.txtS != orig.txtS)
			{
				q.AppendFormat(",txtS='{0}'", PeldevexDb.SafeSqlLiteral(target.txtS));
			}
			if (target.txtL != orig.txtL)
			{
				q.AppendFormat(",txtL='{0}'", PeldevexDb.SafeSqlLiteral(target.txtL));
			}

			// No differences means no statement and no connection use.
			if (q.Length == 0)
			{
				//更新対象がないので何もしない。
				return;
			}

			// Drops the leading comma and inserts the prefix back to front, giving for example
			// "UPDATE servicek SET ninzu=3 WHERE id = 4" with orig.id 4.
			q.Remove(0, 1);
			q.Append(" WHERE id = ").Append(orig.id);
			q.Insert(0, " SET ");
			q.Insert(0, ServiceKaigoRepository.TableName);
			q.Insert(0, "UPDATE ");

			this.db.Open();
			this.db.ExecSqlQuery(q.ToString());
			this.db.Close();
		}
	}
}
