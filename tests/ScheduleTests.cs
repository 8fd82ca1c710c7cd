/*
 * Exercises the schedule logic behind the client and helper screens through the library calls
 * those screens make. Covered areas: saving and editing visits, the history log, month deletion,
 * free memos, copy and paste with booking checks, template sheets and month copy, the unassigned
 * list, calendar cell counts and the helper day list. The constructor resets the database, seeds
 * clients, staff entries, service 11 with its validity periods and two helpers, rebuilds the
 * caches, logs in helper 1 and turns logging on. Visit and Template save service 11 entries; tests
 * read them back through the providers and raw SQL counts. Some tests change flags on the shared
 * peldevex_config2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SynoTec;
using SynoTec.Domain;
using SynoTec.Model;
using SynoTec.Model.Schedule;
using SynoTec.Services;
using SynoTec.Util;
using SynoTec.View;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The schedule jobs of the client and helper screens, through the library code they call.
    /// Client 5 has service 11 from 2027-01-01 to 2027-03-15; 900 is a staff "other" entry (time off);
    /// helpers 2 and 3 are ordinary staff. Dates lie in 2027 so that they are in the future.
    /// </summary>
    [Collection("db")]
    public class ScheduleTests
    {
        /// <summary>
        /// Ym is the month key (yyyymm) and Day is the 3rd of that month (yyyymmdd).
        /// </summary>
        const int Ym = 202703, Day = 20270303;

        public ScheduleTests()
        {
            TestDb.Reset();
            // Ids 900 to 902 have psbcd -1 and are used as staff entries; 902 is marked nouse.
            // Client 5's grant ends on the 15th with onemax 90, which drives the expired and
            // overlong cases. Client 6's grant covers the whole year.
            TestDb.Exec("INSERT INTO riyou (id,name1,kana,psbcd) VALUES (5,'山田','ﾔﾏﾀﾞ',1001),(6,'川口','ｶﾜｸﾞﾁ',1002);" +
                "INSERT INTO riyou (id,name1,seqcd,psbcd,nouse) VALUES (900,'休み','1',-1,0),(901,'会議','2',-1,0),(902,'旧','3',-1,1);" +
                "INSERT INTO service (code,txtS,txtL) VALUES ('11','身体','身体介護');" +
                "INSERT INTO riyousub (riy,srv,stymd,edymd,onemax) VALUES (5,'11',20270101,20270315,90),(6,'11',20270101,20271231,0);" +
                "INSERT INTO helper (id,name1,kana,level) VALUES (2,'佐藤','ｻﾄｳ',32),(3,'鈴木','ｽｽﾞｷ',32);");
            TestDb.BuildCaches();
            // One test later logs in as helper 2, which changes whether a copy to the unassigned
            // list keeps its helpers.
            LoginHelper.Set(PeldevexCache.GetHelperByID(1));
            PeldevexUtil.peldevex_config2.EnableLog = true;
        }

        /// <summary>
        /// Creates and saves a service 11 visit for client riy on ymd, adding each given helper
        /// with seiq 1. Save fills in the id the tests read.
        /// </summary>
        static RiyouEventEx Visit(int ymd, int riy, int st, int ed, params int[] hlps)
        {
            var ev = RiyouEventEx.CreateRiyouEvent(ymd, riy);
            ev.RiyouEvent.srv = "11";
            ev.RiyouEvent.sthm = st;
            ev.RiyouEvent.edhm = ed;
            foreach (var h in hlps) ev.AttendHelpers.Add(new AttendHelper { hlp = h, seiq = 1 });
            ev.Save();
            return ev;
        }

        /// <summary>
        /// The same for an entry on a template sheet, where cell is week * 7 + weekday.
        /// </summary>
        static TemplateScdEx Template(byte sheet, byte cell, int riy, int st, int ed, params int[] hlps)
        {
            var t = new TemplateScdEx(sheet, cell, riy);
            t.TemplateScd.srv = "11";
            t.TemplateScd.sthm = st;
            t.TemplateScd.edhm = ed;
            foreach (var h in hlps) t.TemplateScdSubs.Add(new TemplateScdSub { hlp = h, seiq = 1 });
            t.Save();
            return t;
        }

        static int Count(string sql) { return Convert.ToInt32(TestDb.Scalar(sql)); }

        [Fact]
        public void VisitIsAddedGivenHelpersTimedAndDeletedWithItsScdsubRows()
        {
            // Saving with helper 2 adds a scdupdate row for that helper and day and sets editflag
            // 2 to 1.
            var id = Visit(Day, 5, 900, 1000, 2).RiyouEvent.id;
            Assert.Equal(1, Count("SELECT COUNT(*) FROM scdupdate WHERE hlp=2 AND ymd=" + Day));
            Assert.Equal(1, Count("SELECT val FROM editflag WHERE id=2"));

            // ScInputRiyA: edit the visit
            var edit = new RiyouEventEx(id);
            edit.RiyouEvent.edhm = 1030;
            // Helper 2 has no clash with the longer time, so nothing is dropped and the call
            // returns false.
            Assert.False(edit.ValidateAttendHelpers());
            edit.Save();

            // ScInputDok: keep helper 2 as main, add helper 3
            var dok = new RiyouEventEx(id);
            // The list without helper 2, plus helper 3, is passed with 2 as the main helper; the
            // visit ends up with helpers 2 and 3.
            var dkhlps = dok.GetAttendHelpersWithout(2).ToList();
            dkhlps.Add(new AttendHelper { hlp = 3 });
            dok.SaveNewAttendHelpers(dkhlps.ToArray(), 2);

            // ScInputHlp: in/out times of helper 3
            var ahx = new RiyouEventEx(id).GetAttendHelperEx(3);
            // hhmm strings: BindResult turns "0905" and "1025" into 905 and 1025 on the
            // AttendHelper, and Save stores them.
            var vm = new ScInputHlpData(ahx.AttendHelper) { InHm = "0905", OutHm = "1025" };
            vm.BindResult();
            ahx.Save();

            var read = RiyouEventProvider.GetMthRiyouEventsByR(Ym, 5).Single();
            Assert.Equal(1030, read.edhm);
            Assert.Equal(new[] { 2, 3 }, read.attend.Select(a => a.hlp).OrderBy(h => h));
            Assert.Equal(905, Count("SELECT inhm FROM scdsub WHERE hlp=3 AND scd=" + id));
            Assert.Equal(1025, Count("SELECT outhm FROM scdsub WHERE hlp=3 AND scd=" + id));

            // Deleting the visit also removes its scdsub rows.
            new RiyouEventEx(id).Delete();
            Assert.Empty(RiyouEventProvider.GetMthRiyouEventsByR(Ym, 5));
            Assert.Equal(0, Count("SELECT COUNT(*) FROM scdsub WHERE scd=" + id));
        }

        [Fact]
        public void EachScheduleChangeIsLoggedAndShownInTheHistory()
        {
            // The four changes that follow (add, helper change, time change, delete) each log one
            // entry for the visit id.
            var ev = Visit(Day, 5, 900, 1000);
            var id = ev.RiyouEvent.id;
            var edit = new RiyouEventEx(id);
            edit.AttendHelpers.Add(new AttendHelper { hlp = 2 });
            edit.Save();
            edit.RiyouEvent.sthm = 930;
            edit.Save();
            edit.Delete();

            var logs = HistoryLogSvc.GetLogBySkd(id).OrderBy(l => l.id).ToArray();
            Assert.Equal(new[] { (int)HistoryLogType.SkdAdd, (int)HistoryLogType.SkdHlpChg, (int)HistoryLogType.SkdChange, (int)HistoryLogType.SkdRemove },
                logs.Select(l => l.evntype));
            // The helper-change memo names the added helper; the change memo gives the new start
            // time.
            Assert.Equal("IN:佐藤", logs[1].memo);
            Assert.Equal("始:930", logs[2].memo);
            // true selects the client-side day history.
            Assert.Equal(4, HistoryLogSvc.GetLogByDay(Day, true).Length);
            Assert.Equal(new[] { "追加", "ﾍﾙﾊﾟ変更", "変更", "削除" }, logs.Select(l => HistoryLogSvc.GetString(l)[1]));
            Assert.Equal(4, HistoryLogSvc.GetLog().Length);

            // Staff time off is left out of the client-side day history
            var off = RiyouEventEx.CreateHelperEvent(Day);
            off.RiyouEvent.riy = 900;
            off.RiyouEvent.sthm = 1300;
            off.RiyouEvent.edhm = 1400;
            off.AttendHelpers.Add(new AttendHelper { hlp = 3 });
            off.Save();
            off.Delete();
            Assert.Equal(4, HistoryLogSvc.GetLogByDay(Day, true).Length);
            Assert.Equal(6, HistoryLogSvc.GetLogByDay(Day, false).Length);
        }

        [Fact]
        public void DeletingAMonthRemovesOnlyThatClientsMonthAndItsScdsubRows()
        {
            // Client 5 has two March visits and one in April; client 6 has a March visit.
            var a = Visit(Day, 5, 900, 1000, 2).RiyouEvent.id;
            Visit(20270331, 5, 900, 1000, 3);
            var next = Visit(20270401, 5, 900, 1000, 2).RiyouEvent.id;
            var other = Visit(Day, 6, 1100, 1200, 2).RiyouEvent.id;

            // Arguments are year, month and client.
            VariousService.DeleteAllSkd(2027, 3, 5);

            Assert.Empty(RiyouEventProvider.GetMthRiyouEventsByR(Ym, 5));
            // Only the scdsub rows of the April visit and client 6's visit remain.
            Assert.Equal(0, Count("SELECT COUNT(*) FROM scdsub WHERE scd NOT IN (" + next + "," + other + ")"));
            Assert.Single(RiyouEventProvider.GetMthRiyouEventsByR(202704, 5));
            Assert.Single(RiyouEventProvider.GetMthRiyouEventsByR(Ym, 6));
            Assert.Equal(0, Count("SELECT COUNT(*) FROM scd WHERE id=" + a));
        }

        [Fact]
        public void FreeMemoIsStoredChangedAndClearedPerCell()
        {
            // ScdRiyou2 keys a memo by yyyymm * 100 + calendar cell
            int ymc = Ym * 100 + 10;
            // A key with no memo yet yields an empty string, not null.
            var memo = new FreeMemoEx('r', 5, ymc, 3);
            Assert.Equal("", memo.FreeMemo.memo);
            // The quotes check that the text round-trips through the save.
            memo.FreeMemo.memo = "家族'来訪'";
            memo.Save();

            var again = new FreeMemoEx('r', 5, ymc, 3);
            Assert.Equal("家族'来訪'", again.FreeMemo.memo);
            again.FreeMemo.memo = "通院";
            again.Save();
            Assert.Equal("通院", RiyouEventProvider.GetFreeMemos('r', 5, Ym).Single().memo);
            // 'h' memos are kept apart from 'r' memos with the same id.
            Assert.Empty(RiyouEventProvider.GetFreeMemos('h', 5, Ym));

            again = new FreeMemoEx('r', 5, ymc, 3);
            // Once saved empty, the memo no longer appears in the month's list.
            again.FreeMemo.memo = "";
            again.Save();
            Assert.Empty(RiyouEventProvider.GetFreeMemos('r', 5, Ym));
        }

        [Fact]
        public void VisitPastedIntoTheNextMonthKeepsItsHelpersUnlessBooked()
        {
            // ScdRiyou2: copy on one day, paste on another (ScdRiyClip.hlp is the first helper)
            var src = new RiyouEventEx(Visit(20270226, 5, 900, 1000, 2, 3).RiyouEvent.id);
            Visit(Day, 6, 930, 1030, 3);

            // Helper 3 clashes, so it is dropped: RemovedHelper is returned and HlpResetNames
            // names it. The copy keeps 9:00 and helper 2.
            Assert.Equal(CopyState.RemovedHelper, src.CopyToR(Day, 2));
            Assert.Equal("鈴木", src.HlpResetNames);
            var copy = RiyouEventProvider.GetMthRiyouEventsByR(Ym, 5).Single();
            Assert.Equal(900, copy.sthm);
            Assert.Equal(2, copy.attend.Single().hlp);
        }

        [Fact]
        public void CopyIsRefusedForAnExpiredServiceOrAClientAlreadyBooked()
        {
            var src = new RiyouEventEx(Visit(20270226, 5, 900, 1000, 2).RiyouEvent.id);

            // The 16th is past client 5's service end, so the copy is refused in both directions.
            Assert.Equal(CopyState.ExpiredService, src.CopyToR(20270316, 2));
            Assert.Equal(CopyState.ExpiredService, src.CopyToH(20270316, 3));

            // Client 5 is already booked 9:30-11:00 on Day. With EnableRiyBk set this clash
            // refuses the copy; once it is cleared, the copy goes ahead and the client has two
            // visits that day.
            Visit(Day, 5, 930, 1100);
            PeldevexUtil.peldevex_config2.EnableRiyBk = true;
            Assert.Equal(CopyState.DoubleBooking, src.CopyToR(Day, 2));
            PeldevexUtil.peldevex_config2.EnableRiyBk = false;
            Assert.Equal(CopyState.OK, src.CopyToR(Day, 2));
            Assert.Equal(2, RiyouEventProvider.GetDayRiyouEventsByR(Day, 5).Length);
        }

        [Fact]
        public void MonthIsCopiedFromTheTemplateSheetSkippingExpiredAndOverlongDays()
        {
            // MthTemplate: a sheet is a month grid of weeks (cell = week * 7 + weekday). Wednesday
            // 9:00-10:00 with helper 2 in weeks 1 to 3, Friday of week 1 9:00-11:00 (over the 90 minute limit)
            foreach (byte cell in new byte[] { 3, 10, 17 })
                Template(0, cell, 5, 900, 1000, 2);
            // A Friday entry of 120 minutes, over client 5's onemax of 90.
            Template(0, 5, 5, 900, 1100);
            // Four entries for client 5, three of them carrying helper 2.
            Assert.Equal(4, TemplateScdProvider.GetMthTplScdByR(0, 5).Length);
            Assert.Equal(3, TemplateScdProvider.GetMthTplScdByH(0, 2).Length);

            // MthCopyMenu: the check alone writes nothing; then sheet 1 is copied into March 2027 (the 1st is
            // a Monday; the service ends on the 15th), and a month that has schedules is skipped
            Assert.Equal(2, Peldevex.MthCopyMenu.CopyMonth(0, 2027, 3, false, new[] { 5 }, true).Length);
            Assert.Empty(RiyouEventProvider.GetMthRiyouEventsByR(Ym, 5));
            var report = Peldevex.MthCopyMenu.CopyMonth(0, 2027, 3, false, new[] { 5 }, false);

            var evs = RiyouEventProvider.GetMthRiyouEventsByR(Ym, 5);
            // The month starts on a Monday, so cell 3 falls on the 3rd and cell 10 on the 10th.
            // Cell 5 is over the time limit and cell 17 is past the 15th.
            Assert.Equal(new[] { 20270303, 20270310 }, evs.Select(e => e.ymd));
            Assert.All(evs, e => Assert.Equal(2, e.attend.Single().hlp));
            // Each skipped entry gives one row marked E.
            Assert.Equal(new[] { "E", "E" }, report.Select(r => r.Text));
            Assert.Contains("20270305 身体 最大時間超え", report[0].SubItems[2].Text);
            Assert.Contains("20270317 身体 期限切れ", report[1].SubItems[2].Text);
            // One add is logged for each created visit.
            Assert.Equal(2, HistoryLogSvc.GetLog().Count(l => l.evntype == (int)HistoryLogType.SkdAdd));

            // The month now has schedules, so the run returns a single S row and adds nothing.
            Assert.Equal("S", Peldevex.MthCopyMenu.CopyMonth(0, 2027, 3, false, new[] { 5 }, false).Single().Text);
            Assert.Equal(2, RiyouEventProvider.GetMthRiyouEventsByR(Ym, 5).Length);
        }

        [Fact]
        public void TemplateCopyDropsABookedHelperAndRefusesADoubleBookedClient()
        {
            // MthTemplate: sheet 2, cell 3 with helper 2, and client 6's entry with helper 2 on cell 4
            var a = Template(1, 3, 5, 900, 1000, 2);
            // Client 6's entry has helper 2 on cell 4 from 9:30 to 10:30.
            var b = Template(1, 4, 6, 930, 1030, 2);

            // Querying sheet 1, helper 2, cell 4, 9:00-10:00 finds b, which overlaps it.
            Assert.Equal(new[] { b.TemplateScd.id }, TemplateScdUtil.GetBookingTemplateScds(1, 2, 4, 900, 1000, 0).Select(t => t.id));

            var src = new TemplateScdEx(a.TemplateScd.id);
            // Pasting a onto client 5's cell 4 drops helper 2, who is booked there by b.
            Assert.Equal(CopyState.RemovedHelper, src.CopyToR(1, 4));
            Assert.Equal("佐藤", src.HlpResetNames);
            // Pasting onto helper 2's own cell 4 is refused outright.
            Assert.Equal(CopyState.DoubleBooking, src.CopyToH(1, 4, 2));

            PeldevexUtil.peldevex_config2.EnableRiyBk = true;
            // With EnableRiyBk set, cell 3 already holds client 5's entry a. The three entries are
            // a, b and the copy on cell 4.
            Assert.Equal(CopyState.DoubleBooking, src.CopyToR(1, 3));
            Assert.Equal(3, TemplateScdProvider.GetMthTplScdByR(1, 5).Length + TemplateScdProvider.GetMthTplScdByR(1, 6).Length);

            // pasted on helper 3's sheet, helper 2's entry goes to helper 3 alone
            Assert.Equal(CopyState.OK, src.CopyToH(1, 5, 3));
            Assert.Equal(new[] { 3 }, TemplateScdProvider.GetMthTplScdByH(1, 3).Single().scdsub.Select(n => n.hlp));
        }

        [Fact]
        public void PreviousMonthCopyFillsTheSameWeekdaySlotsWithTheHelpersWhoAreFree()
        {
            // March 2027 starts on a Monday, April on a Thursday: the 10th (Wednesday) goes to the 7th,
            // the 3rd has no slot in April
            Visit(20270310, 6, 900, 1000, 2, 3);
            // Helper 3 is booked on the 7th of April from 9:00 to 9:30.
            Visit(Day, 6, 1300, 1400, 2);
            Visit(20270407, 5, 900, 930, 3);

            // MthCopySelect "前月コピー": the dialog copies as it opens and closes itself when done
            using (var w = new Peldevex.PrevMonthCpyDlg(2027, 4, 6, true))
                w.ShowDialog();

            var ev = RiyouEventProvider.GetMthRiyouEventsByR(202704, 6).Single();
            // Only the 10th maps to a date in April, onto the 7th.
            Assert.Equal(20270407, ev.ymd);
            // Helper 3 is busy at that time on the 7th, so only helper 2 is copied.
            Assert.Equal(new[] { 2 }, ev.attend.Select(a => a.hlp));
        }

        [Fact]
        public void HelperMonthShowsAssignedVisitsAndTheUnassignedListTheRest()
        {
            Visit(Day, 5, 900, 1000, 2);
            Visit(20270305, 6, 900, 1000, 3);
            var none = Visit(20270305, 5, 1300, 1400).RiyouEvent.id;
            var pair = Visit(20270306, 6, 1300, 1400, 3);
            // Two staff are needed but only helper 3 is assigned, so the visit is short-staffed.
            pair.RiyouEvent.ninzu = 2;
            pair.Save();
            Visit(20270401, 5, 900, 1000);

            // Each helper's month holds only the visits that helper is on; April is excluded.
            Assert.Equal(new[] { Day }, RiyouEventProvider.GetMthRiyouEventsByH(Ym, 2).Select(e => e.ymd));
            Assert.Equal(new[] { 20270305, 20270306 }, RiyouEventProvider.GetMthRiyouEventsByH(Ym, 3).Select(e => e.ymd));

            var notSet = RiyouEventProvider.GetMthNotSetRiyouEvents(Ym);
            // Unassigned visits are those with no helper or fewer helpers than ninzu, in id order.
            Assert.Equal(new[] { none, pair.RiyouEvent.id }, notSet.Select(e => e.id));
            Assert.Empty(notSet[0].attend);
            Assert.Equal(3, notSet[1].attend.Single().hlp);
        }

        [Fact]
        public void HelperScreenPasteCopiesToTheChosenHelperOrTheUnassignedList()
        {
            var src = new RiyouEventEx(Visit(20270226, 5, 900, 1000, 2).RiyouEvent.id);

            // ScdHelper2, a helper's month: a client visit is pasted back onto the helper it came from
            Assert.Equal(CopyState.OK, src.CopyToH(Day, 2));
            Assert.Equal(new[] { 2 }, RiyouEventProvider.GetMthRiyouEventsByR(Ym, 5).Single().attend.Select(a => a.hlp));
            // A second paste onto the same slot clashes with the first copy.
            Assert.Equal(CopyState.DoubleBooking, src.CopyToH(Day, 2));

            // the unassigned list (CopyToR with 1): a copy without helpers unless the user may copy them
            LoginHelper.Set(PeldevexCache.GetHelperByID(2));
            // Logged in as helper 2, a copy with 1 goes to the unassigned list without helpers.
            Assert.Equal(CopyState.OK, src.CopyToR(20270305, 1));
            Assert.Equal(new[] { "09:00～10:00 身体 山田" }, RiyouEventProvider.GetDayNotSetRiyouEvents(20270305).Select(RiyouEventFormatter.ToScSelectNoHlpString));

            // the others view: a staff entry is copied with all its helpers
            var off = RiyouEventEx.CreateHelperEvent(20270226);
            off.RiyouEvent.riy = 900;
            off.RiyouEvent.sthm = 1300;
            off.RiyouEvent.edhm = 1700;
            off.AttendHelpers.Add(new AttendHelper { hlp = 2 });
            off.Save();
            // CopyToH with only a date copies the staff entry together with its helpers. A second
            // copy clashes because helper 2 is now busy.
            Assert.Equal(CopyState.OK, new RiyouEventEx(off.RiyouEvent.id).CopyToH(Day));
            Assert.Equal(2, RiyouEventProvider.GetDayRiyouEventsByO(Day, 900).Single().attend.Single().hlp);
            Assert.Equal(CopyState.DoubleBooking, new RiyouEventEx(off.RiyouEvent.id).CopyToH(Day));
        }

        [Fact]
        public void VisitAndMemoShowInTheClientAndHelperCalendars()
        {
            Visit(Day, 5, 900, 1000, 2);
            // Helper 2's memo in cell 40.
            var memo = new FreeMemoEx('h', 2, Ym * 100 + 40, 0);
            memo.FreeMemo.memo = "研修";
            memo.Save();
            // March 2027 starts on a Monday, so the 3rd is cell 3
            using (var riy = new PeldevexCalendarRiy())
            using (var hlp = new PeldevexCalendarHlp())
            {
                riy.SetYearMonth(2027, 3);
                riy.ResetAllCellDataByRiy(5, RiyouEventProvider.GetMthRiyouEventsByR(Ym, 5), RiyouEventProvider.GetFreeMemos('r', 5, Ym));
                // One visit counted in cell 3.
                Assert.Equal(1, riy.GetCellDataNum(3));
                hlp.SetYearMonth(2027, 3);
                hlp.ResetAllCellDataByHlp(RiyouEventProvider.GetMthRiyouEventsByH(Ym, 2), RiyouEventProvider.GetFreeMemos('h', 2, Ym));
                Assert.Equal(1, hlp.GetCellDataNum(3));
                Assert.Equal(1, hlp.GetCellDataNum(40));
                // Only unassigned visits are passed, so cell 3 is empty: the visit there has
                // helper 2.
                hlp.ResetAllCellDataByHlp(RiyouEventProvider.GetMthNotSetRiyouEvents(Ym));
                Assert.Equal(0, hlp.GetCellDataNum(3));
            }
        }

        [Fact]
        public void DayListGroupsEachHelpersVisitsByDay()
        {
            Visit(Day, 5, 1300, 1400, 3);
            Visit(Day, 6, 900, 1000, 2, 3);
            Visit(20270305, 5, 900, 1000, 2);

            var list = SkdUtil.GetHelperDailyList(2027, 3);

            // The list is ordered by day and then by helper, one entry per helper per day.
            Assert.Equal(new[] { Day, Day, 20270305 }, list.Select(d => d.ymd));
            Assert.Equal(new[] { 2, 3, 2 }, list.Select(d => d.user.id));
            Assert.Equal(new[] { 900, 1300 }, list[1].items.Select(i => i.sthm));
            Assert.Equal("身体", list[1].items[0].service.txtS);
            // users maps each client to the number of visits in the helper's day.
            Assert.Equal(1, list[1].items[0].users[PeldevexCache.GetRiyouByID(6)]);

            // ScdHelperDay shows the day by helper through GetDayRiyouEvents; a click finds the scdsub row
            var day = RiyouEventProvider.GetDayRiyouEvents(Day);
            // Day visits in order, each with its helpers: 2, then 2 and 3, then 3.
            Assert.Equal(new[] { 2, 3, 3 }, day.SelectMany(e => e.attend).Select(a => a.hlp));
            using (var sc = new PeldevexHlpDaySc())
            {
                sc.InitData();
                sc.AddHelper(2, "佐藤");
                sc.AddHelper(3, "鈴木");
                sc.AddScd(1, day[1].attend[0].id, RiyouEventFormatter.ToScdHelperString(day[1]), 0, 0, 0);
                // A click at (90,45) hits the added entry and yields its scdsub id; (90,5) hits
                // nothing and yields 0.
                Assert.Equal(day[1].attend[0].id, sc.GetSelectedScdsub(new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, 90, 45, 0)));
                Assert.Equal(0, sc.GetSelectedScdsub(new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, 90, 5, 0)));
            }
            Assert.Equal("13:00-14:00 山田", RiyouEventFormatter.ToScdHelperString(day[1]));
        }

        [Fact]
        public void HelperBookedTwiceAtOneTimeIsDropped()
        {
            Visit(Day, 6, 900, 1000, 2);

            var ev = RiyouEventEx.CreateRiyouEvent(Day, 5);
            ev.RiyouEvent.srv = "11";
            ev.RiyouEvent.sthm = 930;
            ev.RiyouEvent.edhm = 1030;
            ev.AttendHelpers.Add(new AttendHelper { hlp = 2 });
            ev.AttendHelpers.Add(new AttendHelper { hlp = 3 });
            // Helper 2's 9:00-10:00 visit overlaps 9:30-10:30. Validate drops helper 2, names that
            // helper and returns true.
            Assert.True(ev.ValidateAttendHelpers());
            Assert.Equal("佐藤", ev.HlpResetNames);
            Assert.Equal(new[] { 3 }, ev.AttendHelpers.Select(a => a.hlp));

            // Back to back is not a clash, unless a gap between visits is set
            Assert.False(UserService.IsBookingH(2, Day, 1000, 1100));
            // With a 15-minute gap required, starting right at the end counts as InterBooking. A
            // true overlap, starting at 9:45, counts as Booking.
            PeldevexUtil.peldevex_config2.InterScdMin = 15;
            Assert.True(UserService.IsBookingH(2, Day, 1000, 1100));
            Assert.Equal(BookingState.InterBooking, UserService.GetBookingStateH(2, Day, 1000, 1100));
            Assert.Equal(BookingState.Booking, UserService.GetBookingStateH(2, Day, 945, 1100));
        }

    }
}
