/*
 * Copies monthly schedules for a checked set of users or helpers into the chosen year and month,
 * or only checks what would be copied. The constructor fills the target month, sheet list and
 * source combo, and each change of condition rebuilds the name list through RefreshList.
 * btnCopy_Click collects the checked ids from each row's Tag and sends them either to CopyMonth
 * (template sheet) or to CopyPrevMonth (previous month, users only). Both return the result rows
 * shown in listResult. Users who already have events in the target month are reported and passed
 * over by SkipScheduled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SynoTec;
using SynoTec.Util;
using SynoTec.View;

namespace Peldevex
{
    /// <summary>
    /// スケジュールコピー（複数の利用者・ヘルパーの月間スケジュールをまとめて転記）
    /// </summary>
    public partial class MthCopyMenu : Form
    {
        public MthCopyMenu()
        {
            InitializeComponent();
            PeldevexForm.InitPeldevexForm(this);

            // 転記先は翌月から
            var next = DateTime.Today.AddMonths(1);
            numYear.Value = next.Year;
            numMonth.Value = next.Month;

            // Sheets are shown as 1 to 5 and carry ids 0 to 4, as in MthCopySelect.
            var list = Enumerable.Range(1, 5).Select(n => new { Name = "シート" + n.ToString(), Id = n - 1 });
            sheetList.DisplayMember = "Name";
            sheetList.ValueMember = "Id";
            sheetList.DataSource = list.ToList();

            // The option to copy with helpers can be ticked only by users whose role allows it; it
            // is shown only for the previous-month source.
            checkWithHlp.Enabled = PeldevexRoleManager.CurrentUserCan(KOps.manage_copy_with);
            // Index 0 is the template-sheet source and index 1 the previous-month source, as
            // btnCopy_Click branches on it.
            comboSource.SelectedIndex = 0;
            radioRiy.Checked = true;
        }

        private bool IsHelper { get { return radioHlp.Checked; } }

        private void Condition_Changed(object sender, EventArgs e)
        {
            // 前月からの転記は利用者単位のみ
            if (IsHelper) comboSource.SelectedIndex = 0;
            comboSource.Enabled = !IsHelper;
            // The sheet list applies only to template copies, and the with-helpers option only to
            // previous-month copies, so exactly one of them is visible at a time.
            sheetList.Visible = comboSource.SelectedIndex != 1;
            checkWithHlp.Visible = comboSource.SelectedIndex == 1;
            RefreshList();
        }

        /// <summary>
        /// 名前の一覧。利用者は転記先の月の予定件数も出す（予定のある利用者は転記しない）
        /// </summary>
        private void RefreshList()
        {
            // Nothing is listed while neither the user nor the helper radio is checked.
            if (!radioRiy.Checked && !radioHlp.Checked) return;
            int year = (int)numYear.Value;
            int month = (int)numMonth.Value;

            listNames.BeginUpdate();
            listNames.Items.Clear();
            if (IsHelper)
            {
                foreach (var h in MasterService.InitHlpList(1)[0])
                {
                    // Helpers get an empty count column; the Tag holds the id that btnCopy_Click
                    // reads back.
                    listNames.Items.Add(new ListViewItem(new string[] { h.GetName(), h.kana, "" }) { Tag = h.id });
                }
            }
            else
            {
                var counts = SkdUtil.GetRiyouEnScheduled(year, month).ToDictionary(n => n.user.id, n => n.count);
                foreach (var r in MasterService.InitRiyList(1)[0])
                {
                    int count;
                    // Users with no schedule in the target month are absent from the dictionary,
                    // so count stays 0 and the row shows "0".
                    counts.TryGetValue(r.id, out count);
                    listNames.Items.Add(new ListViewItem(new string[] { r.GetName(), r.kana, count.ToString() }) { Tag = r.id });
                }
            }
            listNames.EndUpdate();
        }

        private void btnAll_Click(object sender, EventArgs e)
        {
            // Acts as a toggle: if any row is unchecked, all are checked; only when every row is
            // already checked are all unchecked. For example, 3 of 5 checked gives 5 checked.
            bool check = listNames.CheckedItems.Count != listNames.Items.Count;
            foreach (ListViewItem li in listNames.Items)
            {
                li.Checked = check;
            }
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            var ids = listNames.CheckedItems.Cast<ListViewItem>().Select(n => (int)n.Tag).ToArray();
            if (ids.Length == 0)
            {
                MessageBox.Show("転記する対象を選択してください", "かいすけ");
                return;
            }
            int year = (int)numYear.Value;
            int month = (int)numMonth.Value;
            // In check-only mode the confirmation is skipped and the edit flag is not updated,
            // since nothing is written.
            bool onlychk = checkOnly.Checked;
            if (!onlychk && MessageBox.Show(string.Format("{0}年{1}月に{2}件のスケジュールを転記します。よろしいですか？", year, month, ids.Length),
                "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.OK)
            {
                return;
            }

            // The finally block restores the cursor even if a copy throws, but then the list
            // refresh and closing message below are not reached.
            Cursor = Cursors.WaitCursor;
            listResult.Items.Clear();
            try
            {
                ListViewItem[] rtn;
                if (comboSource.SelectedIndex == 1)
                {
                    rtn = CopyPrevMonth(year, month, ids);
                }
                else
                {
                    // SelectedValue is the sheet Id from 0 to 4 set up in the constructor.
                    rtn = CopyMonth(Convert.ToByte(sheetList.SelectedValue), year, month, IsHelper, ids, onlychk);
                }
                listResult.Items.AddRange(rtn);
                if (!onlychk)
                {
                    PeldevexUtil.UpdateEditFlagScd();
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            // Rebuilt so the user counts reflect the schedules just copied.
            RefreshList();
            MessageBox.Show(onlychk ? "チェックが終わりました" : "転記が終わりました", "かいすけ");
        }

        /// <summary>
        /// テンプレートのシートから月間スケジュールを転記する（onlychk はチェックのみ）。
        /// 利用者で転記先の月に予定があれば飛ばす。ヘルパーは一度転記したテンプレートを次のヘルパーで飛ばす。
        /// </summary>
        /// <returns>飛ばした、変えた項目（区分, 名前, 内容）</returns>
        public static ListViewItem[] CopyMonth(byte sheet, int y, int m, bool isHlp, int[] ids, bool onlychk)
        {
            var list = new List<ListViewItem>();
            // Helper skips start empty and grow with each helper, so the first helper is never
            // told to skip anything.
            IEnumerable<int> skips = new int[0];
            foreach (int id in ids)
            {
                if (isHlp)
                {
                    var rtn = TemplateScdUtil.MonthCopyH(sheet, y, m, id, onlychk, skips);
                    list.AddRange(rtn.Item1);
                    // Each helper's returned skips are merged and materialized, then passed to the
                    // next helper; if helper A returns {3} and helper B returns {5}, helper C
                    // receives {3, 5}.
                    skips = skips.Union(rtn.Item2).ToArray();
                }
                else
                {
                    // A user with any event in the target month is reported and the template is
                    // not applied to them.
                    if (SkipScheduled(y, m, id, list)) continue;
                    list.AddRange(TemplateScdUtil.MonthCopyR(sheet, y, m, id, onlychk));
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// 転記先の月に予定のある利用者は飛ばし、その旨を list に加える
        /// </summary>
        private static bool SkipScheduled(int y, int m, int id, List<ListViewItem> list)
        {
            // The month key is built as yyyymm, so month 7 gives a number ending in 07.
            if (RiyouEventProvider.GetMthRiyouEventsByR(y * 100 + m, id).Length == 0) return false;
            // The "S" in the first column marks a skipped row; the name is looked up by id for the
            // message.
            list.Add(new ListViewItem(new[] { "S", PeldevexCache.GetRiyouByID(id).GetName(), "スケジュールがあるためスキップしました" }));
            return true;
        }

        /// <summary>
        /// 前月のスケジュールを利用者ごとに転記する（PrevMonthCpyDlg）
        /// </summary>
        private ListViewItem[] CopyPrevMonth(int y, int m, int[] ids)
        {
            var list = new List<ListViewItem>();
            foreach (int id in ids)
            {
                // Skipped users are reported in check-only mode too, so a check shows which users
                // would be passed over.
                if (SkipScheduled(y, m, id, list)) continue;
                if (checkOnly.Checked) continue;
                // Each remaining user gets a modal dialog in turn, in the order of ids; the
                // returned list holds only skip rows.
                using (var w = new PrevMonthCpyDlg(y, m, id, checkWithHlp.Checked) { ShowInTaskbar = false })
                {
                    w.ShowDialog(this);
                }
            }
            return list.ToArray();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void MthCopyMenu_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) Close();
        }
    }
}
