/*
 * Builds schedule pages with SkdBuilder for one client's single visit and checks the text of the
 * written HTML. The constructor fills a reset database with one service, client 7, helper 5 and
 * visit 11 on 2026-03-10 from 9:30 to 11:00, then rebuilds the caches; Create runs a build and
 * returns the decoded page. Print settings are static, so the test that changes them puts them
 * back in finally.
 */
using System.ComponentModel;
using System.IO;
using System.Net;
using SynoTec;
using SynoTec.Model.User;
using SynoTec.Util;
using Xunit;

namespace Tests
{
    // Print jobs: SkdBuilder fills the template\*.tpl.html files and writes the page under the
    // personal folder's selrodor\peldevex\, which is what the print screens show and print.
    [Collection("db")]
    public class PrintTests
    {
        /// <summary>
        /// The ids the constructor inserts for the client and the helper.
        /// </summary>
        const int Riy = 7, Hlp = 5;

        public PrintTests()
        {
            TestDb.Reset();
            TestDb.Exec("INSERT INTO service (code, txtS, txtL, red, green, blue) VALUES ('HK', '身体介護', '身体介護', 255, 128, 0)");
            TestDb.Exec("INSERT INTO riyou (id, name1, name2, kana, psbcd) VALUES (7, '山田', '花子', 'やまだ', 0)");
            TestDb.Exec("INSERT INTO helper (id, name1, name2, kana, nickname) VALUES (5, '佐藤', '一郎', 'さとう', 'さっちゃん')");
            TestDb.Exec("INSERT INTO scd (id, ymd, riy, srv, sthm, edhm) VALUES (11, 20260310, 7, 'HK', 930, 1100)");
            TestDb.Exec("INSERT INTO scdsub (scd, hlp, seiq) VALUES (11, 5, 1)");
            TestDb.BuildCaches();
        }

        static string Create(SkdBuilder b)
        {
            // Create is given a BackgroundWorker with progress reporting enabled and must return
            // true.
            Assert.True(b.Create(new BackgroundWorker { WorkerReportsProgress = true }));
            Assert.StartsWith(Path.Combine(PrtUtil.PERSONAL_DIR, "selrodor"), b.OutputHtmlName);
            // Entities are decoded so assertions compare plain text such as names and ideographic
            // spaces.
            return WebUtility.HtmlDecode(PrtUtil.ReadFile(b.OutputHtmlName));
        }

        // Every monthly view (calendar, box, list, two timelines) of the user's month.
        [Theory, InlineData(0), InlineData(1), InlineData(2), InlineData(3), InlineData(4)]
        public void UserMonth(int view)
        {
            // view indexes the five monthly layouts; each must show the visit's start, service and
            // helper.
            var html = Create(new SkdBuilder(2026, 3, Riy, view, SkdUtil.ModeFlag.Riyou));
            Assert.Contains("09:30", html);
            Assert.Contains("身体介護", html);
            Assert.Contains("佐藤一郎", html);
            // No %% marker may remain, so every template placeholder was filled.
            Assert.DoesNotContain("%%", html);
        }

        // The helpers' day list in each daily view.
        [Theory, InlineData(0), InlineData(1), InlineData(2), InlineData(3)]
        public void HelpersDay(int view)
        {
            // One day, 20260310, with the helpers' list for March 2026 in each of the four daily
            // layouts.
            var b = new SkdBuilder(new[] { 20260310 }, SkdUtil.GetHelperDailyList(2026, 3, false), view, SkdUtil.ModeFlag.Helper);
            var html = Create(b);
            Assert.Contains("ヘルパー日間スケジュール", html);
            Assert.Contains("09:30", html);
            Assert.Contains("身体介護", html);
            Assert.Contains("山田花子", html);
        }

        [Fact]
        public void SettingsChangeOutput()
        {
            var ps = SkdBuilder.PrintSettings;
            try
            {
                ps.DisplayServiceHours = true;
                ps.HelperViewType = HlpViewType.Fullname;
                var html = Create(new SkdBuilder(2026, 3, Riy, 0, SkdUtil.ModeFlag.Riyou));
                // 9:30 to 11:00 is 90 minutes, shown as 1:30 after the end time while service
                // hours are on.
                Assert.Contains("11:00</span>\u30001:30\u3000身体介護", html);
                Assert.Contains("佐藤一郎", html);

                ps.DisplayServiceHours = false;
                ps.HelperViewType = HlpViewType.Nickname;
                html = Create(new SkdBuilder(2026, 3, Riy, 0, SkdUtil.ModeFlag.Riyou));
                // With hours off the service follows the end time directly, and with nicknames
                // only さっちゃん names the helper.
                Assert.Contains("11:00</span>\u3000身体介護", html);
                Assert.DoesNotContain("佐藤一郎", html);
                Assert.Contains("さっちゃん", html);
            }
            finally
            {
                // Put back to hours shown and full names so later tests in the collection see
                // these values.
                ps.DisplayServiceHours = true;
                ps.HelperViewType = HlpViewType.Fullname;
            }
        }

        // The other-provider month (ScdHelper2's print) of a client who also has a free memo that month.
        [Fact]
        public void OtherProviderMonthBesideAFreeMemo()
        {
            // A memo row for client 7 on the visit's day.
            TestDb.Exec("INSERT INTO freememo (type, hrid, ymc, memo) VALUES ('r', 7, 20260310, '通院')");
            var html = Create(new SkdBuilder(2026, 3, Riy, 0, SkdUtil.ModeFlag.HelperOther));
            Assert.Contains("一覧", html);
            Assert.Contains("09:30", html);
        }

        // A month without visits prints the blank calendar of that month.
        [Fact]
        public void EmptyMonth()
        {
            var b = new SkdBuilder(2026, 4, Riy, 0, SkdUtil.ModeFlag.Riyou);
            // April 2026 has no visits, so the total is 0.
            Assert.Equal(0, b.GetTotalNumber());
            var html = Create(b);
            // April has 30 days: day 30 is drawn and day 31 is not, and neither visit cells nor a
            // total block appear.
            Assert.Contains(">30</p>", html);
            Assert.DoesNotContain(">31</p>", html);
            Assert.DoesNotContain("class=\"sch\"", html);
            Assert.DoesNotContain("class=\"total\"", html);
        }
    }
}
