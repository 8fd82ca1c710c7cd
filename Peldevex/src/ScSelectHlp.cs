/*
 * Shows one helper's schedules for one day and, in a second list, that day's schedules with no
 * helper whose times do not overlap any of the helper's, then sends the user to the matching
 * editor. The constructor fills both list boxes and keeps an id list beside each, so row i maps to
 * scd[i] or scd2[i]. riyouEvents keeps every listed event so a handler can find one by id. Each
 * button or selection hides this form, runs one child dialog modally, disposes it and closes this
 * form with OK, and EndCode tells the caller whether a child reported a change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SynoTec.Model.Schedule;
using SynoTec.View;
using SynoTec.Util;
using SynoTec;

namespace Peldevex
{
    public partial class ScSelectHlp : Form
    {
        /// <summary>
        /// Starts as Invalid and becomes DataMod when a child dialog ends with anything but
        /// Invalid, or when the memo dialog returns OK; the caller reads it after this dialog
        /// closes.
        /// </summary>
        public FormResult EndCode;
        #region private変数
        /// <summary>
        /// The helper's events followed by the unset events that were listed, in the order they
        /// were added, so a selection handler can look up the full event for a row's id.
        /// </summary>
        private RiyouEvent[] riyouEvents;
        private int _ymd; //何日か
        private int _cel;
        private int _hlp;  //何番
        /// <summary>
        /// Id of each ScList row, at the same index as the row.
        /// </summary>
        private List<int> scd;
        private List<string> srv;
        /// <summary>
        /// Id of each EmptyScList row, at the same index as the row; an unset event that overlaps
        /// the helper gets neither a row nor an entry here.
        /// </summary>
        private List<int> scd2;
        private List<string> srv2;
        #endregion

        public ScSelectHlp(int ymd, int cel, int hlp)
        {
            InitializeComponent();
            PeldevexForm.InitPeldevexForm(this);
            EndCode = FormResult.Invalid;
            this._ymd = ymd;
            this._cel = cel;
            this._hlp = hlp;

            var dayHlpRiyouEvents = RiyouEventProvider.GetDayRiyouEventsByH(ymd, hlp);

            this.scd = new List<int>(dayHlpRiyouEvents.Length);
            this.srv = new List<string>(dayHlpRiyouEvents.Length);

            List<RiyouEvent> res = new List<RiyouEvent>();
            // One busy interval per helper event, used only to filter the unset events below.
            List<StEd> stedA = new List<StEd>(dayHlpRiyouEvents.Length);
            foreach (var sc in dayHlpRiyouEvents)
            {
                //重複スケジュール検出用に時間を保存
                stedA.Add( UserService.GetStEdWithInterScdMin(sc.sthm, sc.edhm) );
                //修正時に使用する
                srv.Add(sc.srv);
                scd.Add(sc.id);
                ScList.Items.Add( RiyouEventFormatter.ToScSelectHlpString(sc) );
                res.Add(sc);
            }
            this.scd2 = new List<int>();
            this.srv2 = new List<string>();
            RiyouEvent[] dayNotSetRiyouEvents = RiyouEventProvider.GetDayNotSetRiyouEvents(ymd);
            foreach (var sc in dayNotSetRiyouEvents)
            {
                // An unset event is dropped when it touches a helper interval anywhere except end
                // to start. With a helper interval of St 900 and Ed 1000: 1000–1100 is kept
                // because Ed equals its start; 930–1030 is dropped because 1000 >= 930 and 900 <=
                // 1030; 1100–1200 is kept because 1000 >= 1100 fails. If the helper has no events,
                // stedA is empty and every unset event is listed.
                bool dupFlg = false;
                foreach (StEd item in stedA)
                {
                    //スケジュールの開始時刻がヘルパー時間の終了時刻に一致している時は大丈夫
                    //スケジュールの終了時刻がヘルパー時間の開始時刻に一致している時は大丈夫
                    //スケジュールの開始がヘルパー時間中に始まっているならだめ
                    //スケジュールの終了がヘルパー時間中に終わっているのならだめ
                    if (item.Ed != sc.sthm && item.St != sc.edhm
                        && item.Ed >= sc.sthm && item.St <= sc.edhm)
                    {
                        dupFlg = true;
                        break;
                    }
                }
                if (!dupFlg)
                {
                    srv2.Add(sc.srv);
                    scd2.Add(sc.id);
                    EmptyScList.Items.Add(RiyouEventFormatter.ToScSelectHlpString(sc));
                    res.Add(sc);
                }
            }
            this.riyouEvents = res.ToArray();
        }
        /// <summary>
        /// フォームが読み込まれました
        /// </summary>
        private void ScSelectHlp_Load(object sender, EventArgs e)
        {
            PeldevexForm.MoveFormToMouse(this);
        }
        /// <summary>
        /// 休み・会議等が押されました
        /// </summary>
        private void YasumiEtc_Click(object sender, EventArgs e)
        {
            //スケジュール選択メニューを隠し、登録メニュー
            this.Hide();
            // Without a schedule id, SpScdReg opens for a new entry on this day for this helper.
            SpScdReg ScRegInst = new SpScdReg(_ymd, _hlp);
            ScRegInst.ShowDialog();
            if (ScRegInst.EndCode != FormResult.Invalid)
            {
                EndCode = FormResult.DataMod;
            }
            ScRegInst.Dispose();
            //DialogResult.OKを返す
            this.DialogResult = DialogResult.OK;
        }
        private void buttonMemo_Click(object sender, EventArgs e)
        {
            //スケジュール選択メニューを隠し、登録メニュー
            this.Hide();
            // The third argument replaces the last two digits of _ymd with _cel and the fourth
            // keeps those digits; for example _ymd 123456 and _cel 7 give 123407 and 56.
            FreeMemoDlg _memo = new FreeMemoDlg('h', _hlp, (_ymd / 100 * 100 + _cel), (_ymd % 100));
            if (_memo.ShowDialog() == DialogResult.OK) EndCode = FormResult.DataMod;
            _memo.Dispose();
            //DialogResult.OKを返す
            this.DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// スケジュール一覧が選択された
        /// </summary>
        private void ScList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the selection raises this event with -1, which returns here without opening
            // anything.
            if (ScList.SelectedIndex == -1) return; //なにも選択されていなければreturn
            // The row's id is found in riyouEvents, its riy is resolved through PeldevexCache, and
            // IsSpScd chooses SpScdReg for that id; otherwise ScInputHlp opens the schedule for
            // this helper. First always finds the id because every id in scd was also added to
            // riyouEvents.
            this.Hide();
            //利用履歴IDから、スケジュール区分を割り出し
            if (PeldevexCache.GetRiyouByID(riyouEvents.Where(n => n.id == scd[ScList.SelectedIndex]).First().riy).IsSpScd())
            {
                //休み・会議等の場合はこっち SpScdReg
                SpScdReg ScRegInst = new SpScdReg(_ymd, _hlp, scd[ScList.SelectedIndex]);
                ScRegInst.ShowDialog();
                if (ScRegInst.EndCode != FormResult.Invalid)
                {
                    EndCode = FormResult.DataMod;
                }
                ScRegInst.Dispose();
            }
            else
            {
                ScInputHlp ScRegInst = new ScInputHlp(scd[ScList.SelectedIndex], _hlp);
                ScRegInst.ShowDialog();
                if (ScRegInst.EndCode != FormResult.Invalid) EndCode = FormResult.DataMod;
                ScRegInst.Dispose();
            }
            //DialogResult.OKを返す
            this.DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// Mirrors ScList_SelectedIndexChanged but reads scd2, so choosing a schedule with no
        /// helper opens it in ScInputHlp with this helper's number.
        /// </summary>
        private void EmptyScList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (EmptyScList.SelectedIndex == -1) return; //なにも選択されていなければreturn
            this.Hide();
            //利用履歴IDから、スケジュール区分を割り出し
            if (PeldevexCache.GetRiyouByID(riyouEvents.Where(n => n.id == scd2[EmptyScList.SelectedIndex]).First().riy).IsSpScd())
            {
                //休み・会議等の場合はこっち SpScdReg
                SpScdReg ScRegInst = new SpScdReg(_ymd, _hlp, scd2[EmptyScList.SelectedIndex]);
                ScRegInst.ShowDialog();
                if (ScRegInst.EndCode != FormResult.Invalid)
                {
                    EndCode = FormResult.DataMod;
                }
                ScRegInst.Dispose();
            }
            else
            {
                //未設定のスケジュールをヘルパーで登録　ScInputHlp
                ScInputHlp ScRegInst = new ScInputHlp(scd2[EmptyScList.SelectedIndex], _hlp);
                ScRegInst.ShowDialog();
                if (ScRegInst.EndCode != FormResult.Invalid) EndCode = FormResult.DataMod;
                ScRegInst.Dispose();
            }
            //DialogResult.OKを返す
            this.DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// キーが押されたとき
        /// </summary>
        private void ScSelectHlp_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in the designer, so Escape reaches the form even while a list box
            // has focus; EndCode is left unchanged.
            if (e.KeyCode == Keys.Escape) this.DialogResult = DialogResult.Cancel;
        }
    }
}
