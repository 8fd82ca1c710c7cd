/*
 * Drives a schedule-template editor dialog in which the caller opens an existing entry by id or
 * starts a new one from a sheet and day of week plus either a user or a helper and service. A
 * TemplateScdEx holds the record and the ScInputTplData view model wraps it, and the designer's
 * binding sources connect that view model to the controls once Load runs. Enter is routed through
 * the form's KeyDown handler, so typing moves field to field and reaching the last time field
 * leads to OK or Apply. Apply and OK call SaveChanges, Delete removes the record, and EndCode
 * tells the caller what happened.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SynoTec;
using SynoTec.View;
using SynoTec.Util;
using SynoTec.Model.Schedule;
using SynoTec.Model.User;
using SynoTec.Domain;

namespace Peldevex
{
    public partial class ScInputTpl : Form
    {
        /// <summary>
        /// Starts as FormResult.Invalid and becomes DataMod after any save or helper change, or
        /// DataDel after a delete, so the caller can read it once the dialog closes.
        /// </summary>
        public FormResult EndCode;
        TemplateScdEx _templateScdEx;
        ScInputTplData _viewModel;
        /// <summary>
        /// Per-jump-key user lists: the first index follows Jump.SelectedIndex and the second
        /// follows RiyList.SelectedIndex, as RiyList_SelectedIndexChanged reads them.
        /// </summary>
        List<Riyou>[] _riyous;

        /// <summary>
        /// Shared setup that each public constructor chains to before it builds its own record and
        /// view model.
        /// </summary>
        ScInputTpl()
        {
            InitializeComponent();
            PeldevexForm.InitPeldevexForm(this);
            EndCode = FormResult.Invalid;
            _riyous = PeldevexForm.InitRiyCombo(RiyList);
        }

        /// <summary>
        /// Edits an existing entry loaded by id, so the user is preselected from the record and
        /// both user choosers are locked.
        /// </summary>
        public ScInputTpl(int skd)
            : this()
        {
            _templateScdEx = new TemplateScdEx(skd);
            _viewModel = new ScInputTplData(_templateScdEx);
            PeldevexForm.SetJumpAndList(Jump, RiyList, _riyous, _templateScdEx.TemplateScd.riy);
            Jump.Enabled = false;
            RiyList.Enabled = false;
            UpdateHlpLabel();
        }

        /// <summary>
        /// Starts a new entry for a fixed user r, so the user choosers are locked as well; the
        /// delete button reads as a close button until the first Apply.
        /// </summary>
        public ScInputTpl(byte sheet, byte dayOfWk, int r)
            : this()
        {
            _templateScdEx = new TemplateScdEx(sheet, dayOfWk, r);
            _viewModel = new ScInputTplData(_templateScdEx);
            this.btnDel.Text = "閉じる";
            PeldevexForm.SetJumpAndList(Jump, RiyList, _riyous, r);
            Jump.Enabled = false;
            RiyList.Enabled = false;
        }

        /// <summary>
        /// Starts a new entry for helper h and service srv, where the user is still to be chosen,
        /// so Jump and RiyList stay enabled.
        /// </summary>
        public ScInputTpl(byte sheet, byte dayOfWk, int h, string srv)
            : this()
        {
            _templateScdEx = new TemplateScdEx(sheet, dayOfWk, srv);
            _viewModel = new ScInputTplData(_templateScdEx);
            this.btnDel.Text = "閉じる";
            // The helper's seiq is 1 unless IsPsbMode holds and the record IsOther, in which case
            // it is 0; UpdateHlpLabel lists seiq 0 entries last.
            byte seiq = 1;
            if (PeldevexUtil.IsPsbMode() && _templateScdEx.IsOther())
            {
                seiq = 0;
            }
            _templateScdEx.TemplateScdSubs.Add(new TemplateScdSub()
            {
                hlp = h,
                seiq = seiq
            });
            // Firing Jump_SelectedIndexChanged here fills RiyList, and that handler calls
            // _viewModel, so the view model has to be created first.
            Jump.SelectedIndex = 0;
            UpdateHlpLabel();
        }

        private void ScInputTpl_Load(object sender, EventArgs e)
        {
            PeldevexForm.MoveFormToMouse(this);

            // Both sources are attached here and not in the constructors, so the bindings read a
            // view model that is fully built.
            srvListBindingSource.DataSource = _viewModel.SrvList;
            bindingSource1.DataSource = _viewModel;
            // Each change of the view model pushes its values back out, so OK follows CanSubmit.
            _viewModel.PropertyChanged += (s, a) => bindingSource1.ResetBindings(false);
            if (_viewModel.Memo != null)
            {
                this.txtMemo.Text = _viewModel.Memo;
            }
            // For an existing entry the stored service code is looked up among the list items; if
            // none matches, the selection is cleared and the service's text from PeldevexCache is
            // shown instead.
            if (_templateScdEx.Exists)
            {
                bool success = false;
                var srvCodes = SrvList.Items.Cast<ScInputRiyData.SrvListData>().Select(item => item.Code).ToArray();
                for (int i = 0; i < srvCodes.Length; i++)
                {
                    if (srvCodes[i] == _templateScdEx.TemplateScd.srv)
                    {
                        SrvList.SelectedIndex = i;
                        success = true;
                        break;
                    }
                }
                if (!success)
                {
                    SrvList.SelectedIndex = -1;
                    SrvList.Text = PeldevexCache.GetService(_templateScdEx.TemplateScd.srv).txtL;
                }
                // WriteValue pushes the chosen SelectedItem into SrvListItem at once rather than
                // waiting for validation.
                SrvList.DataBindings[0].WriteValue();
                // Focus starts on the start time with its text selected, so it can be overwritten
                // directly.
                stHm.Select();
                stHm.SelectAll();
            }
            else if (SrvList.Items.Count > 0)
            {
                SrvList.SelectedIndex = 0;
                SrvList.DataBindings[0].WriteValue();
            }
            label1.Text = TemplateScdFormatter.ToLabelString(_templateScdEx.TemplateScd.dayOfWk);
        }

        private void Jump_SelectedIndexChanged(object sender, EventArgs e)
        {
            PeldevexForm.JumpRiyou(Jump, RiyList, _riyous);
            _viewModel.RiyListError(RiyList.Items.Count > 0);
        }

        private void RiyList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores the chosen user's id on the record, then reloads the view model's service
            // list with that user's services.
            _templateScdEx.TemplateScd.riy = _riyous[Jump.SelectedIndex][RiyList.SelectedIndex].id;
            _viewModel.RefreshRiyouServices(_templateScdEx.GetRiyouServices());
        }

        private void Jump_Leave(object sender, EventArgs e)
        {
            // The true argument makes the search run in its Jump form; if no user is found,
            // RiyList shows a placeholder text and the view model is flagged with a user error.
            if (!PeldevexForm.SearchSetRiyou(Jump, RiyList, _riyous, true))
            {
                RiyList.Text = "利用者無し";
                _viewModel.RiyListError(false);
            }
        }

        private void RiyList_Leave(object sender, EventArgs e)
        {
            if (!PeldevexForm.SearchSetRiyou(Jump, RiyList, _riyous))
            {
                RiyList.Text = "利用者無し";
                _viewModel.RiyListError(false);
            }
            else
            {
                _viewModel.RiyListError(true);
            }
        }

        private void SrvList_Leave(object sender, EventArgs e)
        {
            var srvCodes = SrvList.Items.Cast<ScInputRiyData.SrvListData>().Select(item => item.Code).ToArray();
            // If the typed service text does not resolve to a list code, the first service is
            // selected instead.
            if (!PeldevexForm.SearchSetSrvList(SrvList, srvCodes))
            {
                SrvList.SelectedIndex = 0;
            }
        }

        private void SrvList_Validated(object sender, EventArgs e)
        {
            // Pushes the travel-time text back into the view model after the service has been
            // validated.
            mvHm.DataBindings[0].WriteValue();
        }

        /// <summary>
        /// Two layouts: with IsPsbMode and service code 06, 07 or 08 the travel-time row is shown;
        /// otherwise it is hidden and everything below moves up 25 design pixels, e.g. the helper
        /// label from 139 to 114 and the client height from 297 to 272.
        /// </summary>
        private void SrvList_SelectedValueChanged(object sender, EventArgs e)
        {
            if (SrvList.SelectedIndex == -1)
            {
                return;
            }

            // The design positions assume a 12-pixel font height; at a height of 15 the factor is
            // 1.25, so 139 becomes (int)173.75 = 173.
            var dpi = 1.0f;
            if (this.CurrentAutoScaleDimensions.Height != 12)
            {
                dpi = this.CurrentAutoScaleDimensions.Height / 12;
            }
            var srvCodes = SrvList.Items.Cast<ScInputRiyData.SrvListData>().Select(item => item.Code).ToArray();
            if (PeldevexUtil.IsPsbMode() && (srvCodes[SrvList.SelectedIndex] == "06" ||
                srvCodes[SrvList.SelectedIndex] == "07" || srvCodes[SrvList.SelectedIndex] == "08"))
            {
                this.label7.Top = (int)(dpi * 139);
                this.listHlp.Top = (int)(dpi * 134);
                this.btnHlp.Top = (int)(dpi * 151);
                this.tabControl1.Top = (int)(dpi * 180);
                this.btnOk.Top = (int)(dpi * 262);
                this.btnApply.Top = (int)(dpi * 262);
                this.btnDel.Top = (int)(dpi * 262);
                this.ClientSize = new Size(this.ClientSize.Width, (int)(dpi * 297));
                this.label6.Visible = true;
                this.mvHm.Visible = true;
            }
            else
            {
                this.label7.Top = (int)(dpi * 114);
                this.listHlp.Top = (int)(dpi * 109);
                this.btnHlp.Top = (int)(dpi * 126);
                this.tabControl1.Top = (int)(dpi * 155);
                this.btnOk.Top = (int)(dpi * 237);
                this.btnApply.Top = (int)(dpi * 237);
                this.btnDel.Top = (int)(dpi * 237);
                this.ClientSize = new Size(this.ClientSize.Width, (int)(dpi * 272));
                this.label6.Visible = false;
                this.mvHm.Visible = false;
            }
        }

        private void Hm_Leave(object sender, EventArgs e)
        {
            // Normalizes the typed time with InputFormatter.TimeFormat when any of the three time
            // boxes loses focus.
            var box = sender as TextBox;
            box.Text = InputFormatter.TimeFormat(box.Text);
        }

        private void ScInputTpl_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter is handled here because KeyPreview is on; a multiline box that accepts Return
            // keeps the key for a new line.
            if (e.KeyCode == Keys.Return)
            {
                if (this.ActiveControl is TextBox)
                {
                    var box = this.ActiveControl as TextBox;
                    if (box.Multiline && box.AcceptsReturn)
                    {
                        return;
                    }
                }
                // An unresolved user shows the placeholder text; without Shift the focus stays put
                // with the text selected, while Shift still moves back.
                if (this.ActiveControl.Name == RiyList.Name)
                {
                    if (!PeldevexForm.SearchSetRiyou(Jump, RiyList, _riyous))
                    {
                        RiyList.Text = "利用者無し";
                        if (!e.Shift)
                        {
                            RiyList.SelectAll();
                            return;
                        }
                    }
                }
                if (this.ActiveControl.Name == SrvList.Name)
                {
                    var srvCodes = SrvList.Items.Cast<ScInputRiyData.SrvListData>().Select(item => item.Code).ToArray();
                    if (!PeldevexForm.SearchSetSrvList(SrvList, srvCodes))
                    {
                        SrvList.SelectAll();
                        return;
                    }
                }
                // The time is formatted and written to the view model before the error check
                // below, so HasErrors sees the value just typed.
                if (this.ActiveControl.Name == stHm.Name ||
                    this.ActiveControl.Name == edHm.Name ||
                    this.ActiveControl.Name == mvHm.Name)
                {
                    var box = this.ActiveControl as TextBox;
                    box.Text = InputFormatter.TimeFormat(box.Text);
                    box.DataBindings[0].WriteValue();
                }
                // The last time field is edHm when the travel row is hidden and mvHm when it is
                // shown; Enter there checks errors and then jumps to OK for an existing entry or
                // Apply for a new one.
                if (!e.Shift && (this.ActiveControl.Name == edHm.Name && !mvHm.Visible ||
                    this.ActiveControl.Name == mvHm.Name))
                {
                    if (_viewModel.HasErrors)
                    {
                        if(this.ActiveControl.Name == edHm.Name)
                        {
                            edHm.SelectAll();
                            // Shows the time-range error, or the user error when there is no
                            // time-range error, for two seconds below the field.
                            toolTip1.Show(_viewModel["TimeRange"] ?? _viewModel["RiyListError"], edHm, -60, 20, 2000);
                        }
                        else
                        {
                            mvHm.SelectAll();
                            toolTip1.Show(_viewModel["TimeRange"] ?? _viewModel["RiyListError"], mvHm, -60, 20, 2000);
                        }
                        return;
                    }
                    if (_templateScdEx.Exists)
                    {
                        this.btnOk.Select();
                    }
                    else
                    {
                        this.btnApply.Select();
                    }
                }
                else if (this.ActiveControl.Name == btnApply.Name)
                {
                    // Read before the apply runs, so the helper dialog opens after the first save
                    // of a new entry.
                    bool doHlpSet = !_templateScdEx.Exists;
                    btnApply_Click(this, EventArgs.Empty);
                    if (doHlpSet)
                    {
                        btnHlp_Click(this, EventArgs.Empty);
                    }
                    if (e.Shift)
                    {
                        this.edHm.Select();
                    }
                    else
                    {
                        this.btnOk.Select();
                    }
                }
                else
                {
                    // Any other control moves focus forward, or backward with Shift, as Tab and
                    // Shift+Tab would.
                    this.SelectNextControl(this.ActiveControl, !e.Shift, true, true, true);
                }
            }
            else if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                if (this.ActiveControl.Name == Jump.Name)
                {
                    // Up and Down cycle the jump key or the user list, and the key is marked
                    // handled only when the helper reports it did so.
                    e.Handled = PeldevexForm.CycleJump(Jump, e.KeyCode == Keys.Up);
                }
                else if (this.ActiveControl.Name == RiyList.Name)
                {
                    e.Handled = PeldevexForm.CycleList(Jump, RiyList, e.KeyCode == Keys.Up);
                }
            }
            else if (e.KeyCode == Keys.Escape)
            {
                // Setting DialogResult closes the dialog when it is shown modally.
                this.DialogResult = DialogResult.Cancel;
            }
        }

        private void ScInputTpl_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Swallows the Enter character that KeyDown has already acted on, except in a
            // multiline box that accepts Return.
            if (e.KeyChar == '\r')
            {
                if (this.ActiveControl is TextBox)
                {
                    var box = this.ActiveControl as TextBox;
                    if (box.Multiline && box.AcceptsReturn)
                    {
                        return;
                    }
                }
                e.Handled = true;
            }
        }

        private void btnApply_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
             // Marking Return as an input key lets it reach the form's KeyDown handler on this
             // button instead of being treated as a dialog key.
             if (e.KeyCode == Keys.Return)
            {
                e.IsInputKey = true;
            }
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            // Once saved, the entry exists, so the button goes back to deleting it.
            this.btnDel.Text = "削除";
            SaveChanges();
            UpdateHlpLabel();
            EndCode = FormResult.DataMod;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            SaveChanges();
            EndCode = FormResult.DataMod;
            this.DialogResult = DialogResult.OK;
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            // Deletes the record, reports DataDel and closes the form.
            _templateScdEx.Delete();
            EndCode = FormResult.DataDel;
            this.Close();
        }

        private void btnHlp_Click(object sender, EventArgs e)
        {
            // Opens the helper dialog for this template's id; on DataMod the record is reloaded
            // from that id and the view model is pointed at the fresh copy, so later saves start
            // from the reloaded data.
            ScInputDokTpl form = new ScInputDokTpl(_templateScdEx.TemplateScd.id);
            form.ShowDialog();
            if (form.EndCode == FormResult.DataMod)
            {
                _templateScdEx = new TemplateScdEx(_templateScdEx.TemplateScd.id);
                _viewModel.UpdateModelTo(_templateScdEx.TemplateScd);
                UpdateHlpLabel();
                EndCode = FormResult.DataMod;
            }
            form.Dispose();
        }

        private bool SaveChanges()
        {
            // The memo box has no data binding, so its text is copied into the view model by hand
            // before BindResult.
            _viewModel.Memo = this.txtMemo.Text;
            _viewModel.BindResult();
            // Helpers double-booked with other schedules are reset before saving, and the returned
            // flag triggers a message listing their names and count.
            bool resetFlag = _templateScdEx.ValidateAttendHelpers();
            _templateScdEx.Save();
            if (resetFlag)
            {
                MessageBox.Show(string.Format("他スケジュールとブッキングのあったヘルパー\r\n{0}の{1}名をリセットしました。",
                    _templateScdEx.HlpResetNames, _templateScdEx.HlpResetNum), "かいすけ");
            }
            return resetFlag;
        }

        private void UpdateHlpLabel()
        {
            // OrderBy on a bool puts false first, so entries with a nonzero seiq are listed ahead
            // of seiq 0 entries, each group keeping its order.
            var templateScdSubs = _templateScdEx.TemplateScdSubs.OrderBy(n => n.seiq == 0).ToArray();
            int[] ks, tk;
            // Only tk is passed on to fill the helper list box.
            TemplateScdUtil.GetBookingH(_templateScdEx.TemplateScd, out ks, out tk);
            TemplateScdUtil.SetHlpList(listHlp, templateScdSubs, tk);
        }

        private void chkNi_CheckedChanged(object sender, EventArgs e)
        {
            // Checking two-person care on a service whose EnNimei is false shows a warning tooltip
            // for two seconds but leaves the box checked.
            if (chkNi.Checked && !_viewModel.EnNimei)
            {
                toolTip1.Show("2人介護が許可されていないサービスです", chkNi, -50, 20, 2000);
            }
        }
    }
}
