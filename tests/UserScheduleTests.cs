/*
 * Drives the client visit and template entry forms as a user would: each form is shown, times are
 * typed into bound text boxes, and the Enabled state of the OK or apply button is checked before
 * it is clicked. Every test rebuilds the database with client 5 and service 11, which allows up to
 * 90 minutes a visit through 2027, and logs in as helper 1. Saved results are read back through
 * the providers.
 */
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
    /// The entry forms of the client's month (ScdRiyou2) and its template sheets (MthTemplate),
    /// shown and filled in through their bound controls as the user does.
    /// </summary>
    [Collection("db")]
    public class UserScheduleTests
    {
        /// <summary>
        /// Falls inside the riyousub range 20270101 to 20271231, so service 11 is offered on this
        /// day.
        /// </summary>
        const int Day = 20270303;

        public UserScheduleTests()
        {
            TestDb.Reset();
            TestDb.Exec("INSERT INTO riyou (id,name1,kana,psbcd) VALUES (5,'山田','ﾔﾏﾀﾞ',1001);" +
                "INSERT INTO service (code,txtS,txtL) VALUES ('11','身体','身体介護');" +
                "INSERT INTO riyousub (riy,srv,stymd,edymd,onemax) VALUES (5,'11',20270101,20271231,90);");
            TestDb.BuildCaches();
            LoginHelper.Set(PeldevexCache.GetHelperByID(1));
        }

        static string[] Services(Form f)
        {
            // The codes of the SrvList entries, in list order.
            return Find<ComboBox>(f, "SrvList").Items.Cast<ScInputRiyData.SrvListData>().Select(i => i.Code).ToArray();
        }

        /// <summary>Client 5's visit on Day, 9:00-10:00.</summary>
        static RiyouEventEx SavedVisit()
        {
            var ev = RiyouEventEx.CreateRiyouEvent(Day, 5);
            ev.RiyouEvent.srv = "11";
            ev.RiyouEvent.sthm = 900;
            ev.RiyouEvent.edhm = 1000;
            // Saving gives the visit the id that the edit forms load it by.
            ev.Save();
            return ev;
        }

        [Fact]
        public void NewVisitFormListsTheClientsServicesAndSavesOnceTheTimesAreValid()
        {
            // ScSelectRiy "新規スケジュール登録"
            using (var f = new ScInputRiy(Day, 5))
            {
                f.Show();
                // OT is listed after the client's own service, though no riyousub row names it.
                Assert.Equal(new[] { "11", "OT" }, Services(f));
                var ok = Find<Button>(f, "OK");
                Assert.False(ok.Enabled);
                Type(f, "StHm", "0900");
                // 0900 to 1100 is 120 minutes, over the 90 allowed.
                Type(f, "EdHm", "1100");
                Assert.False(ok.Enabled); // over the client's 90 minutes
                Type(f, "EdHm", "1000");
                // 0900 to 1000 is 60 minutes.
                Assert.True(ok.Enabled);
                ok.PerformClick();
                Assert.Equal(FormResult.DataMod, f.EndCode);
                // The visit is rebuilt from the form's oScd to check what it holds.
                var ev = new RiyouEventEx(f.oScd).RiyouEvent;
                Assert.Equal(new object[] { Day, 5, "11", 900, 1000 }, new object[] { ev.ymd, ev.riy, ev.srv, ev.sthm, ev.edhm });
            }
        }

        [Fact]
        public void VisitAndHelperTimeFormsTurnOkOffWhileATimeIsWrong()
        {
            // ScdRiyou2 (and ScdHelper2, ScdHelperDay): a click on the visit opens ScInputRiyA on its service
            var ev = SavedVisit();
            using (var f = new ScInputRiyA(ev.RiyouEvent.id))
            {
                f.Show();
                var ok = Find<Button>(f, "OK");
                // An end of 0800 falls before the 0900 start.
                Type(f, "EdHm", "0800");
                Assert.False(ok.Enabled);
                Type(f, "EdHm", "1030");
                // 0900 to 1030 is 90 minutes, equal to the limit, and still allowed.
                Assert.True(ok.Enabled);
                // the service stays on screen after the times change
                Assert.Equal("11", ((ScInputRiyData.SrvListData)Find<ComboBox>(f, "SrvList").SelectedItem).Code);
                ok.PerformClick();
            }
            // Read again by id to show that the click saved the new end time.
            Assert.Equal(1030, new RiyouEventEx(ev.RiyouEvent.id).RiyouEvent.edhm);
            // ScInputRiyA's helper list → ScInputHlp: the same for an out time before the in time
            using (var f = new ScInputHlp(ev.RiyouEvent.id, 1))
            {
                f.Show();
                var ok = Find<Button>(f, "OK");
                Type(f, "InHm", "0905");
                // Out at 0800 is before in at 0905.
                Type(f, "OutHm", "0800");
                Assert.False(ok.Enabled);
                Type(f, "OutHm", "1025");
                Assert.True(ok.Enabled);
            }
        }

        [Fact]
        public void VisitDeletedInItsFormClosesTheFormAndStaysDeleted()
        {
            var ev = SavedVisit();
            // ScInputRiyA: 削除 after a time was touched
            using (var f = new ScInputRiyA(ev.RiyouEvent.id))
            {
                f.Show();
                // A changed time does not hold up the deletion.
                Type(f, "StHm", "0930");
                Find<Button>(f, "Del").PerformClick();
                Assert.False(f.Visible);
                Assert.Equal(FormResult.DataDel, f.EndCode);
            }
            // Day / 100 is 202703, the month of the visit.
            Assert.Empty(RiyouEventProvider.GetMthRiyouEventsByR(Day / 100, 5));
        }

        [Fact]
        public void NewTemplateEntryListsTheClientsServicesAndIsAppliedToTheSheet()
        {
            // MthTemplate → ScSelectTpl "新規スケジュール登録": sheet 1, cell 10 (second Wednesday)
            using (var f = new ScInputTpl(0, 10, 5))
            {
                f.Show();
                Assert.Equal(new[] { "11", "OT" }, Services(f));
                var apply = Find<Button>(f, "btnApply");
                Assert.False(apply.Enabled);
                Type(f, "stHm", "1000");
                // 1000 to 1130 is 90 minutes, within the limit.
                Type(f, "edHm", "1130");
                Assert.True(apply.Enabled);
                apply.PerformClick();
                Assert.Equal(FormResult.DataMod, f.EndCode);
            }
            // Single also shows that the apply click wrote exactly one template row.
            var tpl = TemplateScdProvider.GetMthTplScdByR(0, 5).Single();
            // dayOfWk is compared as a byte, since boxed values of different types are never
            // equal.
            Assert.Equal(new object[] { (byte)10, "11", 1000, 1130 }, new object[] { tpl.dayOfWk, tpl.srv, tpl.sthm, tpl.edhm });
        }
    }
}
