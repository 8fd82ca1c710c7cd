using System;
using System.IO;
using System.Linq;
using Peldevex;
using SynoTec;
using Xunit;

namespace Tests
{
    public class MailTeikeiTests
    {
        [Fact]
        public void FixedTextsAreKeptInOrderWithTheirLineBreaks()
        {
            var orig = MailTeikei.FileName;
            MailTeikei.FileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "mailteikei.xml");
            try
            {
                Assert.Empty(MailTeikei.GetIds());

                MailTeikei.SaveIds(new[] {
                    new MailTeikei { name = "雨天", text = "本日は雨です。\r\nお気をつけて" },
                    new MailTeikei { name = "連休", text = "<連休> & 休み" },
                });
                var back = MailTeikei.GetIds();

                Assert.Equal(new[] { "雨天", "連休" }, back.Select(n => n.name));
                Assert.Equal("本日は雨です。\r\nお気をつけて", back[0].text);
                Assert.Equal("<連休> & 休み", back[1].text);
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(MailTeikei.FileName), true);
                MailTeikei.FileName = orig;
            }
        }
    }

    [Collection("db")]
    public class MthCopyMenuTests
    {
        const int Y = 2030, M = 1;
        // The template cell of the 1st of the month: the weekday of the 1st.
        static readonly int FirstCell = (int)new DateTime(Y, M, 1).DayOfWeek;

        public MthCopyMenuTests()
        {
            TestDb.Reset();
            TestDb.Exec("INSERT INTO helper (id,name1,user,level) VALUES (2,'佐藤','h2',32),(3,'鈴木','h3',32);" +
                "INSERT INTO riyou (id,name1,psbcd) VALUES (5,'山田',1001),(6,'田中',1002);" +
                "INSERT INTO service (code,txtS) VALUES ('11','身体');" +
                "INSERT INTO riyousub (riy,srv,stymd,edymd,sikyu) VALUES (5,'11',20000101,20991231,600),(6,'11',20000101,20991231,600);");
            TestDb.BuildCaches();
        }

        static int Count(int riy)
        {
            return Convert.ToInt32(TestDb.Scalar(string.Format("SELECT COUNT(*) FROM scd WHERE riy={0} AND ymd BETWEEN {1}01 AND {1}31", riy, Y * 100 + M)));
        }

        [Fact]
        public void UsersTemplateIsCopiedOnceAndAMonthWithSchedulesIsSkipped()
        {
            TestDb.Exec(string.Format("INSERT INTO tplscd (id,day_of_wk,sheet,riy,srv,sthm,edhm) VALUES (10,{0},0,5,'11',900,1000);" +
                "INSERT INTO tplscdsub (scd,hlp,seiq) VALUES (10,2,1);", FirstCell));

            Assert.Empty(MthCopyMenu.CopyMonth(0, Y, M, false, new[] { 5 }, true));
            Assert.Equal(0, Count(5));

            Assert.Empty(MthCopyMenu.CopyMonth(0, Y, M, false, new[] { 5 }, false));
            Assert.Equal(1, Count(5));
            Assert.Equal(2, Convert.ToInt32(TestDb.Scalar(string.Format("SELECT t2.hlp FROM scd t JOIN scdsub t2 ON t2.scd=t.id WHERE t.riy=5 AND t.ymd={0}", Y * 10000 + M * 100 + 1))));

            var again = MthCopyMenu.CopyMonth(0, Y, M, false, new[] { 5 }, false);
            Assert.Equal("S", again.Single().SubItems[0].Text);
            Assert.Equal(1, Count(5));
        }

        [Fact]
        public void TemplateSharedByTwoHelpersIsCopiedOnlyOnce()
        {
            TestDb.Exec(string.Format("INSERT INTO tplscd (id,day_of_wk,sheet,riy,srv,sthm,edhm,ninzu) VALUES (11,{0},0,6,'11',1300,1400,2);" +
                "INSERT INTO tplscdsub (scd,hlp,seiq) VALUES (11,2,1),(11,3,1);", FirstCell));

            MthCopyMenu.CopyMonth(0, Y, M, true, new[] { 2, 3 }, false);

            Assert.Equal(1, Count(6));
            Assert.Equal(2, Convert.ToInt32(TestDb.Scalar("SELECT COUNT(*) FROM scdsub")));
        }
    }
}
