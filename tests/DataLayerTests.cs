/*
 * Checks the data layer against a test database that each test resets first. One test round-trips
 * a settings object through DbSerializer: it reads null before anything is saved, saves twice
 * without adding rows, and refuses an oversized value while keeping what was stored. The other
 * inserts raw rows, rebuilds the caches, and reads them back through PeldevexCache lookups.
 */
using System;
using System.Linq;
using SynoTec;
using SynoTec.Domain;
using SynoTec.Model.Schedule;
using SynoTec.Model.User;
using SynoTec.Util;
using Xunit;

namespace Tests
{
    /// <summary>
    /// xUnit does not run tests in the same collection in parallel, so tests sharing the database
    /// do not interleave.
    /// </summary>
    [Collection("db")]
    public class DataLayerTests
    {
        public DataLayerTests()
        {
            TestDb.Reset();
        }

        [Fact]
        public void MissingSettingsTableReadsAsNullThenSavedValuesComeBack()
        {
            var dbs = new DbSerializer(typeof(PeldevexSetting));
            Assert.Null(dbs.Deserialize());

            var s = new PeldevexSetting { HelperViewType = HlpViewType.Nickname, SystemFontSize = 10.5f, EnableLog = true, PsbJigNo = 7 };
            dbs.Serialize(s);
            // Saving twice must not duplicate rows; the count check below expects exactly one row
            // per property.
            dbs.Serialize(s);

            var back = (PeldevexSetting)dbs.Deserialize();
            Assert.Equal(HlpViewType.Nickname, back.HelperViewType);
            Assert.Equal(10.5f, back.SystemFontSize);
            Assert.True(back.EnableLog);
            Assert.Equal(7, back.PsbJigNo);
            Assert.Equal(typeof(PeldevexSetting).GetProperties().Length, Convert.ToInt32(TestDb.Scalar("SELECT COUNT(*) FROM PeldevexSetting")));

            // a value longer than the data column is refused, and the stored values stay
            s.SystemFontName = new string('x', 300);
            Assert.ThrowsAny<Exception>(() => dbs.Serialize(s));
            Assert.Equal(7, ((PeldevexSetting)dbs.Deserialize()).PsbJigNo);
        }

        [Fact]
        public void CachesAreBuiltFromTableRows()
        {
            TestDb.Exec("INSERT INTO helper (id,name1,user,level) VALUES (2,'佐藤','h2',64);" +
                "INSERT INTO riyou (id,name1,psbcd) VALUES (5,'山田',1001);" +
                "INSERT INTO service (code,txtS,red,green,blue) VALUES ('11','身体',200,100,50),('12','家事',0,0,0);" +
                "INSERT INTO servicek (code,ninzu,txtS) VALUES (1111,2,'身体1');" +
                "INSERT INTO riyousub (riy,srv,stymd,edymd,sikyu) VALUES (5,'12',20260101,20261231,30),(5,'11',20250101,20251231,10);");
            // Caches are built only after the inserts, so they hold these rows.
            TestDb.BuildCaches();

            Assert.Equal("佐藤", PeldevexCache.GetHelperByCode("h2").name1);
            // Helper 1 is not inserted here, so it comes from the state TestDb.Reset leaves.
            Assert.Equal("admin", PeldevexCache.GetHelperByID(1).user);
            Assert.Equal(5, PeldevexCache.GetRiyouByCode(1001).id);
            Assert.True(PeldevexCache.GetRiyouByID(5).syukflag);
            Assert.Equal(200, PeldevexCache.GetService("11").red);
            Assert.Equal(3, PeldevexCache.GetSrvNum());
            Assert.Equal(2, PeldevexCache.GetServiceK(1111).ninzu);
            // Only the '12' row's range, 20260101–20261231, covers 20260301; the '11' row ended in
            // 2025.
            Assert.Equal(new[] { "12" }, PeldevexCache.GetRiyouServicesByYmd(5, 20260301).Select(n => n.srv));
        }
    }
}
