/*
 * A form that lists change-history logs, either for one schedule or for one day. Each constructor
 * fills logs, which Load then turns into one list row per log. The row text comes from
 * HistoryLogSvc.GetString, and each row keeps its log in Tag. A label shows the count, or a
 * message when there are no logs.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SynoTec;
using SynoTec.Model;
using SynoTec.Services;
using SynoTec.View;

namespace Peldevex
{
    /// <summary>
    /// 変更履歴（スケジュール単位・日単位）
    /// </summary>
    public partial class HistoryMenu : Form
    {
        private HistoryLog[] logs;

        /// <summary>
        /// スケジュールの変更履歴
        /// </summary>
        public HistoryMenu(int scdId)
        {
            InitializeComponent();
            PeldevexForm.InitPeldevexForm(this);

            this.Text = "変更履歴";
            logs = HistoryLogSvc.GetLogBySkd(scdId);
        }

        /// <summary>
        /// 該当日の履歴
        /// </summary>
        /// <param name="ymd">予定日(yyyymmdd)</param>
        /// <param name="id">表示中の利用者ID（exhlp = true）またはヘルパーID。0 は指定なし</param>
        /// <param name="exhlp">ヘルパー他予定の履歴を除く</param>
        public HistoryMenu(int ymd, int id, bool exhlp)
        {
            InitializeComponent();
            PeldevexForm.InitPeldevexForm(this);

            string name = "";
            if (id != 0)
            {
                // With exhlp true the id is looked up as a user, otherwise as a helper. A missing
                // id or lookup leaves the name out.
                SynoTec.Model.User.UserBase user = exhlp ? (SynoTec.Model.User.UserBase)PeldevexCache.GetRiyouByID(id) : PeldevexCache.GetHelperByID(id);
                if (user != null) name = user.GetName() + " ";
            }
            // ymd / 10000 gives the year, ymd / 100 % 100 the month and ymd % 100 the day.
            this.Text = string.Format("{0}{1}年{2}月{3}日の履歴", name, ymd / 10000, ymd / 100 % 100, ymd % 100);
            // Only ymd and exhlp select the logs; id affects the title only.
            logs = HistoryLogSvc.GetLogByDay(ymd, exhlp);
        }

        private void HistoryMenu_Load(object sender, EventArgs e)
        {
            listView1.BeginUpdate();
            listView1.Items.Clear();
            foreach (var log in logs)
            {
                // Each string from GetString becomes one column in order, and Tag keeps the log
                // for later use.
                listView1.Items.Add(new ListViewItem(HistoryLogSvc.GetString(log)) { Tag = log });
            }
            listView1.EndUpdate();
            labelCount.Text = logs.Length == 0 ? "履歴はありません" : logs.Length + "件";
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void HistoryMenu_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so the form sees Escape even while the list has focus.
            if (e.KeyCode == Keys.Escape) Close();
        }
    }
}
