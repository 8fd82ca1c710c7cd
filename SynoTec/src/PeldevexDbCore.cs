/*
 * Wraps one connection to an Access, SQL Server, MySQL or SQLite database behind a single class,
 * choosing the provider by m_DbType on every call. Open builds the provider's connection string
 * from the four configuration parameters and opens it. The command, transaction, query, scalar and
 * identity methods then switch on the same type and act on the one connection field that Open
 * filled. m_IsOpen ties these together: the command, transaction and query methods return null, -1
 * or nothing while it is false, and each Open variant closes the previous connection first. The
 * MySQL and SQLite classes are found by name at runtime and driven through dynamic calls, so those
 * assemblies are only needed when those types are used. The static GetDataAdapter and
 * GetCommandBuilder build separate, unopened connections from a configuration rather than using
 * the instance's connection.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;

namespace SynoTec
{
    /// <summary>
    /// Owns the connection it opens; Dispose closes it if it is still open and then disposes it.
    /// Only the connection field that matches m_DbType is set and used.
    /// </summary>
    public class PeldevexDbCore : IDisposable
    {
        /// <summary>
        /// Every switch in the class branches on this value, so Close and Dispose act on whichever
        /// connection field matches it at the time they run.
        /// </summary>
        public DatabaseType m_DbType;

        /// <summary>
        /// The meaning depends on the provider, as the format strings in Open show: 1 is the Access
        /// or SQLite file, or the SQL Server or MySQL database; 2 is the user ID; 3 is the
        /// password; 4 is the SQL Server or MySQL server.
        /// </summary>
        private string m_ConParam1;
        private string m_ConParam2;
        private string m_ConParam3;
        private string m_ConParam4;

        /// <summary>
        /// Set true at the end of Open and false by Close; the command, transaction and query
        /// methods check it before touching a connection.
        /// </summary>
        private bool m_IsOpen;

        public OleDbConnection m_AccessCon;
        public SqlConnection m_SqlServerCon;

        /// <summary>
        /// Held as object so the MySQL and SQLite providers need no compile-time reference; all
        /// calls on them go through dynamic.
        /// </summary>
        public object m_MySqlCon;
        public object m_SQLiteCon;

        /// <summary>
        /// The transaction last begun by GetTransaction. Access and SQL Server commands made here
        /// are given it; those providers refuse a command without it while it is pending.
        /// </summary>
        public object m_Transaction;

        public PeldevexDbCore()
        {
            m_IsOpen = false;
        }

        /// <summary>
        /// Copies the configuration and connects at once, so any exception thrown by the provider
        /// in Open leaves the constructor.
        /// </summary>
        public PeldevexDbCore(PeldevexConfig cfg)
        {
            m_DbType    = cfg.DbType;

            m_ConParam1 = cfg.DbParam1;
            m_ConParam2 = cfg.DbParam2;
            m_ConParam3 = cfg.DbParam3;
            m_ConParam4 = cfg.DbParam4;

            m_IsOpen    = false;

            // Only an empty string is replaced; a null DbParam4 is kept. With DbParam4 "" the SQL
            // Server string starts Data Source=localhost.
            if (m_ConParam4 == "")
            {
                m_ConParam4 = "localhost";
            }

            Open();
        }

        /// <summary>
        /// Switches this instance to an Access file. The previous connection is closed first, so a
        /// missing file returns false and leaves no connection open. Parameters 2 to 4 keep their
        /// earlier values; the Access string uses only the file path.
        /// </summary>
        public bool Open(string mdb)
        {
            if (m_IsOpen)
            {
                Close();
            }

            if (!File.Exists(mdb))
            {
                return false;
            }

            m_DbType    = DatabaseType.MS_Access;
            m_ConParam1 = mdb;
            m_IsOpen    = false;

            Open();

            return true;
        }

        /// <summary>
        /// Follows the same steps as the configuring constructor, but on an existing instance,
        /// closing any open connection first.
        /// </summary>
        public void Open(PeldevexConfig cfg)
        {
            if (m_IsOpen)
            {
                Close();
            }

            m_DbType    = cfg.DbType;

            m_ConParam1 = cfg.DbParam1;
            m_ConParam2 = cfg.DbParam2;
            m_ConParam3 = cfg.DbParam3;
            m_ConParam4 = cfg.DbParam4;

            m_IsOpen    = false;

            if (m_ConParam4 == "")
            {
                m_ConParam4 = "localhost";
            }

            Open();
        }

        /// <summary>
        /// Builds the connection string for m_DbType and opens it, replacing whatever connection
        /// was open.
        /// </summary>
        public void Open()
        {
            if (m_IsOpen)
            {
                Close();
            }

            switch (m_DbType)
            {
                case DatabaseType.MS_Access:
                    string con1 = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}", m_ConParam1);
                    m_AccessCon = new OleDbConnection(con1);
                    m_AccessCon.Open();
                    break;

                case DatabaseType.SQLServer:
                    // Placeholder {3} is the server. Params "shop", "sa", the password and
                    // "localhost" give Data Source=localhost;Initial Catalog=shop;User ID=sa,
                    // followed by the password from param 3.
                    string con2 = string.Format("Data Source={3};Initial Catalog={0};User ID={1};Password={2}",
                        m_ConParam1, m_ConParam2, m_ConParam3, m_ConParam4);

                    m_SqlServerCon = new SqlConnection(con2);
                    m_SqlServerCon.Open();
                    break;


                case DatabaseType.MySQL:
                    string con3 = string.Format("Data Source={3};Database={0};User ID={1};Password={2}",
                        m_ConParam1, m_ConParam2, m_ConParam3, m_ConParam4);

                    // The type is looked up by name in the MySql.Data assembly and created with
                    // the connection string as its only constructor argument; Open is then bound
                    // at runtime.
                    m_MySqlCon = Activator.CreateInstance(GetMySqlType("MySqlConnection"), con3);
                    ((dynamic)m_MySqlCon).Open();
                    break;
                    
                case DatabaseType.SQLite:
                    // Only param 1 (the file) and param 3 (the password) are used. Foreign
                    // Keys=True turns on foreign key enforcement for this connection.
                    string con4 = string.Format("Data Source={0};Foreign Keys=True;Password={1}", m_ConParam1, m_ConParam3);

                    m_SQLiteCon = Activator.CreateInstance(GetSQLiteType("SQLiteConnection"), con4);
                    ((dynamic)m_SQLiteCon).Open();
                    break;
            }

            m_IsOpen = true;
        }

        /// <summary>
        /// Closes the connection for the current m_DbType without checking m_IsOpen, so the
        /// matching connection field must already be set.
        /// </summary>
        public void Close()
        {
            switch (m_DbType)
            {
                case DatabaseType.MS_Access:
                    m_AccessCon.Close();
                    break;

                case DatabaseType.SQLServer:
                    m_SqlServerCon.Close();
                    break;

                case DatabaseType.MySQL:
                    ((dynamic)m_MySqlCon).Close();
                    break;

                case DatabaseType.SQLite:
                    ((dynamic)m_SQLiteCon).Close();
                    break;
            }

            m_IsOpen = false;
        }

        /// <summary>
        /// Closes the connection first if it is still open, then disposes the provider connection
        /// that matches m_DbType.
        /// </summary>
        public void Dispose()
        {
            if (m_IsOpen)
            {
                Close();
            }

            switch (m_DbType)
            {
                case DatabaseType.MS_Access:
                    m_AccessCon.Dispose();
                    break;

                case DatabaseType.SQLServer:
                    m_SqlServerCon.Dispose();
                    break;

                case DatabaseType.MySQL:
                    ((dynamic)m_MySqlCon).Dispose();
                    break;

                case DatabaseType.SQLite:
                    ((dynamic)m_SQLiteCon).Dispose();
                    break;
            }
        }

        /// <summary>
        /// Returns a provider-specific command on the open connection, typed as object; the caller
        /// casts it or uses dynamic. No transaction is attached here, unlike in ExecSqlQuery.
        /// </summary>
        public object GetCommand()
        {
            if (!m_IsOpen)
            {
                return null;
            }

            switch (m_DbType)
            {
                case DatabaseType.MS_Access:
                    return m_AccessCon.CreateCommand();

                case DatabaseType.SQLServer:
                    return m_SqlServerCon.CreateCommand();

                case DatabaseType.MySQL:
                    return ((dynamic)m_MySqlCon).CreateCommand();

                case DatabaseType.SQLite:
                    return ((dynamic)m_SQLiteCon).CreateCommand();
            }

            return null;
        }

        /// <summary>
        /// The transaction returned here is attached to the commands of ExecSqlQuery, ExecuteScalar
        /// and GetSqlReader on Access and SQL Server.
        /// </summary>
        public object GetTransaction()
        {
            if (!m_IsOpen)
            {
                return null;
            }

            switch (m_DbType)
            {
                case DatabaseType.MS_Access:
                    // Storing it in m_Transaction is what lets later Access and SQL Server
                    // commands pick it up.
                    return m_Transaction = m_AccessCon.BeginTransaction();

                case DatabaseType.SQLServer:
                    return m_Transaction = m_SqlServerCon.BeginTransaction();

                case DatabaseType.MySQL:
                    // MySQL and SQLite transactions are only returned, not stored, so the caller
                    // keeps them for Commit or Rollback.
                    return ((dynamic)m_MySqlCon).BeginTransaction();

                case DatabaseType.SQLite:
                    return ((dynamic)m_SQLiteCon).BeginTransaction();
            }

            return null;
        }

        /// <summary>
        /// Commits through a runtime-bound call on whatever transaction object is passed. The
        /// commit happens only while the connection is open and m_DbType is one of the four
        /// providers.
        /// </summary>
        public void Commit(object obj)
        {
            if (!m_IsOpen)
            {
                return;
            }

            switch (m_DbType)
            {
                case DatabaseType.MS_Access:
                case DatabaseType.SQLServer:
                case DatabaseType.MySQL:
                case DatabaseType.SQLite:
                    ((dynamic)obj).Commit();
                    break;
            }
        }

        /// <summary>
        /// Rolls back under the same conditions as Commit, through a runtime-bound call on the
        /// passed object.
        /// </summary>
        public void Rollback(object obj)
        {
            if (!m_IsOpen)
            {
                return;
            }

            switch (m_DbType)
            {
                case DatabaseType.MS_Access:
                case DatabaseType.SQLServer:
                case DatabaseType.MySQL:
                case DatabaseType.SQLite:
                    ((dynamic)obj).Rollback();
                    break;
            }
        }

        /// <summary>
        /// Runs a non-query statement and returns the provider's affected-row count, -1 when
        /// closed, or 0 for an unmatched type. Providers also report -1 for statements other than
        /// inserts, updates and deletes, so -1 alone does not show that the connection was closed.
        /// </summary>
        public int ExecSqlQuery(string sql)
        {
            if (!m_IsOpen)
            {
                return -1;
            }

            int result;

            switch (m_DbType)
            {
                case DatabaseType.MS_Access:
                    OleDbCommand cmd1 = m_AccessCon.CreateCommand();
                    cmd1.CommandText = sql;
                    // The as cast yields null when no transaction has been begun or it is of
                    // another type, and the command then runs without one.
                    cmd1.Transaction = m_Transaction as OleDbTransaction;
                    result = cmd1.ExecuteNonQuery();
                    break;

                case DatabaseType.SQLServer:
                    SqlCommand cmd2 = m_SqlServerCon.CreateCommand();
                    cmd2.CommandText = sql;
                    cmd2.Transaction = m_Transaction as SqlTransaction;
                    result = cmd2.ExecuteNonQuery();
                    break;

                case DatabaseType.MySQL:
                    dynamic cmd3 = ((dynamic)m_MySqlCon).CreateCommand();
                    cmd3.CommandText = sql;
                    result = cmd3.ExecuteNonQuery();
                    break;

                case DatabaseType.SQLite:
                    dynamic cmd4 = ((dynamic)m_SQLiteCon).CreateCommand();
                    cmd4.CommandText = sql;
                    result = cmd4.ExecuteNonQuery();
                    break;

                default:
                    result = 0;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Returns the first column of the first row, or null when the connection is closed or the
        /// type is unmatched.
        /// </summary>
        public object ExecuteScalar(string sql)
        {
            if (!m_IsOpen)
            {
                return null;
            }

            switch (m_DbType)
            {
                case DatabaseType.MS_Access:
                    OleDbCommand cmd1 = m_AccessCon.CreateCommand();
                    cmd1.CommandText = sql;
                    cmd1.Transaction = m_Transaction as OleDbTransaction;
                    return cmd1.ExecuteScalar();

                case DatabaseType.SQLServer:
                    SqlCommand cmd2 = m_SqlServerCon.CreateCommand();
                    cmd2.CommandText = sql;
                    cmd2.Transaction = m_Transaction as SqlTransaction;
                    return cmd2.ExecuteScalar();

                case DatabaseType.MySQL:
                    dynamic cmd3 = ((dynamic)m_MySqlCon).CreateCommand();
                    cmd3.CommandText = sql;
                    return cmd3.ExecuteScalar();

                case DatabaseType.SQLite:
                    dynamic cmd4 = ((dynamic)m_SQLiteCon).CreateCommand();
                    cmd4.CommandText = sql;
                    return cmd4.ExecuteScalar();

                default:
                    return null;
            }
        }

        /// <summary>
        /// Does not check m_IsOpen itself; the reader is built from this instance and the SQL text.
        /// </summary>
        public PeldevexDbCoreReader GetSqlReader(string sql)
        {
            return new PeldevexDbCoreReader(this, sql);
        }

        /// <summary>
        /// Asks the connection for the last generated key using each provider's own function. The
        /// value must parse as an int: "42" gives 42, and a key beyond the int range makes
        /// int.Parse throw. When the connection is closed, ExecuteScalar returns null and the
        /// ToString call throws.
        /// </summary>
        public int GetLastId()
        {
            switch (m_DbType)
            {
                // @@IDENTITY is per connection, so the insert must have run on this same
                // connection.
                case DatabaseType.MS_Access:
                    return int.Parse(this.ExecuteScalar("SELECT @@IDENTITY").ToString());

                case DatabaseType.SQLServer:
                    return int.Parse(this.ExecuteScalar("SELECT @@IDENTITY").ToString());

                case DatabaseType.MySQL:
                    return int.Parse(this.ExecuteScalar("SELECT LAST_INSERT_ID()").ToString());

                case DatabaseType.SQLite:
                    return int.Parse(this.ExecuteScalar("SELECT last_insert_rowid()").ToString());

                default:
                    return 0;
            }
        }


        /// <summary>
        /// Builds a new, unopened connection from cfg instead of using an instance connection. The
        /// adapter opens a closed connection itself when filling or updating and closes it
        /// afterwards. The instance's m_Transaction plays no part here.
        /// </summary>
        public static object GetDataAdapter(PeldevexConfig cfg, string sql)
        {
            switch (cfg.DbType)
            {
                case DatabaseType.MS_Access:
                    string con1 = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}", cfg.DbParam1);
                    OleDbConnection acc = new OleDbConnection(con1);

                    return new OleDbDataAdapter(sql, acc);

                case DatabaseType.SQLServer:
                    string con2 = string.Format("Data Source={3};Initial Catalog={0};User ID={1};Password={2}",
                        cfg.DbParam1, cfg.DbParam2, cfg.DbParam3, cfg.DbParam4);

                    SqlConnection sqlCon = new SqlConnection(con2);

                    return new SqlDataAdapter(sql, sqlCon);


                case DatabaseType.MySQL:
                    string con3 = string.Format("Data Source={3};Database={0};User ID={1};Password={2}",
                        cfg.DbParam1, cfg.DbParam2, cfg.DbParam3, cfg.DbParam4);

                    // The MySQL adapter is created with (sql, connection) arguments, matching the
                    // provider's constructor.
                    object my = Activator.CreateInstance(GetMySqlType("MySqlConnection"), con3);

                    return Activator.CreateInstance(GetMySqlType("MySqlDataAdapter"), sql, my);

                case DatabaseType.SQLite:
                    string con4 = string.Format("Data Source={0};Foreign Keys=True;Password={1}", cfg.DbParam1, cfg.DbParam3);

                    object sq = Activator.CreateInstance(GetSQLiteType("SQLiteConnection"), con4);

                    return Activator.CreateInstance(GetSQLiteType("SQLiteDataAdapter"), sql, sq);
            }

            return null;
        }

        /// <summary>
        /// The adapter should come from GetDataAdapter with the same cfg.DbType, because the cast
        /// to dynamic picks the builder constructor by the adapter's runtime type. The builder
        /// derives insert, update and delete commands from the adapter's select.
        /// </summary>
        public static object GetCommandBuilder(PeldevexConfig cfg, object adapter)
        {
            switch (cfg.DbType)
            {
                case DatabaseType.MS_Access:
                    return new OleDbCommandBuilder((dynamic)adapter);

                case DatabaseType.SQLServer:
                    return new SqlCommandBuilder((dynamic)adapter);

                case DatabaseType.MySQL:
                    return Activator.CreateInstance(GetMySqlType("MySqlCommandBuilder"), adapter);

                case DatabaseType.SQLite:
                    return Activator.CreateInstance(GetSQLiteType("SQLiteCommandBuilder"), adapter);

                default:
                    return null;
            }
        }

        /// <summary>
        /// Compares table names case-insensitively against tbl and does not check m_IsOpen.
        /// </summary>
        public bool IsExist(string tbl)
        {
            string sql = "";

            switch (m_DbType)
            {
                case DatabaseType.MS_Access:
                    // The OLE DB schema rowset lists user tables only and needs no permission on
                    // system tables.
                    DataTable schema = m_AccessCon.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
                    foreach (DataRow row in schema.Rows)
                    {
                        if (string.Compare(row["TABLE_NAME"].ToString(), tbl, true) == 0)
                        {
                            return true;
                        }
                    }
                    return false;

                case DatabaseType.SQLServer:
                    // xtype='U' limits sysobjects to user tables.
                    sql = "SELECT name FROM sysobjects WHERE xtype='U'";
                    break;

                case DatabaseType.MySQL:
                    // MySQL lists the tables of the current database with the name in the first
                    // column, which GetString(0) reads below.
                    sql = "show tables";
                    break;

                case DatabaseType.SQLite:
                    sql = "SELECT name FROM sqlite_master WHERE type='table'";
                    break;

                default:
                    return false;
            }

            bool ret = false;
            // The reader is closed after the loop, whether or not a match was found.
            PeldevexDbCoreReader dr = new PeldevexDbCoreReader(this, sql);

            while (dr.Read())
            {
                if (string.Compare(dr.GetString(0), tbl, true) == 0)
                {
                    ret = true;
                    break;
                }
            }

            dr.Close();

            return ret;
        }


        /// <summary>
        /// Resolves a type by its assembly-qualified name. If MySql.Data cannot be loaded, the
        /// result is null and the Activator.CreateInstance calls throw ArgumentNullException.
        /// </summary>
        static public Type GetMySqlType(string name)
        {
            return Type.GetType("MySql.Data.MySqlClient." + name + ", MySql.Data");
        }

        /// <summary>
        /// Performs the same lookup in the System.Data.SQLite assembly, with the same null result
        /// when it cannot be loaded.
        /// </summary>
        static public Type GetSQLiteType(string name)
        {
            return Type.GetType("System.Data.SQLite." + name + ", System.Data.SQLite");
        }
    }
}
