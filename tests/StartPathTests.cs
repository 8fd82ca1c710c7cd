/*
 * Each test resets the database and puts the static licence back to LimitedFree, because
 * LoginHelper keeps it from one test to the next. Login.CheckLogin gives a helper id, or 0 and a
 * message. LoginHelper.Set takes that helper from the caches, and ActivatedButtons then reads
 * which menu buttons the role and licence left enabled.
 */
using System;
using System.Linq;
using System.Reflection;
using Button = System.Windows.Forms.Button;
using Peldevex;
using SynoTec;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The main program's start after the free-mode question: login, the login helper taken
    /// from the caches, and the main menu's buttons set by role and licence.
    /// </summary>
    [Collection("db")]
    public class StartPathTests
    {
        public StartPathTests()
        {
            TestDb.Reset();
            // The licence is static and a test below leaves it Free, so each test starts again
            // from LimitedFree.
            LoginHelper.license = LicenseType.LimitedFree;
        }

        [Fact]
        public void ShippedAdministratorLogsInAndIsTakenFromTheCache()
        {
            string error;
            int uid = Login.CheckLogin("admin", "admin", out error);
            Assert.Equal(1, uid);

            LoginHelper.Set(PeldevexCache.GetHelperByID(uid));
            Assert.Equal(112, LoginHelper.level);
            Assert.Equal("管理者", LoginHelper.name);
        }

        [Fact]
        public void WrongPasswordUnknownOrEmptyUserIsRefused()
        {
            // helper 2 has no user id and the empty password
            TestDb.Exec("INSERT INTO helper (id,name1,pass,level) VALUES (2,'佐藤','2jmj7l5rSw0yVb/vlWAYkK/YBwk=',32)");
            string error;
            // The user id is right here, so the message names the password; "Admin" differs from
            // "admin" only in case.
            Assert.Equal(0, Login.CheckLogin("admin", "Admin", out error));
            Assert.Equal("パスワードが正しくありません。", error);
            Assert.Equal(0, Login.CheckLogin("nobody", "admin", out error));
            Assert.Equal("ヘルパーIDが正しくありません。", error);
            // Helper 2 has the empty password but no user id, so empty input still gets 0.
            Assert.Equal(0, Login.CheckLogin("", "", out error));
        }

        [Fact]
        public void MainMenuEnablesSettingsForTheAdministratorOnly()
        {
            TestDb.Exec("INSERT INTO helper (id,name1,user,level) VALUES (2,'佐藤','h2',32)");
            // Rebuilt after the insert so that GetHelperByID finds helper 2.
            TestDb.BuildCaches();

            LoginHelper.Set(PeldevexCache.GetHelperByID(1));
            var admin = ActivatedButtons();
            Assert.True(admin["btnConfig"]);
            Assert.True(admin["btnMasterEdit"]);

            LoginHelper.Set(PeldevexCache.GetHelperByID(2));
            var general = ActivatedButtons();
            Assert.False(general["btnConfig"]);
            Assert.False(general["btnMasterEdit"]);
            Assert.True(general["btnScdRiy"]);
        }

        [Fact]
        public void PastTenHelpersTheFreeVersionIsLimited()
        {
            // Helpers 2 to 11 together with helper 1 make eleven; with that count IsLimitedFree is
            // false and leaves the licence Free.
            TestDb.Exec(string.Join(";", Enumerable.Range(2, 10).Select(i =>
                string.Format("INSERT INTO helper (id,name1,user,level) VALUES ({0},'h{0}','h{0}',32)", i))));
            Assert.False(LoginHelper.IsLimitedFree());
            Assert.Equal(LicenseType.Free, LoginHelper.license);

            TestDb.Exec("INSERT INTO helper (id,name1,user,level) VALUES (12,'h12','h12',32)");
            // Set back because the call above left it Free; with twelve helpers the limit now
            // holds.
            LoginHelper.license = LicenseType.LimitedFree;
            Assert.True(LoginHelper.IsLimitedFree());

            LoginHelper.Set(PeldevexCache.GetHelperByID(1));
            var buttons = ActivatedButtons();
            // The limit turns off the schedule and mail buttons, even for the administrator, while
            // the settings button stays on.
            Assert.False(buttons["btnScdRiy"]);
            Assert.False(buttons["btnScdMail"]);
            Assert.True(buttons["btnConfig"]);
        }

        /// <summary>Runs the main menu's Activated handler and reads back its buttons.</summary>
        static System.Collections.Generic.Dictionary<string, bool> ActivatedButtons()
        {
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
            using (var menu = new MainMenu())
            {
                // The handler runs with the menu as its sender, the way the Activated event would
                // call it.
                typeof(MainMenu).GetMethod("MainMenu_Activated", flags).Invoke(menu, new object[] { menu, EventArgs.Empty });
                // Keyed by field name, so the tests can look up buttons such as btnConfig.
                return typeof(MainMenu).GetFields(flags).Where(f => f.FieldType == typeof(Button))
                    .ToDictionary(f => f.Name, f => ((Button)f.GetValue(menu)).Enabled);
            }
        }
    }
}
