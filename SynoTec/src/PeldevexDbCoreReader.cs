/*
 * Wraps a forward-only data reader over one of four database backends, chosen by the type stored
 * on the connection wrapper passed to the constructor. The constructor runs the SQL at once and
 * sets at most one reader field; every later method switches on the same stored type and forwards
 * to that reader. MySQL and SQLite readers are held as dynamic, so their members are bound at run
 * time and a missing member fails only when it is called. Callers construct, loop Read() until it
 * returns false, use the getters on the current row, then Close or Dispose.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;


namespace SynoTec
	{
	public class PeldevexDbCoreReader : IDisposable
		{
		/// <summary>
		/// Copied once from the reader in the constructor and never refreshed; stays 0 when the
		/// type matches no branch.
		/// </summary>
		public int FieldCount;
		/// <summary>
		/// Every method switches on this value, so it must keep matching the reader the constructor
		/// set, because the other three reader fields stay null.
		/// </summary>
		public DatabaseType m_DbType;
		private OleDbDataReader m_AccessReader;
		private SqlDataReader m_SqlServerReader;
		/// <summary>
		/// Dynamic, so calls on it are resolved at run time against whatever reader type the MySQL
		/// connection's CreateCommand returns.
		/// </summary>
		private dynamic m_MySqlReader;
		private dynamic m_SQLiteReader;


		/// <summary>
		/// The query executes here, not on the first Read(); an exception from ExecuteReader
		/// propagates and no object is returned.
		/// </summary>
		public PeldevexDbCoreReader(PeldevexDbCore db, string sql)
			{
			m_DbType = db.m_DbType;
			switch (m_DbType)
				{
				case DatabaseType.MS_Access:
					{
					OleDbCommand cmd = db.m_AccessCon.CreateCommand();
					cmd.CommandText = sql;
					// The as-cast yields null when the shared transaction is null or not an
					// OleDbTransaction, and the command then runs without a transaction.
					cmd.Transaction = db.m_Transaction as OleDbTransaction;
					m_AccessReader = cmd.ExecuteReader();
					FieldCount = m_AccessReader.FieldCount;
					break;
					}
				case DatabaseType.SQLServer:
					{
					SqlCommand cmd = db.m_SqlServerCon.CreateCommand();
					cmd.CommandText = sql;
					cmd.Transaction = db.m_Transaction as SqlTransaction;
					m_SqlServerReader = cmd.ExecuteReader();
					FieldCount = m_SqlServerReader.FieldCount;
					break;
					}
				case DatabaseType.MySQL:
					{
					// Unlike the Access and SQL Server branches, no transaction is attached to
					// MySQL or SQLite commands.
					dynamic cmd = ((dynamic)db.m_MySqlCon).CreateCommand();
					cmd.CommandText = sql;
					m_MySqlReader = cmd.ExecuteReader();
					FieldCount = m_MySqlReader.FieldCount;
					break;
					}
				case DatabaseType.SQLite:
					{
					dynamic cmd = ((dynamic)db.m_SQLiteCon).CreateCommand();
					cmd.CommandText = sql;
					m_SQLiteReader = cmd.ExecuteReader();
					FieldCount = m_SQLiteReader.FieldCount;
					break;
					}
				}
			}


		/// <summary>
		/// Must return true before any getter is used, since the getters read the current row; the
		/// default false ends a caller's loop for an unknown type.
		/// </summary>
		public bool Read()
			{
			switch (m_DbType)
				{
				case DatabaseType.MS_Access:
					return m_AccessReader.Read();
				case DatabaseType.SQLServer:
					return m_SqlServerReader.Read();
				case DatabaseType.MySQL:
					return m_MySqlReader.Read();
				case DatabaseType.SQLite:
					return m_SQLiteReader.Read();
				default:
					return false;
				}
			}


		/// <summary>
		/// Does nothing for an unknown type, since no reader was ever created.
		/// </summary>
		public void Close()
			{
			switch (m_DbType)
				{
				case DatabaseType.MS_Access:
					m_AccessReader.Close();
					break;
				case DatabaseType.SQLServer:
					m_SqlServerReader.Close();
					break;
				case DatabaseType.MySQL:
					m_MySqlReader.Close();
					break;
				case DatabaseType.SQLite:
					m_SQLiteReader.Close();
					break;
				}
			}


		public void Dispose()
			{
			switch (m_DbType)
				{
				case DatabaseType.MS_Access:
					m_AccessReader.Dispose();
					break;
				case DatabaseType.SQLServer:
					m_SqlServerReader.Dispose();
					break;
				case DatabaseType.MySQL:
					m_MySqlReader.Dispose();
					break;
				case DatabaseType.SQLite:
					m_SQLiteReader.Dispose();
					break;
				}
			}


		/// <summary>
		/// Standard ADO.NET behaviour: fills cels from index 0 with min(cels.Length, FieldCount)
		/// values and returns that count, so a 3-slot array on a 5-column row returns 3.
		/// </summary>
		public int GetValues(object[] cels)
			{
			switch (m_DbType)
				{
				case DatabaseType.MS_Access:
					return m_AccessReader.GetValues(cels);
				case DatabaseType.SQLServer:
					return m_SqlServerReader.GetValues(cels);
				case DatabaseType.MySQL:
					return m_MySqlReader.GetValues(cels);
				case DatabaseType.SQLite:
					return m_SQLiteReader.GetValues(cels);
				default:
					return 0;
				}
			}


		public DateTime GetDateTime(int ColIdx)
			{
			switch (m_DbType)
				{
				case DatabaseType.MS_Access:
					return m_AccessReader.GetDateTime(ColIdx);
				case DatabaseType.SQLServer:
					return m_SqlServerReader.GetDateTime(ColIdx);
				case DatabaseType.MySQL:
					return m_MySqlReader.GetDateTime(ColIdx);
				case DatabaseType.SQLite:
					return m_SQLiteReader.GetDateTime(ColIdx);
				default:
					return DateTime.MinValue;
				}
			}


		/// <summary>
		/// Resolves the name with GetOrdinal and reads by index, except for MySQL, where the name
		/// is handed straight to the reader's name-taking overload.
		/// </summary>
		public DateTime GetDateTime(string ColName)
			{
			int ColIdx;
			switch (m_DbType)
				{
				case DatabaseType.MS_Access:
					ColIdx = m_AccessReader.GetOrdinal(ColName);
					return m_AccessReader.GetDateTime(ColIdx);
				case DatabaseType.SQLServer:
					ColIdx = m_SqlServerReader.GetOrdinal(ColName);
					return m_SqlServerReader.GetDateTime(ColIdx);
				case DatabaseType.MySQL:
					return m_MySqlReader.GetDateTime(ColName);
				case DatabaseType.SQLite:
					ColIdx = m_SQLiteReader.GetOrdinal(ColName);
					return m_SQLiteReader.GetDateTime(ColIdx);
				default:
					return DateTime.MinValue;
				}
			}


		public byte GetByte(int ColIdx)
			{
			switch (m_DbType)
				{
				case DatabaseType.MS_Access:
					return m_AccessReader.GetByte(ColIdx);
				case DatabaseType.SQLServer:
					return m_SqlServerReader.GetByte(ColIdx);
				case DatabaseType.MySQL:
					return m_MySqlReader.GetByte(ColIdx);
				case DatabaseType.SQLite:
					return m_SQLiteReader.GetByte(ColIdx);
				default:
					return 0;
				}
			}


		public byte GetByte(string ColName)
			{
			int ColIdx;
			switch (m_DbType)
				{
				case DatabaseType.MS_Access:
					ColIdx = m_AccessReader.GetOrdinal(ColName);
					return m_AccessReader.GetByte(ColIdx);
				case DatabaseType.SQLServer:
					ColIdx = m_SqlServerReader.GetOrdinal(ColName);
					return m_SqlServerReader.GetByte(ColIdx);
				case DatabaseType.MySQL:
					return m_MySqlReader.GetByte(ColName);
				case DatabaseType.SQLite:
					ColIdx = m_SQLiteReader.GetOrdinal(ColName);
					return m_SQLiteReader.GetByte(ColIdx);
				default:
					return 0;
				}
			}


		/// <summary>
		/// Returns int, not ushort. Access, SQL Server and SQLite reuse GetInt32(ColName), so there
		/// the column must be readable as a 32-bit integer. MySQL reads an unsigned 16-bit value
		/// and widens it, so 65535 comes back as 65535.
		/// </summary>
		public int GetUInt16(string ColName)
			{
			switch (m_DbType)
				{
				case DatabaseType.MS_Access:
				case DatabaseType.SQLServer:
					return GetInt32(ColName);
				case DatabaseType.MySQL:
					return m_MySqlReader.GetUInt16(ColName);
				case DatabaseType.SQLite:
					return GetInt32(ColName);
				default:
					return 0;
				}
			}


		public short GetInt16(string ColName)
			{
			int ColIdx;
			switch (m_DbType)
				{
				case DatabaseType.MS_Access:
					ColIdx = m_AccessReader.GetOrdinal(ColName);
					return m_AccessReader.GetInt16(ColIdx);
				case DatabaseType.SQLServer:
					ColIdx = m_SqlServerReader.GetOrdinal(ColName);
					return m_SqlServerReader.GetInt16(ColIdx);
				case DatabaseType.MySQL:
					return m_MySqlReader.GetInt16(ColName);
				case DatabaseType.SQLite:
					ColIdx = m_SQLiteReader.GetOrdinal(ColName);
					// The explicit cast converts the dynamic result to short for the declared
					// return type.
					return (short)m_SQLiteReader.GetInt16(ColIdx);
				default:
					return 0;
				}
			}


		public int GetInt32(int ColIdx)
			{
			switch (m_DbType)
				{
				case DatabaseType.MS_Access:
					return m_AccessReader.GetInt32(ColIdx);
				case DatabaseType.SQLServer:
					return m_SqlServerReader.GetInt32(ColIdx);
				case DatabaseType.MySQL:
					return m_MySqlReader.GetInt32(ColIdx);
				case DatabaseType.SQLite:
					return m_SQLiteReader.GetInt32(ColIdx);
				default:
					return 0;
				}
			}


		public int GetInt32(string ColName)
			{
			int ColIdx;
			switch (m_DbType)
				{
				case DatabaseType.MS_Access:
					ColIdx = m_AccessReader.GetOrdinal(ColName);
					return m_AccessReader.GetInt32(ColIdx);
				case DatabaseType.SQLServer:
					ColIdx = m_SqlServerReader.GetOrdinal(ColName);
					return m_SqlServerReader.GetInt32(ColIdx);
				case DatabaseType.MySQL:
					return m_MySqlReader.GetInt32(ColName);
				case DatabaseType.SQLite:
					ColIdx = m_SQLiteReader.GetOrdinal(ColName);
					return m_SQLiteReader.GetInt32(ColIdx);
				default:
					return 0;
				}
			}


		/// <summary>
		/// For an unknown type this and the other getters return a sentinel (null, 0 or
		/// DateTime.MinValue) that a caller cannot tell from a real value.
		/// </summary>
		public string GetString(int ColIdx)
			{
			switch (m_DbType)
				{
				case DatabaseType.MS_Access:
					return m_AccessReader.GetString(ColIdx);
				case DatabaseType.SQLServer:
					return m_SqlServerReader.GetString(ColIdx);
				case DatabaseType.MySQL:
					return m_MySqlReader.GetString(ColIdx);
				case DatabaseType.SQLite:
					return m_SQLiteReader.GetString(ColIdx);
				default:
					return null;
				}
			}


		public string GetString(string ColName)
			{
			int ColIdx;
			switch (m_DbType)
				{
				case DatabaseType.MS_Access:
					ColIdx = m_AccessReader.GetOrdinal(ColName);
					return m_AccessReader.GetString(ColIdx);
				case DatabaseType.SQLServer:
					ColIdx = m_SqlServerReader.GetOrdinal(ColName);
					return m_SqlServerReader.GetString(ColIdx);
				case DatabaseType.MySQL:
					return m_MySqlReader.GetString(ColName);
				case DatabaseType.SQLite:
					ColIdx = m_SQLiteReader.GetOrdinal(ColName);
					return m_SQLiteReader.GetString(ColIdx);
				default:
					return null;
				}
			}


		/// <summary>
		/// Paired with FieldCount, indexes 0 to FieldCount - 1 enumerate all column names of the
		/// result.
		/// </summary>
		public string GetName(int idx)
			{
			switch (m_DbType)
				{
				case DatabaseType.MS_Access:
					return m_AccessReader.GetName(idx);
				case DatabaseType.SQLServer:
					return m_SqlServerReader.GetName(idx);
				case DatabaseType.MySQL:
					return m_MySqlReader.GetName(idx);
				case DatabaseType.SQLite:
					return m_SQLiteReader.GetName(idx);
				default:
					return null;
				}
			}


		/// <summary>
		/// A database null comes back as DBNull.Value from the readers; a plain null is returned
		/// only for an unknown type.
		/// </summary>
		public object GetValue(int idx)
			{
			switch (m_DbType)
				{
				case DatabaseType.MS_Access:
					return m_AccessReader.GetValue(idx);
				case DatabaseType.SQLServer:
					return m_SqlServerReader.GetValue(idx);
				case DatabaseType.MySQL:
					return m_MySqlReader.GetValue(idx);
				case DatabaseType.SQLite:
					return m_SQLiteReader.GetValue(idx);
				default:
					return null;
				}
			}


		/// <summary>
		/// Check this before the typed getters, whose non-nullable return types cannot represent a
		/// database null.
		/// </summary>
		public bool IsDBNull(int idx)
			{
			switch (m_DbType)
				{
				case DatabaseType.MS_Access:
					return m_AccessReader.IsDBNull(idx);
				case DatabaseType.SQLServer:
					return m_SqlServerReader.IsDBNull(idx);
				case DatabaseType.MySQL:
					return m_MySqlReader.IsDBNull(idx);
				case DatabaseType.SQLite:
					return m_SQLiteReader.IsDBNull(idx);
				default:
					return false;
				}
			}

		}
	}
