/*
 * A modal dialog for entering one schedule event: it picks an entry from `riyous` through the Jump
 * and RiyList combos, then a service, start/end/travel times and a memo. The public constructors
 * chain to the private one, which fills `riyous`, and then build a `RiyouEventEx` and wrap it in
 * the `ScInputRiyData` view model. Load binds that view model to the designer's binding sources.
 * `OK_Click` copies bound values into the event, may run a booking check, saves, and hands the id
 * back through `oScd` and `EndCode`. The key handlers turn Enter into field-to-field navigation
 * that stops on unmatched input or view-model errors.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SynoTec;
using SynoTec.Model;
using SynoTec.Domain;
using SynoTec.View;
using SynoTec.Model.User;
using SynoTec.Util;

namespace Peldevex
{
    public partial class ScInputRiy : Form
    {
        // 終了コードを呼び出し元が利用する。
        public FormResult EndCode;
        /// <summary>
        /// Set only after a successful save, to the saved event's id, so the caller should read it
        /// only when the dialog returned OK.
        /// </summary>
        public int oScd;

        /// <summary>
        /// The event being edited. The public constructors create it, Load reads it for the date
        /// label, `RiyList_SelectedIndexChanged` writes its `riy`, and `OK_Click` saves it.
        /// </summary>
        private RiyouEventEx riyouEventEx;

        /// <summary>
        /// Must be assigned before Load runs, because Load binds to it; both public constructors
        /// assign it.
        /// </summary>
        private ScInputRiyData viewModel;

        /// <summary>
        /// Indexed first by `Jump.SelectedIndex` and then by `RiyList.SelectedIndex`, as
        /// `RiyList_SelectedIndexChanged` does to find the selected id.
        /// </summary>
        private List<Riyou>[] riyous;

        /// <summary>
        /// 新規利用者スケジュール入力時に使用するコンストラクタ
        /// </summary>
        /// <remarks>
        /// フォーム生成後、フォームのプロパティにnew Schedule()を代入する。
        /// </remarks>
        public ScInputRiy(Int32 ymd)
            : this()
        {
            riyouEventEx = RiyouEventEx.CreateHelperEvent(ymd);
            viewModel = new ScInputRiyData(riyouEventEx);

            // アクティブコントロールをjumpに設定する(初期化時はlistのchangeイベントが発生してしまいIndexOutOfRangeExceptionが発生)
            Jump.SelectedIndex = 0;    // 0=textbox
        }

        /// <summary>
        /// 既存利用者スケジュール入力時に使用するコンストラクタ
        /// </summary>
        /// <remarks>
        /// フォーム生成後にフォームのプロパティに取得済みのScheduleを代入する。
        /// </remarks>
        public ScInputRiy(Int32 ymd, Int32 r)
            : this()
        {
            // Unlike the other constructor, this one loads an existing event for `r` and then
            // selects `r` in the combos.
            riyouEventEx = RiyouEventEx.CreateRiyouEvent(ymd, r);
            viewModel = new ScInputRiyData(riyouEventEx);

            // 利用者名を再取得
            PeldevexForm.SetJumpAndList(Jump, RiyList, riyous, r, 0, false);
            // The selection is locked so that the event's `riy` cannot be switched away from `r`.
            Jump.Enabled = false;
            RiyList.Enabled = false;
        }

        /// <summary>
        /// Runs first through `this()`, so `riyous` is already filled when a public constructor
        /// passes it to `SetJumpAndList`.
        /// </summary>
        private ScInputRiy()
        {
            InitializeComponent();

            PeldevexForm.InitPeldevexForm(this);

            // プロパティに読込およびキャンセル
            EndCode = FormResult.Invalid;

            // 利用者リスト 50音区分1ページ目読込
            riyous = PeldevexForm.InitRiyCombo(RiyList);
        }

        private void ScInputRiy_Load(object sender, EventArgs e)
        {
            // フォーム位置をマウスの位置へ移動
            PeldevexForm.MoveFormToMouse(this);

            // ビューモデルをバインド
            this.srvListBindingSource.DataSource = viewModel.SrvList;
            // `srvListBindingSource` is bound to `SrvList` just above; this outer source is what
            // the designer's control bindings and the error provider read.
            this.bindingSource1.DataSource = viewModel;
            // Each change of the view model pushes its values back out, so OK follows CanSubmit.
            viewModel.PropertyChanged += (s, a) => this.bindingSource1.ResetBindings(false);

            // Selecting the first service and writing it at once stores `SrvListItem` in the view
            // model without waiting for the combo to be validated.
            if (this.SrvList.Items.Count > 0)
            {
                this.SrvList.SelectedIndex = 0;    // 選択状態に
                this.SrvList.DataBindings[0].WriteValue();
            }

            // 利用日をラベルへ
            LabelYmd.Text = RiyouEventFormatter.ToScInputRiyString(riyouEventEx.RiyouEvent);
        }

        private void OK_Click(object sender, EventArgs e)
        {
            // Must come first, so the event fields read by the booking check and by `Save` reflect
            // what is on the form.
            viewModel.BindResult();

            // お知らせ0057:前後の予定とのブッキングチェック（2012/03/30）
            // 前後の予定とブッキングしている場合は保存しない
            if (PeldevexUtil.peldevex_config2.EnableRiyBk)
            {
                Int32 r = riyouEventEx.RiyouEvent.riy;
                Int32 ymd = riyouEventEx.RiyouEvent.ymd;
                Int32 st = riyouEventEx.RiyouEvent.sthm;
                Int32 ed = riyouEventEx.RiyouEvent.edhm;
                String s = riyouEventEx.RiyouEvent.srv;

                if (UserService.IsBookingR(r, ymd, st, ed, s, 0))
                {
                    // On a booking conflict the method returns before `Save`, so nothing is stored
                    // and the dialog stays open.
                    MessageBox.Show("前後のスケジュールとのブッキングがあります。", "かいすけ");
                    return;
                }
            }
            riyouEventEx.Save();
            oScd = riyouEventEx.RiyouEvent.id;    // 親フォームに返す

            // プロパティを設定
            EndCode = FormResult.DataMod;
            // Setting `DialogResult` closes the modal dialog; `Cancel` instead leaves `EndCode` as
            // `Invalid`.
            DialogResult = DialogResult.OK;    // 確定
        }

        private void Jump_SelectedIndexChanged(object sender, EventArgs e)
        {
            PeldevexForm.JumpRiyou(Jump, RiyList, riyous);

            // A kana row with no entries leaves the list empty, and that is reported to the view
            // model as an error.
            viewModel.RiyListError(RiyList.Items.Count > 0);
        }

        private void RiyList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 利用者worker.idを取得してrからサービスを再取得する
            riyouEventEx.RiyouEvent.riy = riyous[Jump.SelectedIndex][RiyList.SelectedIndex].id;
            viewModel.RefreshRiyouServices(riyouEventEx.GetRiyouServices(), true);
        }

        private void Jump_Leave(object sender, EventArgs e)
        {
            // On a match, the error state is left as it was; only a failure sets it.
            if (!PeldevexForm.SearchSetRiyou(Jump, RiyList, riyous, true))
            {
                RiyList.Text = "利用者無し";
                viewModel.RiyListError(false);
                return;
            }
        }

        private void RiyList_Leave(object sender, EventArgs e)
        {
            if (!PeldevexForm.SearchSetRiyou(Jump, RiyList, riyous, false))
            {
                RiyList.Text = "利用者無し";
                viewModel.RiyListError(false);
                return;
            }

            viewModel.RiyListError(true);
        }

        private void SrvList_Leave(object sender, EventArgs e)
        {
            var values = SrvList.Items.Cast<ScInputRiyData.SrvListData>().Select(item => item.Code).ToArray();
            // Text that matches no service code falls back to the first service.
            if (!PeldevexForm.SearchSetSrvList(SrvList, values))
            {
                SrvList.SelectedIndex = 0;
            }
        }

        private void SrvList_Validated(object sender, EventArgs e)
        {
            // After a service change is committed, `mvHm`'s current text is pushed to the view
            // model, even when the box is hidden.
            this.mvHm.DataBindings[0].WriteValue();
        }

        /// <summary>
        /// サービス変更時に移動時間欄の表示のオン/オフをする
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SrvList_SelectedValueChanged(object sender, EventArgs e)
        {
            // An index of -1 means no service is selected, so there is nothing to lay out.
            if (SrvList.SelectedIndex == -1)
            {
                return;
            }

            float ratio = 1;
            // The designer positions assume a font height of 12. At height 15, `ratio` is 1.25, so
            // 134 becomes 167 and 288 becomes 360.
            if (CurrentAutoScaleDimensions.Height != 12)
            {
                ratio = CurrentAutoScaleDimensions.Height / 12;
            }

            var values = SrvList.Items.Cast<ScInputRiyData.SrvListData>().Select(item => item.Code).ToArray();
            // The travel row is shown only in this mode and for these three codes. Otherwise
            // everything below it moves up 25 units (134→109, 253→228, 288→263) to close its gap.
            if (PeldevexUtil.IsPsbMode()
                && (values[SrvList.SelectedIndex] == "06" || values[SrvList.SelectedIndex] == "07" || values[SrvList.SelectedIndex] == "08"))
            {
                tabControl1.Top = (int)(ratio * 134);
                OK.Top = (int)(ratio * 253);
                Cancel.Top = (int)(ratio * 253);
                ClientSize = new Size(ClientSize.Width, (int)(ratio * 288));
                label6.Visible = true;
                mvHm.Visible = true;
            }
            else
            {
                tabControl1.Top = (int)(ratio * 109);
                OK.Top = (int)(ratio * 228);
                Cancel.Top = (int)(ratio * 228);
                ClientSize = new Size(ClientSize.Width, (int)(ratio * 263));
                label6.Visible = false;
                mvHm.Visible = false;
            }
        }

        private void Hm_Leave(object sender, EventArgs e)
        {
            // Shared by `StHm`, `EdHm` and `mvHm`, so it normalises whichever time box was left.
            TextBox t = (TextBox)sender;
            t.Text = InputFormatter.TimeFormat(t.Text);
        }

        private void ScInputRiy_KeyDown(object sender, KeyEventArgs e)
        {
            // `KeyPreview` lets the form see keys first. Multiline boxes that accept Return, such
            // as the memos, keep Enter for new lines.
            if (e.KeyCode == Keys.Enter)
            {
                var activeTextBox = this.ActiveControl as TextBox;
                if (activeTextBox != null)
                {
                    if (activeTextBox.Multiline && activeTextBox.AcceptsReturn)
                    {
                        return;
                    }
                }

                if (ActiveControl.Name == RiyList.Name)
                {
                    if (!PeldevexForm.SearchSetRiyou(Jump, RiyList, riyous, false))
                    {
                        RiyList.Text = "利用者無し";
                        // Shift+Enter still moves back from an unmatched entry; plain Enter stays
                        // and selects the text.
                        if (!e.Shift)
                        {
                            RiyList.SelectAll();
                            return;
                        }
                    }
                }

                if (ActiveControl.Name == SrvList.Name)
                {
                    var values = SrvList.Items.Cast<ScInputRiyData.SrvListData>().Select(item => item.Code).ToArray();
                    if (!PeldevexForm.SearchSetSrvList(SrvList, values))
                    {
                        SrvList.SelectAll();
                        return;
                    }
                }

                // The time is formatted and written here, so the view model's errors are up to
                // date for the check below.
                if (ActiveControl.Name == StHm.Name || ActiveControl.Name == EdHm.Name || ActiveControl.Name == mvHm.Name)
                {
                    TextBox t = (TextBox)ActiveControl;
                    t.Text = InputFormatter.TimeFormat(t.Text);
                    t.DataBindings[0].WriteValue();
                }

                if (!e.Shift)
                {
                    // The last time field is `EdHm` when `mvHm` is hidden, and `mvHm` otherwise.
                    // From there, plain Enter reaches OK only when the view model has no errors;
                    // otherwise a tooltip shows the time-range message, or the list message when
                    // that is null.
                    if ((ActiveControl.Name == EdHm.Name && !mvHm.Visible) || (ActiveControl.Name == mvHm.Name))
                    {
                        if (viewModel.HasErrors)
                        {
                            if (ActiveControl.Name == EdHm.Name)
                            {
                                EdHm.SelectAll();
                                toolTip1.Show(viewModel["TimeRange"] ?? viewModel["RiyListError"], EdHm, -60, 20, 2000);
                            }
                            else
                            {
                                mvHm.SelectAll();
                                toolTip1.Show(viewModel["TimeRange"] ?? viewModel["RiyListError"], mvHm, -60, 20, 2000);
                            }
                            return;
                        }
                        OK.Select();
                        return;
                    }
                }

                // Any other Enter moves focus forward, and Shift+Enter moves it backward.
                SelectNextControl(ActiveControl, !e.Shift, true, true, true);
                return;
            }
            else if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                if (ActiveControl.Name == Jump.Name)
                {
                    // `Handled` carries the helper's result, which decides whether the combo still
                    // gets its default Up/Down handling.
                    e.Handled = PeldevexForm.CycleJump(Jump, e.KeyCode == Keys.Up);
                    return;
                }

                if (ActiveControl.Name == RiyList.Name)
                {
                    e.Handled = PeldevexForm.CycleList(Jump, RiyList, e.KeyCode == Keys.Up);
                    return;
                }
            }
        }

        private void ScInputRiy_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                var activeTextBox = this.ActiveControl as TextBox;
                if (activeTextBox != null)
                {
                    if (activeTextBox.Multiline && activeTextBox.AcceptsReturn)
                    {
                        return;
                    }
                }
                // Suppressing the `\r` character stops it from reaching single-line controls,
                // since `KeyDown` has already handled navigation.
                e.Handled = true;
            }
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The past memo is loaded only on the first switch to the second tab while it is
            // empty. For a time like "09:30", `TryParse` fails on the colon and `st` stays 0.
            if (tabControl1.SelectedIndex == 1 && kakoMemo.Text == "")
            {
                Int32 st = 0;
                Int32.TryParse(StHm.Text, out st);

                kakoMemo.Text = RiyouEventFormatter.ToScdMemoString(RiyouEventProvider.GetPrevRiyouEvents(riyouEventEx.RiyouEvent.riy, riyouEventEx.RiyouEvent.ymd, st, 3));
            }
        }

        private void chkNi_CheckedChanged(object sender, EventArgs e)
        {
            // 記録「2人介護」がロックされているか否かの表示
            if (this.chkNi.Checked && !viewModel.EnNimei)
            {
                toolTip1.Show("2人介護が許可されていないサービスです", chkNi, -50, 20, 2000);
            }
        }
    }
}
