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

            ShutdownMode = ShutdownMode.OnMainWindowClose;
        }
    }
}
