/*
 * Shows and edits one scheduled visit for one client: its service, start, end and travel times,
 * helpers, vital signs and before and after memos. The constructor loads the visit into a
 * RiyouEventEx and wraps it in an ScInputRiyData view model, which bindingSource1 binds to the
 * controls. Load then chooses the layout, selects the stored service and applies permissions. OK
 * and Apply must call IsDoubleBooking before SaveChanges, because that method copies the memos and
 * runs BindResult. The helper dialogs reload the visit and push it into the view model. EndCode
 * tells the caller whether anything was saved or deleted.
 */
namespace Peldevex
{
    using SynoTec;
    using SynoTec.Domain;
    using SynoTec.Model.Schedule;
    using SynoTec.Util;
    using SynoTec.View;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    public class ScInputRiyA : Form
    {
        /// <summary>
        /// Today's date as a yyyymmdd integer, set once in the constructor and read only by Load.
        /// </summary>
        private int nowYmd;
        /// <summary>
        /// The visit being edited. HlpView and HlpAddDel replace it with a freshly loaded instance,
        /// so every method reads it through this field instead of keeping a copy.
        /// </summary>
        private RiyouEventEx riyouEventEx;
        /// <summary>
        /// The binding source's data. The view model itself is never rebuilt: after a reload,
        /// UpdateModelTo refreshes it instead.
        /// </summary>
        private ScInputRiyData viewModel;

        /// <summary>
        /// Outcome for the caller: Invalid when nothing was saved, DataMod after a save, history
        /// change or helper change, and DataDel after a delete.
        /// </summary>
        public SynoTec.View.FormResult EndCode;

        /// <summary>
        /// Load reads this to disable the inputs, so it has to be set before the form is shown.
        /// OK_Click reads it again when clicked.
        /// </summary>
        public bool IsReadOnly;
        /// <summary>
        /// Read by UpdateExpandedForm. Load sets it first, and Expand then flips it.
        /// </summary>
        private bool isExpanded;

        private IContainer components = null;
        private ToolTip toolTip1;
        private BindingSource bindingSource1;
        private ErrorProvider errorProvider1;
        private Label label1;
        private Label LabelYmd;
        private Label label2;
        private Label LabelRiy;
        private Label LabelHlp;
        /// <summary>
        /// Rows come from ScInputDok.SetHlpList in seiq order, so a row index is also an index into
        /// GetAttendHelpersOrderBySeiq.
        /// </summary>
        private ListBox HlpBox;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem toolStripHlpView;
        private ToolStripMenuItem toolStripHlp;
        private Button Hlp;
        private CheckBox chkNi;
        private Label label3;
        /// <summary>
        /// The designer chains this to bindingSource1 through DataMember "SrvList". Load replaces
        /// that with viewModel.SrvList directly.
        /// </summary>
        private BindingSource srvListBindingSource;
        private ComboBox SrvList;
        private CheckBox LockCheck;
        private Label label4;
        private TextBox StHm;
        private Label label5;
        private TextBox EdHm;
        private Label label6;
        /// <summary>
        /// Travel time. Shown only for service codes 06, 07 and 08 in PSB mode.
        /// </summary>
        private TextBox mvHm;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private FixTextBox Memo1;
        private CheckBox chkSyokai;
        private CheckBox chkKinkyu;
        private CheckBox chkTaisei;
        private Label label7;
        private TextBox Taion;
        private Label label8;
        private TextBox Sinpaku;
        private Label label9;
        private Label label10;
        private TextBox Hainyo;
        private Label label11;
        private TextBox Haiben;
        private Label label12;
        private TabControl tabControl2;
        private TabPage tabPage2;
        private FixTextBox Memo2;
        private TabPage tabPage3;
        /// <summary>
        /// Filled lazily. Empty text means not loaded yet.
        /// </summary>
        private TextBox kakoMemo;
        private Button OK;
        private Button Apply;
        private Button Log;
        private Button Expand;
        private Button Del;

        /// <summary>
        /// scd identifies the visit to load.
        /// </summary>
        public ScInputRiyA(int scd)
        {
            this.InitializeComponent();
            PeldevexForm.InitPeldevexForm(this);
            // Stays Cancel unless some action below records a change, so the caller can tell that
            // nothing happened.
            this.EndCode = FormResult.Invalid;

            this.riyouEventEx = new RiyouEventEx(scd);
            this.viewModel = new ScInputRiyData(this.riyouEventEx);
            // Fills the view model's service list before Load binds SrvList to it.
            this.viewModel.RefreshRiyouServices(this.riyouEventEx.GetRiyouServices(), false);

            DateTime now = DateTime.Today;
            // Packs today's date as yyyymmdd so it compares directly with RiyouEvent.ymd. Month 3,
            // day 5 adds 305.
            this.nowYmd = now.Year * 10000 + now.Month * 100 + now.Day;
        }

        private void ScInputRiyA_Load(object sender, EventArgs e)
        {
            // Visits dated today or earlier open expanded, so the vital-sign and post-visit memo
            // fields show. nowYmd and ymd are both yyyymmdd integers, so plain integer comparison
            // orders them by date.
            this.isExpanded = this.nowYmd >= this.riyouEventEx.RiyouEvent.ymd;
            this.UpdateExpandedForm();
            // StartPosition is Manual, so this call is what places the window.
            PeldevexForm.MoveFormToMouse(this);

            this.srvListBindingSource.DataSource = this.viewModel.SrvList;
            this.bindingSource1.DataSource = this.viewModel;
            // Each change of the view model pushes its values back out, so OK and Apply follow CanSubmit.
            this.viewModel.PropertyChanged += (s, a) => this.bindingSource1.ResetBindings(false);

            // The memo boxes have no bindings. A null memo leaves the box empty.
            if (this.viewModel.Memo1 != null)
            {
                this.Memo1.Text = this.viewModel.Memo1;
            }

            if (this.viewModel.Memo2 != null)
            {
                this.Memo2.Text = this.viewModel.Memo2;
            }

            // Defaults to the first entry, then selects the entry whose code matches the stored
            // service.
            this.SrvList.SelectedIndex = 0;
            bool findIt = false;
            // Built from SrvList.Items in item order, so an index into codes is also a
            // SelectedIndex.
            var codes = this.SrvList.Items.Cast<ScInputRiyData.SrvListData>().Select(item => item.Code).ToArray();
            for (int i = 0; i < codes.Length; ++i)
            {
                if (codes[i] == this.riyouEventEx.RiyouEvent.srv)
                {
                    this.SrvList.SelectedIndex = i;
                    // DataBindings[0] is the SelectedItem binding to SrvListItem, the only binding
                    // on SrvList. Writing it puts the programmatic selection into the view model.
                    this.SrvList.DataBindings[0].WriteValue();
                    findIt = true;
                    break;
                }
            }

            // No matching code: the stored service's text shows, though no list entry is selected.
            if (!findIt)
            {
                this.SrvList.Text = this.riyouEventEx.Service.txtL;
            }

            // In PSB mode kaigo visits show the kaigo service name, which replaces whatever the
            // lookup above chose.
            if (PeldevexUtil.IsPsbMode() && this.riyouEventEx.IsKaigo())
            {
                var svc = this.riyouEventEx.GetKaigoService();
                this.SrvList.Text = "介護保険 " + svc.txtL;
            }

            // The date line comes from the formatter, not from the raw ymd.
            this.LabelYmd.Text = RiyouEventFormatter.ToScInputRiyString(this.riyouEventEx.RiyouEvent);
            this.LabelRiy.Text = this.riyouEventEx.Riyou.GetName();

            this.UpdateHlpLabel();

            // Focus starts in the start time with its text selected, so typing replaces it.
            this.StHm.Select();
            this.StHm.SelectAll();

            // Read-only disables the inputs here. OK stays tied to CanSubmit, and OK_Click skips
            // saving in read-only mode, so OK only closes the form.
            if (this.IsReadOnly)
            {
                this.Hlp.Enabled = false;
                this.SrvList.Enabled = false;
                this.LockCheck.Enabled = false;
                this.StHm.Enabled = false;
                this.EdHm.Enabled = false;
                this.Memo1.Enabled = false;
                this.Taion.Enabled = false;
                this.Sinpaku.Enabled = false;
                this.Hainyo.Enabled = false;
                this.Haiben.Enabled = false;
                this.Memo2.Enabled = false;
                this.chkNi.Enabled = false;
                this.Apply.Enabled = false;
            }

            // Delete stays enabled only when the form is editable and either the user holds delete_schedule,
            // or the user holds delete_schedule_one and no helpers are assigned.
            if (this.IsReadOnly || !PeldevexRoleManager.CurrentUserCan(KOps.delete_schedule) && (!PeldevexRoleManager.CurrentUserCan(KOps.delete_schedule_one) || this.riyouEventEx.AttendHelpers.Count != 0))
            {
                // For example, a user with only delete_schedule_one on a visit with 2 helpers
                // fails the count test, so Delete is disabled.
                this.Del.Enabled = false;
            }

            // The lock box shows, checked, when logging is off, for kaigo visits in PSB mode, or
            // when the stored service code is not in the list. Checking it disables SrvList
            // through LockCheck_CheckedChanged. Otherwise it is hidden and the list stays
            // editable.
            if (!PeldevexUtil.peldevex_config2.EnableLog || PeldevexUtil.IsPsbMode() && this.riyouEventEx.IsKaigo() || !this.viewModel.SrvList.Any(n => n.Code == this.riyouEventEx.RiyouEvent.srv))
            {
                // Setting Checked raises LockCheck_CheckedChanged, which disables SrvList and puts
                // the box in tab order.
                this.LockCheck.Checked = true;
            }
            else
            {
                // The hidden box stays unchecked, so SrvList keeps its enabled default.
                this.LockCheck.Visible = false;
            }

            if (!PeldevexUtil.peldevex_config2.EnableLog || !PeldevexRoleManager.CurrentUserCan(KOps.view_past_schedule))
            {
                // History needs logging on and the view_past_schedule permission.
                this.Log.Visible = false;
            }
        }

        private void Log_Click(object sender, EventArgs e)
        {
            // The history dialog is given the visit id and is disposed when the block ends.
            using (HistoryMenu hm = new HistoryMenu(this.riyouEventEx.RiyouEvent.id))
            {
                if (hm.ShowDialog(this) == DialogResult.OK)
                {
                    // A change from the history dialog closes this form at once and reports
                    // Modified.
                    this.EndCode = FormResult.DataMod;
                    // Close ends this form without setting DialogResult here.
                    this.Close();
                }
            }
        }

        private void Del_Click(object sender, EventArgs e)
        {
            // Deletes at once. No confirmation is asked in this method, and reaching it depends on
            // Del's enabled state from Load.
            this.riyouEventEx.Delete();

            this.EndCode = FormResult.DataDel;
            this.Close();
        }

        private void OK_Click(object sender, EventArgs e)
        {
            // Read-only skips both the overlap check and the save.
            if (!this.IsReadOnly)
            {
                if (this.IsDoubleBooking())
                {
                    return;
                }
                else if (this.SaveChanges())
                {
                    // The names and count are read from riyouEventEx after SaveChanges has run.
                    MessageBox.Show(string.Format("他スケジュールとブッキングのあったヘルパー\r\n{0}の{1}名をリセットしました。", this.riyouEventEx.HlpResetNames, this.riyouEventEx.HlpResetNum), "かいすけ");
                }
            }

            // Read-only mode still closes with Modified and OK. An overlap returns earlier and
            // keeps the dialog open.
            this.EndCode = FormResult.DataMod;
            // Setting DialogResult on a modal form closes it.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Has no IsReadOnly test of its own. Load disables Apply in read-only mode.
        /// </summary>
        private void Apply_Click(object sender, EventArgs e)
        {
            if (this.IsDoubleBooking())
            {
                return;
            }
            else if (this.SaveChanges())
            {
                MessageBox.Show(string.Format("他スケジュールとブッキングのあったヘルパー\r\n{0}の{1}名をリセットしました。", this.riyouEventEx.HlpResetNames, this.riyouEventEx.HlpResetNum), "かいすけ");
            }

            // A save may reset clashing helpers, so the helper list is rebuilt while the form
            // stays open.
            this.UpdateHlpLabel();

            // Recorded even though the form stays open, so a later Escape still reports the save
            // to the caller.
            this.EndCode = FormResult.DataMod;
        }

        /// <summary>
        /// The memo boxes are not data-bound, so their text is copied in by hand. BindResult then
        /// runs before the event's fields are read, so the overlap check uses the edited times.
        /// </summary>
        private bool IsDoubleBooking()
        {
            this.viewModel.Memo1 = this.Memo1.Text;
            this.viewModel.Memo2 = this.Memo2.Text;
            // This binding step is the only place the edits reach the event before saving. Calling
            // SaveChanges without it first would save stale values.
            this.viewModel.BindResult();

            // When EnableRiyBk is off, the method only binds and returns false.
            if (PeldevexUtil.peldevex_config2.EnableRiyBk)
            {
                // These fields are read after BindResult, so they hold the edited values.
                int riy = this.riyouEventEx.RiyouEvent.riy, ymd = this.riyouEventEx.RiyouEvent.ymd, sthm = this.riyouEventEx.RiyouEvent.sthm, edhm = this.riyouEventEx.RiyouEvent.edhm;
                string srv = this.riyouEventEx.RiyouEvent.srv;
                // The visit's own id is passed so that the booking does not count as overlapping
                // itself.
                if (UserService.IsBookingR(riy, ymd, sthm, edhm, srv, this.riyouEventEx.RiyouEvent.id))
                {
                    MessageBox.Show("前後のスケジュールとのブッキングがあります。", "かいすけ");
                    // True makes OK and Apply return without saving.
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Helpers are validated before saving. Returns true when helpers that clashed with other
        /// schedules were reset, and the callers then list them.
        /// </summary>
        private bool SaveChanges()
        {
            // Runs before Save, so helpers that clash are reset in the record that gets saved.
            bool hasDoubleBooking = this.riyouEventEx.ValidateAttendHelpers();
            this.riyouEventEx.Save();

            return hasDoubleBooking;
        }

        /// <summary>
        /// Recomputed each time the menu opens, so it follows the current selection and rights.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Edit needs a selected helper. Both items also need edit rights and the edit_schedule_helper
            // permission.
            this.toolStripHlpView.Enabled = !(this.HlpBox.SelectedIndex == -1);

            // Read-only mode or missing edit_schedule_helper disables both items, whatever the
            // selection.
            if (this.IsReadOnly || !PeldevexRoleManager.CurrentUserCan(KOps.edit_schedule_helper))
            {
                this.toolStripHlpView.Enabled = false;
                this.toolStripHlp.Enabled = false;
            }
        }

        private void toolStripHlpView_Click(object sender, EventArgs e)
        {
            this.HlpView();
        }

        private void toolStripHlp_Click(object sender, EventArgs e)
        {
            this.HlpAddDel();
        }

        private void HlpBox_DoubleClick(object sender, EventArgs e)
        {
            // Double-click bypasses the context menu, so it repeats the menu's permission test.
            if (this.IsReadOnly || !PeldevexRoleManager.CurrentUserCan(KOps.edit_schedule_helper))
            {
                return;
            }

            this.HlpView();
        }

        private void Hlp_Click(object sender, EventArgs e)
        {
            this.HlpAddDel();
        }

        private void HlpView()
        {
            // With no row selected there is no helper to open.
            if (this.HlpBox.SelectedIndex == -1) return;

            // HlpBox rows are filled from this same seiq-ordered array in UpdateHlpLabel, so the
            // selected index addresses the same helper.
            AttendHelper[] ah = this.riyouEventEx.GetAttendHelpersOrderBySeiq();
            // The helper's hlp code is taken from the row at the same index in the seiq-ordered
            // array.
            using (ScInputHlp scInputHlp = new ScInputHlp(this.riyouEventEx.RiyouEvent.id, ah[this.HlpBox.SelectedIndex].hlp))
            {
                scInputHlp.ShowDialog();
                // Any result other than Invalid counts as a change here. HlpAddDel reacts only to
                // DataMod.
                if (scInputHlp.EndCode != FormResult.Invalid)
                {
                    // After the child dialog changes data, the event is reloaded from its id and
                    // pushed into the view model, so this form shows the saved state.
                    this.riyouEventEx = new RiyouEventEx(this.riyouEventEx.RiyouEvent.id);
                    this.viewModel.UpdateModelTo(this.riyouEventEx.RiyouEvent);
                    this.UpdateHlpLabel();
                    this.EndCode = FormResult.DataMod;
                }
            }
        }

        private void HlpAddDel()
        {
            // No permission test here. The Hlp button is disabled in read-only mode, and the menu
            // item is gated in contextMenuStrip1_Opening.
            using (ScInputDok scInputDok = new ScInputDok(this.riyouEventEx.RiyouEvent.id))
            {
                scInputDok.ShowDialog();
                // Only DataMod triggers the reload, so other results leave the current event and
                // view model untouched.
                if (scInputDok.EndCode == FormResult.DataMod)
                {
                    this.riyouEventEx = new RiyouEventEx(this.riyouEventEx.RiyouEvent.id);
                    this.viewModel.UpdateModelTo(this.riyouEventEx.RiyouEvent);
                    this.UpdateHlpLabel();
                    this.EndCode = FormResult.DataMod;
                }
            }
        }

        private void LockCheck_CheckedChanged(object sender, EventArgs e)
        {
            if (this.LockCheck.Checked)
            {
                this.SrvList.Enabled = false;
                // The box is in tab order only while it locks the list.
                this.LockCheck.TabStop = true;
            }
            else
            {
                this.SrvList.Enabled = true;
                this.LockCheck.TabStop = false;
            }
        }

        private void Expand_Click(object sender, EventArgs e)
        {
            this.isExpanded = !this.isExpanded;
            this.UpdateExpandedForm();
        }

        private void UpdateExpandedForm()
        {
            if (this.isExpanded)
            {
                // The button text shows the direction the next click will go.
                this.Expand.Text = "＜＜";
                this.Taion.Visible = true;
                this.Sinpaku.Visible = true;
                this.Hainyo.Visible = true;
                this.Haiben.Visible = true;
                label7.Visible = true;
                label8.Visible = true;
                label9.Visible = true;
                label10.Visible = true;
                label11.Visible = true;
                label12.Visible = true;
                this.tabControl2.Visible = true;
                // Scales the design width to the current font. At a width of 7, 496 * 7 / 6 gives
                // 578.
                if (this.CurrentAutoScaleDimensions.Width != 6f)
                {
                    // Width is the outer width. SrvList_SelectedValueChanged sets only the client
                    // height, so the two changes do not overwrite each other.
                    Width = (int)(496f * this.CurrentAutoScaleDimensions.Width / 6f);
                }
                else
                {
                    Width = 496;
                }
            }
            else
            {
                this.Expand.Text = "＞＞";
                this.Taion.Visible = false;
                this.Sinpaku.Visible = false;
                this.Hainyo.Visible = false;
                this.Haiben.Visible = false;
                label7.Visible = false;
                label8.Visible = false;
                label9.Visible = false;
                label10.Visible = false;
                label11.Visible = false;
                label12.Visible = false;
                this.tabControl2.Visible = false;

                if (this.CurrentAutoScaleDimensions.Width != 6f)
                {
                    // The collapsed width scales the same way. At a width of 7, 264 * 7 / 6 gives
                    // 308.
                    Width = (int)(264f * this.CurrentAutoScaleDimensions.Width / 6f);
                }
                else
                {
                    Width = 264;
                }
            }
        }

        private void UpdateHlpLabel()
        {
            // With 2 helpers the label reads "ヘルパー", a line break, then "2人". With none it shows
            // only "ヘルパー".
            var ahs = this.riyouEventEx.GetAttendHelpersOrderBySeiq();
            if (ahs.Length != 0)
                this.LabelHlp.Text = "ヘルパー\r\n" + ahs.Length + "人";
            else
                this.LabelHlp.Text = "ヘルパー";
            // Only the end times are used. They go to the helper list display next to each helper.
            int[] start, end;
            UserService.GetBookingH(this.riyouEventEx.RiyouEvent, out start, out end);
            // The list is filled in the order of ahs, which HlpView relies on when it maps a row
            // to a helper.
            ScInputDok.SetHlpList(this.HlpBox, ahs, end);
        }

        private void SrvList_Validated(object sender, EventArgs e)
        {
            // Pushes the travel-time text into the view model once the service choice is
            // validated, since changing the service can show or hide that field.
            this.mvHm.DataBindings[0].WriteValue();
        }

        private void SrvList_SelectedValueChanged(object sender, EventArgs e)
        {
            // With no selection there is no code to index, and the layout is left as it is.
            if (this.SrvList.SelectedIndex == -1)
            {
                return;
            }

            // Layout positions below are designed at a font height of 12. At 15 the ratio is 1.25,
            // so a top of 176 becomes 220.
            float ratio = 1f;
            if (this.CurrentAutoScaleDimensions.Height != 12f)
            {
                ratio = this.CurrentAutoScaleDimensions.Height / 12f;
            }

            // Indexed by SelectedIndex, so the list must not change between reading codes and
            // using the index.
            var codes = this.SrvList.Items.Cast<ScInputRiyData.SrvListData>().Select(item => item.Code).ToArray();
            // In PSB mode, codes 06, 07 and 08 show the travel-time row. The memo tabs and the
            // delete button shift down 25 units to make room.
            if (PeldevexUtil.IsPsbMode() && (codes[this.SrvList.SelectedIndex] == "06" || codes[this.SrvList.SelectedIndex] == "07" || codes[this.SrvList.SelectedIndex] == "08"))
            {
                // The casts truncate. At ratio 1.25, 176 gives 220, and 151 in the other branch
                // gives 188 (from 188.75).
                this.tabControl1.Top = (int)(ratio * 176f);
                this.tabControl2.Top = (int)(ratio * 176f);
                this.Del.Top = (int)(ratio * 295f);
                // Only the client height changes. The width set by UpdateExpandedForm is kept.
                this.ClientSize = new Size(this.ClientSize.Width, (int)(ratio * 330f));
                this.label6.Visible = true;
                this.mvHm.Visible = true;
            }
            else
            {
                this.tabControl1.Top = (int)(ratio * 151f);
                this.tabControl2.Top = (int)(ratio * 151f);
                this.Del.Top = (int)(ratio * 270f);
                this.ClientSize = new Size(this.ClientSize.Width, (int)(ratio * 305f));
                this.label6.Visible = false;
                // A hidden mvHm also changes Enter handling in KeyDown, where EdHm becomes the
                // last field of its column.
                this.mvHm.Visible = false;
            }
        }

        private void Hm_Leave(object sender, EventArgs e)
        {
            // This handler is attached only to StHm, EdHm and mvHm, so the cast holds.
            TextBox tb = (TextBox)sender;
            // Normalises typed times on leaving any of the three time fields.
            tb.Text = InputFormatter.TimeFormat(tb.Text);
        }

        private void ScInputRiyA_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so the form sees Enter and Escape before the focused control does.
            if (e.KeyCode == Keys.Return)
            {
                // Multiline memo boxes that accept Return keep Enter as a newline instead of
                // moving focus.
                if (this.ActiveControl is TextBox)
                {
                    TextBox t = (TextBox)this.ActiveControl;
                    if (t.Multiline && t.AcceptsReturn)
                    {
                        return;
                    }
                }

                // Enter in the service box first tries to match the typed text against the codes.
                // On no match, focus stays and the text is selected for retyping.
                if (this.ActiveControl.Name == this.SrvList.Name)
                {
                    var codes = this.SrvList.Items.Cast<ScInputRiyData.SrvListData>().Select(item => item.Code).ToArray();
                    // This is the only search done for the typed text in this method.
                    if (!PeldevexForm.SearchSetSrvList(this.SrvList, codes))
                    {
                        this.SrvList.SelectAll();
                        return;
                    }
                }

                // Formats the time and writes it to the view model now, so HasErrors below
                // reflects what was just typed and not the value from the last Leave.
                if (this.ActiveControl.Name == this.StHm.Name || this.ActiveControl.Name == this.EdHm.Name || this.ActiveControl.Name == this.mvHm.Name)
                {
                    TextBox t = (TextBox)this.ActiveControl;
                    t.Text = InputFormatter.TimeFormat(t.Text);
                    // DataBindings[0] is each box's Text binding.
                    t.DataBindings[0].WriteValue();
                }

                // While the view model reports errors, Enter from the last field of a column does
                // not move on. It reselects the field and shows the time-range error, or the list
                // error if there is none.
                if (this.viewModel.HasErrors && !e.Shift &&
                    ((this.ActiveControl.Name == this.EdHm.Name && !this.mvHm.Visible) ||
                      this.ActiveControl.Name == this.mvHm.Name || this.ActiveControl.Name == this.Haiben.Name))
                {
                    if (this.ActiveControl.Name == this.EdHm.Name)
                    {
                        this.EdHm.SelectAll();
                        // The indexer gives null when TimeRange has no error, so the list error
                        // shows instead. The tooltip sits at offset (-60, 20) for 2000 ms.
                        this.toolTip1.Show(this.viewModel["TimeRange"] ?? this.viewModel["RiyListError"], this.EdHm, -60, 20, 2000);
                    }
                    else if (this.ActiveControl.Name == this.mvHm.Name)
                    {
                        this.mvHm.SelectAll();
                        this.toolTip1.Show(this.viewModel["TimeRange"] ?? this.viewModel["RiyListError"], this.mvHm, -60, 20, 2000);
                    }
                    else if (this.ActiveControl.Name == this.Haiben.Name)
                    {
                        this.toolTip1.Show(this.viewModel["TimeRange"] ?? this.viewModel["RiyListError"], this.Haiben, -60, 20, 2000);
                    }
                    // Returning here keeps focus on the field with the error.
                    return;
                }

                // Leaving the end of a column (EdHm when the travel field is hidden, mvHm, Haiben)
                // or Shift+Enter from Taion adds one extra step. Focus therefore jumps two
                // controls in tab order here.
                if ((!e.Shift &&
                    ((this.ActiveControl.Name == this.EdHm.Name && !this.mvHm.Visible) ||
                      this.ActiveControl.Name == this.mvHm.Name || this.ActiveControl.Name == this.Haiben.Name)) ||
                    (e.Shift && this.ActiveControl.Name == this.Taion.Name))
                {
                    // Moves forward unless Shift is held. It stops only on tab stops, includes
                    // nested controls such as the memo boxes, and wraps.
                    this.SelectNextControl(this.ActiveControl, !e.Shift, true, true, true);
                }

                // Every Enter that gets this far moves focus one step, forward or back with Shift.
                this.SelectNextControl(this.ActiveControl, !e.Shift, true, true, true);
            }
            else if (e.KeyCode == Keys.Escape)
            {
                // Setting DialogResult closes the modal form. EndCode is left unchanged, so a save
                // done earlier with Apply is still reported.
                this.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Swallows the Enter character everywhere except multiline memos, because KeyDown has
        /// already handled navigation.
        /// </summary>
        private void ScInputRiyA_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                if (this.ActiveControl is TextBox)
                {
                    TextBox t = (TextBox)this.ActiveControl;
                    if (t.Multiline && t.AcceptsReturn)
                    {
                        return;
                    }
                }

                // Marking Enter handled stops the single-line boxes from reacting to it, such as
                // beeping.
                e.Handled = true;
            }
        }

        private void tabControl2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The past-memo tab loads the previous 3 visits only on first view. Empty text marks
            // the tab as not yet loaded.
            if (this.tabControl2.SelectedIndex == 1 && this.kakoMemo.Text == "")
            {
                // Uses the client id, date and start time to fetch the 3 visits before this one.
                // If the formatter returns empty text, the query runs again on each later view of
                // the tab.
                this.kakoMemo.Text = RiyouEventFormatter.ToScdMemoString(RiyouEventProvider.GetPrevRiyouEvents(this.riyouEventEx.RiyouEvent.riy, this.riyouEventEx.RiyouEvent.ymd, this.riyouEventEx.RiyouEvent.sthm, 3));
            }
        }

        /// <summary>
        /// EnNimei is read from the view model at the moment the box is checked.
        /// </summary>
        private void chkNi_CheckedChanged(object sender, EventArgs e)
        {
            // The box still checks. The tooltip only warns that this service does not allow two
            // helpers.
            if (this.chkNi.Checked && !this.viewModel.EnNimei)
            {
                toolTip1.Show("2人介護が許可されていないサービスです", this.chkNi, -50, 20, 2000);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Only components created through the container are disposed here. The other controls
            // go with the form's own disposal.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls at a 6 by 12 font base, which the width and height
        /// ratios elsewhere scale from. The Enabled bindings on Hlp, OK and Apply use
        /// DataSourceUpdateMode.Never, so they only read CanHlpChg and CanSubmit. errorProvider1
        /// shows the view model's errors beside the bound controls. The initial client size of 490
        /// by 330 matches the layout with the travel-time row.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.toolTip1 = new ToolTip(this.components);
            this.bindingSource1 = new BindingSource(this.components);
            this.errorProvider1 = new ErrorProvider(this.components);
            this.srvListBindingSource = new BindingSource(this.components);
            this.label1 = new Label();
            this.LabelYmd = new Label();
            this.label2 = new Label();
            this.LabelRiy = new Label();
            this.LabelHlp = new Label();
            this.HlpBox = new ListBox();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.toolStripHlpView = new ToolStripMenuItem();
            this.toolStripHlp = new ToolStripMenuItem();
            this.Hlp = new Button();
            this.chkNi = new CheckBox();
            this.label3 = new Label();
            this.SrvList = new ComboBox();
            this.LockCheck = new CheckBox();
            this.label4 = new Label();
            this.StHm = new TextBox();
            this.label5 = new Label();
            this.EdHm = new TextBox();
            this.label6 = new Label();
            this.mvHm = new TextBox();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.Memo1 = new FixTextBox();
            this.chkSyokai = new CheckBox();
            this.chkKinkyu = new CheckBox();
            this.chkTaisei = new CheckBox();
            this.label7 = new Label();
            this.Taion = new TextBox();
            this.label8 = new Label();
            this.Sinpaku = new TextBox();
            this.label9 = new Label();
            this.label10 = new Label();
            this.Hainyo = new TextBox();
            this.label11 = new Label();
            this.Haiben = new TextBox();
            this.label12 = new Label();
            this.tabControl2 = new TabControl();
            this.tabPage2 = new TabPage();
            this.Memo2 = new FixTextBox();
            this.tabPage3 = new TabPage();
            this.kakoMemo = new TextBox();
            this.OK = new Button();
            this.Apply = new Button();
            this.Log = new Button();
            this.Expand = new Button();
            this.Del = new Button();
            ((ISupportInitialize)this.bindingSource1).BeginInit();
            ((ISupportInitialize)this.errorProvider1).BeginInit();
            ((ISupportInitialize)this.srvListBindingSource).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.SuspendLayout();
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(ScInputRiyData);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            this.errorProvider1.DataSource = this.bindingSource1;
            // 
            // srvListBindingSource
            // 
            this.srvListBindingSource.DataMember = "SrvList";
            this.srvListBindingSource.DataSource = this.bindingSource1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "利用日";
            // 
            // LabelYmd
            // 
            this.LabelYmd.AutoSize = true;
            this.LabelYmd.Location = new Point(62, 12);
            this.LabelYmd.Name = "LabelYmd";
            this.LabelYmd.Size = new Size(27, 12);
            this.LabelYmd.TabIndex = 1;
            this.LabelYmd.Text = "Ymd";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 33);
            this.label2.Name = "label2";
            this.label2.Size = new Size(41, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "利用者";
            // 
            // LabelRiy
            // 
            this.LabelRiy.AutoSize = true;
            this.LabelRiy.Location = new Point(62, 33);
            this.LabelRiy.Name = "LabelRiy";
            this.LabelRiy.Size = new Size(22, 12);
            this.LabelRiy.TabIndex = 3;
            this.LabelRiy.Text = "Riy";
            // 
            // LabelHlp
            // 
            this.LabelHlp.AutoSize = true;
            this.LabelHlp.Location = new Point(12, 56);
            this.LabelHlp.Name = "LabelHlp";
            this.LabelHlp.Size = new Size(45, 12);
            this.LabelHlp.TabIndex = 4;
            this.LabelHlp.Text = "ヘルパー";
            // 
            // HlpBox
            // 
            this.HlpBox.ContextMenuStrip = this.contextMenuStrip1;
            this.HlpBox.FormattingEnabled = true;
            this.HlpBox.ItemHeight = 12;
            this.HlpBox.Location = new Point(63, 54);
            this.HlpBox.Name = "HlpBox";
            this.HlpBox.Size = new Size(112, 40);
            this.HlpBox.TabIndex = 5;
            this.HlpBox.TabStop = false;
            this.HlpBox.DoubleClick += new EventHandler(this.HlpBox_DoubleClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] { this.toolStripHlpView, this.toolStripHlp });
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(151, 48);
            this.contextMenuStrip1.Opening += new CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // toolStripHlpView
            // 
            this.toolStripHlpView.Name = "toolStripHlpView";
            this.toolStripHlpView.Size = new Size(150, 22);
            this.toolStripHlpView.Text = "編集(&E)";
            this.toolStripHlpView.Click += new EventHandler(this.toolStripHlpView_Click);
            // 
            // toolStripHlp
            // 
            this.toolStripHlp.Name = "toolStripHlp";
            this.toolStripHlp.Size = new Size(150, 22);
            this.toolStripHlp.Text = "追加と削除(&M)";
            this.toolStripHlp.Click += new EventHandler(this.toolStripHlp_Click);
            // 
            // Hlp
            // 
            this.Hlp.DataBindings.Add(new Binding("Enabled", this.bindingSource1, "CanHlpChg", true, DataSourceUpdateMode.Never));
            this.Hlp.Location = new Point(181, 54);
            this.Hlp.Name = "Hlp";
            this.Hlp.Size = new Size(45, 23);
            this.Hlp.TabIndex = 6;
            this.Hlp.Text = "設定";
            this.Hlp.UseVisualStyleBackColor = true;
            this.Hlp.Click += new EventHandler(this.Hlp_Click);
            // 
            // chkNi
            // 
            this.chkNi.AutoSize = true;
            this.chkNi.DataBindings.Add(new Binding("Checked", this.bindingSource1, "IsNimei", true));
            this.chkNi.Location = new Point(7, 84);
            this.chkNi.Name = "chkNi";
            this.chkNi.Size = new Size(54, 16);
            this.chkNi.TabIndex = 7;
            this.chkNi.Text = "2人介";
            this.chkNi.UseVisualStyleBackColor = true;
            this.chkNi.CheckedChanged += new EventHandler(this.chkNi_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 103);
            this.label3.Name = "label3";
            this.label3.Size = new Size(42, 12);
            this.label3.TabIndex = 8;
            this.label3.Text = "サービス";
            // 
            // SrvList
            // 
            this.SrvList.DataBindings.Add(new Binding("SelectedItem", this.bindingSource1, "SrvListItem", true));
            this.SrvList.DataSource = this.srvListBindingSource;
            this.SrvList.DisplayMember = "Name";
            this.SrvList.FormattingEnabled = true;
            this.SrvList.Location = new Point(62, 100);
            this.SrvList.Name = "SrvList";
            this.SrvList.Size = new Size(164, 20);
            this.SrvList.TabIndex = 9;
            this.SrvList.ValueMember = "Code";
            this.SrvList.SelectedValueChanged += new EventHandler(this.SrvList_SelectedValueChanged);
            this.SrvList.Validated += new EventHandler(this.SrvList_Validated);
            // 
            // LockCheck
            // 
            this.LockCheck.AutoSize = true;
            this.LockCheck.Location = new Point(231, 103);
            this.LockCheck.Name = "LockCheck";
            this.LockCheck.Size = new Size(15, 14);
            this.LockCheck.TabIndex = 10;
            this.toolTip1.SetToolTip(this.LockCheck, "誤操作を避けるため特定項目を簡易ロックします。");
            this.LockCheck.UseVisualStyleBackColor = true;
            this.LockCheck.CheckedChanged += new EventHandler(this.LockCheck_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(12, 129);
            this.label4.Name = "label4";
            this.label4.Size = new Size(53, 12);
            this.label4.TabIndex = 11;
            this.label4.Text = "開始時間";
            // 
            // StHm
            // 
            this.StHm.DataBindings.Add(new Binding("Text", this.bindingSource1, "StHm", true));
            this.StHm.Location = new Point(71, 126);
            this.StHm.MaxLength = 5;
            this.StHm.Name = "StHm";
            this.StHm.Size = new Size(45, 19);
            this.StHm.TabIndex = 12;
            this.StHm.TextAlign = HorizontalAlignment.Center;
            this.StHm.Leave += new EventHandler(this.Hm_Leave);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(122, 129);
            this.label5.Name = "label5";
            this.label5.Size = new Size(53, 12);
            this.label5.TabIndex = 13;
            this.label5.Text = "終了時間";
            // 
            // EdHm
            // 
            this.EdHm.DataBindings.Add(new Binding("Text", this.bindingSource1, "EdHm", true));
            this.EdHm.Location = new Point(181, 126);
            this.EdHm.MaxLength = 5;
            this.EdHm.Name = "EdHm";
            this.EdHm.Size = new Size(45, 19);
            this.EdHm.TabIndex = 14;
            this.EdHm.TextAlign = HorizontalAlignment.Center;
            this.EdHm.Leave += new EventHandler(this.Hm_Leave);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(12, 154);
            this.label6.Name = "label6";
            this.label6.Size = new Size(45, 12);
            this.label6.TabIndex = 15;
            this.label6.Text = "うち移動";
            // 
            // mvHm
            // 
            this.mvHm.DataBindings.Add(new Binding("Text", this.bindingSource1, "MvHm", true));
            this.mvHm.Location = new Point(71, 151);
            this.mvHm.MaxLength = 5;
            this.mvHm.Name = "mvHm";
            this.mvHm.Size = new Size(45, 19);
            this.mvHm.TabIndex = 16;
            this.mvHm.TextAlign = HorizontalAlignment.Center;
            this.mvHm.Leave += new EventHandler(this.Hm_Leave);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Location = new Point(14, 176);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(212, 111);
            this.tabControl1.TabIndex = 17;
            this.tabControl1.TabStop = false;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.Memo1);
            this.tabPage1.Location = new Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(204, 85);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "事前メモ";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // Memo1
            // 
            this.Memo1.AcceptsReturn = true;
            this.Memo1.Dock = DockStyle.Fill;
            this.Memo1.ImeMode = ImeMode.On;
            this.Memo1.Location = new Point(3, 3);
            this.Memo1.Multiline = true;
            this.Memo1.Name = "Memo1";
            this.Memo1.Size = new Size(198, 79);
            this.Memo1.TabIndex = 0;
            // 
            // chkSyokai
            // 
            this.chkSyokai.AutoSize = true;
            this.chkSyokai.DataBindings.Add(new Binding("Checked", this.bindingSource1, "IsSyokai", true));
            this.chkSyokai.Location = new Point(295, 29);
            this.chkSyokai.Name = "chkSyokai";
            this.chkSyokai.Size = new Size(72, 16);
            this.chkSyokai.TabIndex = 18;
            this.chkSyokai.Text = "初回加算";
            this.chkSyokai.UseVisualStyleBackColor = true;
            this.chkSyokai.Visible = false;
            // 
            // chkKinkyu
            // 
            this.chkKinkyu.AutoSize = true;
            this.chkKinkyu.DataBindings.Add(new Binding("Checked", this.bindingSource1, "IsKinkyu", true));
            this.chkKinkyu.Location = new Point(295, 51);
            this.chkKinkyu.Name = "chkKinkyu";
            this.chkKinkyu.Size = new Size(108, 16);
            this.chkKinkyu.TabIndex = 19;
            this.chkKinkyu.Text = "緊急時対応加算";
            this.chkKinkyu.UseVisualStyleBackColor = true;
            this.chkKinkyu.Visible = false;
            // 
            // chkTaisei
            // 
            this.chkTaisei.AutoSize = true;
            this.chkTaisei.DataBindings.Add(new Binding("Checked", this.bindingSource1, "IsTaisei", true));
            this.chkTaisei.Location = new Point(295, 73);
            this.chkTaisei.Name = "chkTaisei";
            this.chkTaisei.Size = new Size(108, 16);
            this.chkTaisei.TabIndex = 20;
            this.chkTaisei.Text = "痰吸引体制加算";
            this.chkTaisei.UseVisualStyleBackColor = true;
            this.chkTaisei.Visible = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(260, 103);
            this.label7.Name = "label7";
            this.label7.Size = new Size(29, 12);
            this.label7.TabIndex = 21;
            this.label7.Text = "体温";
            // 
            // Taion
            // 
            this.Taion.DataBindings.Add(new Binding("Text", this.bindingSource1, "Taion", true));
            this.Taion.Location = new Point(295, 100);
            this.Taion.Name = "Taion";
            this.Taion.Size = new Size(40, 19);
            this.Taion.TabIndex = 22;
            this.Taion.TextAlign = HorizontalAlignment.Center;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(341, 103);
            this.label8.Name = "label8";
            this.label8.Size = new Size(49, 12);
            this.label8.TabIndex = 23;
            this.label8.Text = "度\u3000心拍";
            // 
            // Sinpaku
            // 
            this.Sinpaku.DataBindings.Add(new Binding("Text", this.bindingSource1, "Sinpaku", true));
            this.Sinpaku.Location = new Point(396, 100);
            this.Sinpaku.Name = "Sinpaku";
            this.Sinpaku.Size = new Size(40, 19);
            this.Sinpaku.TabIndex = 24;
            this.Sinpaku.TextAlign = HorizontalAlignment.Center;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new Point(442, 103);
            this.label9.Name = "label9";
            this.label9.Size = new Size(35, 12);
            this.label9.TabIndex = 25;
            this.label9.Text = "回/分";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new Point(260, 129);
            this.label10.Name = "label10";
            this.label10.Size = new Size(29, 12);
            this.label10.TabIndex = 26;
            this.label10.Text = "排尿";
            // 
            // Hainyo
            // 
            this.Hainyo.DataBindings.Add(new Binding("Text", this.bindingSource1, "Hainyo", true));
            this.Hainyo.Location = new Point(295, 126);
            this.Hainyo.Name = "Hainyo";
            this.Hainyo.Size = new Size(40, 19);
            this.Hainyo.TabIndex = 27;
            this.Hainyo.TextAlign = HorizontalAlignment.Center;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new Point(341, 129);
            this.label11.Name = "label11";
            this.label11.Size = new Size(49, 12);
            this.label11.TabIndex = 28;
            this.label11.Text = "回\u3000排便";
            // 
            // Haiben
            // 
            this.Haiben.DataBindings.Add(new Binding("Text", this.bindingSource1, "Haiben", true));
            this.Haiben.Location = new Point(396, 126);
            this.Haiben.Name = "Haiben";
            this.Haiben.Size = new Size(40, 19);
            this.Haiben.TabIndex = 29;
            this.Haiben.TextAlign = HorizontalAlignment.Center;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new Point(442, 129);
            this.label12.Name = "label12";
            this.label12.Size = new Size(17, 12);
            this.label12.TabIndex = 30;
            this.label12.Text = "回";
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.tabPage2);
            this.tabControl2.Controls.Add(this.tabPage3);
            this.tabControl2.Location = new Point(265, 176);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new Size(212, 111);
            this.tabControl2.TabIndex = 31;
            this.tabControl2.TabStop = false;
            this.tabControl2.SelectedIndexChanged += new EventHandler(this.tabControl2_SelectedIndexChanged);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.Memo2);
            this.tabPage2.Location = new Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(204, 85);
            this.tabPage2.TabIndex = 0;
            this.tabPage2.Text = "事後メモ";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // Memo2
            // 
            this.Memo2.AcceptsReturn = true;
            this.Memo2.Dock = DockStyle.Fill;
            this.Memo2.ImeMode = ImeMode.On;
            this.Memo2.Location = new Point(3, 3);
            this.Memo2.Multiline = true;
            this.Memo2.Name = "Memo2";
            this.Memo2.Size = new Size(198, 79);
            this.Memo2.TabIndex = 0;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.kakoMemo);
            this.tabPage3.Location = new Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new Padding(3);
            this.tabPage3.Size = new Size(204, 85);
            this.tabPage3.TabIndex = 1;
            this.tabPage3.Text = "過去メモ";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // kakoMemo
            // 
            this.kakoMemo.AcceptsReturn = true;
            this.kakoMemo.Dock = DockStyle.Fill;
            this.kakoMemo.Location = new Point(3, 3);
            this.kakoMemo.Multiline = true;
            this.kakoMemo.Name = "kakoMemo";
            this.kakoMemo.ScrollBars = ScrollBars.Vertical;
            this.kakoMemo.Size = new Size(198, 79);
            this.kakoMemo.TabIndex = 0;
            // 
            // OK
            // 
            this.OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.OK.DataBindings.Add(new Binding("Enabled", this.bindingSource1, "CanSubmit", true, DataSourceUpdateMode.Never));
            this.OK.Location = new Point(357, 295);
            this.OK.Name = "OK";
            this.OK.Size = new Size(70, 23);
            this.OK.TabIndex = 32;
            this.OK.Text = "OK";
            this.OK.UseVisualStyleBackColor = true;
            this.OK.Click += new EventHandler(this.OK_Click);
            // 
            // Apply
            // 
            this.Apply.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.Apply.DataBindings.Add(new Binding("Enabled", this.bindingSource1, "CanSubmit", true, DataSourceUpdateMode.Never));
            this.Apply.Location = new Point(433, 295);
            this.Apply.Name = "Apply";
            this.Apply.Size = new Size(45, 23);
            this.Apply.TabIndex = 33;
            this.Apply.Text = "適用";
            this.Apply.UseVisualStyleBackColor = true;
            this.Apply.Click += new EventHandler(this.Apply_Click);
            // 
            // Log
            // 
            this.Log.Location = new Point(433, 12);
            this.Log.Name = "Log";
            this.Log.Size = new Size(45, 23);
            this.Log.TabIndex = 34;
            this.Log.Text = "履歴";
            this.Log.UseVisualStyleBackColor = true;
            this.Log.Click += new EventHandler(this.Log_Click);
            // 
            // Expand
            // 
            this.Expand.Location = new Point(201, 12);
            this.Expand.Name = "Expand";
            this.Expand.Size = new Size(45, 23);
            this.Expand.TabIndex = 35;
            this.Expand.Text = "＜＜";
            this.Expand.UseVisualStyleBackColor = true;
            this.Expand.Click += new EventHandler(this.Expand_Click);
            // 
            // Del
            // 
            this.Del.Location = new Point(12, 295);
            this.Del.Name = "Del";
            this.Del.Size = new Size(70, 23);
            this.Del.TabIndex = 36;
            this.Del.Text = "削除";
            this.Del.UseVisualStyleBackColor = true;
            this.Del.Click += new EventHandler(this.Del_Click);
            // 
            // ScInputRiyA
            // 
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(490, 330);
            this.Controls.Add(this.Del);
            this.Controls.Add(this.Expand);
            this.Controls.Add(this.Log);
            this.Controls.Add(this.Apply);
            this.Controls.Add(this.OK);
            this.Controls.Add(this.tabControl2);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.Haiben);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.Hainyo);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.Sinpaku);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.Taion);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.chkTaisei);
            this.Controls.Add(this.chkKinkyu);
            this.Controls.Add(this.chkSyokai);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.mvHm);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.EdHm);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.StHm);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.LockCheck);
            this.Controls.Add(this.SrvList);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.chkNi);
            this.Controls.Add(this.Hlp);
            this.Controls.Add(this.HlpBox);
            this.Controls.Add(this.LabelHlp);
            this.Controls.Add(this.LabelRiy);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.LabelYmd);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.ImeMode = ImeMode.Off;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScInputRiyA";
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "利用者スケジュール";
            this.Load += new EventHandler(this.ScInputRiyA_Load);
            this.KeyDown += new KeyEventHandler(this.ScInputRiyA_KeyDown);
            this.KeyPress += new KeyPressEventHandler(this.ScInputRiyA_KeyPress);
            ((ISupportInitialize)this.bindingSource1).EndInit();
            ((ISupportInitialize)this.errorProvider1).EndInit();
            ((ISupportInitialize)this.srvListBindingSource).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabControl2.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
