/*
 * Tests the PSB import and export steps of PsbImpExp by calling its private step methods through
 * reflection. The PSB-side tables are created in the test database under the names and columns the
 * steps read. Each test resets the database, creates those source tables, runs a step through
 * Step, and compares two flattened strings with expected values: the step's report rows (from
 * Info) and the resulting database rows (from Rows). Step commits and then rebuilds the caches, so
 * a later step or query sees what was written. Running a step a second time checks that a repeated
 * run adds nothing new.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Peldevex;
using SynoTec;
using Xunit;

namespace Tests
{
    /// <summary>
    /// PSB import and export behind the .mdb read. The Access file (Jet, not on this machine) is
    /// stood for by tables of the same names and columns in the test database, read through a
    /// second connection; each step writes under its own transaction as PsbImpExec does.
    /// </summary>
    [Collection("db")]
    public class PsbTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts from a reset database.
        /// Tests in the shared "db" collection do not run in parallel with each other.
        /// </summary>
        public PsbTests()
        {
            TestDb.Reset();
        }

        /// <summary>
        /// Runs one private step of PsbImpExp by name for year 2024, month 4, and returns the
        /// report rows the step appended to info. With toPsb false the step reads from psb and
        /// writes to own; true swaps the two for export. Both connections use the same config, so
        /// source and target are the same test database.
        /// </summary>
        static List<string[]> Step(string method, bool toPsb = false)
        {
            var info = new List<string[]>();
            using (var form = new PsbImpExp(2024, 4))
            using (var psb = new PeldevexDbCore(PeldevexUtil.peldevex_config))
            using (var own = new PeldevexDbCore(PeldevexUtil.peldevex_config))
            {
                var m = typeof(PsbImpExp).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance);
                var from = toPsb ? own : psb;
                var to = toPsb ? psb : own;
                // The transaction belongs to the destination connection, so everything the step
                // writes commits or drops together.
                dynamic tran = to.GetTransaction();
                // Steps take either (from, to, info, tran) or (from, to, info, year, month, tran);
                // the parameter count picks the list. For example, a six-parameter step gets 2024
                // and 4 before the transaction.
                var args = m.GetParameters().Length == 4
                    ? new object[] { from, to, info, tran }
                    : new object[] { from, to, info, 2024, 4, tran };
                m.Invoke(form, args);
                // Commit runs inside the using block, before the connections are disposed. If
                // Invoke throws, the exception arrives wrapped in a TargetInvocationException and
                // Commit is skipped.
                tran.Commit();
            }
            // Rebuilt after the commit so that later steps and assertions see the new helpers and
            // clients through the caches.
            TestDb.BuildCaches();
            return info;
        }

        /// <summary>
        /// Reads a query on a fresh connection and flattens it: columns are joined by ',' and rows
        /// by '|'. A DBNull becomes an empty field through ToString, so two rows (a,b) and (c) give
        /// "a,b|c".
        /// </summary>
        static string Rows(string sql)
        {
            var rows = new List<string>();
            using (var db = new PeldevexDbCore(PeldevexUtil.peldevex_config))
            using (var r = db.GetSqlReader(sql))
                while (r.Read())
                    rows.Add(string.Join(",", Enumerable.Range(0, r.FieldCount).Select(i => r.GetValue(i).ToString())));
            return string.Join("|", rows);
        }

        static string Info(List<string[]> info)
        {
            // Flattens the report rows the same way, keeping the order in which the step appended
            // them.
            return string.Join("|", info.Select(n => string.Join(",", n)));
        }

        [Fact]
        public void HelpersAreAddedOnceAndChangedNamesOnlyReported()
        {
            // H01 already exists before the import, so the import has to match it rather than add
            // it.
            TestDb.Exec("INSERT INTO helper(user,name1,name2,kana) VALUES ('H01','山田','太郎','ヤマダ タロウ')");
            TestDb.BuildCaches();
            // H01's name here differs from the stored one. H02 is new: its name is split by a
            // full-width space, and its mail address has blanks around it.
            TestDb.Exec("CREATE TABLE helpermsf (ヘルパーコード VARCHAR(8), ヘルパー名 VARCHAR(32), フリガナ VARCHAR(32), メールアドレス VARCHAR(64), 性別 VARCHAR(1));" +
                "INSERT INTO helpermsf VALUES ('H01','山田 次郎','ヤマダ ジロウ','','1'),('H02','鈴木　花子','スズキ ハナコ',' hana@example.jp ','2')");

            // H01's differing name gives only an INFO row; H02 gives an ADD row.
            Assert.Equal("INFO,名前不一致,HH01|ADD,H02,H鈴木", Info(Step("ImportPsbH")));
            // H01 keeps its stored names. H02's name is split into name1 and name2, and its mail
            // is stored without the blanks.
            Assert.Equal("山田,太郎|鈴木,花子,hana@example.jp,2", Rows("SELECT name1,name2 FROM helper WHERE user='H01'") + "|" +
                Rows("SELECT name1,name2,mail,gender FROM helper WHERE user='H02'"));

            // On the second run H02 already exists, so only H01's name difference is reported
            // again.
            Assert.Equal("INFO,名前不一致,HH01", Info(Step("ImportPsbH")));
        }

        [Fact]
        public void CareUsersGetTheirCertificationPeriodAsKgGrant()
        {
            // The certification period is given in era form. H260401 and H270331 are expected to
            // come out as 20140401 and 20150331.
            TestDb.Exec("CREATE TABLE riyousyamsf (利用者コード VARCHAR(8), 利用者名 VARCHAR(32), フリガナ VARCHAR(32), 性別 VARCHAR(1), 認定有効期間開始 VARCHAR(7), 認定有効期間終了 VARCHAR(7));" +
                "INSERT INTO riyousyamsf VALUES ('101','佐藤 一郎','サトウ イチロウ','1','H260401','H270331')");

            // One run adds both the user and a care-insurance grant covering the period.
            Assert.Equal("ADD,101,RK佐藤|ADD,101,介護保険", Info(Step("ImportPsbRK")));
            // The name is split at the half-width space. The grant is a riyousub row linked by
            // riy, with srv KG.
            Assert.Equal("101,佐藤,一郎,KG,20140401,20150331", Rows("SELECT r.psbcd,r.name1,r.name2,s.srv,s.stymd,s.edymd FROM riyou r JOIN riyousub s ON s.riy=r.id"));

            // Same period again: nothing; a new period rewrites the grant, no second user.
            Assert.Empty(Step("ImportPsbRK"));
            // Only the end of the period changes. H280331 should become 20160331, and the join
            // should still return one row.
            TestDb.Exec("UPDATE riyousyamsf SET 認定有効期間終了='H280331'");
            Assert.Equal("UP,101,介護保険", Info(Step("ImportPsbRK")));
            Assert.Equal("101,20140401,20160331", Rows("SELECT r.psbcd,s.stymd,s.edymd FROM riyou r JOIN riyousub s ON s.riy=r.id"));
        }

        [Fact]
        public void CarePlansOfTheMonthBecomeKgSchedulesWithTheirHelpers()
        {
            // Client 5 (psbcd 101) and helpers 7 and 8 exist beforehand, so the plan codes can be
            // mapped to their ids.
            TestDb.Exec("INSERT INTO riyou(id,psbcd,name1) VALUES (5,101,'佐藤');" +
                "INSERT INTO helper(id,user,name1) VALUES (7,'H01','山田'),(8,'H02','鈴木')");
            TestDb.BuildCaches();
            // Three plans: an April plan with two helpers, an April plan whose start equals its
            // end, and a May plan.
            TestDb.Exec("CREATE TABLE keikakudat (利用者コード VARCHAR(8), 内部コード VARCHAR(8), サービスコード VARCHAR(8), 利用日 VARCHAR(8), ヘルパーコード1 VARCHAR(8), ヘルパーコード2 VARCHAR(8), 計画開始時間 SMALLINT, 計画終了時間 SMALLINT);" +
                "CREATE TABLE servicemsf_new (サービスコード VARCHAR(8), 統合サービス名称略称 VARCHAR(64));" +
                "INSERT INTO servicemsf_new VALUES ('111111','身体介護１・生活援助');" +
                "INSERT INTO keikakudat VALUES ('101','1100001','111111','20240405','H01','H02',900,1000)," +
                "('101','1100000','111111','20240406','H01','',1300,1300),('101','1100000','111111','20240501','H01','',900,1000)");

            // Four report rows come back, yet scd ends up holding only the April 5 plan. The
            // zero-length plan and the May plan leave no schedule.
            Assert.Equal(4, Step("ImportPsbSkdK").Count);
            // A servicek row is created for the code, with ninzu 2 and a short text derived from
            // the long service name.
            Assert.Equal("111111,2,身1/生援,身体介護１・生活援助", Rows("SELECT code,ninzu,txtS,txtL FROM servicek"));
            // The planned times are stored both as ksthm/kedhm and as sthm/edhm.
            Assert.Equal("20240405,5,KG,111111,900,1000,900,1000", Rows("SELECT ymd,riy,srv,ksvcd,ksthm,kedhm,sthm,edhm FROM scd"));
            // Both helpers of the two-helper plan get a scdsub row with seiq 1.
            Assert.Equal("7,1|8,1", Rows("SELECT hlp,seiq FROM scdsub ORDER BY hlp"));

            // A second run of the same month adds nothing.
            Assert.Empty(Step("ImportPsbSkdK"));
            // Still two scdsub rows, so no helper rows were duplicated.
            Assert.Equal("2", Rows("SELECT COUNT(*) FROM scdsub"));
        }

        [Fact]
        public void SupportPlansAndNonPsbVisitsBecomeSchedules()
        {
            TestDb.Exec("INSERT INTO riyou(id,psbcd,name1) VALUES (5,101,'佐藤');INSERT INTO helper(id,user,name1) VALUES (7,'H01','山田')");
            // Support plans carry a payment service code, a single helper and travel minutes.
            // Client 999 is unknown, and non_psb_scd holds a visit that is not in the plans.
            TestDb.Exec("CREATE TABLE keikakudat (利用者コード VARCHAR(8), 支給サービス VARCHAR(8), ヘルパーコード VARCHAR(8), 利用日 VARCHAR(8), 計画開始時間 SMALLINT, 計画終了時間 SMALLINT, 計画移動時間 SMALLINT);" +
                "CREATE TABLE non_psb_scd (riyousya VARCHAR(8), helper VARCHAR(8), day VARCHAR(8), st SMALLINT, ed SMALLINT, inf VARCHAR(64));" +
                "INSERT INTO keikakudat VALUES ('101','01','H01','20240410',900,1000,30),('999','01','H01','20240410',900,1000,0);" +
                "INSERT INTO non_psb_scd VALUES ('101','H01','20240411',1400,1500,'通院')");

            var info = Step("ImportPsbSkd");
            // The unknown client is reported as skipped, and the run goes on.
            Assert.Contains("ERR,スキップ,R999", Info(info));
            // The plan keeps service 01, travel 30 and seiq 1. The non-PSB visit becomes service
            // OT, with its memo taken from inf, travel 0 and seiq 0.
            Assert.Equal("20240410,01,900,1000,30,,7,1|20240411,OT,1400,1500,0,通院,7,0",
                Rows("SELECT s.ymd,s.srv,s.sthm,s.edhm,s.mvhm,s.memo1,b.hlp,b.seiq FROM scd s JOIN scdsub b ON b.scd=s.id ORDER BY s.ymd"));
        }

        [Fact]
        public void ExportWritesPsbPlansOfTheMonthWithTheBilledHelper()
        {
            // Only schedule 1 qualifies: it is in April, service 01 is flagged psb, and client 5
            // has a PSB code. Schedule 2 uses non-PSB service KG, schedule 3's client has psbcd
            // -1, and schedule 4 is in May.
            TestDb.Exec("INSERT INTO service(code,psb) VALUES ('01',1),('KG',0);" +
                "INSERT INTO riyou(id,psbcd,name1) VALUES (5,101,'佐藤'),(6,-1,'外部');INSERT INTO helper(id,user,name1) VALUES (7,'H01','山田'),(8,'H02','鈴木');" +
                "INSERT INTO scd(id,ymd,riy,srv,sthm,edhm,mvhm) VALUES (1,20240410,5,'01',900,1000,30),(2,20240410,5,'KG',1100,1200,0),(3,20240410,6,'01',900,1000,0),(4,20240510,5,'01',900,1000,0);" +
                "INSERT INTO scdsub(scd,hlp,seiq) VALUES (1,7,1),(1,8,0)");
            TestDb.BuildCaches();
            TestDb.Exec("CREATE TABLE keikakudat (利用者コード VARCHAR(8), 支給サービス VARCHAR(8), ヘルパーコード VARCHAR(8), 利用日 VARCHAR(8), 計画開始時間 SMALLINT, 計画終了時間 SMALLINT, 計画移動時間 SMALLINT)");

            // Export direction: read from own, write to psb. Of visit 1's helpers, only helper 7
            // has seiq 1, so only H01 is reported.
            Assert.Equal("ADD,20240410 0900-1000 01,R101 HH01", Info(Step("ExportPsbSkdEx", true)));
            // One keikakudat row, with the travel minutes carried over.
            Assert.Equal("101,01,H01,20240410,900,1000,30", Rows("SELECT * FROM keikakudat"));
        }
    }
}
