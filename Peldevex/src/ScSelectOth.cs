/*
 * Lists the events that GetDayRiyouEventsByO returns for one day and riy, and opens SpScdRegs
 * either blank for the day or for the chosen event. riyouEvents and ScList share indexes because
 * every fetched event is added in order with no filtering. After the child dialog closes, EndCode
 * becomes DataMod if it ended with anything but Invalid, and this form closes with OK.
 */
using System;
using System.Windows.Forms;
using SynoTec.Model.Schedule;
using SynoTec.View;
using SynoTec.Util;

namespace Peldevex
{
    public partial class ScSelectOth : Form
    {
        /// <summary>
        /// Stays Invalid unless a SpScdRegs dialog ends with something other than Invalid.
        /// </summary>
        public FormResult EndCode;
        private int ymd;
        private RiyouEvent[] riyouEvents;
        public ScSelectOth(int ymd, int riy)
        {
            InitializeComponent();
            PeldevexForm.InitPeldevexForm(this);
            //変数の宣言と初期化
            EndCode = FormResult.Invalid;                        //戻り値の設定
            this.ymd = ymd;

            // riy is used only to choose the events fetched here and is not kept.
            riyouEvents = RiyouEventProvider.GetDayRiyouEventsByO(ymd, riy);
            foreach (var rid in riyouEvents)
            {
                this.ScList.Items.Add(RiyouEventFormatter.ToScdHelperOtherString(rid));
            }
        }
        private void ScSelectOth_Load(object sender, EventArgs e)
        {
            PeldevexForm.MoveFormToMouse(this);
        }
        //休みを押されたら
        private void btnOth_Click(object sender, EventArgs e)
        {
            this.Hide();
            //休み・会議等入力　SpScdRegs
            SpScdRegs ScRegInst = new SpScdRegs(ymd);
            ScRegInst.ShowDialog();
            if (ScRegInst.EndCode != FormResult.Invalid)
            {
                EndCode = FormResult.DataMod;
            }
            ScRegInst.Dispose();
            //フォーム消滅
            this.DialogResult = DialogResult.OK;
        }
        //個別スケジュール選択時
        private void ScList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the selection raises this event with -1, so nothing opens then.
            if (ScList.SelectedIndex == -1)
            {
                return; //なにも選択されていなければreturn
            }
            this.Hide();//スケジュール種類選択メニューを隠す

            //休み・会議等入力　SpScdRegs
            SpScdRegs ScRegInst = new SpScdRegs(ymd, riyouEvents[ScList.SelectedIndex].id);
            ScRegInst.ShowDialog();
            if (ScRegInst.EndCode != FormResult.Invalid)
            {
                EndCode = FormResult.DataMod;
            }
            ScRegInst.Dispose();

            //フォーム消滅
            this.DialogResult = DialogResult.OK;
        }
        // キーが押された場合
        private void ScSelectOth_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes with Cancel and leaves EndCode as it is.
            if (e.KeyCode == Keys.Escape) this.DialogResult = DialogResult.Cancel;
        }
    }
}
