/*
 * Maps rows of the service table to Service objects and back, building SQL as text and running it
 * through the inherited db connection. Each statement method opens the connection, runs one
 * statement and closes it. Add inserts code plus only those columns that differ from a fresh
 * Service and stores the new row id on the entity; Update sets only changed columns. GetNewId
 * proposes the next numeric code by reading the current numeric maximum of the code column.
 */
using System;
using System.Text;
using SynoTec.Model.Care;

namespace SynoTec.Repository.Care
{
	internal class ServiceRepository : BaseRepository<Service>
	{
		#region 列定義

		/// <summary>
		/// SetDataCore reads by position in this order and Add picks names by index, so changes
		/// here must match both.
		/// </summary>
		public static readonly string[] TableColumns = {
			"id",
			"code",
			"txtS",
			"txtL",
			"red",
			"green",
			"blue",
			"hatch",
			"psb",
			"sisetsu"
		};

		public const string TableName = "service";

		#endregion 列定義

		#region コンストラクタ

		public ServiceRepository()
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
		protected override Service SetDataCore(PeldevexDbCoreReader reader)
		{
			// code is read as a string here, while the colour, hatch, psb and sisetsu values are
			// read as bytes.
			return new Service
			{
				id = reader.GetInt32(0),
				code = reader.GetString(1),
				txtS = reader.GetString(2),
				txtL = reader.GetString(3),
				red = reader.GetByte(4),
				green = reader.GetByte(5),
				blue = reader.GetByte(6),
				hatch = reader.GetByte(7),
				psb = reader.GetByte(8),
				sisetsu = reader.GetByte(9)
			};
		}

		/// <summary>
		/// 主キー検索
		/// </summary>
		/// <param name="pk"></param>
		/// <returns></returns>
		public override Service FindByPk(int pk)
		{
			// The alias t in the condition must match the alias passed to CreateFindCommand.
			var cri = new Criteria
			{
				name = ServiceRepository.TableName,
				columns = ServiceRepository.TableColumns,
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
			q.Append(ServiceRepository.TableName);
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
		public override void Delete(Service entity)
		{
			this.DeleteByPk(entity.id);
		}

		/// <summary>
		/// エンティティの登録
		/// </summary>
		/// <param name="entity"></param>
		public override void Add(Service entity)
		{
			// A default instance used as the baseline: fields still equal to their defaults are
			// left out of the INSERT.
			var org = new Service();
			var head_q = new StringBuilder(64);
			var body_q = new StringBuilder(64);

			head_q.Append("INSERT INTO ");
			head_q.Append(ServiceRepository.TableName);
			head_q.Append('(');
			body_q.Append(" VALUES (");

			head_q.Append(ServiceRepository.TableColumns[1]);
			// code is always written first, quoted and passed through SafeSqlLiteral, even when it
			// equals the default; every later column prefixes a comma.
			body_q.AppendFormat("'{0}'", PeldevexDb.SafeSqlLiteral(entity.code));
			if (entity.txtS != org.txtS)
			{
				head_q.Append(',');
				head_q.Append(ServiceRepository.TableColumns[2]);
				body_q.AppendFormat(",'{0}'", PeldevexDb.SafeSqlLiteral(entity.txtS));
			}
			if (entity.txtL != org.txtL)
			{
				head_q.Append(',');
				head_q.Append(ServiceRepository.TableColumns[3]);
				body_q.AppendFormat(",'{0}'", PeldevexDb.SafeSqlLiteral(entity.txtL));
			}
			if (entity.red != org.red)
			{
				head_q.Append(',');
				head_q.Append(ServiceRepository.TableColumns[4]);
				body_q.Append(',');
				body_q.Append(entity.red);
			}
			if (entity.green != org.green)
			{
				head_q.Append(',');
				head_q.Append(ServiceRepository.TableColumns[5]);
				body_q.Append(',');
				body_q.Append(entity.green);
			}
			if (entity.blue != org.blue)
			{
				head_q.Append(',');
				head_q.Append(ServiceRepository.TableColumns[6]);
				body_q.Append(',');
				body_q.Append(entity.blue);
			}
			if (entity.hatch != org.hatch)
			{
				head_q.Append(',');
				head_q.Append(ServiceRepository.TableColumns[7]);
				body_q.Append(',');
				body_q.Append(entity.hatch);
			}
			if (entity.psb != org.psb)
			{
				head_q.Append(',');
				head_q.Append(ServiceRepository.TableColumns[8]);
				body_q.Append(',');
				body_q.Append(entity.psb);
			}
			if (entity.sisetsu != org.sisetsu)
			{
				head_q.Append(',');
				head_q.Append(ServiceRepository.TableColumns[9]);
				body_q.Append(',');
				body_q.Append(entity.sisetsu);
			}

			body_q.Append(')');
			head_q.Append(')');

			// With code "7", red 255 and everything else default this gives "INSERT INTO
			// service(code,red) VALUES ('7',255)".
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
		public override void Update(Service target, Service orig)
		{
			// Only fields that differ between target and orig become comma-prefixed assignments;
			// the three text fields are quoted and escaped.
			var q = new StringBuilder(64);

			if (target.code != orig.code)
			{
				q.AppendFormat(",code='{0}'", PeldevexDb.SafeSqlLiteral(target.code));
			}
			if (target.txtS != orig.txtS)
			{
				q.AppendFormat(",txtS='{0}'", PeldevexDb.SafeSqlLiteral(target.txtS));
			}
			if (target.txtL != orig.txtL)
			{
				q.AppendFormat(",txtL='{0}'", PeldevexDb.SafeSqlLiteral(target.txtL));
			}
			if (target.red != orig.red)
			{
				q.AppendFormat(",red={0}", target.red);
			}
			if (target.green != orig.green)
			{
				q.AppendFormat(",green={0}", target.green);
			}
			if (target.blue != orig.blue)
			{
				q.AppendFormat(",blue={0}", target.blue);
			}
			if (target.hatch != orig.hatch)
			{
				q.AppendFormat(",hatch={0}", target.hatch);
			}
			if (target.psb != orig.psb)
			{
				q.AppendFormat(",psb={0}", target.psb);
			}
			if (target.sisetsu != orig.sisetsu)
			{
				q.AppendFormat(",sisetsu={0}", target.sisetsu);
			}

			// No differences means no statement and no connection use.
			if (q.Length == 0)
			{
				//更新対象がないので何もしない。
				return;
			}

			// Drops the leading comma and inserts the prefix back to front, giving for example
			// "UPDATE service SET red=10,psb=1 WHERE id = 3" with orig.id 3.
			q.Remove(0, 1);
			q.Append(" WHERE id = ").Append(orig.id);
			q.Insert(0, " SET ");
			q.Insert(0, ServiceRepository.TableName);
			q.Insert(0, "UPDATE ");

			this.db.Open();
			this.db.ExecSqlQuery(q.ToString());
			this.db.Close();
		}

		/// <summary>
		/// 未使用のCode値を取得する
		/// </summary>
		/// <returns></returns>
		public int GetNewId()
		{
			//未使用Code値の取得
			string code_cmd;
			// The query depends on the configured database type: on SQL Server codes that are not
			// numeric count as 0, while the other branch casts every code with CAST AS SIGNED.
			// Both name the table directly instead of using TableName.
			if (PeldevexUtil.peldevex_config.DbType == DatabaseType.SQLServer)
			{ code_cmd = "SELECT MAX(CASE WHEN IsNumeric(code) = 1 THEN cast(code as INTEGER) ELSE 0 END) FROM service"; }
			else
			{ code_cmd = "SELECT MAX(cast(code as SIGNED)) FROM service"; }
			this.db.Open();
			// The cast makes the maximum numeric, so codes "3" and "10" give 10, not the text
			// maximum "3".
			var maxValue = this.db.ExecuteScalar(code_cmd);
			int maxCode;
			// An empty table yields NULL or DBNull, so maxCode falls back to 0 and the method
			// returns 1.
			if (maxValue == null || maxValue is DBNull)
			{ maxCode = 0; }
			else
			{ maxCode = int.Parse(maxValue.ToString()); }
			this.db.Close();
			// Example: a highest numeric code of 10 returns 11.
			return maxCode + 1;
		}
	}
}
