/*
 * Settings page with schedule options and a button that starts a mail-settings program. Load marks
 * the page loaded and copies values from PeldevexUtil.peldevex_config2 into the controls; Save
 * copies them back, but only once Load has run.
 */
using System;
using System.Windows.Forms;
using SynoTec;
using SynoTec.Util;
using System.Diagnostics;

namespace Peldevex
{
    /// <summary>
    /// その他の設定クラス
    /// </summary>
    public partial class CfgOther : ExtendedUserControl
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CfgOther() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 設定されている情報を保存する
        /// </summary>
        public override void Save()
        {
            // A page that was never shown still has empty controls, and saving it would overwrite
            // the configuration with 0 and false.
            if (!isLoaded) { return; }
            int val;
            // Text that is not a whole number is saved as 0.
            int.TryParse(textBoxInterMin.Text, out val);
            PeldevexUtil.peldevex_config2.InterScdMin = val;
            PeldevexUtil.peldevex_config2.CopyWithMemo1 = this.checkBoxCopyMemo1.Checked;
            PeldevexUtil.peldevex_config2.EnableRiyBk = this.checkBoxRiyBk.Checked;
            return;
        }
        
        private void CfgOther_Load(object sender, EventArgs e)
        {
            this.isLoaded = true;
            
            buttonMail.FlatStyle = FlatStyle.System;
            // The shield icon shows only on a system-style button, hence the FlatStyle change
            // first.
            Win32.SendMessage(buttonMail.Handle, Win32.BCM_SETSHIELD, IntPtr.Zero, (IntPtr)1);

            textBoxInterMin.Text = PeldevexUtil.peldevex_config2.InterScdMin.ToString();
            checkBoxCopyMemo1.Checked = PeldevexUtil.peldevex_config2.CopyWithMemo1;
            checkBoxRiyBk.Checked = PeldevexUtil.peldevex_config2.EnableRiyBk;
        }

        private void buttonMail_Click(object sender, EventArgs e)
        {
            using (var proc = new Process() { StartInfo = { FileName = "MailSetting.exe" } })
            {
                // The RunAs verb asks for elevation; it is set only from OS major version 6 on.
                if (Environment.OSVersion.Version.Major >= 6) //Vista
                {
                    proc.StartInfo.Verb = "RunAs"; //管理者権限で起動
                }
                try
                {
                    proc.Start();
                }
                catch (Exception)
                {
                    /* 管理者権限昇格のクリックがキャンセルされた場合 */
                    /* ファイルが存在しない場合 */
                }
                // Close frees the process handle without waiting for the program to exit.
                proc.Close();
            }
        }
    }
}
