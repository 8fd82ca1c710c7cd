/*
 * Loads the mail settings through DbSerializer into the form's controls when the form opens, and
 * writes them back when the user saves. A single MailSettings object in mail_config is shared by
 * the save handler, the detail dialog and the connection test. Each of the three time boxes shows
 * a parsed preview in the label beside it as its text changes. Install and uninstall write a
 * two-command batch file, run it, wait for it to finish and delete it, then swap which of the two
 * buttons is enabled.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;

using SynoTec;
using System.ServiceProcess;
using System.Diagnostics;

namespace MailSetting
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Assigned only in Form1_Load, so every handler relies on the load having run first; Form2
        /// receives this same object.
        /// </summary>
        MailSettings mail_config;

        public Form1()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            PeldevexUtil.LoadPeldevexConfig();

            DbSerializer ser = new DbSerializer(typeof(MailSettings));
            // The `as` cast gives null when Deserialize returns nothing or some other type; in
            // that case a fresh MailSettings with its default values is used.
            mail_config = ser.Deserialize() as MailSettings;
            if (mail_config == null)
                mail_config = new MailSettings();

            // Setting these texts fires the TextChanged handlers, so the three preview labels are
            // already filled when the form opens.
            this.textBoxPeriod.Text = mail_config.TimeHourMinute.ToString();
            this.textBoxLast.Text = mail_config.PrevMinute.ToString();
            this.textBoxPolling.Text = mail_config.PollingSecond.ToString();
            this.checkBoxAdmin.Checked = mail_config.NotifyAdmin;

            this.textBoxFrom.Text = mail_config.Addr;
            this.textBoxErrTo.Text = mail_config.ErrorNotify;

            this.textBoxId.Text = mail_config.User;
            this.textBoxPass.Text = mail_config.Pass;

            this.textBoxImap.Text = mail_config.RecvSvr;
            this.textBoxImapPort.Text = mail_config.RecvSvrPort.ToString();
            this.textBoxSmtp.Text = mail_config.SendSvr;
            this.textBoxSmtpPort.Text = mail_config.SendSvrPort.ToString();

            // フリー処理
            if (PeldevexUtil.IsFreeMode())
            {
                this.label2.Text = "※フリー版ではサービス起動できません。";
                const string freeBottom = "\n\nメールツールフリー版\nhttp://www.freeware.example/";
                // The EndsWith check stops the footer from being appended a second time when the
                // loaded settings already end with it.
                if (!mail_config.SvcSetBottom.EndsWith(freeBottom))
                    mail_config.SvcSetBottom += freeBottom;
            }

            // サービスインストール確認
            bool install;
            ServiceController service = new ServiceController("Peldevex Mail Service", ".");
            try
            {
                // Reading ServiceName makes ServiceController look up the service "Peldevex Mail
                // Service" on the local machine, and it throws if no such service exists. So the
                // catch is how "not installed" gets detected. Install counts as true only when the
                // resolved name equals "kmaild".
                install = (service.ServiceName == "kmaild");
            }
            catch (Exception)
            {
                install = false;
            }
            // Exactly one of the install and uninstall buttons is enabled, depending on whether
            // the service was found.
            this.button1.Enabled = !install;
            this.button2.Enabled = install;

            this.buttonMail.Select();
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            // 値の更新
            try
            {
                // int.Parse throws on empty, non-numeric or out-of-range text. The catch then
                // shows the message and returns without saving, but any fields assigned before the
                // failing line stay changed in mail_config.
                mail_config.TimeHourMinute = int.Parse(this.textBoxPeriod.Text);
                mail_config.PrevMinute = int.Parse(this.textBoxLast.Text);
                mail_config.PollingSecond = int.Parse(this.textBoxPolling.Text);
                mail_config.NotifyAdmin = this.checkBoxAdmin.Checked;

                mail_config.Addr = this.textBoxFrom.Text;
                mail_config.ErrorNotify = this.textBoxErrTo.Text;

                mail_config.User = this.textBoxId.Text;
                mail_config.Pass = this.textBoxPass.Text;

                mail_config.RecvSvr = this.textBoxImap.Text;
                // The port boxes are read-only, so these parses normally just return the values
                // loaded in Form1_Load.
                mail_config.RecvSvrPort = int.Parse(this.textBoxImapPort.Text);
                mail_config.SendSvr = this.textBoxSmtp.Text;
                mail_config.SendSvrPort = int.Parse(this.textBoxSmtpPort.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }

            // 保存
            new DbSerializer(typeof(MailSettings)).Serialize(mail_config);

            // The form closes only when every value parsed and the serialize call returned.
            Close();
        }

        private void buttonMail_Click(object sender, EventArgs e)
        {
            using (Form2 form2 = new Form2(mail_config))
            {
                form2.ShowDialog(this);
            }
        }

        private void textBoxPeriod_TextChanged(object sender, EventArgs e)
        {
            int period;
            if (int.TryParse(this.textBoxPeriod.Text, out period))
                this.labelTime1.Text = string.Format("{0:00}:{1:00}", period / 100, period % 100);
            else
                this.labelTime1.Text = "";
        }
        private void textBoxLast_TextChanged(object sender, EventArgs e)
        {
            int period;
            // A value of 0 shows the disabled text; otherwise the minutes are split into hours and
            // minutes, so 90 shows "1h30m".
            if (int.TryParse(this.textBoxLast.Text, out period))
            {
                if (period == 0)
                    this.labelTime2.Text = "無効";
                else
                    this.labelTime2.Text = string.Format("{0:0}h{1:0}m", period / 60, period % 60);
            }
            else
                this.labelTime2.Text = "";
        }

        private void textBoxPolling_TextChanged(object sender, EventArgs e)
        {
            int period;
            // For example, 125 seconds shows "2m5s".
            if (int.TryParse(this.textBoxPolling.Text, out period))
                this.labelTime3.Text = string.Format("{0:0}m{1:0}s", period / 60, period % 60);
            else
                this.labelTime3.Text = "";
        }

        private void buttonTest_Click(object sender, EventArgs e)
        {
            try
            {
                // Text box edits reach mail_config only in buttonSave_Click, so edits that have
                // not been saved are not tested here.
                if (MailUtil.TestMail(mail_config))
                {
                    MessageBox.Show("Test OK");
                }
                else
                {
                    MessageBox.Show("Test Failure");
                }
            }
            catch(Exception ex) 
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void buttonSvc_Click(object sender, EventArgs e)
        {
            Process.Start("services.msc");
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // ServiceBat blocks the UI thread until the batch exits. Uninstall is then enabled
            // whatever the batch's outcome was.
            button1.Enabled = false;
            ServiceBat(@"%SystemRoot%\Microsoft.NET\Framework\v4.0.30319\InstallUtil kmaild.exe",
                "net start kmaild");
            button2.Enabled = true;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            button2.Enabled = false;
            // The service is stopped first, then uninstalled.
            ServiceBat("net stop kmaild", 
                @"%SystemRoot%\Microsoft.NET\Framework\v4.0.30319\InstallUtil /u kmaild.exe");
            button1.Enabled = true;
        }

        private void ServiceBat(string param1, string param2)
        {
            // The batch file is written to the current directory, which is the same directory the
            // following cd line moves into.
            StreamWriter sw = new StreamWriter("ServiceInstall.bat");
            string path = Directory.GetCurrentDirectory();
            // The first two characters of the path name its drive, e.g. "C:" from "C:\Tools". That
            // line switches to the drive so that cd and the relative kmaild.exe resolve there.
            string drive = path.Substring(0, 2);
            sw.WriteLine(drive);
            sw.WriteLine("cd " + path);
            sw.WriteLine(param1);
            sw.WriteLine(param2);
            sw.Close();
            Process proc = Process.Start("ServiceInstall.bat");
            // The file is deleted only after the batch has finished, since it is still in use
            // while running.
            proc.WaitForExit();
            File.Delete("ServiceInstall.bat");
        }
    }
}
