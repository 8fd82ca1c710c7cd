using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SoldaLix.Util;
using SoldaLix.ViewModel;
using SynoTec.Util;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The data each SoldaLix Excel job reads before it hands it to Excel, from rows inserted here.
    /// August 2026 starts on a Saturday and spans six calendar weeks.
    /// </summary>
    [Collection("db")]
    public class SoldaLixDataTests
    {
        public SoldaLixDataTests()
        {
            TestDb.Reset();
            TestDb.Exec(
                "INSERT INTO helper (id,name1,kana,level) VALUES (2,'佐藤','サトウ',32),(3,'田中','タナカ',64);" +
                "INSERT INTO riyou (id,name1,kana,psbcd) VALUES (10,'山田','ヤマダ',1001),(11,'鈴木','スズキ',1002),(12,'×','',-1);" +
                "INSERT INTO service (code,txtS,txtL) VALUES ('11','身体','身体介護'),('12','家事','家事援助');" +
                "INSERT INTO scd (id,ymd,riy,srv,sthm,edhm,memo1) VALUES " +
                "(1,20260803,10,'11',900,1000,'入浴'),(2,20260803,10,'12',1400,1500,''),(3,20260803,11,'11',1000,1100,''),"+
                "(4,20260805,11,'11',900,930,''),(5,20260803,12,'OT',0,2400,''),(6,20260830,10,'11',900,1000,''),(7,20260901,10,'11',900,1000,'');" +
                "INSERT INTO scdsub (scd,hlp,seiq) VALUES (1,2,1),(1,3,0),(2,2,1),(3,3,1),(6,2,1),(7,2,1);");
            TestDb.BuildCaches();
        }

        [Fact]
        public void DailyListGroupsVisitsByDayAndClientWithTheirHelpers()
        {
            // 朝の点検表 and the day list of its window: one entry per client and day, kana order
            // within a day, special clients (psbcd -1) and other months left out.
            var list = SkdUtil.GetRiyouDailyList(2026, 8, false);

            Assert.Equal(new[] { "20260803:11:1", "20260803:10:2", "20260805:11:1", "20260830:10:1" },
                list.Select(d => d.ymd + ":" + d.user.id + ":" + d.items.Count));
            var yamada = list[1];
            Assert.Equal(new[] { 900, 1400 }, yamada.items.Select(n => n.sthm));
            Assert.Equal(new[] { 2, 3 }, yamada.items[0].users.Keys.Select(u => u.id).OrderBy(n => n));
            Assert.Empty(list[2].items[0].users);
        }

        [Fact]
        public void HelperMonthListsHoldEachHelpersVisitsWithTheClient()
        {
            // 派遣確定通知 and 給料の計算: the helpers with visits, then one month per helper.
            var helpers = SkdUtil.GetHelperEnScheduled(2026, 8);
            Assert.Equal(new[] { "2:3", "3:2" }, helpers.Select(h => h.user.id + ":" + h.count));

            var months = SkdUtil.GetMonthlyList(SkdUtil.GetHelperSchedule(2026, 8, 2), SkdUtil.ModeFlag.Helper);
            var month = Assert.Single(months);
            Assert.Equal(2, month.user.id);
            var days = month.items.Where(c => c.day > 0 && c.schedules.Count > 0).ToList();
            Assert.Equal(new[] { 3, 30 }, days.Select(c => c.day));
            Assert.Equal(new[] { 900, 1400 }, days[0].schedules.Select(s => s.sthm));
            // The fill code reads the client as the first user of each visit.
            Assert.Equal(10, days[0].schedules[0].users.First().Key.id);
        }

        [Fact]
        public void WeeklyListSplitsEachClientIntoWeeksWithRowsPerService()
        {
            // 週間カレンダー: clients by id, special clients left out; a week's rows add up each
            // service's most visits on one day, services ordered by their earliest start.
            var weekly = ScheduleUtil.GetWeeklyList(2026, 8, false);

            Assert.Equal(new[] { 10, 11 }, weekly.Select(w => w.user.id));
            var yamada = weekly[0];
            Assert.Equal(6, yamada.items.Length);
            Assert.Equal(7, yamada.items[0].items.Length);
            Assert.Equal(new[] { 0, 0, 0, 0, 0, 0, 1 }, yamada.items[0].items.Select(c => c.day));
            Assert.Equal(new[] { 2, 3, 4, 5, 6, 7, 8 }, yamada.items[1].items.Select(c => c.day));
            Assert.Equal(2, yamada.items[1].row);
            Assert.Equal(new[] { "11", "12" }, yamada.items[1].sn.Select(s => s.svc.code));
            // One visit with two helpers stays one schedule.
            Assert.Equal(2, yamada.items[1].items[1].schedules[0].users.Count);
            Assert.Equal(0, yamada.items[0].row);
            Assert.Equal(1, yamada.items[5].row);
        }

        [Fact]
        public void WeeklyListFoldsTheSixthWeekIntoTheFirst()
        {
            var yamada = ScheduleUtil.GetWeeklyList(2026, 8, true)[0];

            Assert.Equal(5, yamada.items.Length);
            Assert.Equal(new[] { 30, 31, 0, 0, 0, 0, 1 }, yamada.items[0].items.Select(c => c.day));
            Assert.Equal(1, yamada.items[0].row);
        }

        [Fact]
        public void PrintSelectionNotesEachHelperWithItsLevel()
        {
            var vm = new SelectionViewModel(2026, 8) { SelectedViewType = SoldaLix.Common.ViewType.Helper };
            Assert.Equal(new[] { "一般", "リーダー" }, vm.TargetPrintCollection.Select(n => n.Column3));
        }
    }

    public class SoldaLixFileTests
    {
        [Fact]
        public void OutputFileNameGetsTheNextFreeNumber()
        {
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                var name = Path.Combine(dir, "8月の朝の点検表　8月3日");
                Assert.Equal(name + ".xls", ExtensionUtil.GetXlsName(name));
                File.WriteAllText(name + ".xls", "");
                Assert.Equal(name + " (2).xls", ExtensionUtil.GetXlsName(name));
                File.WriteAllText(name + " (2).xls", "");
                Assert.Equal(name + " (3).xls", ExtensionUtil.GetXlsName(name));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void SheetNameAvoidsTakenNamesAndRecordsItsChoice()
        {
            var names = new Dictionary<string, int> { { "雛形", 1 }, { "月曜日", 1 } };

            Assert.Equal("月曜日 (2)", names.GetExcelSheetName("月曜日"));
            Assert.Equal("月曜日 (3)", names.GetExcelSheetName("月曜日"));
            Assert.Equal("火曜日", names.GetExcelSheetName("火曜日"));
            Assert.Equal("火曜日 (2)", names.GetExcelSheetName("火曜日"));
            Assert.Equal(6, names.Count);
        }
    }
}
