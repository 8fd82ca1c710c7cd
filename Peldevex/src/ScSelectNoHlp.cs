/*
 * Lists the day's schedules that have no helper set and hands the chosen id back in SelectedScdID.
 * Row i of ScList maps to scd[i]. Pressing OK or double-clicking a row closes the dialog with OK,
 * and the cancel button comes from the designer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SynoTec.View;
using SynoTec.Util;

namespace Peldevex
{
    public partial class ScSelectNoHlp : Form
    {
        #region private変数
        /// <summary>
        /// 0 means no schedule was chosen; it stays 0 when OK is pressed with no row selected.
        /// </summary>
        public int SelectedScdID;
        private List<int> scd;
        #endregion

        /// <summary>
        /// コンストラクタです
        /// </summary>
        public ScSelectNoHlp(int y, int m, int d)
        {
            InitializeComponent();
            PeldevexForm.InitPeldevexForm(this);
            // Packs the date into one number, e.g. y 1, m 2, d 3 gives 10000 + 200 + 3 = 10203.
            int ymd = y * 10000 + m * 100 + d;
            this.SelectedScdID = 0;
            var scdList = RiyouEventProvider.GetDayNotSetRiyouEvents(ymd);
            this.scd = new List<int>(scdList.Length);
            foreach (var sc in scdList)
            {
                this.scd.Add(sc.id);
                ScList.Items.Add(RiyouEventFormatter.ToScSelectNoHlpString(sc));
            }
        }

        /// <summary>
        /// フォームが読み込まれました
        /// </summary>
        private void ScSelectNoHlp_Load(object sender, EventArgs e)
        {
            PeldevexForm.MoveFormToMouse(this);
        }

        #region Event Handler
        private void button1_Click(object sender, EventArgs e)
        {
            if (ScList.SelectedIndex != -1) SelectedScdID = scd[ScList.SelectedIndex]; //初期値は0
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// リストボックスをダブルクリックしたとき
        /// </summary>
        private void ScList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A double-click with no row selected does nothing and leaves the dialog open.
            if (ScList.SelectedIndex == -1) return;
            SelectedScdID = scd[ScList.SelectedIndex];
            DialogResult = DialogResult.OK;
        }
        #endregion
    }
}
