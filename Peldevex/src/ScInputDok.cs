/*
 * Lets the user pick extra helpers for one event, apart from the main helper, and saves the chosen
 * list. Load reads the helpers already attached and the booking arrays (bkhlps, interbkhlps).
 * ListUpdate then rebuilds the twelve candidate lists in helpers. Jump chooses which of those
 * lists feeds HlpList. Add and Del move helpers between HlpList and DkList, keeping dkhlps in step
 * with DkList. OK saves through SaveNewAttendHelpers, and double-clicking a booking in listBk
 * opens that booking's own form, then reloads the booking data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SynoTec.Domain;
using SynoTec.Model.Schedule;
using SynoTec.Model.User;
using SynoTec.View;
using SynoTec.Util;
using SynoTec;

namespace Peldevex
{
    /// <summary>
    /// Shown as a dialog. EndCode stays Invalid unless OK saves, or unless a booking edited from
    /// listBk returns a result other than Invalid.
    /// </summary>
    public class ScInputDok : Form
    {
        /// <summary>
        /// Set to Invalid in the constructor and to DataMod at either save point. Escape and Cancel
        /// leave it unchanged.
        /// </summary>
        public FormResult EndCode;

        private RiyouEventEx riyouEventEx;        // 行のデータ
        private int main_hlp;                     // 主ヘルパーのID
        /// <summary>
        /// Index-parallel to DkList.Items, so btnDel can use one selected index to remove from
        /// both.
        /// </summary>
        private List<AttendHelper> dkhlps;
        /// <summary>
        /// One list per Jump item: index 0 is 専任, 1 is 全, then the kana rows. Jump.SelectedIndex
        /// indexes this array directly.
        /// </summary>
        private List<Helper>[] helpers;           // ヘルパーリスト
        /// <summary>
        /// Helpers already in dkhlps are stripped from this array after each fetch.
        /// </summary>
        private int[] bkhlps;                     // 予約ヘルパー
        private int[] interbkhlps;                // 移動考慮予約ヘルパー
        /// <summary>
        /// Rebuilt by ListUpdate and empty unless ShowBookingTanto is set. btnAdd refuses any ID
        /// listed here.
        /// </summary>
        private int[] tantobkhlps;                // 専任予約ヘルパー
        /// <summary>
        /// Set when Return reaches btnAdd, so that the add moves focus to OK.
        /// </summary>
        private bool isEnterKey = false;
        /// <summary>
        /// True only for the first Jump change raised from Load, so an empty 専任 list can fall
        /// through to 全.
        /// </summary>
        private bool isFirstJump = false;

        private System.ComponentModel.IContainer components = null;
        public ComboBox HlpList;
        public ComboBox Jump;
        private Button btnAdd;
        private Button btnDel;
        private Button btnOK;
        public ListBox DkList;
        private CheckBox chkSeiq;
        private ListBox listBk;

        /// <summary>
        /// 新規登録モード用
        /// </summary>        
        public ScInputDok(int scd)
            : this(scd, 0)
        {
            // Replaces the designer title; the chained constructor runs first with main helper 0.
            this.Text = "ヘルパー選択";
        }


        /// <summary>
        /// 初期化
        /// </summary>
        public ScInputDok(int scd, int h)
        {
            // Must run before anything below, because the rest of the constructor touches the
            // controls.
            InitializeComponent();
            PeldevexForm.InitPeldevexForm(this);

            EndCode = FormResult.Invalid;
            riyouEventEx = new RiyouEventEx(scd);
            main_hlp = h;
            dkhlps = new List<AttendHelper>();
            // Twelve matches the number of Jump items.
            helpers = new List<Helper>[12];
            for (int i = 0; i < 12; i++)
            {
                helpers[i] = new List<Helper>();
            }

            // 移動時間を考慮しない設定なら、リストを隠す
            if (!PeldevexUtil.peldevex_config2.ShowBookingTanto && PeldevexUtil.peldevex_config2.InterScdMin <= 0)
            {
                // With the handler detached, listBk is never filled while it is hidden.
                HlpList.SelectedIndexChanged -= new EventHandler(HlpList_SelectedIndexChanged);
                listBk.Visible = false;
                // リストフォーム縮める
                if (CurrentAutoScaleDimensions.Height != 12)
                {
                    // Scales the designer values 38 and 112, laid out for a font height of 12, to
                    // the current height. For example, at height 15 the top is 38*15/12 = 47.5,
                    // truncated to 47, and the height is 140.
                    DkList.Top = (int) (38*CurrentAutoScaleDimensions.Height/12);
                    DkList.Height = (int) (112*CurrentAutoScaleDimensions.Height/12);
                }
                else
                {
                    DkList.Top = 38;
                    DkList.Height = 112;
                }
            }

            if (PeldevexUtil.peldevex_config2.NameBack)
            {
                // Owner draw routes painting through HlpList_DrawItem.
                HlpList.DrawMode = DrawMode.OwnerDrawFixed;
            }
        }

        private void ScInputDok_Load(object sender, EventArgs e)
        {
            PeldevexForm.MoveFormToMouse(this);

            // 選択肢リスト作成
            dkhlps.AddRange(riyouEventEx.GetAttendHelpersWithout(main_hlp));

            // 予約済みヘルパー取得
            UserService.GetBookingH(riyouEventEx.RiyouEvent, out bkhlps, out interbkhlps);
            // Except also removes duplicates. For example, bkhlps {5,7,9} with dkhlps holding 7
            // becomes {5,9}.
            bkhlps = bkhlps.Except(dkhlps.Select(s => s.hlp)).ToArray();

            // Must precede setting Jump below, because the Jump handler reads helpers.
            this.ListUpdate();
            SetHlpList(DkList, dkhlps, interbkhlps);
            if (PeldevexUtil.IsPsbMode())
            {
                // New additions then default to unchecked, which means seiq 0 and a parenthesised
                // name.
                if (riyouEventEx.IsOther()) chkSeiq.Checked = false;
            }

            this.isFirstJump = true;
            // Jump starts at -1, so this assignment raises Jump_SelectedIndexChanged and fills
            // HlpList.
            Jump.SelectedIndex = 0;
        }

        private void Jump_SelectedIndexChanged(object sender, EventArgs e)
        {
            PeldevexForm.JumpHelper(Jump, HlpList, helpers);
            // Add is usable only when the chosen list yields items.
            btnAdd.Enabled = HlpList.Items.Count > 0;


            // Falls back to 全 once, and only on the first pass.
            if (this.isFirstJump && Jump.SelectedIndex == 0 && HlpList.Items.Count == 0) Jump.SelectedIndex = 1;
            this.isFirstJump = false;
        }

        private void DkList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Delete is available only while a DkList row is selected.
            if (DkList.SelectedIndex != -1)
                btnDel.Enabled = true;
            else
                btnDel.Enabled = false;
        }

        // 右移動
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // HlpList positions map directly onto helpers[Jump.SelectedIndex], so both must keep
            // the same order.
            var id = helpers[Jump.SelectedIndex][HlpList.SelectedIndex].id;
            var h = PeldevexCache.GetHelperByID(id);

            // 本人専任予約を選択
            if (tantobkhlps.Where(bk => bk == h.id).Any()) return;

            string name = h.GetName();

            // A star marks a helper booked within the travel margin. Cancel returns without
            // adding.
            if (interbkhlps.Where(bk => bk == h.id).Any())  // 移動考慮予約済みヘルパー
            {
                name = name + "*";
                var dialog = MessageDlg.ShowBox("移動時間考慮未満ですがよろしいですか？", "情報", MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                if (dialog == DialogResult.Cancel) return;

            }
            // Uses the same display rule as SetHlpList: seiq 1 shows the plain name, and seiq 0
            // shows it in parentheses.
            if (chkSeiq.Checked)
            {
                dkhlps.Add(new AttendHelper {hlp = h.id, seiq = 1});
                DkList.Items.Add(name);
            }
            else
            {
                dkhlps.Add(new AttendHelper {hlp = h.id, seiq = 0});
                DkList.Items.Add(string.Format("({0})", name));
            }

            btnOK.Enabled = true;
            // 選択肢をひとつ上へ
            int sel = HlpList.SelectedIndex;
            // Rebuilds with the new ID included in the string passed to InitTantoList. If the list
            // shrank so that sel equals the new count, selection steps back one. For example, with
            // 3 items and index 2 selected, 2 items remain and index 1 is selected.
            ListUpdate();
            if (HlpList.Items.Count == sel)
            {
                HlpList.SelectedIndex = sel - 1;
            }
            else
            {
                HlpList.SelectedIndex = sel;
            }

            // Enter-driven adds move on to OK; mouse clicks leave focus where it is.
            if (isEnterKey)
            {
                this.isEnterKey = false;
                this.btnOK.Focus();
            }

        }

        // 左移動
        private void btnDel_Click(object sender, EventArgs e)
        {
            int sel = DkList.SelectedIndex;
            // The same sel indexes dkhlps and DkList because the two are kept in step.
            dkhlps.Remove(dkhlps[sel]);

            DkList.Items.Remove(DkList.Items[sel]);

            // 選択肢をひとつ下へ
            if (DkList.Items.Count == sel)
            {
                // Removing the last row steps back one. Removing the only row gives -1, which
                // disables btnDel through DkList_SelectedIndexChanged.
                DkList.SelectedIndex = sel - 1;
            }
            else
            {
                DkList.SelectedIndex = sel;
            }

            // OK is enabled even if the list is now empty, so an empty list can be saved.
            btnOK.Enabled = true;
            // The removed ID no longer appears in the string passed to InitTantoList.
            ListUpdate();
        }

        /// <summary>
        /// 選択肢リスト更新
        /// </summary>
        private void ListUpdate()
        {
            // All twelve lists are cleared before the rebuild.
            foreach (var list in helpers) list.Clear();

            var sb = new StringBuilder();
            // For example, main 3, dkhlps {7} and bkhlps {5,9} give "3,7,5,9".
            sb.Append(main_hlp);
            foreach (AttendHelper ah in dkhlps)
            {
                sb.Append(',').Append(ah.hlp);
            }
            foreach (int bk in bkhlps)
            {
                sb.Append(',').Append(bk);
            }
            PeldevexForm.InitTantoList(helpers, riyouEventEx.RiyouEvent.riy, sb.ToString(), interbkhlps);

            // Reset every time, so stale IDs cannot block btnAdd when the setting is off.
            this.tantobkhlps = new int[] { };
            // 予約での該当ヘルパーをリストに追加する
            if (PeldevexUtil.peldevex_config2.ShowBookingTanto)
            {
                var hps = UserService.GetTantoHelpers(riyouEventEx.RiyouEvent.riy);
                var list = new List<int>(hps.Length);
                foreach (Helper h in hps)
                {
                    // 追加済、選択ヘルパーいないか
                    if (dkhlps.Where(ah => ah.hlp == h.id).Any() ||
                        helpers[0].Where(hlp => hlp.id == h.id).Any())
                    continue;

                    // Brackets the name on the returned Helper object when that helper is in
                    // bkhlps.
                    if (bkhlps.Where(bk => bk == h.id).Any())
                    {
                        h.name1 = "[" + h.name1;
                        h.name2 = h.name2 + "]";
                    }
                    // Appended to 専任 after InitTantoList. IDs already chosen or already in that
                    // list are skipped.
                    helpers[0].Add(h);
                    list.Add(h.id);
                }
                this.tantobkhlps = list.ToArray();
            }

            if (Jump.SelectedIndex != -1) Jump_SelectedIndexChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// OK
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            riyouEventEx.SaveNewAttendHelpers(dkhlps.ToArray(), main_hlp);

            // 有効化して閉じる
            EndCode = FormResult.DataMod;
            // Setting DialogResult closes the modal form.
            DialogResult = DialogResult.OK;
        }

        # region けんさく
        // 予定担当ヘルパー移動時、カーソル先ヘルパーがリストに無かったら、
        // ひとつづつ読み取って名前が一致する物を表示する
        private void Jump_Leave(object sender, EventArgs e)
        {
            // true marks a call from Jump. When nothing matches, Add is disabled and the
            // placeholder text is shown.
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

        # endregion

        private void HlpList_SelectedIndexChanged(object sender, EventArgs e)
        {
            var id = helpers[Jump.SelectedIndex][HlpList.SelectedIndex].id;
            listBk.BeginUpdate();
            listBk.Items.Clear();
            listBk.DisplayMember = "Key";

            // Only helpers booked elsewhere get entries; for all others listBk stays empty.
            if (this.tantobkhlps.Where(bk => bk == id).Any()
                || interbkhlps.Where(bk => bk == id).Any())
            {
                var rs = UserService.GetBookingRiyouEvents(id, riyouEventEx.RiyouEvent.ymd
                    , riyouEventEx.RiyouEvent.sthm, riyouEventEx.RiyouEvent.edhm, riyouEventEx.RiyouEvent.id);
                // Each item is a pair whose Key is shown through DisplayMember. For example, sthm
                // 900 and edhm 1030 give "0900-1030 " followed by name1.
                var q = from n in rs select new KeyValuePair<string, RiyouEvent>(
                            string.Format("{0:0000}-{1:0000} {2}", n.sthm, n.edhm,
                            PeldevexCache.GetRiyouByID(n.riy).name1), n);
                // OfType<object> turns the pairs into the object[] that AddRange takes.
                listBk.Items.AddRange(q.OfType<object>().ToArray());
            }

            listBk.EndUpdate();
        }

        void listBk_DoubleClick(object sender, EventArgs e)
        {
            if (listBk.SelectedItem == null) return;
            if (Jump.SelectedIndex == -1 || HlpList.SelectedIndex == -1) return;

            var hlpid = helpers[Jump.SelectedIndex][HlpList.SelectedIndex].id;

            FormResult result;
            var riyEvt = ((KeyValuePair<string, RiyouEvent>)listBk.SelectedItem).Value;
            // IsSpScd decides which edit form opens: SpScdReg or ScInputHlp.
            if (PeldevexCache.GetRiyouByID(riyEvt.riy).IsSpScd())
            {
                using (var form = new SpScdReg(riyEvt.ymd, hlpid, riyEvt.id))
                {
                    form.ShowDialog();
                    result = form.EndCode;
                }
            }
            else
            {
                using (var form = new ScInputHlp(riyEvt.id, hlpid))
                {
                    form.ShowDialog();
                    result = form.EndCode;
                }
            }
            // Repeats the Load fetch and filtering, and sets DataMod even if this dialog is later
            // cancelled.
            if (result != FormResult.Invalid)
            {
                UserService.GetBookingH(riyouEventEx.RiyouEvent, out bkhlps, out interbkhlps);
                bkhlps = bkhlps.Except(dkhlps.Select(s => s.hlp)).ToArray();
                ListUpdate();
                EndCode = FormResult.DataMod;
            }
        }

        private void ScInputDok_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview lets the form see keys before its controls.
            if (e.KeyCode == Keys.Return)
            {
                // An unmatched name in HlpList keeps focus there and selects the text.
                // Shift+Return still moves backward.
                if (this.ActiveControl.Name == HlpList.Name
                    && !PeldevexForm.SearchSetTanto(Jump, HlpList, helpers, false))
                {
                    HlpList.Text = "ヘルパー無し";
                    if (!e.Shift)
                    {
                        HlpList.SelectAll();
                        return;
                    }
                }
                // Return acts like Tab, and Shift reverses the direction.
                this.SelectNextControl(ActiveControl, !e.Shift, true, true, true);
            }
            else if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                if (this.ActiveControl.Name == Jump.Name)
                {
                    // Handled comes from CycleJump's result.
                    e.Handled = PeldevexForm.CycleJump(Jump, e.KeyCode == Keys.Up);
                }
                else if (this.ActiveControl.Name == HlpList.Name)
                {
                    e.Handled = PeldevexForm.CycleList(Jump, HlpList, e.KeyCode == Keys.Up);
                }
            }
            else if (e.KeyCode == Keys.Escape)
            {
                // Closes without touching EndCode.
                DialogResult = DialogResult.Cancel;
            }
        }

        private void ScInputDok_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Swallows the '\r' character, since Return is already handled in KeyDown.
            if (e.KeyChar == '\r') e.Handled = true;
        }

        private void btnAdd_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Return) this.isEnterKey = true;
        }

        /// <summary>
        /// Static; fills any ListBox from an AttendHelper list using the same marks as btnAdd.
        /// </summary>
        public static void SetHlpList(ListBox HlpList, IList<AttendHelper> ahs, int[] interbkhlps)
        {
            HlpList.BeginUpdate();
            HlpList.Items.Clear();
            foreach (AttendHelper ah in ahs)
            {
                string name = PeldevexCache.GetHelperByID(ah.hlp).GetName();
                if (interbkhlps.Where(bk => bk == ah.hlp).Any()) name = name + "*";
                // Any seiq other than 1 is shown in parentheses.
                if (ah.seiq == 1)
                    HlpList.Items.Add(name);
                else
                    HlpList.Items.Add(string.Format("({0})", name));
            }
            HlpList.EndUpdate();
        }


        # region DrawItem
        private void HlpList_DrawItem(object sender, DrawItemEventArgs e)
        {
            PeldevexForm.SetItemColor((ComboBox)sender, e);
        }
        # endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Tab order runs HlpList 1, chkSeiq 2, btnAdd 3, OK 4, DkList 5, btnDel 6, listBk 7, Jump
        /// 10. The Jump item order must match the helpers indexes.
        /// </summary>
        private void InitializeComponent()
        {
            this.HlpList = new ComboBox();
            this.Jump = new ComboBox();
            this.DkList = new ListBox();
            this.btnAdd = new Button();
            this.btnDel = new Button();
            this.btnOK = new Button();
            this.chkSeiq = new CheckBox();
            this.listBk = new ListBox();
            this.SuspendLayout();
            // 
            // HlpList
            // 
            this.HlpList.FormattingEnabled = true;
            this.HlpList.Location = new System.Drawing.Point(71, 12);
            this.HlpList.Name = "HlpList";
            this.HlpList.Size = new System.Drawing.Size(96, 20);
            this.HlpList.TabIndex = 1;
            this.HlpList.DrawItem += new DrawItemEventHandler(this.HlpList_DrawItem);
            this.HlpList.SelectedIndexChanged += new EventHandler(this.HlpList_SelectedIndexChanged);
            this.HlpList.Leave += new EventHandler(this.HlpList_Leave);
            // 
            // Jump
            // 
            this.Jump.FormattingEnabled = true;
            this.Jump.ImeMode = ImeMode.NoControl;
            this.Jump.Items.AddRange(new object[] {
            "専任",
            "全",
            "あ",
            "か",
            "さ",
            "た",
            "な",
            "は",
            "ま",
            "や",
            "ら",
            "わ"});
            this.Jump.Location = new System.Drawing.Point(12, 12);
            this.Jump.Name = "Jump";
            this.Jump.Size = new System.Drawing.Size(53, 20);
            this.Jump.TabIndex = 10;
            this.Jump.SelectedIndexChanged += new EventHandler(this.Jump_SelectedIndexChanged);
            this.Jump.Leave += new EventHandler(this.Jump_Leave);
            // 
            // DkList
            // 
            this.DkList.FormattingEnabled = true;
            this.DkList.ItemHeight = 12;
            this.DkList.Location = new System.Drawing.Point(12, 74);
            this.DkList.Name = "DkList";
            this.DkList.Size = new System.Drawing.Size(97, 76);
            this.DkList.TabIndex = 5;
            this.DkList.SelectedIndexChanged += new EventHandler(this.DkList_SelectedIndexChanged);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(115, 60);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(52, 23);
            this.btnAdd.TabIndex = 3;
            this.btnAdd.Text = "追加";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            this.btnAdd.PreviewKeyDown += new PreviewKeyDownEventHandler(this.btnAdd_PreviewKeyDown);
            // 
            // btnDel
            // 
            this.btnDel.Enabled = false;
            this.btnDel.Location = new System.Drawing.Point(115, 89);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(52, 23);
            this.btnDel.TabIndex = 6;
            this.btnDel.Text = "削除";
            this.btnDel.UseVisualStyleBackColor = true;
            this.btnDel.Click += new EventHandler(this.btnDel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Enabled = false;
            this.btnOK.Location = new System.Drawing.Point(115, 127);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(52, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // chkSeiq
            // 
            this.chkSeiq.AutoSize = true;
            this.chkSeiq.Checked = true;
            this.chkSeiq.CheckState = CheckState.Checked;
            this.chkSeiq.Location = new System.Drawing.Point(115, 38);
            this.chkSeiq.Name = "chkSeiq";
            this.chkSeiq.Size = new System.Drawing.Size(48, 16);
            this.chkSeiq.TabIndex = 2;
            this.chkSeiq.Text = "請求";
            this.chkSeiq.UseVisualStyleBackColor = true;
            // 
            // listBk
            // 
            this.listBk.FormattingEnabled = true;
            this.listBk.ItemHeight = 12;
            this.listBk.Location = new System.Drawing.Point(12, 38);
            this.listBk.Name = "listBk";
            this.listBk.Size = new System.Drawing.Size(97, 28);
            this.listBk.TabIndex = 7;
            this.listBk.DoubleClick += new EventHandler(this.listBk_DoubleClick);
            // 
            // ScInputDok
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(179, 164);
            this.Controls.Add(this.listBk);
            this.Controls.Add(this.chkSeiq);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnDel);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.DkList);
            this.Controls.Add(this.HlpList);
            this.Controls.Add(this.Jump);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.ImeMode = ImeMode.On;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScInputDok";
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "同行ヘルパー";
            this.Load += new EventHandler(this.ScInputDok_Load);
            this.KeyDown += new KeyEventHandler(this.ScInputDok_KeyDown);
            this.KeyPress += new KeyPressEventHandler(this.ScInputDok_KeyPress);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
