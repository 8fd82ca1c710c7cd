/*
 * Shows the schedules of one riy on one day and lets the user create a schedule, edit the time of
 * one, edit its helper side, or write a free memo. scds holds the id of each ScList row at the
 * same index. Each action hides this form, runs one child dialog modally, disposes it and closes
 * this form with OK, and EndCode reports DataMod when a child reported a change. Selecting a row
 * goes straight to the same path as the first context menu item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SynoTec.Model.Schedule;
using SynoTec.View;
using SynoTec;
using SynoTec.Util;

namespace Peldevex
{
    public partial class ScSelectRiy : Form
    {
        #region private変数
        /// <summary>
        /// Stays Invalid unless a child dialog reports a change or the memo dialog returns OK.
        /// </summary>
        public FormResult EndCode;
        private RiyouEvent[] riyouEvents;
        private int _ymd; //何日か
        private int _cel;
        private int _riy;
        private List<int> scds; //スケジュール保存用
        private List<string> srvs;
        #endregion

        /// <summary>
        /// コンストラクタです
        /// </summary>
        public ScSelectRiy(int ymd, int cel, int riy)
        {
            InitializeComponent();
            PeldevexForm.InitPeldevexForm(this);
            EndCode = FormResult.Invalid;                    //戻り値の設定

            riyouEvents = RiyouEventProvider.GetDayRiyouEventsByR(ymd, riy);
            this._ymd = ymd;
            this._cel = cel;
            this._riy = riy;

            //スケジュール保存用変数を宣言
            this.scds = new List<int>(riyouEvents.Length);
            this.srvs = new List<string>(riyouEvents.Length);
            //リストボックスにスケジュールを追加
            foreach (var sc in riyouEvents)
            {
                srvs.Add(sc.srv);
                scds.Add(sc.id);
                ScList.Items.Add(RiyouEventFormatter.ToScSelectRiyString(sc));
            }
        }

        /// <summary>
        /// 新規でスケジュールを登録するボタンが押されました
        /// </summary>
        private void newSc_Click(object sender, EventArgs e)
        {
            //スケジュール選択メニューを隠し、登録メニュー
            this.Hide();
            // ScInputRiy opens for a new schedule on this day for this riy; its oScd is what
            // ScInputDok receives below.
            ScInputRiy ScRegInst = new ScInputRiy(_ymd, _riy);
            ScRegInst.ShowDialog();
            // Only an explicit OK counts here, not any non-Cancel result. Users with the
            // edit_schedule_helper right then get ScInputDok on the new schedule, and EndCode becomes OK
            // whatever that editor returns.
            if (ScRegInst.EndCode == FormResult.DataMod)
            {
                if (PeldevexRoleManager.CurrentUserCan(KOps.edit_schedule_helper))
                {
                    //請求書作成
                    ScInputDok ScRegInst2 = new ScInputDok(ScRegInst.oScd);
                    ScRegInst2.ShowDialog();
                    ScRegInst2.Dispose();
                }
                this.EndCode = FormResult.DataMod;
            }
            ScRegInst.Dispose();

            //DialogResult.OKを返す
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// スケジュール一覧が選択されました
        /// </summary>
        private void ScList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ScList.SelectedIndex == -1) return; //なにも選択されていなければreturn
            // Shares the handler of the first menu item, which reads ScList.SelectedIndex and
            // relies on it not being -1, as checked just above.
            ToolStripMenu1_Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// フォームが読み込まれました
        /// </summary>
        private void ScSelectRiy_Load(object sender, EventArgs e)
        {
            PeldevexForm.MoveFormToMouse(this);
            // The second item stays disabled for users without the edit_schedule_helper right, the same
            // check newSc_Click uses.
            ToolStripMenu2.Enabled = PeldevexRoleManager.CurrentUserCan(KOps.edit_schedule_helper);
        }

        /// <summary>
        /// 一番上のメニューを押されました
        /// </summary>
        private void ToolStripMenu1_Click(object sender, EventArgs e)
        {
            this.Hide();
            // Indexes scds with the current selection, so it needs a row to be selected when it
            // runs.
            ScInputRiyA ScRegInst = new ScInputRiyA(scds[ScList.SelectedIndex]);
            ScRegInst.ShowDialog();
            if (ScRegInst.EndCode != FormResult.Invalid)
            {
                EndCode = FormResult.DataMod;
            }
            ScRegInst.Dispose();
            //DialogResult.OKを返す
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 二番目のメニューを押されました
        /// </summary>
        private void ToolStripMenu2_Click(object sender, EventArgs e)
        {
            this.Hide();
            RiyouEvent scd = riyouEvents.Where(n => n.id == scds[ScList.SelectedIndex]).First();
            // A return of 0 opens ScInputDok on the schedule; any other value opens ScInputHlp
            // with that helper id.
            int hid = VariousService.GetFirstAttendHelperId(scds[ScList.SelectedIndex]);
            if (hid == 0)
            {
                ScInputDok ScRegInst = new ScInputDok(scds[ScList.SelectedIndex]);
                ScRegInst.ShowDialog();
                if (ScRegInst.EndCode != FormResult.Invalid)
                {
                    EndCode = FormResult.DataMod;
                }
                ScRegInst.Dispose();
            }
            else
            {
                ScInputHlp ScRegInst = new ScInputHlp(scds[ScList.SelectedIndex], hid);
                ScRegInst.ShowDialog();
                if (ScRegInst.EndCode != FormResult.Invalid)
                {
                    EndCode = FormResult.DataMod;
                }
                ScRegInst.Dispose();
            }
            //DialogResult.OKを返す
            this.DialogResult = DialogResult.OK;
        }

        private void buttonMemo_Click(object sender, EventArgs e)
        {
            //スケジュール選択メニューを隠す
            this.Hide();
            // Same packing as in ScSelectHlp, with 'r' and _riy in place of 'h' and the helper
            // number; for example _ymd 123456 and _cel 7 give 123407 and 56.
            FreeMemoDlg _memo = new FreeMemoDlg('r', _riy, (_ymd / 100 * 100 + _cel), (_ymd % 100));
            if (_memo.ShowDialog() == DialogResult.OK) EndCode = FormResult.DataMod;
            _memo.Dispose();
            //DialogResult.OKを返す
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// キーが押されたとき
        /// </summary>
        private void ScSelectRiy_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in the designer, so Escape reaches the form even while the list
            // has focus; EndCode is left unchanged.
            if (e.KeyCode == Keys.Escape) DialogResult = DialogResult.Cancel;
        }
    }
}
