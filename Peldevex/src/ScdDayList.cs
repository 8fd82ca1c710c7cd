using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SynoTec;
using SynoTec.Model.User;
using SynoTec.Util;
using SynoTec.View;

namespace Peldevex
{
    /// <summary>
    /// ヘルパー日別スケジュールのタイムライン表示（行：ヘルパー、列：時刻）
    /// </summary>
    public partial class ScdDayList : Form
    {
        /// <summary>1列の分数</summary>
        private const int Step = 30;

        public ScdDayList()
        {
            InitializeComponent();
            PeldevexForm.InitPeldevexForm(this);

            // Adds 48 columns of 30 minutes each after the frozen name column. Only whole hours
            // get a header: t=60 gives "1", t=90 gives "".
            for (int t = 0; t < 24 * 60; t += Step)
            {
                var col = new DataGridViewTextBoxColumn();
                col.HeaderText = t % 60 == 0 ? (t / 60).ToString() : "";
                col.Width = 28;
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
                grid.Columns.Add(col);
            }
            // This fires ValueChanged before the handle exists. The guard there leaves the first
            // load to the Load event.
            dayPicker.Value = DateTime.Today;
        }

        private void ScdDayList_Load(object sender, EventArgs e)
        {
            DispData();
            // 朝6時から見えるようにする
            if (grid.Rows.Count > 0)
            {
                // The +1 skips the name column: 1 + 360/30 = 13 is the 6:00 column.
                grid.FirstDisplayedScrollingColumnIndex = 1 + 6 * 60 / Step;
            }
        }

        private void dayPicker_ValueChanged(object sender, EventArgs e)
        {
            if (!IsHandleCreated) return;
            DispData();
        }

        private void DispData()
        {
            var dt = dayPicker.Value.Date;
            // A yyyymmdd integer compared with n.ymd, because the call below returns the whole
            // month.
            int ymd = dt.Year * 10000 + dt.Month * 100 + dt.Day;
            labelTitle.Text = string.Format("{0}年{1}月{2}日のヘルパースケジュール", dt.Year, dt.Month, dt.Day);

            // ヘルパー日別スケジュールと同じく、グループのあるログインは担当のヘルパーだけ
            var owner = PeldevexRoleManager.GetOwnerHelpers();
            var list = SkdUtil.GetHelperDailyList(dt.Year, dt.Month, false)
                .Where(n => n.ymd == ymd && (LoginHelper.grp == null || owner.Any(o => o == n.user.id)))
                .GroupBy(n => n.user.id);

            grid.SuspendLayout();
            grid.Rows.Clear();
            foreach (var g in list)
            {
                int row = grid.Rows.Add();
                grid.Rows[row].Cells[0].Value = g.First().user.GetName();
                foreach (var item in g.SelectMany(n => n.items))
                {
                    int st = InputFormatter.ConvHHMM2Min(item.sthm);
                    int ed = InputFormatter.ConvHHMM2Min(item.edhm);
                    // Only the first user of an item is shown.
                    UserBase riyou = item.users.Keys.FirstOrDefault();
                    string name = riyou != null ? riyou.GetName() : "";
                    string tip = string.Format("{0}:{1:00}～{2}:{3:00} {4} {5}", item.sthm / 100, item.sthm % 100,
                        item.edhm / 100, item.edhm % 100, name, item.service != null ? item.service.txtS : "");
                    // 開始の列に名前を入れ、終了までの列を色で塗る
                    for (int c = st / Step; c * Step < ed && c < 24 * 60 / Step; c++)
                    {
                        // c runs from floor(st/30) while c*30 < ed, capped at the last column. For
                        // example, st=570 and ed=630 fill c=19 and 20. If ed <= st, no cell is
                        // filled. A later overlapping item overwrites colour, name and tip.
                        var cell = grid.Rows[row].Cells[c + 1];
                        if (item.service != null)
                        {
                            cell.Style.BackColor = Color.FromArgb(item.service.red, item.service.green, item.service.blue);
                        }
                        if (c == st / Step)
                        {
                            cell.Value = name;
                        }
                        cell.ToolTipText = tip;
                    }
                }
            }
            grid.ResumeLayout();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ScdDayList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) Close();
        }
    }
}
