using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using SynoTec;
using SynoTec.Util;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Points the library at a fresh MariaDB database built from SynoTec/schema.sql.
    /// The database is named by PELDEVEX_TEST_DB (default peldevex_test); the server, user and
    /// password come from the config.xml shipped beside SynoTec.dll.
    /// </summary>
    public static class TestDb
    {
        public static readonly string Name = Environment.GetEnvironmentVariable("PELDEVEX_TEST_DB") ?? "peldevex_test";

        /// <summary>Drops and recreates the test database, loads the schema and builds the caches.</summary>
        public static void Reset()
        {
            // CodeBase, not Location: the test runner runs shadow copies of the assemblies.
            var dir = Path.GetDirectoryName(new Uri(typeof(PeldevexUtil).Assembly.CodeBase).LocalPath);
            PeldevexConfig cfg;
            using (var fs = File.OpenRead(Path.Combine(dir, PeldevexUtil.CFG_FILE)))
                cfg = (PeldevexConfig)new XmlSerializer(typeof(PeldevexConfig)).Deserialize(fs);

            var server = cfg.DeepClone();
            server.DbParam1 = "information_schema";
            using (var db = new PeldevexDbCore(server))
                db.ExecSqlQuery(string.Format("DROP DATABASE IF EXISTS `{0}`; CREATE DATABASE `{0}` CHARACTER SET utf8mb4", Name));

            cfg.DbParam1 = Name;
            PeldevexUtil.peldevex_config = cfg;
            PeldevexUtil.peldevex_realtime = cfg.DeepClone();
            Exec(File.ReadAllText(SchemaPath(dir)));
            PeldevexUtil.peldevex_config2 = new DbSerializer(typeof(PeldevexSetting)).Deserialize() as PeldevexSetting ?? new PeldevexSetting();
            BuildCaches();
        }

        public static void BuildCaches()
        {
            PeldevexCache.BuildKaigoServiceCache();
            PeldevexCache.BuildServiceCache();
            PeldevexCache.BuildHelperCache();
            PeldevexCache.BuildRiyouCache();
            PeldevexCache.BuildRiyouServiceCache();
        }

        public static int Exec(string sql)
        {
            using (var db = new PeldevexDbCore(PeldevexUtil.peldevex_config))
                return db.ExecSqlQuery(sql);
        }

        public static object Scalar(string sql)
        {
            using (var db = new PeldevexDbCore(PeldevexUtil.peldevex_config))
                return db.ExecuteScalar(sql);
        }

        static string SchemaPath(string dir)
        {
            for (var d = new DirectoryInfo(dir); d != null; d = d.Parent)
            {
                var f = Path.Combine(d.FullName, "SynoTec", "schema.sql");
                if (File.Exists(f)) return f;
            }
            throw new FileNotFoundException("SynoTec/schema.sql");
        }
    }

    /// <summary>Reaches the screens' and the service's own private fields and handlers.</summary>
    public static class Reflect
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.NonPublic;

        public static object Get(object o, string name)
        {
            return o.GetType().GetField(name, Flags).GetValue(o);
        }

        public static T Field<T>(object o, string name)
        {
            return (T)Get(o, name);
        }

        public static void Set(object o, string name, object value)
        {
            o.GetType().GetField(name, Flags).SetValue(o, value);
        }

        public static void Call(object o, string name, params object[] args)
        {
            try {
                o.GetType().GetMethod(name, Flags).Invoke(o, args);
            }
            catch (TargetInvocationException e) {
                throw e.InnerException;
            }
        }
    }

    /// <summary>A form's controls, as the user fills them in.</summary>
    public static class UserInput
    {
        public static T Find<T>(Form f, string name) where T : Control
        {
            return (T)f.Controls.Find(name, true).Single();
        }

        /// <summary>Types a time as the user does: the text, then the binding written on Enter.</summary>
        public static void Type(Form f, string name, string text)
        {
            var t = Find<TextBox>(f, name);
            t.Text = text;
            t.DataBindings[0].WriteValue();
        }
    }

    /// <summary>Test classes using the database join this collection so they never run at once.</summary>
    [CollectionDefinition("db", DisableParallelization = true)]
    public class DbCollection { }
}
