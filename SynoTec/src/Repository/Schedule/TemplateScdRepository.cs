/*
 * Maps rows of the tplscd table to TemplateScd objects and back, building SQL as text and running
 * it through the inherited db connection. Each statement method opens the connection, runs one
 * statement and closes it. Add inserts riy plus only those columns that differ from a fresh
 * TemplateScd and stores the new row id on the entity; Update sets only the columns that changed,
 * addressed by the original id.
 */
using System.Text;
using SynoTec.Model.Schedule;

namespace SynoTec.Repository.Schedule
{
	internal class TemplateScdRepository : BaseRepository<TemplateScd>
	{
		#region 列定義

		/// <summary>
		/// The column is day_of_wk while the property is dayOfWk; SetDataCore reads by position in
		/// this order and Add picks names by index.
		/// </summary>
		public static readonly string[] TableColumns = {
			"id",
			"day_of_wk",
			"sheet",
			"riy",
			"srv",
			"sthm",
			"edhm",
			"mvhm",
			"memo",
			"ninzu"
		};

		public const string TableName = "tplscd";

		#endregion 列定義

		#region コンストラクタ

		public TemplateScdRepository()
		{
			// Leaves the connection closed until a method opens it for its own statement.
			db = new PeldevexDbCore(PeldevexUtil.peldevex_config);
			db.Close();
		}

		#endregion コンストラクタ

		/// <summary>
		/// Builds one TemplateScd from the current reader row, reading each value by its position
		/// in TableColumns; dayOfWk, sheet and ninzu are read as bytes.
		/// </summary>
		protected override TemplateScd SetDataCore(PeldevexDbCoreReader reader)
		{
			return new TemplateScd
			{
				id = reader.GetInt32(0),
				dayOfWk = reader.GetByte(1),
				sheet = reader.GetByte(2),
				riy = reader.GetInt32(3),
				srv = reader.GetString(4),
				sthm = reader.GetInt32(5),
				edhm = reader.GetInt32(6),
				mvhm = reader.GetInt32(7),
				memo = reader.GetString(8),
				ninzu = reader.GetByte(9)
			};
		}

		/// <summary>
		/// 主キー検索
		/// </summary>
		/// <param name="pk"></param>
		/// <returns></returns>
		public override TemplateScd FindByPk(int pk)
		{
			// The alias t in the condition must match the alias passed to CreateFindCommand.
			var cri = new Criteria
			{
				name = TableName,
				columns = TableColumns,
				condition = "t.id = " + pk.ToString()
			};

			return this.Find(cri.CreateFindCommand("t"));
		}

		/// <summary>
		/// 主キー検索による削除
		/// </summary>
		/// <param name="pk"></param>
		public override void DeleteByPk(int pk)
		{
			// For pk 9 this builds "DELETE FROM tplscd WHERE id = 9".
			var q = new StringBuilder(44);
			q.Append("DELETE FROM ");
			q.Append(TemplateScdRepository.TableName);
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
		public override void Delete(TemplateScd entity)
		{
			this.DeleteByPk(entity.id);
		}

		/// <summary>
		/// エンティティの登録
		/// </summary>
		/// <param name="entity"></param>
		public override void Add(TemplateScd entity)
		{
			// A default instance used as the baseline: fields still equal to their defaults are
			// left out of the INSERT.
			var org = new TemplateScd();
			var head_q = new StringBuilder(64);
			var body_q = new StringBuilder(64);

			head_q.Append("INSERT INTO ");
			head_q.Append(TemplateScdRepository.TableName);
			head_q.Append('(');
			body_q.Append(" VALUES (");

			// riy (index 3) is always written first, so the column list does not follow
			// TableColumns order; that is fine because every value is placed next to its column
			// name.
			head_q.Append(TemplateScdRepository.TableColumns[3]);
			body_q.Append(entity.riy);
			if (entity.dayOfWk != org.dayOfWk)
			{
				head_q.Append(',');
				head_q.Append(TemplateScdRepository.TableColumns[1]);
				body_q.Append(',');
				body_q.Append(entity.dayOfWk);
			}
			if (entity.sheet != org.sheet)
			{
				head_q.Append(',');
				head_q.Append(TemplateScdRepository.TableColumns[2]);
				body_q.Append(',');
				body_q.Append(entity.sheet);
			}
			if (entity.srv != org.srv)
			{
				head_q.Append(',');
				head_q.Append(TemplateScdRepository.TableColumns[4]);
				// srv and memo are text, so they are quoted and passed through SafeSqlLiteral.
				body_q.AppendFormat(",'{0}'", PeldevexDb.SafeSqlLiteral(entity.srv));
			}
			if (entity.sthm != org.sthm)
			{
				head_q.Append(',');
				head_q.Append(TemplateScdRepository.TableColumns[5]);
				body_q.Append(',');
				body_q.Append(entity.sthm);
			}
			if (entity.edhm != org.edhm)
			{
				head_q.Append(',');
				head_q.Append(TemplateScdRepository.TableColumns[6]);
				body_q.Append(',');
				body_q.Append(entity.edhm);
			}
			if (entity.mvhm != org.mvhm)
			{
				head_q.Append(',');
				head_q.Append(TemplateScdRepository.TableColumns[7]);
				body_q.Append(',');
				body_q.Append(entity.mvhm);
			}
			if (entity.memo != org.memo)
			{
				head_q.Append(',');
				head_q.Append(TemplateScdRepository.TableColumns[8]);
				body_q.AppendFormat(",'{0}'", PeldevexDb.SafeSqlLiteral(entity.memo));
			}
			if (entity.ninzu != org.ninzu)
			{
				head_q.Append(',');
				head_q.Append(TemplateScdRepository.TableColumns[9]);
				body_q.Append(',');
				body_q.Append(entity.ninzu);
			}

			body_q.Append(')');
			head_q.Append(')');

			// With riy 4, sthm 900 and everything else default this gives "INSERT INTO
			// tplscd(riy,sthm) VALUES (4,900)".
			var q = head_q.Append(body_q).ToString();
			this.db.Open();
			this.db.ExecSqlQuery(q);
			// Read before Close so it comes from the connection that ran the INSERT.
			entity.id = this.db.GetLastId();
			this.db.Close();
		}

		/// <summary>
		/// エンティティの更新
		/// </summary>
		/// <param name="target"></param>
		/// <param name="orig"></param>
		public override void Update(TemplateScd target, TemplateScd orig)
		{
			// Only fields that differ between target and orig become comma-prefixed assignments;
			// dayOfWk is written to the day_of_wk column.
			var q = new StringBuilder(64);

			if (target.dayOfWk != orig.dayOfWk)
			{
				q.AppendFormat(",day_of_wk={0}", target.dayOfWk);
			}
			if (target.sheet != orig.sheet)
			{
				q.AppendFormat(",sheet={0}", target.sheet);
			}
			if (target.riy != orig.riy)
			{
				q.AppendFormat(",riy={0}", target.riy);
			}
			if (target.srv != orig.srv)
			{
				q.AppendFormat(",srv='{0}'", PeldevexDb.SafeSqlLiteral(target.srv));
			}
			if (target.sthm != orig.sthm)
			{
				q.AppendFormat(",sthm={0}", target.sthm);
			}
			if (target.edhm != orig.edhm)
			{
				q.AppendFormat(",edhm={0}", target.edhm);
			}
			if (target.mvhm != orig.mvhm)
			{
				q.AppendFormat(",mvhm={0}", target.mvhm);
			}
			if (target.memo != orig.memo)
			{
				q.AppendFormat(",memo='{0}'", PeldevexDb.SafeSqlLiteral(target.memo));
			}
			if (target.ninzu != orig.ninzu)
			{
				q.AppendFormat(",ninzu={0}", target.ninzu);
			}

			// No differences means no statement and no connection use.
			if (q.Length == 0)
			{
				//更新対象がないので何もしない。
				return;
			}

			// Drops the leading comma and inserts the prefix back to front, giving for example
			// "UPDATE tplscd SET sheet=2 WHERE id = 5" with orig.id 5.
			q.Remove(0, 1);
			q.Append(" WHERE id = ").Append(orig.id);
			q.Insert(0, " SET ");
			q.Insert(0, TemplateScdRepository.TableName);
			q.Insert(0, "UPDATE ");

			this.db.Open();
			this.db.ExecSqlQuery(q.ToString());
			this.db.Close();
		}
	}
}
