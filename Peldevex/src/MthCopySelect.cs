/*
 * A dialog that offers two ways to fill a month: copying one of five template sheets into it, or
 * opening the previous-month copy dialog. The constructor stores year, month and `_riy` and
 * enables buttons by the current user's role. Each action ends by setting `DialogResult` to OK,
 * which closes the form; Escape closes it with Cancel.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SynoTec;
using SynoTec.View;
using SynoTec.Util;

namespace Peldevex
{
    public partial class MthCopySelect : Form
    {
        private int _year, _month, _riy;

        public MthCopySelect(int year, int month, int riy)
        {
            InitializeComponent();
            PeldevexForm.InitPeldevexForm(this);

            _year = year;
            _month = month;
            _riy = riy;

            btnTplEdit.Enabled = PeldevexRoleManager.CurrentUserCan(KOps.manage_template);
            checkBox1.Enabled = PeldevexRoleManager.CurrentUserCan(KOps.manage_copy_with);

            // Sheets are shown as 1–5 but carry zero-based Ids, so "シート3" yields `SelectedValue`
            // 2.
            var list = Enumerable.Range(1, 5).Select(n => new { Name = "シート" + n.ToString(), Id = n - 1 });
            sheetList.DisplayMember = "Name";
            sheetList.ValueMember = "Id";
            sheetList.DataSource = list.ToList();
        }

        private void MthCopySelect_Load(object sender, EventArgs e)
        {
            PeldevexForm.MoveFormToMouse(this);
        }

        private void btnCopyTemplate_Click(object sender, EventArgs e)
        {
            // Disabled before the copy so the button cannot be pressed again while it runs.
            this.Enabled = false;

            var rtn = TemplateScdUtil.MonthCopyR(Convert.ToByte(sheetList.SelectedValue), _year, _month, _riy, false);
            PeldevexUtil.UpdateEditFlagScd();
            // Each returned `ListViewItem` becomes one line built from its second and third
            // sub-item texts.
            if (rtn.Length != 0)
            {
                MessageBox.Show("一部項目が変更されています。\r\n" + string.Join(Environment.NewLine, rtn.OfType<ListViewItem>().Select(kvp => string.Format("{0}: {1}", kvp.SubItems[1].Text, kvp.SubItems[2].Text )).ToArray()), "zalverel");
            }
            this.DialogResult = DialogResult.OK;
        }

        private void btnTplEdit_Click(object sender, EventArgs e)
        {
            // Hidden first, because the template window opens non-modally and outlives this
            // closing dialog.
            this.Hide();

            var f = new MthTemplate(_riy, false);
            f.Show();

            DialogResult = DialogResult.OK;
        }

        private void btnPrevMonthCopy_Click(object sender, EventArgs e)
        {
            this.Hide();

            var w = new PrevMonthCpyDlg(_year, _month, _riy, checkBox1.Checked)
            {
                ShowInTaskbar = false,
            };
            w.ShowDialog();
            // `ShowDialog` does not dispose the form, so it is disposed here.
            w.Dispose();

            DialogResult = DialogResult.OK;
        }

        private void MthCopySelect_KeyDown(object sender, KeyEventArgs e)
        {
            // `KeyPreview` is set, so Escape reaches the form even when a child control has focus.
            if (e.KeyCode == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
            }
        }

        private void sheetList_Leave(object sender, EventArgs e)
        {
            // Typed text that matches no sheet leaves no selection, so the first sheet (Id 0) is
            // restored.
            if (sheetList.SelectedValue == null)
            {
                sheetList.SelectedValue = 0;
            }
        }

    }
}
