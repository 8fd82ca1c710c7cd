/*
 * Lists, for a chosen month, either the people with schedules or the days with schedules, and
 * sends the checked rows to a print preview or a CSV file. Any change of year, month, mode or type
 * goes through Condition_Changed to RefreshList, which rebuilds the rows. Each row's Tag is a
 * person id in monthly mode or a yyyymmdd day key in daily mode; GetCheckedIds reads them back for
 * both buttons. One preview form is kept across presses and is closed together with this menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using SynoTec;
using SynoTec.View;
using SynoTec.Util;
using SynoTec.Model.User;

namespace Peldevex {
    /// <summary>
    /// まとめて印刷（月間：利用者・ヘルパー別、日別：日ごと）
    /// </summary>
    public partial class PrtMenu : Form {

        /// <summary>
        /// The preview window is reused between presses and recreated only when it was never opened
        /// or has been closed.
        /// </summary>
        private PrtSchedule m_prtForm;
        /// <summary>
        /// Holds the state of the select-all toggle; RefreshList resets it, so the first press
        /// after a rebuild checks every row.
        /// </summary>
        private bool m_toggle;

        public PrtMenu(int year, int month) {
            InitializeComponent();
            PeldevexForm.InitPeldevexForm(this);

            // These assignments fire ValueChanged, but Condition_Changed returns while the combos
            // still have no selection.
            numYear.Value = year;
            numMonth.Value = month;
            // comboType is still unselected here, so this selection does not build the list yet.
            comboMode.SelectedIndex = 0;
            // Setting the second combo fills the list through Condition_Changed.
            comboType.SelectedIndex = 0;
        }

        /// <summary>
        /// 月間(0)・日別(1)
        /// </summary>
        private int Mode { get { return comboMode.SelectedIndex; } }

        /// <summary>
        /// 利用者(0)・ヘルパー(1)
        /// </summary>
        private bool IsHelper { get { return comboType.SelectedIndex == 1; } }

        private void Condition_Changed(object sender, EventArgs e) {
            // Returns until both combos have a selection, which happens during construction.
            if (comboMode.SelectedIndex == -1 || comboType.SelectedIndex == -1) {
                return;
            }
            RefreshList();
        }

        /// <summary>
        /// 一覧を作り直す。月間は予定のある人（Tag=ID）、日別は予定のある日（Tag=yyyymmdd）
        /// </summary>
        private void RefreshList() {
            int year = (int)numYear.Value;
            int month = (int)numMonth.Value;
            m_toggle = false;

            listView1.BeginUpdate();
            listView1.Items.Clear();
            if (Mode == 0) {
                columnName.Text = "名前";
                columnKana.Text = "カナ";
                columnNote.Text = "備考";
                List<EnScheduledUser> list = IsHelper ? SkdUtil.GetHelperEnScheduled(year, month) : SkdUtil.GetRiyouEnScheduled(year, month);
                foreach (var n in list) {
                    listView1.Items.Add(new ListViewItem(new string[] {
                        n.user.name1 + n.user.name2, n.user.kana, GetNotes(n.user), n.count.ToString()
                    }) { Tag = n.user.id });
                }
            } else {
                columnName.Text = "日付";
                columnKana.Text = "";
                columnNote.Text = "人数";
                List<DailyItem> list = IsHelper ? SkdUtil.GetHelperDailyList(year, month, false) : SkdUtil.GetRiyouDailyList(year, month, false);
                // One row per day: the number of people and the number of visits of that day.
                foreach (var g in list.GroupBy(n => n.ymd)) {
                    // The group key is yyyymmdd, so the remainder by 100 is the day; a key ending
                    // in 15 gives 15.
                    int day = g.Key % 100;
                    // DayOfWeek counts from Sunday as 0, matching the first character of the
                    // string.
                    var dow = "日月火水木金土"[(int)new DateTime(year, month, day).DayOfWeek];
                    // The person column counts the entries for the day, and the last column adds
                    // up their visits.
                    listView1.Items.Add(new ListViewItem(new string[] {
                        string.Format("{0,2}日 ({1})", day, dow), "", g.Count() + "人", g.Sum(n => n.items.Count).ToString()
                    }) { Tag = g.Key });
                }
            }
            listView1.EndUpdate();
        }

        /// <summary>
        /// ヘルパーだけ、レベルから備考を付ける
        /// </summary>
        private static string GetNotes(UserBase u) {
            // Only the helper levels 16, 32 and 64 get a label; any other level, and every user,
            // gets an empty note.
            if (u is Helper) {
                switch (((Helper)u).level) {
                    case 16: return "登録";
                    case 32: return "一般";
                    case 64: return "リーダー";
                }
            }
            return "";
        }

        private int[] GetCheckedIds() {
            // Tags are boxed ints in both modes, so the cast holds for ids and for day keys alike.
            return listView1.CheckedItems.Cast<ListViewItem>().Select(n => (int)n.Tag).ToArray();
        }

        #region ボタン

        private void btnAll_Click(object sender, EventArgs e) {
            // Flips without looking at the current checks, so rows checked one by one may all be
            // cleared by a press.
            m_toggle = !m_toggle;
            foreach (ListViewItem li in listView1.Items) {
                li.Checked = m_toggle;
            }
        }

        /// <summary>
        /// [印刷プレビュー] ボタン
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e) {
            int[] ids = GetCheckedIds();
            if (ids.Length == 0) {
                MessageBox.Show("印刷する対象を選択してください", "かいすけ");
                return;
            }
            int year = (int)numYear.Value;
            int month = (int)numMonth.Value;
            var flag = IsHelper ? SkdUtil.ModeFlag.Helper : SkdUtil.ModeFlag.Riyou;

            if (m_prtForm == null || m_prtForm.IsDisposed) {
                m_prtForm = new PrtSchedule();
            }
            m_prtForm.Show();
            m_prtForm.Activate();

            // Daily mode fetches the daily list again and lets the preview pick the checked day
            // keys from it.
            if (Mode != 0) {
                var dailyItems = IsHelper ? SkdUtil.GetHelperDailyList(year, month, false) : SkdUtil.GetRiyouDailyList(year, month, false);
                m_prtForm.DoProcessDailyList(ids, dailyItems, flag);
            } else if (ids.Length == 1) {
                m_prtForm.DoProcessMonthly(year, month, ids[0], flag);
            } else {
                m_prtForm.DoProcessMonthlyMulti(year, month, ids, flag);
            }
        }

        /// <summary>
        /// [CSV出力] ボタン
        /// </summary>
        private void btnCsv_Click(object sender, EventArgs e) {
            int[] ids = GetCheckedIds();
            if (ids.Length == 0) {
                MessageBox.Show("出力する対象を選択してください", "かいすけ");
                return;
            }
            // PrtCsv: 0 利用者月間, 1 ヘルパー月間, 2 利用者日別, 3 ヘルパー日別
            int type = Mode * 2 + (IsHelper ? 1 : 0);
            new PrtCsv(type, ids, (int)numYear.Value, (int)numMonth.Value).SaveCsv();
        }

        private void btnClose_Click(object sender, EventArgs e) {
            Close();
        }

        private void PrtMenu_FormClosed(object sender, FormClosedEventArgs e) {
            // The preview is closed with the menu unless the user has already closed it.
            if (m_prtForm != null && !m_prtForm.IsDisposed) {
                m_prtForm.Close();
            }
        }

        #endregion
    }
}
