/*
 * Starts the application: it loads the configuration, settles registration or free mode, fills the
 * caches, signs a helper in and runs MainMenu. When MinForAutoLock is positive, a one-shot timer
 * exits the application after that many idle minutes. MsgFilter restarts that timer on input and
 * paint messages, and it discards keyboard and mouse messages while IsLocked is set.
 */
using System;
using System.Windows.Forms;
using System.IO;
using SynoTec;
using SynoTec.Domain;
using SynoTec.Services;
using System.Timers;

namespace Peldevex
{
    static class Program
    {
        /// <summary>
        /// Created only when auto-lock is on. MsgFilter is registered in the same branch, so the
        /// filter never sees this field null.
        /// </summary>
        internal static System.Timers.Timer AutoLock;
        internal static bool IsLocked;

        /// <summary>
        /// アプリケーションのメインエントリ ポイント
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // The file is looked up in the working directory; without it the program ends with no
            // message.
            if (!File.Exists("config.xml"))
            {
                Application.Exit();
                return;
            }

            PeldevexUtil.LoadPeldevexConfig();

            //
            // 登録認証
            //
            bool isFreeMode;
            if (PeldevexUtil.IsFreeMode())
            {
                isFreeMode = true;
            }
            else
            {
                isFreeMode = !RegInput.IsRegistered();
                if (isFreeMode)
                {
                    // Cancel is the default button. Choosing OK clears the stored registration key
                    // and code and saves the config before continuing in free mode.
                    if (MessageBox.Show(
                        "フリー版として起動しますか？",
                        "情報",
                        MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Information,
                        MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                    {
                        Application.Exit();
                        return;
                    }
                    PeldevexUtil.peldevex_config2.RegKey = "";
                    PeldevexUtil.peldevex_config2.RegCode = "";
                    PeldevexUtil.SavePeldevexConfig();
                }
            }

            if (isFreeMode && LoginHelper.IsLimitedFree())
            {
                using (RegSelect dlg = new RegSelect())
                {
                    dlg.ShowDialog();
                }
            }

            // The caches are built before sign-in because both sign-in paths look the helper up
            // through PeldevexCache.GetHelperByID.
            PeldevexCache.BuildKaigoServiceCache();
            PeldevexCache.BuildServiceCache();
            PeldevexCache.BuildHelperCache();
            PeldevexCache.BuildRiyouCache();
            PeldevexCache.BuildRiyouServiceCache();

            // The login dialog is skipped only when both configurations set HideLogin, and in that
            // case helper 1 is signed in.
            if (PeldevexUtil.peldevex_config.HideLogin &&
                PeldevexUtil.peldevex_config2.HideLogin)
            {
                LoginHelper.Set(PeldevexCache.GetHelperByID(1));
            }
            else
            {
                Login form = new Login();
                if (form.ShowDialog() == DialogResult.Cancel)
                {
                    Application.Exit();
                    return;
                }

                LoginHelper.Set(PeldevexCache.GetHelperByID(form.LoginUID));
                form.Dispose();
            }

            MainMenu mainMenu = new MainMenu();
            if (PeldevexUtil.peldevex_config2.MinForAutoLock > 0)
            {

                // Minutes become milliseconds, so 5 gives 300000. With AutoReset false the timer
                // fires once unless MsgFilter restarts it.
                AutoLock = new System.Timers.Timer(PeldevexUtil.peldevex_config2.MinForAutoLock*60000);
                AutoLock.AutoReset = false;
                // Elapsed runs on a thread-pool thread, so Application.Exit is marshalled to the
                // UI thread through mainMenu.Invoke. Invoke blocks, so IsLocked stays true, and
                // input is discarded, until that call returns.
                AutoLock.Elapsed += (object sender, ElapsedEventArgs e) =>
                {
                    IsLocked = true;
                    mainMenu.Invoke(new MethodInvoker(() =>
                        {
                            Application.Exit();
                        }));
                    IsLocked = false;
                };
                AutoLock.Start();
                Application.AddMessageFilter(new MsgFilter());
            }

            // One login history entry is written after sign-in and before the message loop starts.
            HistoryLogSvc.HistoryLog(HistoryLogType.Login);
            Application.Run(mainMenu);
        }
    }
    class MsgFilter : IMessageFilter 
    {
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_MOUSEMOVE = 0x0200;
        private const int WM_PAINT = 0x000F;
        /// <summary>
        /// Paint, key-down and mouse-move messages restart the idle countdown by stopping and
        /// restarting the timer.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_PAINT:
                case WM_KEYDOWN:
                case WM_MOUSEMOVE:
                    if (!Program.IsLocked)
                    {
                        Program.AutoLock.Stop();
                        Program.AutoLock.Start();
                    }
                    break;
            }

            if (Program.IsLocked)
            {
                // These are the Win32 keyboard range 0x100–0x108 and mouse range 0x200–0x20E;
                // returning true discards the message.
                if ((m.Msg >= 0x100 && m.Msg <= 0x108) || (m.Msg >= 0x200 && m.Msg <= 0x20e))
                    return true;        // eat
            }
            return false;               // pass
        }
    }
}
