/*
 * Checks that copying a month from templates turns a template visit shared by two helpers into a
 * single visit with one helper row for each helper. The constructor rebuilds the database with two
 * helpers, two clients and their service, then rebuilds the caches so the copy sees them.
 */
using System;
using System.Linq;
using Peldevex;
using SynoTec;
using Xunit;

namespace Tests
{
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
            // Y * 100 + M gives 203001, so the range runs from 20300101 to 20300131, the whole of
            // January.
            return Convert.ToInt32(TestDb.Scalar(string.Format("SELECT COUNT(*) FROM scd WHERE riy={0} AND ymd BETWEEN {1}01 AND {1}31", riy, Y * 100 + M)));
        }

        [Fact]
        public void TemplateSharedByTwoHelpersIsCopiedOnlyOnce()
        {
            // Template 11 sits in FirstCell, so it falls on the 1st; its two tplscdsub rows name
            // helpers 2 and 3.
            TestDb.Exec(string.Format("INSERT INTO tplscd (id,day_of_wk,sheet,riy,srv,sthm,edhm,ninzu) VALUES (11,{0},0,6,'11',1300,1400,2);" +
                "INSERT INTO tplscdsub (scd,hlp,seiq) VALUES (11,2,1),(11,3,1);", FirstCell));

            MthCopyMenu.CopyMonth(0, Y, M, true, new[] { 2, 3 }, false);

            Assert.Equal(1, Count(6));
            // Both helpers of the one visit are kept.
            Assert.Equal(2, Convert.ToInt32(TestDb.Scalar("SELECT COUNT(*) FROM scdsub")));
        }
    }
}
