/*
 * Holds the application's process-wide configuration and small helpers built around it.
 * LoadPeldevexConfig must run before anything that reads peldevex_config, peldevex_realtime or
 * peldevex_config2. It reads the XML file beside the assembly and derives the real-time
 * configuration from it. For SQLite, it creates any missing database file from an embedded script,
 * then loads the settings stored in the database. SavePeldevexConfig writes both stores back. The
 * other helpers validate dates, build PSB file names, count active records, bump edit counters and
 * pick a MAC address; the file also defines the calendar item, era conversion and serializable
 * config types.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using System.Management;
using System.Net.Mail;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;

using SynoTec.Util;


namespace SynoTec
{
    public static class PeldevexUtil
    {
        /// <summary>編集フラグ(マスタ)</summary>
        public static int Edit_Flag_Mst = 0;

        /// <summary>編集フラグ(スケジュール)</summary>
        public static int Edit_Flag_Scd = 0;
        
        /// <summary>システム設定ファイル</summary>
        public const string CFG_FILE = "config.xml";
        /// <summary>CFG_FILE in the assembly's directory, where it is both read and written.</summary>
        static string CfgFilePath
        {
            // Recomputed on every access from the executing assembly's Location.
            get { return Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), CFG_FILE); }
        }
        /// <summary>メール設定ファイル</summary>
        public const string CFG_MAIL_FILE = "mailconfig.xml";

        public const int INDEFINITE_YMD = 99999999;
        public const string SRV_OTHER = "OT";

        public const string NON_RIYOU = "利用者無し";
        public const string NON_HELPER = "ヘルパー無し";
        public const string NON_HELPER_SET = "ﾍﾙﾊﾟ未設定の一覧";

        /// <summary>
        /// Null until LoadPeldevexConfig runs, and helpers such as IsPsbMode and GetPsbJName
        /// dereference it without a check.
        /// </summary>
        public static PeldevexConfig peldevex_config = null;
        /// <summary>
        /// Starts from the loaded settings; for SQLite it is given its own database file, and
        /// UpdateEditFlag works against it.
        /// </summary>
        public static PeldevexConfig peldevex_realtime = null;
        public static PeldevexSetting peldevex_config2 = null;

        /// <summary>
        /// Both counts are filled by CountValidRiyHlp.
        /// </summary>
        public static int ValidHlpNum = 0;      //契約確認用
        public static int ValidRiyNum = 0;      //契約確認用



        /// <summary>
        /// 日付検証
        /// </summary>
        public static bool CheckDate(int y, int m, int d)
        {
            // These are month lengths for a common year; February gets its extra day through
            // flg_leapyear.
            int[] arr_m_max_day = new int[12] { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };

            // 閏年の場合
            int flg_leapyear = 0;
            if (m == 2 && (y % 4) == 0)
            {
                // Applies the Gregorian rule: a year divisible by 4 but not by 100, or divisible
                // by 400, is a leap year. So 2000 and 2024 qualify and 1900 does not. The check
                // only runs for February, so no other month ever gains a day.
                if (!((y % 100) == 0) || ((y % 400) == 0)) flg_leapyear = 1;
            }

            // Because && short-circuits, m is range-checked before arr_m_max_day[m - 1] is read,
            // so a month of 0 or 13 returns false instead of throwing. Years up to 1582 are
            // rejected. For example, (2023, 2, 29) compares 29 against 28 + 0 and returns false.
            return (y > 1582 && m >= 1 && m <= 12 && d >= 1 && d <= arr_m_max_day[m - 1] + flg_leapyear);
        }

        /// <summary>
        /// 設定ファイル読み込み
        /// </summary>
        public static void LoadPeldevexConfig()
        {
            // システム設定ファイルの存在チェック
            XmlSerializer serializer = new XmlSerializer(typeof(PeldevexConfig));
            // FileMode.Open throws if the config file is absent, and nothing here catches that.
            using (FileStream fs = new FileStream(CfgFilePath, FileMode.Open))
            {
                // シリアル化（XMLファイル→ ByteListオブジェクトに変換）
                peldevex_config = serializer.Deserialize(fs) as PeldevexConfig;
            }

            // A missing SQLite password is filled with this value for use at runtime.
            // SavePeldevexConfig turns it back into null before writing, so it never reaches the
            // XML file.
            if (peldevex_config.DbType == DatabaseType.SQLite && peldevex_config.DbParam3 == null)
                peldevex_config.DbParam3 = "YOUR_DB_PASSWORD";

            peldevex_realtime = peldevex_config.DeepClone<PeldevexConfig>();
            if (peldevex_realtime.DbType == DatabaseType.SQLite)
            {
                // The real-time database uses this fixed file name instead of the main DbParam1.
                peldevex_realtime.DbParam1 = "peldevex-rt.db";
                // For SQLite, DbParam1 is a file path. When that file is missing, the database is
                // created by connecting, setting the password if one is configured, and running
                // the schema script stored as a base64 UTF-8 resource.
                if (!File.Exists(peldevex_config.DbParam1))
                {
                    var db = new PeldevexDbCore(peldevex_config);
                    if (!string.IsNullOrEmpty(peldevex_config.DbParam3))
                        ((dynamic)db.m_SQLiteCon).ChangePassword(peldevex_config.DbParam3);
                    db.ExecSqlQuery(Encoding.UTF8.GetString(Convert.FromBase64String(Properties.Resources.peldevex_sqlite)));
                    db.Close();
                }
                // The real-time file is created the same way, using its own script.
                if (!File.Exists(peldevex_realtime.DbParam1))
                {
                    var db = new PeldevexDbCore(peldevex_realtime);
                    if (!string.IsNullOrEmpty(peldevex_realtime.DbParam3))
                        ((dynamic)db.m_SQLiteCon).ChangePassword(peldevex_realtime.DbParam3);

                    db.ExecSqlQuery(Encoding.UTF8.GetString(Convert.FromBase64String(Properties.Resources.peldevex_sqlite_rt)));
                    db.Close();
                }
            }

            // If no stored setting is found, defaults are used, so peldevex_config2 is never null
            // after loading.
            DbSerializer dbs = new DbSerializer(typeof(PeldevexSetting));
            peldevex_config2 = dbs.Deserialize() as PeldevexSetting;

            if (peldevex_config2 == null)
                peldevex_config2 = new PeldevexSetting();
        }

        /// <summary>
        /// PeldevexSettingファイルのセーブ
        /// </summary>
        public static void SavePeldevexConfig()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(PeldevexConfig));
            // The file is written to the assembly's directory, the same place loading reads it
            // from, whatever the working directory is.
            using (FileStream fs = new FileStream(CfgFilePath, FileMode.Create))
            {
                if (peldevex_config.DbType == DatabaseType.SQLite && peldevex_config.DbParam3 == "YOUR_DB_PASSWORD")
                    peldevex_config.DbParam3 = null;
                serializer.Serialize(fs, peldevex_config);
                // Restored after writing, so the in-memory DbParam3 matches what it was after
                // loading.
                if (peldevex_config.DbType == DatabaseType.SQLite && peldevex_config.DbParam3 == null)
                    peldevex_config.DbParam3 = "YOUR_DB_PASSWORD";
            }
            
            DbSerializer dbs = new DbSerializer(typeof(PeldevexSetting));
            // peldevex_config2 goes through DbSerializer rather than the XML file, so the two
            // stores are written separately.
            dbs.Serialize(peldevex_config2);
        }

        /// <summary>
        /// 登録コードを使用しているかどうか
        /// </summary>
        public static bool IsFreeMode()
        {
            // Free mode means no registration code is stored in the database-held settings.
            return string.IsNullOrEmpty(peldevex_config2.RegCode);
        }

        public static bool IsPsbMode()
        {
            // PSB mode is on whenever PsbPath is non-empty.
            return !string.IsNullOrEmpty(peldevex_config.PsbPath);
        }

        public static string GetPsbJName(int y, int m, string ext = ".mdb")
        {
            // PsbPath is prepended without a separator, so it must already end with one. For
            // example, with a numeric PsbJigNo of 5, year 2024 and month 3, this gives PsbPath +
            // 自立支援052403.mdb.
            return string.Format(@"{0}自立支援{1:00}{2:00}{3:00}{4}",
                        peldevex_config.PsbPath, PeldevexUtil.peldevex_config2.PsbJigNo, (y - 2000), m, ext);
        }

        public static string GetPsbKName(int y, int m)
        {
            // Follows the same pattern as GetPsbJName, with the extension fixed to .mdb.
            return string.Format(@"{0}介護保険{1:00}{2:00}{3:00}.mdb",
                        peldevex_config.PsbPath, PeldevexUtil.peldevex_config2.PsbJigNo, (y - 2000), m);
        }

        public static void CountValidRiyHlp()
        {
            var core = new PeldevexDbCore(peldevex_config);
            // Counts helper rows with level 80 or below and riyou rows whose psbcd is not -1,
            // counting only rows with nouse equal to 0.
            ValidHlpNum = int.Parse(core.ExecuteScalar("SELECT COUNT(id) FROM helper WHERE level <= 80 AND nouse = 0").ToString());
            ValidRiyNum = int.Parse(core.ExecuteScalar("SELECT COUNT(id) FROM riyou WHERE psbcd <> -1 AND nouse = 0").ToString());
            core.Close();
        }


        /// <summary>
        /// 編集フラグ更新(マスタ）
        /// </summary>
        public static void UpdateEditFlagMst()
        {
            UpdateEditFlag(1);    
        }

        /// <summary>
        /// 編集フラグ更新(スケジュール）
        /// </summary>
        public static void UpdateEditFlagScd()
        {
            UpdateEditFlag(2);
        }

        /// <summary>
        /// id 1 is the master counter and id 2 the schedule counter; both live in editflag in the
        /// real-time database.
        /// </summary>
        private static void UpdateEditFlag(int id)
        {
            string sql;
            // 編集フラグを取得
            sql = string.Format(@"SELECT val FROM editflag WHERE id={0}", id);
            using (PeldevexDbCore core = new PeldevexDbCore(PeldevexUtil.peldevex_realtime))
            {
                // Reads the current value and writes that value plus one, so 7 becomes 8.
                int e_flag = int.Parse(core.ExecuteScalar(sql).ToString()) + 1;
                sql = string.Format(@"UPDATE editflag SET val={1} WHERE id={0}", id, e_flag);
                core.ExecSqlQuery(sql);
            }
        }

        public static string GetMacAddr()
        {

            // ローカルエリア接続を優先
                ManagementObjectSearcher mosync = new ManagementObjectSearcher(
                    "root\\CIMV2", "SELECT * FROM Win32_NetworkAdapter");

                string mac_addr = "";
                // The first pass looks for the adapter whose connection is named ローカル エリア接続.
                foreach (ManagementObject mo in mosync.Get())
                {
                    if (mo["NetConnectionID"] != null)
                    {
                        if (mo["NetConnectionID"].ToString() == "ローカル エリア接続")
                        {
                            mac_addr = mo["MACAddress"].ToString();
                            break;
                        }
                    }
                }

                // If no adapter has that name, the first adapter with any connection name is used;
                // if none has one, the empty string is returned.
                if (mac_addr == "")
                {
                    foreach (ManagementObject mo in mosync.Get())
                    {
                        if (mo["NetConnectionID"] != null)
                        {
                            mac_addr = mo["MACAddress"].ToString();
                            break;
                        }
                    }
                }

                return mac_addr;
        }

        
    }


    #region カレンダー用アイテムクラス
    public class CalendarItem
    {
        /// <summary> 対象日付 (例：201305081) </summary>
        public string m_key = null;
        /// <summary> 対象日付内の表示文字列</summary>
        public string m_txt = null;
        /// <summary> セル背景色 </summary>
        public Color m_bg_color = Color.White;
    }
    #endregion

    #region 和暦変換クラス

    public class Gengou
    {
        public string Name;
        public int Year;

        public Gengou(int y, int m)
        {
            // Year and month are combined as yyyyMM, so May 2019 onward counts as 令和. For example,
            // (2019, 4) gives 201904, which is 平成31, while (2019, 5) gives 令和1.
            if (y * 100 + m >= 201905)
            {
                Name = "令和";
                Year = y - 2018;
            }
            else
            {
                Name = "平成";
                Year = y - 1988;
            }
        }
    }
    #endregion

    /// <summary>
    /// カイスケ本体を実行する際の設定情報
    /// </summary>
    [Serializable]
    public class PeldevexConfig
    {
        public DatabaseType DbType { get; set; } // データベースのタイプ
        /// <summary>
        /// For SQLite, LoadPeldevexConfig uses DbParam1 as the database file path and DbParam3 as
        /// the password.
        /// </summary>
        public string DbParam1 { get; set; }
        public string DbParam2 { get; set; }
        public string DbParam3 { get; set; }
        public string DbParam4 { get; set; }
        public string CertKey { get; set; }     // カイスケ本体側で、起動を許可する空マシン検出用のMacAddr設定
        public string PsbPath { get; set; }     // PSBファイルのパス
        public bool HideLogin { get; set; }     // ログイン画面非表示にするかどうか
    }

}
