using System.Linq;
using System.Windows.Forms;
using Peldevex;
using SynoTec;
using SynoTec.Domain;
using SynoTec.Util;
using SynoTec.View;
using Xunit;
using static Tests.UserInput;

namespace Tests
{
    /// <summary>
    /// The helper screens' dialogs (ScdHelper2, ScdHelperDay) run as the user drives them: shown,
    /// filled in through their bound controls, confirmed with their own buttons.
    /// </summary>
    [Collection("db")]
    public class HelperScheduleTests
    {
        const int Ym = 202703, Day = 20270303;

        public HelperScheduleTests()
        {
            TestDb.Reset();
            TestDb.Exec("INSERT INTO riyou (id,name1,kana,psbcd) VALUES (5,'山田','ﾔﾏﾀﾞ',1001);" +
                "INSERT INTO riyou (id,name1,seqcd,psbcd,nouse) VALUES (900,'休み','1',-1,0);" +
                "INSERT INTO service (code,txtS,txtL) VALUES ('11','身体','身体介護');" +
                "INSERT INTO riyousub (riy,srv,stymd,edymd) VALUES (5,'11',20270101,20271231);" +
                "INSERT INTO helper (id,name1,kana,level) VALUES (2,'佐藤','ｻﾄｳ',32),(3,'鈴木','ｽｽﾞｷ',32);");
            TestDb.BuildCaches();
            LoginHelper.Set(PeldevexCache.GetHelperByID(1));
        }

        [Fact]
        public void TimeOffEnteredSharedSplitAndDeletedThroughItsForms()
        {
            // ScSelectOth → SpScdRegs: OK stays off until the times are valid; the first two listed
            // helpers are added and the entry saved
            using (var f = new SpScdRegs(Day))
            {
                f.Show();
                var ok = Find<Button>(f, "btnOK");
                Assert.False(ok.Enabled);
                Type(f, "StHm", "1300");
                Type(f, "EdHm", "1700");
                Assert.True(ok.Enabled);
                Find<Button>(f, "btnAdd").PerformClick();
                Find<Button>(f, "btnAdd").PerformClick();
                ok.PerformClick();
                Assert.Equal(FormResult.DataMod, f.EndCode);
            }
            var off = RiyouEventProvider.GetMthRiyouEventsByH(Ym, 2).Single();
            Assert.Equal(new[] { 900, 1300, 1700 }, new[] { off.riy, off.sthm, off.edhm });
            Assert.Equal(off.id, RiyouEventProvider.GetMthRiyouEventsByH(Ym, 3).Single().id);

            // ScSelectHlp → SpScdReg for helper 3: a new end time moves helper 3 to an entry of its own
            using (var f = new SpScdReg(Day, 3, off.id))
            {
                f.Show();
                Assert.Equal("1300", Find<TextBox>(f, "StHm").Text);
                Type(f, "EdHm", "1500");
                Find<Button>(f, "button1").PerformClick();
                Assert.Equal(FormResult.DataMod, f.EndCode);
            }
            Assert.Equal(1700, RiyouEventProvider.GetDayRiyouEventsByH(Day, 2).Single().edhm);
            var own = RiyouEventProvider.GetDayRiyouEventsByH(Day, 3).Single();
            Assert.NotEqual(off.id, own.id);
            Assert.Equal(1500, own.edhm);

            // 削除: the entry stays for the others and goes with its last helper
            foreach (var del in new[] { new SpScdReg(Day, 3, own.id), new SpScdReg(Day, 2, off.id) })
                using (del)
                {
                    del.Show();
                    Find<Button>(del, "button2").PerformClick();
                    Assert.Equal(FormResult.DataDel, del.EndCode);
                }
            Assert.Equal(0L, TestDb.Scalar("SELECT (SELECT COUNT(*) FROM scd) + (SELECT COUNT(*) FROM scdsub)"));

            // ScSelectHlp → SpScdReg, a new entry for helper 3
            using (var f = new SpScdReg(20270305, 3))
            {
                f.Show();
                Type(f, "StHm", "0900");
                Type(f, "EdHm", "1000");
                Find<Button>(f, "button1").PerformClick();
                Assert.Equal(FormResult.DataMod, f.EndCode);
            }
            Assert.Equal(900, RiyouEventProvider.GetMthRiyouEventsByH(Ym, 3).Single().riy);
        }
    }
}
