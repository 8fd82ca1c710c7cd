/*
 * Static helpers for building SQL text and classifying database errors. SafeSqlLiteral doubles
 * single quotes so a value can sit inside a quoted SQL literal. GetExceptionType switches on the
 * configured DbType and maps provider-specific error numbers or messages onto DbExceptionType,
 * falling back to Error when nothing matches.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace SynoTec
{
    /// <summary>
    /// 全共通のデータベースアクセス用共通クラス
    /// </summary>
    public class PeldevexDb
    {
        public static string SafeSqlLiteral(string inputSQL)
        {
            // A null input becomes an empty string instead of throwing; for example, O'Neil
            // becomes O''Neil.
            if (inputSQL == null) { return ""; }
            return inputSQL.Replace("'", "''");
        }

        /// <summary>
        /// エラーメッセージ整形
        /// </summary>
        /// <param name="cfg">カイスケ共通構造体</param>
        /// <param name="e">Exception（System.Exception)</param>
        public static DbExceptionType GetExceptionType(PeldevexConfig cfg, Exception e)
        {
            switch (cfg.DbType)
            {
                case DatabaseType.SQLServer:
                    // When SQL Server is configured, e must be a SqlException, because this cast
                    // throws InvalidCastException for any other exception type.
                    SqlException sqle = (SqlException)e;
                    int enum_sqlserver = sqle.Number;
                    switch ((int)enum_sqlserver)
                    {
                        case 547: return (DbExceptionType.ForeignKeyConstraint);
                        case 2601: return (DbExceptionType.DuplicateValue);
                    }
                    break;

                case DatabaseType.MySQL:
                    // The MySQL exception type is resolved at runtime through
                    // PeldevexDbCore.GetMySqlType, and Number is read late-bound through dynamic.
                    dynamic ex = Convert.ChangeType(e, PeldevexDbCore.GetMySqlType("MySqlException"));
                    int enum_mysql = (int)ex.Number;
                    switch (enum_mysql)
                    {
                        case 1451: return (DbExceptionType.ForeignKeyConstraint);
                        case 1062: return (DbExceptionType.DuplicateValue);
                    }
                    break;

                case DatabaseType.SQLite:
                    // SQLite errors are matched on their exact message text, including the CRLF,
                    // so any other wording falls through to Error.
                    if (e.Message == "constraint failed\r\ncolumn code is not unique")
                        return (DbExceptionType.DuplicateValue);

                    if (e.Message == "constraint failed\r\nforeign key constraint failed")
                        return (DbExceptionType.ForeignKeyConstraint);

                    break;
            }

            // Reached for any unmatched number or message, and for any DbType that has no case
            // here.
            return (DbExceptionType.Error);
            
        }
    }

}
