/*
 * Edits the PSB link settings (office number, data folder, and whether care-insurance plan data is
 * imported) and offers a manual import for a chosen month. Load copies config into the controls
 * and sets isLoaded. Save writes the controls back only after Load has run, so an unopened page
 * leaves config untouched. The manual import works only from settings that are already saved.
 */
using System;
using System.Windows.Forms;
using SynoTec;
using SynoTec.Services;
using System.IO;

namespace Peldevex
{
    public partial class CfgOtherLink : ExtendedUserControl
    {
        public CfgOtherLink()
        {
            InitializeComponent();
        }

        public override void Save()
        {
            if (!isLoaded) return;

            int temp;
            // A non-numeric entry fails TryParse and saves 0 as the office number.
            int.TryParse(textBoxNum.Text, out temp);

            PeldevexUtil.peldevex_config2.PsbJigNo = temp;
            PeldevexUtil.peldevex_config.PsbPath = textBoxPath.Text;
            PeldevexUtil.peldevex_config2.PsbImpKaigo = checkBoxPsbImpKaigo.Checked;
        }

        private void CfgOtherLink_Load(object sender, EventArgs e)
        {
            isLoaded = true;

            textBoxNum.Text = PeldevexUtil.peldevex_config2.PsbJigNo.ToString();
            textBoxPath.Text = PeldevexUtil.peldevex_config.PsbPath;
            checkBoxPsbImpKaigo.Checked = PeldevexUtil.peldevex_config2.PsbImpKaigo;
        }

        private void buttonPath_Click(object sender, EventArgs e)
        {
            using (var dialog = new FolderBrowserDialog())
            {
                dialog.Description = "フォルダを選択してください。";
                dialog.RootFolder = Environment.SpecialFolder.MyComputer;
                dialog.ShowNewFolderButton = false;

                dialog.SelectedPath = textBoxPath.Text;

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // A backslash is appended so the stored path ends with a separator.
                    textBoxPath.Text = dialog.SelectedPath + @"\";
                }
            }
        }

        private void buttonPsbImport_Click(object sender, EventArgs e)
        {
            int tempSys;

            if (int.TryParse(textBoxNum.Text, out tempSys) == false)
            {
                MessageBox.Show("事業所番号は数字で入力する必要があります。", "確認",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Import compares the boxes with stored config and refuses unsaved edits; for example,
            // typing 123 while config holds 0 asks the user to save first.
            if (textBoxPath.Text != PeldevexUtil.peldevex_config.PsbPath ||
                    tempSys != PeldevexUtil.peldevex_config2.PsbJigNo)
            {
                MessageBox.Show("設定を保存して再試行してください。", "確認", 
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (File.Exists(PeldevexUtil.GetPsbJName(monthPicker1.SelectedYear, 
                monthPicker1.SelectedMonth, ".mdb")) == false)
            {
                MessageBox.Show(string.Format("{0}月のPSBデータがありません。", monthPicker1.SelectedMonth), 
                    "確認", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // StartProcess is called before the modal dialog is shown.
            using (var frmPsb = new PsbImpExp(monthPicker1.SelectedYear, monthPicker1.SelectedMonth))
            {
                frmPsb.ImpExpState = ImpExpState.Import;
                frmPsb.StartProcess();
                frmPsb.ShowDialog();
            }

            // The history entry and edit-flag update run after the dialog closes, whatever its
            // outcome.
            HistoryLogSvc.HistoryLog(SynoTec.Services.HistoryLogType.PsbImport,
                            string.Format("{0}/{1}", monthPicker1.SelectedYear,
                                monthPicker1.SelectedMonth));

            PeldevexUtil.UpdateEditFlagMst();
        }
    }
}
