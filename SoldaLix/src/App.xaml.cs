using System.IO;
using System.Windows;
using SynoTec;

namespace SoldaLix
{
    /// <summary>
    /// App.xaml の相互作用ロジック
    /// </summary>
    public partial class App : Application
    {
        void Application_Startup(object sender, StartupEventArgs e)
        {
            // Without config.xml, the application shuts down before any cache is built.
            if (!File.Exists("config.xml"))
            {
                Shutdown();
                return;
            }

            // The config is loaded before the caches are built.
            PeldevexUtil.LoadPeldevexConfig();

            PeldevexCache.BuildKaigoServiceCache();
            PeldevexCache.BuildServiceCache();
            PeldevexCache.BuildHelperCache();
            PeldevexCache.BuildRiyouCache();

            // Login is skipped only when both configs hide it, and helper 1 is then used. While
            // the login window is open, closing it must not end the application.
            ShutdownMode = ShutdownMode.OnExplicitShutdown;
            if (PeldevexUtil.peldevex_config.HideLogin && PeldevexUtil.peldevex_config2.HideLogin)
            {
                LoginHelper.Set(PeldevexCache.GetHelperByID(1));
            }
            else
            {
                LoginWindow login = new LoginWindow();
                if (login.ShowDialog() != true)
                {
                    Shutdown();
                    return;
                }
                LoginHelper.Set(PeldevexCache.GetHelperByID(login.LoginUID));
            }

            ShutdownMode = ShutdownMode.OnMainWindowClose;
        }
    }
}
