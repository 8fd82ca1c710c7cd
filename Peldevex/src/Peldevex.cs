/*
 * Two modal Windows Forms dialogs, each reporting to its caller through the public EndCode field,
 * which starts as Invalid and is read once the dialog has closed. ScSelectTpl loads templates in
 * its Load handler. A button or a list pick then hides it, runs ScInputTpl modally, maps the
 * child's outcome to DataMod, and closes itself. SpScdReg chains each public constructor through a
 * private one that loads _others and the view model. Its OK button validates, checks for booking
 * clashes and saves, and its other button closes and deletes when the entry already exists.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using SynoTec.Util;
using SynoTec.Domain;
using SynoTec.Model.Schedule;
using SynoTec.Model.User;


namespace Peldevex {
	/// <summary>
	/// Lists the template schedules for one sheet, weekday and id, and opens the chosen one or a
	/// new one in ScInputTpl. EndCode stays Invalid unless that child dialog reports a result.
	/// </summary>
	public class ScSelectTpl : Form {
		private byte _sheet;
		private byte _dayOfWk;
		private int _id;
		private bool _isHlp;
		/// <summary>
		/// Stays null until ScSelectTpl_Load runs. listSc_SelectedIndexChanged indexes it.
		/// </summary>
		private TemplateScd[] _templateScd;
		public SynoTec.View.FormResult EndCode;

		public ScSelectTpl(byte sheet, byte dayOfWk, int id, bool isHlp) {
			InitializeComponent();
			SynoTec.View.PeldevexForm.InitPeldevexForm(this);
			EndCode = SynoTec.View.FormResult.Invalid;
			_sheet = sheet;
			_dayOfWk = dayOfWk;
			_id = id;
			_isHlp = isHlp;
		}
		private void ScSelectTpl_Load(object sender, EventArgs e) {
			// StartPosition is Manual in InitializeComponent, so the position set here is kept
			// when the form is shown.
			SynoTec.View.PeldevexForm.MoveFormToMouse(this);
			label1.Text = TemplateScdFormatter.ToLabelString(_dayOfWk);
			// _isHlp picks both the query and the row formatter, so the list text always matches
			// the kind of record loaded.
			if ( _isHlp ) {
				_templateScd = TemplateScdProvider.GetCelTplScdByH (_sheet, (int)_dayOfWk, _id);
			} else {
				_templateScd = TemplateScdProvider.GetCelTplScdByR (_sheet, (int)_dayOfWk, _id);
			}
			// Items are added one per template in array order, so a list index maps directly to
			// _templateScd.
			foreach ( TemplateScd t in _templateScd ) {
				if ( _isHlp ) {
					listSc.Items.Add(TemplateScdFormatter.ToScSelectTplStringH(t));
				} else {
					listSc.Items.Add(TemplateScdFormatter.ToScSelectTplStringR(t));
				}
			}
		}
		/// <summary>
		/// This dialog is hidden while the child dialog is open. Setting DialogResult afterwards
		/// closes it, whatever the child returned.
		/// </summary>
		private void btnTpl_Click(object sender, EventArgs e) {
			Hide();
			ScInputTpl f;
			if ( _isHlp ) {
				// Both constructors get the same sheet, weekday and id, so the new schedule goes
				// into the slot this list shows.
				f = new ScInputTpl(_sheet, _dayOfWk, _id, "OT");
			} else {
				f = new ScInputTpl(_sheet, _dayOfWk, _id);
			}
			f.ShowDialog();
			// Whatever non-Invalid code the child returns, this dialog reports it only as DataMod.
			if ( f.EndCode != SynoTec.View.FormResult.Invalid ) {
				EndCode = SynoTec.View.FormResult.DataMod;
			}
			// A form shown with ShowDialog is not disposed when it closes, so it is released here.
			f.Dispose();
			this.DialogResult = DialogResult.OK;
		}
		private void listSc_SelectedIndexChanged(object sender, EventArgs e) {
			// Clearing the selection raises this event with -1, which must not index the array.
			if ( listSc.SelectedIndex == -1 ) {
				return;
			}
			Hide();
			// The child is opened by the template's own id, not by the sheet, weekday and id slot.
			ScInputTpl f = new ScInputTpl(_templateScd[listSc.SelectedIndex].id);
			f.ShowDialog();
			if ( f.EndCode != SynoTec.View.FormResult.Invalid ) {
				EndCode = SynoTec.View.FormResult.DataMod;
			}
			f.Dispose();
			this.DialogResult = DialogResult.OK;
		}
		private void ScSelectTpl_KeyDown(object sender, KeyEventArgs e) {
			if ( e.KeyCode == Keys.Escape ) {
				// Escape closes the dialog without changing EndCode. KeyPreview lets the form see
				// the key before the focused control does.
				this.DialogResult = DialogResult.Cancel;
			}
		}

		protected override void Dispose(bool disposing) {
			// This InitializeComponent never assigns components, so here it stays null and only
			// the base dispose runs.
			if ( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード 

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnTpl;
		private System.Windows.Forms.ListBox listSc;
		
		private void InitializeComponent() {
			this.label1 = new System.Windows.Forms.Label();
			this.btnTpl = new System.Windows.Forms.Button();
			this.listSc = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(147, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "0番　第0週（曜日）";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// btnTpl
			// 
			this.btnTpl.Location = new System.Drawing.Point(12, 33);
			this.btnTpl.Name = "btnTpl";
			this.btnTpl.Size = new System.Drawing.Size(147, 23);
			this.btnTpl.TabIndex = 1;
			this.btnTpl.Text = "新規スケジュール登録";
			this.btnTpl.UseVisualStyleBackColor = true;
			this.btnTpl.Click += new System.EventHandler(this.btnTpl_Click);
			// 
			// listSc
			// 
			this.listSc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.listSc.FormattingEnabled = true;
			this.listSc.HorizontalScrollbar = true;
			this.listSc.ItemHeight = 12;
			this.listSc.Location = new System.Drawing.Point(12, 62);
			this.listSc.Name = "listSc";
			this.listSc.Size = new System.Drawing.Size(147, 112);
			this.listSc.TabIndex = 2;
			this.listSc.SelectedIndexChanged += new System.EventHandler(this.listSc_SelectedIndexChanged);
			// 
			// ScSelectTpl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(171, 186);
			this.Controls.Add(this.listSc);
			this.Controls.Add(this.btnTpl);
			this.Controls.Add(this.label1);
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(187, 224);
			this.Name = "ScSelectTpl";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "スケジュール選択";
			this.Load += new System.EventHandler(this.ScSelectTpl_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ScSelectTpl_KeyDown);
			this.ResumeLayout(false);
		}
		#endregion
	}
	/// <summary>
	/// Records time off or a meeting for one helper. The same form creates a new entry or edits or
	/// deletes an existing one.
	/// </summary>
	public class SpScdReg : Form {
		private RiyouEventEx riyouEventEx;
		private SynoTec.View.SpScdRegData viewModel;
		/// <summary>
		/// The list of other schedule types. It feeds the view model's type list and the SpScdTyp
		/// text search.
		/// </summary>
		private Riyou[] _others;
		/// <summary>
		/// Helper id used by the booking check, the save and the delete.
		/// </summary>
		private int _hlp;
        public SynoTec.View.FormResult EndCode;
		/// <summary>
		/// Shared setup only. Each public constructor must set riyouEventEx afterwards, because
		/// Load and both buttons dereference it.
		/// </summary>
		private SpScdReg() {
			InitializeComponent();
			SynoTec.View.PeldevexForm.InitPeldevexForm(this);
			EndCode = SynoTec.View.FormResult.Invalid;
			_others = RiyouEx.GetHelperOthers();
			viewModel = new SynoTec.View.SpScdRegData(_others);
		}
		/// <summary>
		/// New entry for the given date, with the helper already attached as an attendee.
		/// </summary>
		public SpScdReg(int ymd, int hlp) : this() {
			riyouEventEx = RiyouEventEx.CreateHelperEvent(ymd);
			riyouEventEx.AttendHelpers.Add(new SynoTec.Model.Schedule.AttendHelper{ hlp = hlp});
			// false marks the entry as not stored, matching the Exists value the loading
			// constructor passes.
			viewModel.UpdateModelTo(riyouEventEx.RiyouEvent, false);
			_hlp = hlp;
		}
		/// <summary>
		/// Loads entry scd. Exists decides whether button2 deletes or only cancels.
		/// </summary>
		public SpScdReg(int ymd, int hlp, int scd) : this() {
			riyouEventEx = new RiyouEventEx(scd);
			viewModel.UpdateModelTo(riyouEventEx.RiyouEvent, riyouEventEx.Exists);
			_hlp = hlp;
		}
		private void SpScdReg_Load(object sender, EventArgs e) {
			SynoTec.View.PeldevexForm.MoveFormToMouse(this);
			// Replaces the design-time type source with the live view model instance and its type
			// list.
			this.spScdTypBindingSource.DataSource = viewModel.SpScdTyp;
			this.bindingSource1.DataSource = viewModel;
			// Each change of the view model pushes its values back out, so OK follows CanSubmit.
			viewModel.PropertyChanged += (s, a) => this.bindingSource1.ResetBindings(false);
			if ( riyouEventEx.Exists ) {
				button2.Text = "削除";
				// For an existing entry, focus starts on the start time with its text selected, so
				// typing replaces it.
				StHm.Select();
				StHm.SelectAll();
			}
		}
		private void button1_Click(object sender, EventArgs e) {
			// When the data does not bind, the form closes as OK without saving, and EndCode stays
			// Unknown.
			if ( !viewModel.BindResult() ) {
				this.DialogResult = DialogResult.OK;
				return;
			}
			// Any state other than the two handled below, including no clash, falls through to the
			// save.
			switch ( UserService.GetBookingStateH(_hlp, riyouEventEx.RiyouEvent.ymd, riyouEventEx.RiyouEvent.sthm, riyouEventEx.RiyouEvent.edhm, riyouEventEx.RiyouEvent.id) ) {
			// A clash blocks the save. A too-short travel gap only warns, and the user may go on.
			case BookingState.Booking:
				MessageDlg.ShowBox("他のスケジュール等とブッキングしています。", "かいすけ");
				EdHm.Focus();
				return;
			case BookingState.InterBooking:
				if ( MessageDlg.ShowBox("移動時間考慮未満ですがよろしいですか？", "情報", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.Cancel ) {
					EdHm.Focus();
					return;
				}
				break;
			}
			// EndCode is set only after the save call returns, so a caller sees DataMod only after
			// saving has been attempted.
			riyouEventEx.SaveHelperOther(_hlp);
			EndCode = SynoTec.View.FormResult.DataMod;
			this.DialogResult = DialogResult.OK;
		}
		private void button2_Click(object sender, EventArgs e) {
			// Close on a modal form takes effect after this handler returns, so the delete below
			// still runs.
			Close();
			// For a new entry this button only cancels. For an existing one it deletes and reports
			// DataDel.
			if ( !riyouEventEx.Exists ) {
				return;
			}
			riyouEventEx.DeleteHelperOther(_hlp);
			EndCode = SynoTec.View.FormResult.DataDel;
		}
		private void Hm_Leave(object sender, EventArgs e) {
			TextBox t = (TextBox)sender;
			// StHm and EdHm share this handler, and each normalizes its own text when focus leaves
			// it.
			t.Text = InputFormatter.TimeFormat(t.Text);
		}
		private void SpScdTyp_Leave(object sender, EventArgs e) {
			// The bool result is ignored here. Only the Enter path in SpScdReg_KeyDown acts on a
			// failed search.
			SynoTec.View.PeldevexForm.SearchSetSpScdTyp(SpScdTyp, _others);
		}
		private void SpScdReg_KeyDown(object sender, KeyEventArgs e) {
			if ( e.KeyCode == Keys.Return ) {
				if ( this.ActiveControl.Name == SpScdTyp.Name ) {
					// When the typed type is not found, the text is selected and focus stays on
					// the combo box.
					if ( !SynoTec.View.PeldevexForm.SearchSetSpScdTyp(SpScdTyp, _others) ) {
						SpScdTyp.SelectAll();
						return;
					}
				} else  if ( this.ActiveControl.Name == StHm.Name || this.ActiveControl.Name == EdHm.Name ) {
					TextBox t = (TextBox)this.ActiveControl;
					t.Text = InputFormatter.TimeFormat(t.Text);
					// The formatted text is pushed into the view model now, so HasErrors below
					// sees it.
					t.DataBindings[0].WriteValue();
				}
				// Enter acts like Tab, and Shift+Enter moves back. A bad time range keeps focus on
				// EdHm unless moving back.
				if ( viewModel.HasErrors && !e.Shift && this.ActiveControl.Name == EdHm.Name ) {
					EdHm.SelectAll();
					toolTip1.Show(viewModel["TimeRange"] ?? "入力に誤りがあります。", EdHm, -50, 20, 2000);
				} else  {
					// Moves forward, or backward with Shift, among tab stops, into nested
					// controls, wrapping at the ends.
					this.SelectNextControl((Control)this.ActiveControl, !(e.Shift), true, true, true);
				}
			} else  if ( e.KeyCode == Keys.Escape ) {
				// Escape cancels without saving or deleting, and EndCode stays Invalid.
				this.DialogResult = DialogResult.Cancel;
			}
		}

		private void SpScdReg_KeyPress(object sender, KeyPressEventArgs e) {
			// Swallows the Enter character, because KeyDown has already handled the key.
			if ( e.KeyChar == '\r' ) {
				e.Handled = true;
			}
		}

		protected override void Dispose(bool disposing) {
			// Here components holds the tooltip, both binding sources and the error provider, so
			// they are released with the form.
			if ( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード 

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.BindingSource bindingSource1;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.BindingSource spScdTypBindingSource;
		private System.Windows.Forms.ComboBox SpScdTyp;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox StHm;
		private System.Windows.Forms.TextBox EdHm;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;

		/// <summary>
		/// Bindings run through bindingSource1. StHm and EdHm bind Text, the combo box binds
		/// SelectedValue, and button1 binds Enabled to CanSubmit with DataSourceUpdateMode.Never,
		/// so the button never writes back. errorProvider1 shows the view model's errors.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.spScdTypBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.SpScdTyp = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.StHm = new System.Windows.Forms.TextBox();
			this.EdHm = new System.Windows.Forms.TextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spScdTypBindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// bindingSource1
			// 
			this.bindingSource1.DataSource = typeof(SynoTec.View.SpScdRegData);
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			this.errorProvider1.DataSource = this.bindingSource1;
			// 
			// spScdTypBindingSource
			// 
			this.spScdTypBindingSource.DataMember = "SpScdTyp";
			this.spScdTypBindingSource.DataSource = this.bindingSource1;
			// 
			// SpScdTyp
			// 
			this.SpScdTyp.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.bindingSource1, "SpScdTypValue", true));
			this.SpScdTyp.DataSource = this.spScdTypBindingSource;
			this.SpScdTyp.DisplayMember = "Name";
			this.SpScdTyp.FormattingEnabled = true;
			this.SpScdTyp.Location = new System.Drawing.Point(12, 12);
			this.SpScdTyp.Name = "SpScdTyp";
			this.SpScdTyp.Size = new System.Drawing.Size(152, 20);
			this.SpScdTyp.TabIndex = 0;
			this.SpScdTyp.ValueMember = "Id";
			this.SpScdTyp.Leave += new System.EventHandler(this.SpScdTyp_Leave);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(10, 41);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(29, 12);
			this.label1.TabIndex = 1;
			this.label1.Text = "時間";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(96, 41);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(17, 12);
			this.label2.TabIndex = 2;
			this.label2.Text = "～";
			// 
			// StHm
			// 
			this.StHm.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSource1, "StHm", true));
			this.StHm.Location = new System.Drawing.Point(45, 38);
			this.StHm.MaxLength = 5;
			this.StHm.Name = "StHm";
			this.StHm.Size = new System.Drawing.Size(45, 19);
			this.StHm.TabIndex = 3;
			this.StHm.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.StHm.Leave += new System.EventHandler(this.Hm_Leave);
			// 
			// EdHm
			// 
			this.EdHm.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSource1, "EdHm", true));
			this.EdHm.Location = new System.Drawing.Point(119, 38);
			this.EdHm.MaxLength = 5;
			this.EdHm.Name = "EdHm";
			this.EdHm.Size = new System.Drawing.Size(45, 19);
			this.EdHm.TabIndex = 4;
			this.EdHm.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.EdHm.Leave += new System.EventHandler(this.Hm_Leave);
			// 
			// button1
			// 
			this.button1.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.bindingSource1, "CanSubmit", true, System.Windows.Forms.DataSourceUpdateMode.Never));
			this.button1.Location = new System.Drawing.Point(98, 63);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(66, 23);
			this.button1.TabIndex = 5;
			this.button1.Text = "OK";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(12, 63);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(66, 23);
			this.button2.TabIndex = 6;
			this.button2.Text = "キャンセル";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// SpScdReg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(176, 97);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.EdHm);
			this.Controls.Add(this.StHm);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.SpScdTyp);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SpScdReg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "休み・会議等 登録";
			this.Load += new System.EventHandler(this.SpScdReg_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SpScdReg_KeyDown);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SpScdReg_KeyPress);
			((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spScdTypBindingSource)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
