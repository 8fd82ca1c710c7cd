/*
 * Dialog for editing which helpers are attached to one template schedule, identified by the id
 * given to the constructor. On load it copies the template's current sub-entries into a working
 * list, fetches two sets of booking helper ids through TemplateScdUtil.GetBookingH, and builds
 * twelve candidate helper lists that the Jump combo switches between and HlpList shows. Add and
 * Delete change only the working list and listDoko, and each is followed by ListUpdate to rebuild
 * the candidate lists. Nothing is saved until OK writes the working list back to the template.
 * Double-clicking an entry in listBk can open that other template in ScInputTpl, after which the
 * booking data is fetched again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SynoTec;
using SynoTec.Domain;
using SynoTec.Model.Schedule;
using SynoTec.Model.User;
using SynoTec.Util;
using SynoTec.View;

namespace Peldevex
{
    public partial class ScInputDokTpl : Form
    {
        /// <summary>
        /// フォーム終了状態
        /// </summary>
        public FormResult EndCode;

        /// <summary>
        /// ドメイン
        /// </summary>
        private TemplateScdEx templateScdEx;

        /// <summary>
        /// 編集用の独行ヘルパーリスト
        /// </summary>
        private List<TemplateScdSub> dkhlps;

        /// <summary>
        /// 曜日毎のヘルパーリスト
        /// </summary>
        private List<Helper>[] helpers;

        /// <summary>
        /// 勤時されているヘルパー
        /// </summary>
        private int[] bkhlps;
        /// <summary>
        /// Helper ids from the second output of GetBookingH; HlpList_SelectedIndexChanged shows
        /// their bookings in listBk, and btnAdd_Click marks them with * and asks for confirmation
        /// before adding.
        /// </summary>
        private int[] interbkhlps;
        /// <summary>
        /// Ids of the tanto helpers that ListUpdate appended to helpers[0]; null until the first
        /// ListUpdate, and empty when ShowBookingTanto is off. btnAdd_Click refuses to add these
        /// ids.
        /// </summary>
        private int[] tantobkhlps;

        /// <summary>
        /// リストに追加したときにキーがEnterか
        /// </summary>
        private bool isEnterKey;

        #region コンストラクタ

        /// <summary>
        /// skd is handed to TemplateScdEx; the form starts with EndCode Invalid and twelve empty
        /// helper lists, one for each item of Jump, which ListUpdate fills later.
        /// </summary>
        public ScInputDokTpl(int skd)
        {
            InitializeComponent();
            this.InitPeldevexForm();
            this.EndCode = FormResult.Invalid;
            this.templateScdEx = new TemplateScdEx(skd);

            this.dkhlps = new List<TemplateScdSub>();
            this.helpers = new List<Helper>[12];

            for (int h = 0; h < 12; h++)
            {
                this.helpers[h] = new List<Helper>();
            }

            // When neither tanto booking display nor an inter-schedule minimum is configured, the
            // booking list is not used: HlpList's handler is detached, listBk is hidden and
            // listDoko moves up into its space.
            if(!PeldevexUtil.peldevex_config2.ShowBookingTanto && PeldevexUtil.peldevex_config2.InterScdMin<=0)
            {
                HlpList.SelectedIndexChanged -= new EventHandler(HlpList_SelectedIndexChanged);
                listBk.Visible = false;

                // w is used as listDoko's top. Both design values are scaled by the font height
                // over the design height 12, e.g. at height 15 the top is 38*15/12 = 47 and the
                // height 112*15/12 = 140; at 12 the fixed 38 and 112 are used.
                int w = (int)(38 * CurrentAutoScaleDimensions.Height / 12);
                int h = (int)(112 * CurrentAutoScaleDimensions.Height / 12);
                if (CurrentAutoScaleDimensions.Height != 12)
                {
                    listDoko.Top = w;
                    listDoko.Height = h;
                }
                else
                {
                    listDoko.Top = 38;
                    listDoko.Height = 112;
                }
            }
        }
        #endregion

        #region フォームイベント

        private void ScInputDokTpl_Load(object sender, EventArgs e)
        {
            this.MoveFormToMouse();

            // The working list starts as the template's current sub-entries; bkhlps then drops
            // helpers already in it, and Except also removes duplicate ids.
            dkhlps.AddRange(templateScdEx.TemplateScdSubs);
            TemplateScdUtil.GetBookingH(templateScdEx.TemplateScd, out bkhlps, out interbkhlps);
            bkhlps = bkhlps.Except(dkhlps.Select(s=>s.hlp)).ToArray();
            // Must run before Jump is set, because it fills tantobkhlps, which
            // HlpList_SelectedIndexChanged reads.
            this.ListUpdate();

            TemplateScdUtil.SetHlpList(listDoko, dkhlps, interbkhlps);

            // In PSB mode an other-type template starts with billing unchecked, so new entries get
            // seiq 0.
            if (PeldevexUtil.IsPsbMode() && templateScdEx.IsOther())
            {
                chkSeiq.Checked = false;
            }

            // Setting the index fires Jump_SelectedIndexChanged, so HlpList is filled when the
            // form first shows.
            Jump.SelectedIndex = 0;
        }

        private void Jump_SelectedIndexChanged(object sender, EventArgs e)
        {
            PeldevexForm.JumpHelper(Jump, HlpList, helpers);

            btnAdd.Enabled = (HlpList.Items.Count > 0);
        }

        private void Jump_Leave(object sender, EventArgs e)
        {
            // SearchSetTanto gets true when leaving Jump and false when leaving HlpList; a false
            // result means no helper matched, so Add is disabled and HlpList shows "ヘルパー無し".
            if (!PeldevexForm.SearchSetTanto(Jump, HlpList, helpers, true))
            {
                btnAdd.Enabled = false;
                HlpList.Text = "ヘルパー無し";
            }
        }

        private void HlpList_Leave(object sender, EventArgs e)
        {
            if (!PeldevexForm.SearchSetTanto(Jump, HlpList, helpers, false))
            {
                btnAdd.Enabled = false;
                HlpList.Text = "ヘルパー無し";
            }
            else
            {
                btnAdd.Enabled = true;
            }
        }

        /// <summary>
        /// ヘルパが選択された時、そのヘルパーが勤時のスケジュールであれば
        /// リストを表示する
        /// </summary>
        private void HlpList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Assumes HlpList's items run in the same order as helpers[Jump.SelectedIndex], so the
            // same index finds the helper's id.
            int h = helpers[Jump.SelectedIndex][HlpList.SelectedIndex].id;
            listBk.BeginUpdate();
            listBk.Items.Clear();
            listBk.DisplayMember = "Key";
            if (tantobkhlps.Where(bk => bk == h).Any()
                || interbkhlps.Where(bk=>bk==h).Any())
            {
                // Each booking is shown as start-end and the user's name1, with times padded to
                // four digits, e.g. sthm 900 and edhm 1030 give "0900-1030 " plus the name;
                // DisplayMember "Key" shows that string while the TemplateScd stays in Value.
                var bookingTemplateScds = from n in TemplateScdUtil.GetBookingTemplateScds(this.templateScdEx.TemplateScd.sheet, h,
                                                templateScdEx.TemplateScd.dayOfWk, templateScdEx.TemplateScd.sthm,
                                                templateScdEx.TemplateScd.edhm, templateScdEx.TemplateScd.id)
                                          select new KeyValuePair<string, TemplateScd>(
                                            string.Format("{0:0000}-{1:0000} {2}", n.sthm, n.edhm, PeldevexCache.GetRiyouByID(n.riy).name1), n);

                // OfType<object> boxes the pairs so they fit AddRange's object array.
                listBk.Items.AddRange(bookingTemplateScds.OfType<object>().ToArray());
            }
            listBk.EndUpdate();
        }

        private void listBk_DoubleClick(object sender, EventArgs e)
        {
            if (listBk.SelectedItem == null) { return; }

            FormResult sts;
            TemplateScd tscd = ((KeyValuePair<string, TemplateScd>)listBk.SelectedItem).Value;
            // Templates whose user IsSpScd are not opened; sts stays Invalid, so nothing is
            // refreshed.
            if (PeldevexCache.GetRiyouByID(tscd.riy).IsSpScd())
            {
                sts = FormResult.Invalid;
            }
            else
            {
                using (ScInputTpl frm = new ScInputTpl(tscd.id))
                {
                    frm.ShowDialog();
                    sts = frm.EndCode;
                }
            }

            //テンプレートが変更されていたら、再度勤時ヘルパーのリストを更新する
            if (sts != FormResult.Invalid)
            {
                //一応再取得
                TemplateScdUtil.GetBookingH(templateScdEx.TemplateScd, out bkhlps, out interbkhlps);
                // Except has to be applied again after the re-fetch, or helpers already in the
                // working list would return to bkhlps.
                bkhlps = bkhlps.Except(dkhlps.Select(s => s.hlp)).ToArray();
                this.ListUpdate();
                // EndCode becomes DataMod even if this dialog is cancelled later, since the other
                // template may already have changed.
                this.EndCode = FormResult.DataMod;
            }
        }

        /// <summary>
        /// KeyPreview is on, so these keys reach the form before the focused control.
        /// </summary>
        private void ScInputDokTpl_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    if (this.ActiveControl.Name == HlpList.Name)
                    {
                        //名前検索＆一致しなければヘルパー無しセット
                        if (!PeldevexForm.SearchSetTanto(Jump, HlpList, helpers, false))
                        {
                            HlpList.Text = "ヘルパー無し";

                            // Without Shift, the unmatched text stays selected for retyping;
                            // Shift+Enter still moves focus backward.
                            if (!e.Shift)
                            {
                                HlpList.SelectAll();
                                return;
                            }
                        }
                    }

                    // Moves to the next tab stop, or to the previous one with Shift, wrapping at
                    // the ends.
                    this.SelectNextControl(this.ActiveControl, !e.Shift, true, true, true);
                    break;

                case Keys.Up:
                case Keys.Down:
                    if (this.ActiveControl.Name == Jump.Name)
                    {
                        // Handled takes CycleJump's result, so the combo's own arrow handling is
                        // suppressed only when that call returns true.
                        e.Handled = PeldevexForm.CycleJump(Jump, (e.KeyCode == Keys.Up));
                    }
                    else if (this.ActiveControl.Name == HlpList.Name)
                    {
                        e.Handled = PeldevexForm.CycleList(Jump, HlpList, (e.KeyCode == Keys.Up));
                    }
                    break;

                case Keys.Escape:
                    // Setting DialogResult closes the modal dialog without saving; EndCode keeps
                    // whatever value it already had.
                    this.DialogResult = DialogResult.Cancel;
                    break;
            }
        }

        private void ScInputDokTpl_KeyPress(object sender, KeyPressEventArgs e)
        {
            //Enterが押されてビープ音がするのでその対策
            if (e.KeyChar == '\r') e.Handled = true;
        }

        private void btnAdd_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Flag read and cleared by btnAdd_Click, which then moves focus to OK.
            if (e.KeyCode == Keys.Return)
                isEnterKey = true;
        }

        private void listDoko_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listDoko.SelectedIndex != -1)
            {
                btnDel.Enabled = true;
            }
            else
            {
                btnDel.Enabled = false;
            }
        }

        /// <summary>
        /// 追加
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The selected entry is looked up again by id in PeldevexCache; ids in tantobkhlps are
            // ignored without a message.
            Helper h = PeldevexCache.GetHelperByID(helpers[Jump.SelectedIndex][HlpList.SelectedIndex].id);
            if (tantobkhlps.Where(bk=>bk==h.id).Any())
            {
                return;
            }

            string hn = h.GetName();

            if (interbkhlps.Where(bk=>bk==h.id).Any())
            {
                // The * marks the listDoko entry; cancelling the prompt adds nothing.
                hn += "*";
                if (MessageDlg.ShowBox("移動時間考慮未満ですがよろしいですか？", "情報",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                {
                    return;
                }
            }

            // The billing box decides seiq: checked gives 1 and the plain name, unchecked gives 0
            // and the name in parentheses, e.g. an unchecked inter-booked helper shows as
            // "(name*)".
            if (chkSeiq.Checked)
            {
                dkhlps.Add(new TemplateScdSub() { hlp = h.id, seiq = 1 });
                listDoko.Items.Add(hn);
            }
            else
            {
                dkhlps.Add(new TemplateScdSub() { hlp = h.id, seiq = 0 });
                listDoko.Items.Add(string.Format("({0})", hn));
            }

            btnOk.Enabled = true;

            //選択中件数リストの選択位置保存
            int index = HlpList.SelectedIndex;

            //リストボックスの更新
            ListUpdate();

            //選択中件数リストの選択位置を保存しているので、戻す
            if (HlpList.Items.Count == index)
            {
                // ListUpdate refills HlpList, so the saved index is restored afterward. If it now
                // equals Count, e.g. the last of 5 entries (index 4) was added and 4 remain, index
                // 3 is chosen; an emptied list gets -1.
                HlpList.SelectedIndex = index - 1;
            }
            else
            {
                HlpList.SelectedIndex = index;
            }

            //Enterで追加したら、OKボタンを選択する
            if (isEnterKey)
            {
                // Cleared so that a later mouse click on Add does not move focus.
                isEnterKey = false;
                btnOk.Focus();
            }
        }

        /// <summary>
        /// 削除
        /// </summary>
        private void btnDel_Click(object sender, EventArgs e)
        {
            // dkhlps and listDoko are removed from at the same index, so both must keep the same
            // order.
            int index = listDoko.SelectedIndex;
            dkhlps.Remove(dkhlps[index]);
            listDoko.Items.Remove(listDoko.Items[index]);

            //選択位置を調整
            if (listDoko.Items.Count == index)
            {
                // Removing the last row selects the one before it; removing the only row gives -1,
                // which clears the selection and so disables Delete through
                // listDoko_SelectedIndexChanged.
                listDoko.SelectedIndex = index - 1;
            }
            else
            {
                listDoko.SelectedIndex = index;
            }

            btnOk.Enabled = true;
            // Rebuilds the candidate lists from the changed working list.
            ListUpdate();
        }

        /// <summary>
        /// 終了
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // The working list is written back only here: the template's sub-entries are replaced
            // as a whole and then saved.
            this.templateScdEx.TemplateScdSubs.Clear();
            this.templateScdEx.TemplateScdSubs.AddRange(this.dkhlps);
            this.templateScdEx.Save();

            this.EndCode = FormResult.DataMod;
            this.DialogResult = DialogResult.OK;
        }
        #endregion

        #region 内部関数
        /// <summary>
        /// ヘルパーリストを初期化する
        /// </summary>
        private void ListUpdate()
        {
            // All twelve lists are emptied before they are rebuilt.
            foreach (var list in this.helpers)
            {
                list.Clear();
            }

            //指定されていないヘルパーをセット
            StringBuilder sb = new StringBuilder(5);
            // The id string starts with 0 and adds every working-list id and then every bkhlps id,
            // e.g. working ids 12 and 15 with booking id 20 give "0,12,15,20"; InitTantoList gets
            // it with the template's user id and interbkhlps.
            sb.Append(0);
            foreach (TemplateScdSub item in dkhlps)
            {
                sb.Append(',').Append(item.hlp);
            }

            foreach (var bkid in bkhlps)
            {
                sb.Append(',').Append(bkid);
            }

            PeldevexForm.InitTantoList(helpers, templateScdEx.TemplateScd.riy, sb.ToString(),interbkhlps);

            // Reset on every rebuild so that ids from an earlier run do not linger.
            tantobkhlps = new int[0];
            //TANTOオプション
            if (PeldevexUtil.peldevex_config2.ShowBookingTanto)
            {
                // Tanto helpers of the template's user that are neither in the working list nor
                // already in helpers[0] are appended to helpers[0] and recorded in tantobkhlps.
                Helper[] hlps = UserService.GetTantoHelpers(templateScdEx.TemplateScd.riy);
                List<int> tanto_hlps = new List<int>(hlps.Length);

                foreach (Helper hlp in hlps)
                {
                    //独行に含まれていない場合
                    if (!dkhlps.Where(ah => ah.hlp == hlp.id).Any()
                        //0ヘルパーに含まれていない場合
                        && !helpers[0].Where(h => h.id == hlp.id).Any())
                    {
                        // The brackets are written onto the Helper objects GetTantoHelpers returned;
                        // only helpers that are also in bkhlps get them.
                        if (bkhlps.Where(bk => bk == hlp.id).Any())
                        {
                            hlp.name1 = "[" + hlp.name1;
                            hlp.name2 += "]";
                        }

                        helpers[0].Add(hlp);
                        tanto_hlps.Add(hlp.id);
                    }
                }
                tantobkhlps = tanto_hlps.ToArray();
            }

            // Refreshes HlpList from the rebuilt lists; skipped while Jump has no selection, as
            // during the first call from Load.
            if (Jump.SelectedIndex != -1)
            {
                Jump_SelectedIndexChanged(this, EventArgs.Empty);
            }
        }
        #endregion
    }
}
