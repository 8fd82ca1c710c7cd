/*
 * Shows version, system and registration details. On load it reads version.txt and lists the OS,
 * process memory and free disk space. It then either shows a trial notice or starts
 * RefreshInfoLabel, which runs an online activation check on a BackgroundWorker and writes the
 * returned user info and expiry date back when the check completes. Save is empty, so nothing on
 * this panel reaches configuration.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using SynoTec;
using SynoTec.Services;
using SynoTec.Util;

namespace Peldevex
{
    public partial class CfgOtherInfo : ExtendedUserControl
    {
        public CfgOtherInfo()
        {
            InitializeComponent();
        }

        public override void Save()
        {
        }

        private void CfgOtherInfo_Load(object sender, EventArgs e)
        {
            pictureBox1.Image = SynoTec.Properties.Resources.Peldevex.GetBitmap(64);

            string verStr = "";

            // version.txt is opened relative to the working directory, and its whole contents,
            // including any trailing newline, go into the label.
            using (var sr = new System.IO.StreamReader("version.txt"))
            {
                verStr = sr.ReadToEnd();
            }

            labelVer.Text = "かいすけ Ver." + verStr;

            // Only licence types ranked above Free trigger the network check.
            if (LoginHelper.license > LicenseType.Free)
            {
                RefreshInfoLabel();
            }
            else
            {
                labelInfo.Text = "体験版\r\n　※利用者・ヘルパー 各10人まで";
            }

            var sysStr = new StringBuilder();

            // システム情報
            sysStr.Append(Environment.OSVersion.VersionString);
            sysStr.Append("\r\n\r\n");

            // メモリ使用量
            sysStr.Append("メモリ使用量: ");
            sysStr.Append(((double)Process.GetCurrentProcess().PrivateMemorySize64).BytesToFormat());
            sysStr.Append("\r\n\r\n");

            var di = new System.IO.DriveInfo(System.IO.Path.GetPathRoot(Application.StartupPath));

            // A drive that is not ready just omits the free-space line.
            if (di.IsReady)
            {
                sysStr.Append("HDD空き容量: ");
                sysStr.Append(((double)di.AvailableFreeSpace).BytesToFormat());
            }

            labelSys.Text = sysStr.ToString();
        }

        private void buttonRegister_Click(object sender, EventArgs e)
        {
            // The label is refreshed only when registration reports success.
            if (RegInput.RegisterNew())
            {
                RefreshInfoLabel();
            }
        }

        private void linkLabelMan_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://support.example/peldevex/manual/");
        }

        private void RefreshInfoLabel()
        {
            // The button text changes before the check returns, even if the check later fails.
            buttonRegister.Text = "再登録";

            var bgw = new System.ComponentModel.BackgroundWorker();

            bgw.DoWork += (s, e) =>
            {
                using (WebClient client = new WebClient())
                {
                    // Counts are refreshed first because ValidRiyNum and ValidHlpNum fill
                    // placeholders {2} and {3} below.
                    PeldevexUtil.CountValidRiyHlp();

                    string verStr;
                    string urlStr;

                    using (var sr = new System.IO.StreamReader("version.txt"))
                    {
                        verStr = sr.ReadToEnd();
                    }

                    using (var sr = new System.IO.StreamReader("Activation.txt"))
                    {
                        urlStr = sr.ReadToEnd();
                    }

                    // The template is flattened to one line, then {0} to {6} take the registration
                    // key and code, both counts, the MAC address, the cert key and the version
                    // text.
                    urlStr = urlStr.Replace("\r", "");
                    urlStr = urlStr.Replace("\n", "");
                    urlStr = urlStr.Replace("\t", "");
                    urlStr = urlStr.Replace("{0}", PeldevexUtil.peldevex_config2.RegKey);
                    urlStr = urlStr.Replace("{1}", PeldevexUtil.peldevex_config2.RegCode);
                    urlStr = urlStr.Replace("{2}", PeldevexUtil.ValidRiyNum.ToString());
                    urlStr = urlStr.Replace("{3}", PeldevexUtil.ValidHlpNum.ToString());
                    urlStr = urlStr.Replace("{4}", PeldevexUtil.GetMacAddr());
                    urlStr = urlStr.Replace("{5}", PeldevexUtil.peldevex_config.CertKey);
                    urlStr = urlStr.Replace("{6}", verStr);

                    client.Encoding = Encoding.UTF8;
                    client.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                    client.Headers.Add("User-Agent", "Peldevex");
                    // The filled template becomes the req query value, and the response body is
                    // deserialized as XML into ActivationResult.
                    var data = client.OpenRead("http://support.example/activation/check.php?req=" + urlStr);

                    var serializer = new XmlSerializer(typeof(ActivationResult));

                    using (var sr = new System.IO.StreamReader(data))
                    {
                        e.Result = serializer.Deserialize(sr) as ActivationResult;
                    }
                }
            };

            bgw.RunWorkerCompleted += (s, e) => 
            {
                // Runs on the UI thread; if DoWork threw or returned null, the label keeps its
                // previous text.
                if (e.Error != null || e.Result == null) return;

                var result = (ActivationResult)e.Result;

                // Expiry counts from now: DaysLeft 30 shows the date 30 days from today, under the
                // user info line.
                DateTime dt = DateTime.Now + new TimeSpan(result.DaysLeft, 0, 0, 0);
                labelInfo.Text = string.Format("{3}\r\n{0}年{1}月{2}日まで有効", dt.Year, dt.Month, dt.Day, result.UsrInfo);
            };

            bgw.RunWorkerAsync();
        }
    }
}
