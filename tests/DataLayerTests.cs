using System;
using System.Linq;
using SynoTec;
using SynoTec.Domain;
using SynoTec.Model.Schedule;
using SynoTec.Model.User;
using SynoTec.Services;
using SynoTec.Util;
using Xunit;

namespace Tests
{
    [Collection("db")]
    public class DataLayerTests
    {
        public DataLayerTests()
        {
            TestDb.Reset();
        }

        [Fact]
        public void MailSettingsRoundTripThroughDbSerializer()
        {
            var ms = new MailSettings { SendSvr = "127.0.0.1", SendSvrPort = 2525, RecvSvrPort = 1993, ScdSubject = "予定 'A'" };
            new DbSerializer(typeof(MailSettings)).Serialize(ms);

            var back = (MailSettings)new DbSerializer(typeof(MailSettings)).Deserialize();
            Assert.Equal("127.0.0.1", back.SendSvr);
            Assert.Equal(2525, back.SendSvrPort);
            Assert.Equal(1993, back.RecvSvrPort);
            Assert.Equal("予定 'A'", back.ScdSubject);
            Assert.Equal(ms.ScdBody, back.ScdBody);
        }

        [Fact]
        public void MissingSettingsTableReadsAsNullThenSavedValuesComeBack()
        {
            var dbs = new DbSerializer(typeof(PeldevexSetting));
            Assert.Null(dbs.Deserialize());

            var s = new PeldevexSetting { HelperViewType = HlpViewType.Nickname, SystemFontSize = 10.5f, EnableLog = true, PsbJigNo = 7 };
            dbs.Serialize(s);
            dbs.Serialize(s);

            var back = (PeldevexSetting)dbs.Deserialize();
            Assert.Equal(HlpViewType.Nickname, back.HelperViewType);
            Assert.Equal(10.5f, back.SystemFontSize);
            Assert.True(back.EnableLog);
            Assert.Equal(7, back.PsbJigNo);
            Assert.Equal(typeof(PeldevexSetting).GetProperties().Length, Convert.ToInt32(TestDb.Scalar("SELECT COUNT(*) FROM PeldevexSetting")));
        }

        [Fact]
        public void CachesAreBuiltFromTableRows()
        {
            TestDb.Exec("INSERT INTO helper (id,name1,user,level) VALUES (2,'佐藤','h2',64);" +
                "INSERT INTO riyou (id,name1,psbcd) VALUES (5,'山田',1001);" +
                "INSERT INTO service (code,txtS,red,green,blue) VALUES ('11','身体',200,100,50),('12','家事',0,0,0);" +
                "INSERT INTO servicek (code,ninzu,txtS) VALUES (1111,2,'身体1');" +
                "INSERT INTO riyousub (riy,srv,stymd,edymd,sikyu) VALUES (5,'12',20260101,20261231,30),(5,'11',20250101,20251231,10);");
            TestDb.BuildCaches();

            Assert.Equal("佐藤", PeldevexCache.GetHelperByCode("h2").name1);
            Assert.Equal("admin", PeldevexCache.GetHelperByID(1).user);
            Assert.Equal(5, PeldevexCache.GetRiyouByCode(1001).id);
            Assert.True(PeldevexCache.GetRiyouByID(5).syukflag);
            Assert.Equal(200, PeldevexCache.GetService("11").red);
            Assert.Equal(2, PeldevexCache.GetSrvNum());
            Assert.Equal(2, PeldevexCache.GetServiceK(1111).ninzu);
            Assert.Equal(new[] { "12" }, PeldevexCache.GetRiyouServicesByYmd(5, 20260301).Select(n => n.srv));
        }

        [Fact]
        public void SeededAdministratorLogsInWithAllRights()
        {
            int id; string pass;
            Assert.True(VariousService.GetLoginUser("admin", out id, out pass));
            Assert.Equal(1, id);
            Assert.True(new HelperEx(PeldevexCache.GetHelperByID(id)).PasswordEqualWith("admin"));
            Assert.True(PeldevexRoleManager.UserCan(112, KOps.manage_settings_core));
            Assert.False(PeldevexRoleManager.UserCan(112, KOps.manage_schedule_read_only));
            Assert.False(PeldevexRoleManager.UserCan(32, KOps.manage_settings));
            Assert.Equal("システム管理者", PeldevexCache.GetHelperByID(1).GetRoleName());
        }

        [Fact]
        public void ScheduleSavedByDomainIsReadBackWithItsHelpers()
        {
            TestDb.Exec("INSERT INTO riyou (id,name1,psbcd) VALUES (5,'山田',1001);INSERT INTO service (code,txtS) VALUES ('11','身体');");
            TestDb.BuildCaches();
            int ymd = int.Parse(DateTime.Today.AddDays(1).ToString("yyyyMMdd"));

            var ev = RiyouEventEx.CreateRiyouEvent(ymd, 5);
            ev.RiyouEvent.srv = "11";
            ev.RiyouEvent.sthm = 900;
            ev.RiyouEvent.edhm = 1000;
            ev.RiyouEvent.memo1 = "鍵は'ポスト'";
            ev.AttendHelpers.Add(new AttendHelper { hlp = 1, seiq = 1 });
            ev.Save();

            var read = RiyouEventProvider.GetMthRiyouEventsByR(ymd / 100, 5).Single();
            Assert.Equal(ev.RiyouEvent.id, read.id);
            Assert.Equal(900, read.sthm);
            Assert.Equal("鍵は'ポスト'", read.memo1);
            Assert.Equal(1, read.attend.Single().hlp);
            Assert.Equal(1, read.attend.Single().seiq);
            Assert.Single(RiyouEventProvider.GetDayRiyouEventsByH(ymd, 1));
            Assert.Equal(1, Convert.ToInt32(TestDb.Scalar("SELECT COUNT(*) FROM scdupdate WHERE hlp=1 AND ymd=" + ymd)));
            Assert.Equal(1, Convert.ToInt32(TestDb.Scalar("SELECT val FROM editflag WHERE id=2")));
            Assert.Equal(0, Convert.ToInt32(TestDb.Scalar("SELECT val FROM editflag WHERE id=1")));
        }

        [Fact]
        public void ScheduleChangeWritesHistoryLog()
        {
            TestDb.Exec("INSERT INTO riyou (id,name1,psbcd) VALUES (5,'山田',1001);INSERT INTO service (code,txtS) VALUES ('11','身体');");
            TestDb.BuildCaches();
            PeldevexUtil.peldevex_config2.EnableLog = true;
            LoginHelper.id = 1;
            var ev = RiyouEventEx.CreateRiyouEvent(20260105, 5);
            ev.RiyouEvent.srv = "11";
            ev.RiyouEvent.sthm = 900;
            ev.RiyouEvent.edhm = 1000;
            ev.Save();

            var edit = new RiyouEventEx(ev.RiyouEvent.id);
            edit.RiyouEvent.sthm = 930;
            edit.Save();

            var log = HistoryLogSvc.GetLogBySkd(ev.RiyouEvent.id).Single();
            Assert.Equal((int)HistoryLogType.SkdChange, log.evntype);
            Assert.Equal("始:930", log.memo);
            Assert.Equal(20260105, log.ymd);
            Assert.Equal(1, log.usrid);
            Assert.True((DateTime.Now - log.created).TotalMinutes < 5);
            Assert.Equal("管理者", HistoryLogSvc.GetString(log)[2].Trim());
        }
    }
}
