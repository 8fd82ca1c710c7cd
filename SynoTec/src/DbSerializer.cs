/*
 * Stores the public properties of one object type as name/data rows in a table named after the
 * type, and reads them back into a new instance. Serialize empties the table, or creates it with a
 * schema for the connection's database type, then writes one row per property in a single INSERT.
 * Deserialize builds the instance with the parameterless constructor and assigns each row whose
 * name matches a property, ignoring case. Only int, bool, string, float and enum properties are
 * converted. Each call opens its own connection from PeldevexUtil.peldevex_config and closes it
 * before returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using SynoTec;

namespace SynoTec
{
    public class DbSerializer
    {
        /// <summary>
        /// The type whose public properties are stored; its Name is also the table name.
        /// </summary>
        private Type _type;

        public DbSerializer(Type type)
        {
            this._type = type;
        }

        /// <summary>
        /// Returns null when the table does not exist; an existing but empty table still yields a
        /// new instance with default property values.
        /// </summary>
        public object Deserialize()
        {
            var db = new PeldevexDbCore(PeldevexUtil.peldevex_config);
            if (!db.IsExist(_type.Name))
            {
                db.Close();
                return null;
            }

            var obj = Activator.CreateInstance(_type);

            // GetMembers with no flags returns only public members, so non-public properties are
            // neither read nor written.
            var member = _type.GetMembers();
            var sql = string.Format("SELECT * FROM {0}", _type.Name);
            var rs = db.GetSqlReader(sql);
            while (rs.Read())
            {
                // Every row is compared against every member, so the cost is rows times members.
                string mname = rs.GetString("name");
                string mdata = rs.GetString("data");
                foreach(var m in member)
                {
                    if (m.MemberType == MemberTypes.Property && string.Compare(m.Name, mname, true) == 0)
                    {
                        var pType = ((PropertyInfo)m).PropertyType;
                        // Text is parsed with the current culture, the same culture that ToString
                        // used in Serialize; malformed data throws here.
                        if (pType == typeof(int))
                        {
                            _type.InvokeMember(string.Format("set_{0}", mname), BindingFlags.InvokeMethod
                                , null, obj, new object[] { int.Parse(mdata) });
                        }
                        else if (pType == typeof(bool))
                        {
                            _type.InvokeMember(string.Format("set_{0}", mname), BindingFlags.InvokeMethod
                                , null, obj, new object[] { bool.Parse(mdata) });
                        }
                        else if (pType == typeof(string))
                        {
                            _type.InvokeMember(string.Format("set_{0}", mname), BindingFlags.InvokeMethod
                                , null, obj, new object[] { mdata});
                        }
                        else if (pType == typeof(float))
                        {
                            _type.InvokeMember(string.Format("set_{0}", mname), BindingFlags.InvokeMethod
                                , null, obj, new object[] { float.Parse(mdata) });
                        }
                        else if (pType.BaseType == typeof(Enum))
                        {
                            _type.InvokeMember(string.Format("set_{0}", mname), BindingFlags.InvokeMethod
                                , null, obj, new object[] { Enum.Parse(pType, mdata) });
                        }
                    }
                }
            }
            // The reader is closed before its connection.
            rs.Close();
            db.Close();

            return obj;
        }

        /// <summary>
        /// Rewrites the whole table: every existing row is deleted before the current values are
        /// inserted, so the table always mirrors a single object. Both run in one transaction, so a
        /// failed insert leaves the stored rows as they were.
        /// </summary>
        public void Serialize(object obj)
        {
            // Public members only; non-property members are filtered out below.
            var member = _type.GetMembers();

            var del = string.Format("DELETE FROM {0}", _type.Name);
            var db = new PeldevexDbCore(PeldevexUtil.peldevex_config);
            // The transaction is started before the delete or create, so those steps run under it
            // together with the insert.
            var tran = db.GetTransaction();
            if (db.IsExist(_type.Name))
                db.ExecSqlQuery(del);
            else
                CreateTable(db);

            // With no properties there is nothing to insert, and an INSERT with an empty VALUES
            // list would be invalid SQL, so the emptied or new table is committed as is.
            if (!member.Where(n => n.MemberType == MemberTypes.Property).Any())
            {
                db.Commit(tran);
                db.Close();
                return;
            }

            var sb = new StringBuilder();
            // All properties go into one multi-row INSERT, so the table is filled in a single
            // statement.
            sb.AppendFormat("INSERT INTO {0}(name,data) VALUES ", _type.Name);
            foreach (var m in member)
            {
                if (m.MemberType == MemberTypes.Property)
                {
                    var pType = ((PropertyInfo)m).PropertyType;
                    var p = _type.GetProperty(m.Name);
                    object val = null;

                    // A property of any other type leaves val null and is written as an empty data
                    // value; a null string is also written as empty and reads back as "".
                    if (pType == typeof(int))
                        val = (int)p.GetValue(obj, null);
                    if (pType == typeof(bool))
                        val = (bool)p.GetValue(obj, null);
                    if (pType == typeof(string))
                        val = (string)p.GetValue(obj, null);
                    if (pType == typeof(float))
                        val = (float)p.GetValue(obj, null);
                    if (pType.BaseType == typeof(Enum))
                        val = (Enum)p.GetValue(obj, null);

                    // Single quotes in the value are doubled for the SQL literal, so a property
                    // Title holding it's appends ('Title','it''s'),.
                    sb.AppendFormat("('{0}','{1}'),", m.Name, val == null ? null : val.ToString().Replace("'", "''"));
                }
            }

            try
            {
                // The trailing comma becomes the terminator, so ('A','1'),('B','2'), ends as
                // ('A','1'),('B','2');.
                db.ExecSqlQuery(sb.Remove(sb.Length - 1, 1).Append(';').ToString());
            }
            catch
            {
                db.Rollback(tran);
                // The bare throw rethrows the original exception with its stack trace after the
                // rollback.
                throw;
            }
            db.Commit(tran);
            db.Close();
        }

        /// <summary>
        /// Builds an id, name and data table in the dialect of db.m_DbType, quoting identifiers
        /// with brackets, backticks or double quotes as each engine needs. Names hold up to 64
        /// characters and data up to 255, or 256 on SQLite. An unrecognised database type returns
        /// without creating anything.
        /// </summary>
        private void CreateTable(PeldevexDbCore db)
        {
            string sql = "";

            switch (db.m_DbType)
            {
                case DatabaseType.MS_Access:
                    sql = string.Format("CREATE TABLE {0} (\n", _type.Name);
                    sql += " id AUTOINCREMENT CONSTRAINT PrimaryKey PRIMARY KEY,\n";
                    sql += " name TEXT(64), data TEXT(255) );\n";
                    break;

                case DatabaseType.SQLServer:
                    sql = string.Format("CREATE TABLE [{0}] (\n", _type.Name);
                    sql += " [id] INT NOT NULL IDENTITY,\n";
                    sql += " [name] VARCHAR(64) NOT NULL DEFAULT '',\n";
                    sql += " [data] VARCHAR(255) NOT NULL DEFAULT '',\n";
                    sql += " PRIMARY KEY ([id]) );\n";
                    break;

                case DatabaseType.MySQL:
                    sql = string.Format("CREATE TABLE `{0}` (\n", _type.Name);
                    sql += " `id` INT NOT NULL AUTO_INCREMENT,\n";
                    sql += " `name` VARCHAR(64) NOT NULL DEFAULT '',\n";
                    sql += " `data` VARCHAR(255) NOT NULL DEFAULT '',\n";
                    sql += " PRIMARY KEY (`id`)\n";
                    sql += ") ENGINE=InnoDB DEFAULT CHARSET=utf8;\n";
                    break;

                case DatabaseType.SQLite:
                    sql = string.Format("CREATE TABLE \"{0}\" (\n", _type.Name);
                    sql += " \"id\" INTEGER PRIMARY KEY AUTOINCREMENT,\n";
                    sql += " \"name\" VARCHAR(64) NOT NULL DEFAULT '',\n";
                    sql += " \"data\" VARCHAR(256) NOT NULL DEFAULT '');\n";
                    break;

                default:
                    return;
            }

            db.ExecSqlQuery(sql);
        }
    }
}
