/*
 * Binds the two history-log settings to checkboxes and enables the login option group only while
 * logging is on. It locks the main switch for users lacking the core-settings permission, and Save
 * writes back only after Load has run.
 */
using System;
using System.Windows.Forms;
using SynoTec;

namespace Peldevex
{
    public partial class CfgOtherLog : ExtendedUserControl
    {
        public CfgOtherLog()
        {
            InitializeComponent();
        }

        public override void Save()
        {
            if (!isLoaded) return;

            PeldevexUtil.peldevex_config2.EnableLog = checkBoxLog.Checked;
            PeldevexUtil.peldevex_config2.EnableLogLogin = checkBoxLogin.Checked;
        }

        private void CfgOtherLog_Load(object sender, EventArgs e)
        {
            isLoaded = true;

            // The group's enabled state is set directly from config because assigning an unchanged
            // Checked value does not raise CheckedChanged.
            groupBox1.Enabled = PeldevexUtil.peldevex_config2.EnableLog;
            checkBoxLog.Checked = PeldevexUtil.peldevex_config2.EnableLog;
            checkBoxLogin.Checked = PeldevexUtil.peldevex_config2.EnableLogLogin;

            if (!PeldevexRoleManager.CurrentUserCan(KOps.manage_settings_core))
            {
                checkBoxLog.Enabled = false;
            }
        }

        private void checkBoxLog_CheckedChanged(object sender, EventArgs e)
        {
            groupBox1.Enabled = checkBoxLog.Checked;
        }
    }
}
