/*
 * Runs a WinForms dialog that creates or edits a helper-only schedule event for one day and
 * chooses which helpers attend it. The event is held in a RiyouEventEx, and its type, times and
 * validity flow through data binding to an SpScdRegData view model. HlpUpdate reloads the
 * attending list dkhlps and the booking id arrays, then calls ListUpdate, which fetches candidates
 * into the helpers buckets that the Jump and HlpList combos browse. Add and Delete edit dkhlps and
 * DkList in step. OK and Apply write everything back through SaveChanges, or delete the event once
 * no helper is left.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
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
	public class SpScdRegs : Form
	{
		private RiyouEventEx riyouEventEx;

		private SpScdRegData viewModel;

		/// <summary>
		/// Result of RiyouEx.GetHelperOthers, shared by the view model and by the type search run
		/// in SpScdTyp_Leave and on Enter.
		/// </summary>
		private Riyou[] _others;

		/// <summary>
		/// Eleven buckets, one per Jump entry: index 0 holds every candidate and index n+1 holds
		/// those for which IndexOfHalfKana returns n.
		/// </summary>
		private List<Helper>[] helpers;

		/// <summary>
		/// Helpers chosen for the event, kept in the same order as the DkList items so both can be
		/// edited by one shared index.
		/// </summary>
		private List<AttendHelper> dkhlps;

		/// <summary>
		/// Booked helper ids from GetBookingH, minus those already attending; ListUpdate appends
		/// them to the id list it requests.
		/// </summary>
		private int[] bkhlps;

		/// <summary>
		/// Ids whose names get a "*" mark; adding one of these asks for confirmation first.
		/// </summary>
		private int[] interbkhlps;

		/// <summary>
		/// Set only by Enter on btnAdd, so that an add made by keyboard moves focus on to OK.
		/// </summary>
		private bool isEnterKey;

		/// <summary>
		/// Stays Invalid unless the event is deleted (DataDel) or saved (DataMod).
		/// </summary>
		public FormResult EndCode;

		private IContainer components;

		private ToolTip toolTip1;

		private BindingSource bindingSource1;

		private ErrorProvider errorProvider1;

		private BindingSource spScdTypBindingSource;

		private ComboBox SpScdTyp;

		private Label label1;

		private Label label2;

		private TextBox StHm;

		private TextBox EdHm;

		private TabControl tabControl1;

		private TabPage tabPage1;

		private FixTextBox textBox1;

		private ComboBox Jump;

		private ComboBox HlpList;

		private ListBox DkList;

		private Label labelHlps;

		private Button btnAdd;

		private Button btnDel;

		private Button btnApply;

		private Button btnOK;

		private Button btnCancel;

		public SpScdRegs(int ymd)
			: this()
		{
			// A new event for day ymd, so the view model is told it does not exist yet.
			this.riyouEventEx = RiyouEventEx.CreateHelperEvent(ymd);
			this.viewModel.UpdateModelTo(this.riyouEventEx.RiyouEvent, false);
		}

		public SpScdRegs(int ymd, int scd)
			: this()
		{
			// Loads event scd and passes on whether it was found.
			this.riyouEventEx = new RiyouEventEx(scd);
			this.viewModel.UpdateModelTo(this.riyouEventEx.RiyouEvent, this.riyouEventEx.Exists);
		}

		private SpScdRegs()
		{
			this.InitializeComponent();
			PeldevexForm.InitPeldevexForm(this);
			this.EndCode = FormResult.Invalid;
			this._others = RiyouEx.GetHelperOthers();
			this.viewModel = new SpScdRegData(this._others);
			// 0xB is 11, matching the eleven Jump items from "全" to "わ".
			this.helpers = new List<Helper>[0xB];
			for (int i = 0; i < 0xB; i++)
			{
				this.helpers[i] = new List<Helper>();
			}
			this.dkhlps = new List<AttendHelper>();
		}

		private void SpScdRegs_Load(object sender, EventArgs e)
		{
			PeldevexForm.MoveFormToMouse(this);
			this.spScdTypBindingSource.DataSource = this.viewModel.SpScdTyp;
			this.bindingSource1.DataSource = (object)this.viewModel;
			// Each change of the view model pushes its values back out, so OK and Apply follow CanSubmit.
			this.viewModel.PropertyChanged += (s, a) => this.bindingSource1.ResetBindings(false);
			// The memo box has no binding, so it is copied by hand here and copied back in
			// SaveChanges.
			if (this.viewModel.Memo1 != null)
			{
				this.textBox1.Text = this.viewModel.Memo1;
			}
			if (this.riyouEventEx.Exists)
			{
				this.StHm.Select();
				this.StHm.SelectAll();
			}
			this.HlpUpdate();
		}

		private void HlpUpdate()
		{
			this.dkhlps.Clear();
			this.dkhlps.AddRange(this.riyouEventEx.AttendHelpers);
			if (this.riyouEventEx.Exists)
			{
				UserService.GetBookingH(this.riyouEventEx.RiyouEvent, out this.bkhlps, out this.interbkhlps);
			}
			else
			{
				this.bkhlps = new int[0];
				this.interbkhlps = new int[0];
			}
			// Drops attending ids from the booking ids so an attending helper is not appended
			// twice to the id list ListUpdate builds.
			this.bkhlps = Enumerable.ToArray<int>(Enumerable.Except<int>(this.bkhlps, Enumerable.Select<AttendHelper, int>(this.dkhlps, (AttendHelper s) => s.hlp)));
			this.ListUpdate();
			this.DkList.Items.Clear();
			foreach (AttendHelper attendHelper in this.dkhlps)
			{
				Helper hlp = PeldevexCache.GetHelperByID(attendHelper.hlp);
				string name = hlp.GetName();
				// The same "*" mark is applied in ListUpdate and btnAdd_Click, so names read alike
				// in every list.
				if (Enumerable.Any<int>(Enumerable.Where<int>(this.interbkhlps, (int bk) => bk == hlp.id)))
				{
					name += "*";
				}
				this.DkList.Items.Add(name);
			}
			// Shows the "全" bucket; if the index was already 0 no event fires, but ListUpdate has
			// already refreshed HlpList in that case.
			this.Jump.SelectedIndex = 0;
		}

		private void ListUpdate()
		{
			foreach (List<Helper> current in this.helpers)
			{
				current.Clear();
			}
			StringBuilder stringBuilder = new StringBuilder();
			// The id string starts with 0 and then lists every attending id and then every booked
			// id; attending 12 and booked 30 give "0,12,30".
			stringBuilder.Append(0);
			foreach (AttendHelper current2 in this.dkhlps)
			{
				stringBuilder.Append(',').Append(current2.hlp);
			}
			int[] array = this.bkhlps;
			for (int i = 0; i < array.Length; i++)
			{
				int id = array[i];
				stringBuilder.Append(',').Append(id);
			}
			Helper[] helpers = UserService.GetHelpers(stringBuilder.ToString());
			int j = 0;
			while (j < helpers.Length)
			{
				Helper hlp = helpers[j];
				if (Enumerable.Any<int>(Enumerable.Where<int>(this.interbkhlps, (int bk) => bk == hlp.id)))
				{
					hlp.name2 += "*";
				}
				int num = StringUtil.IndexOfHalfKana(hlp.kana);
				// Each helper goes into its own kana bucket and also into bucket 0, so "全" lists
				// everyone.
				this.helpers[num + 1].Add(hlp);
				this.helpers[0].Add(hlp);
				j++;
			}
			if (this.dkhlps.Count > 0)
			{
				this.labelHlps.Text = this.dkhlps.Count + "人";
			}
			else
			{
				this.labelHlps.Text = "";
			}
			// On the first load Jump is still -1, so this is skipped and HlpUpdate then sets index
			// 0.
			if (this.Jump.SelectedIndex != -1)
			{
				this.Jump_SelectedIndexChanged(this, EventArgs.Empty);
			}
		}

		private void Jump_SelectedIndexChanged(object sender, EventArgs e)
		{
			PeldevexForm.JumpHelper(this.Jump, this.HlpList, this.helpers);
			this.btnAdd.Enabled = (this.HlpList.Items.Count > 0);
		}

		private void DkList_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.btnDel.Enabled = (this.DkList.SelectedIndex != -1);
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			// The Jump selection picks the bucket and the HlpList selection picks the helper
			// within it.
			Helper hlp = PeldevexCache.GetHelperByID(this.helpers[this.Jump.SelectedIndex][this.HlpList.SelectedIndex].id);
			string name = hlp.GetName();
			if (Enumerable.Any<int>(Enumerable.Where<int>(this.interbkhlps, (int bk) => bk == hlp.id)))
			{
				name += "*";
				if (MessageDlg.ShowBox("移動時間考慮未満ですがよろしいですか？", "情報", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.Cancel)
				{
					return;
				}
			}
			this.dkhlps.Add(new AttendHelper
			{
				hlp = hlp.id,
				seiq = 0
			});
			this.DkList.Items.Add(name);
			int selectedIndex = this.HlpList.SelectedIndex;
			this.ListUpdate();
			// Keeps the old position after the rebuild; if the old index 4 now equals an item
			// count of 4, item 3 is selected instead.
			if (this.HlpList.Items.Count == selectedIndex)
			{
				this.HlpList.SelectedIndex = selectedIndex - 1;
			}
			else
			{
				this.HlpList.SelectedIndex = selectedIndex;
			}
			if (this.isEnterKey)
			{
				this.isEnterKey = false;
				this.btnOK.Focus();
			}
		}

		private void btnDel_Click(object sender, EventArgs e)
		{
			int selectedIndex = this.DkList.SelectedIndex;
			// dkhlps and DkList share indexes, so the same position is removed from both.
			this.dkhlps.Remove(this.dkhlps[selectedIndex]);
			this.DkList.Items.Remove(this.DkList.Items[selectedIndex]);
			if (this.DkList.Items.Count == selectedIndex)
			{
				this.DkList.SelectedIndex = selectedIndex - 1;
			}
			else
			{
				this.DkList.SelectedIndex = selectedIndex;
			}
			// When the list is empty its selection becomes -1, which disables btnDel, so focus
			// goes back to Jump.
			if (this.DkList.Items.Count > 0)
			{
				this.btnDel.Select();
			}
			else
			{
				this.Jump.Select();
			}
			this.ListUpdate();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// With no helper left, OK deletes a stored event and closes; a new event is never
			// saved, and EndCode stays Invalid.
			if (this.dkhlps.Count == 0)
			{
				if (this.riyouEventEx.Exists)
				{
					this.riyouEventEx.Delete();
					this.EndCode = FormResult.DataDel;
				}
				base.Close();
				return;
			}
			if (this.SaveChanges())
			{
				MessageBox.Show(string.Format("他スケジュールとブッキングのあったヘルパー\r\n{0}の{1}名をリセットしました。", this.riyouEventEx.HlpResetNames, this.riyouEventEx.HlpResetNum), "かいすけ");
			}
			this.EndCode = FormResult.DataMod;
			// Setting DialogResult closes a modal dialog; EndCode tells the caller that data
			// changed.
			base.DialogResult = DialogResult.OK;
		}

		private void btnApply_Click(object sender, EventArgs e)
		{
			if (this.dkhlps.Count == 0)
			{
				if (this.riyouEventEx.Exists)
				{
					this.riyouEventEx.Delete();
					this.EndCode = FormResult.DataDel;
				}
				// Apply keeps the dialog open and reloads the lists from the event that was just
				// saved or deleted.
				this.HlpUpdate();
				return;
			}
			if (this.SaveChanges())
			{
				MessageBox.Show(string.Format("他スケジュールとブッキングのあったヘルパー\r\n{0}の{1}名をリセットしました。", this.riyouEventEx.HlpResetNames, this.riyouEventEx.HlpResetNum), "かいすけ");
			}
			this.HlpUpdate();
			this.EndCode = FormResult.DataMod;
		}

		private bool SaveChanges()
		{
			this.viewModel.Memo1 = this.textBox1.Text;
			this.viewModel.BindResult();
			this.riyouEventEx.AttendHelpers.Clear();
			this.riyouEventEx.AttendHelpers.AddRange(this.dkhlps);
			// Validation runs after the list is replaced and before Save; its result only decides
			// whether the reset message is shown, because saving happens either way.
			bool result = this.riyouEventEx.ValidateAttendHelpers();
			if (this.riyouEventEx.AttendHelpers.Count == 0)
			{
				this.riyouEventEx.Delete();
			}
			else
			{
				this.riyouEventEx.Save();
			}
			return result;
		}

		private void Hm_Leave(object sender, EventArgs e)
		{
			TextBox textBox = (TextBox)sender;
			textBox.Text = InputFormatter.TimeFormat(textBox.Text);
			// Only for a stored event with valid input: differing times warn that the helper lists
			// reflect the saved times until changes are confirmed. A failed parse leaves 0.
			if (this.riyouEventEx.Exists && !this.viewModel.HasErrors)
			{
				int num;
				int.TryParse(this.StHm.Text, out num);
				int num2;
				int.TryParse(this.EdHm.Text, out num2);
				if (this.riyouEventEx.RiyouEvent.sthm != num || this.riyouEventEx.RiyouEvent.edhm != num2)
				{
					this.toolTip1.Show("ヘルパーリストを更新するには変更を確定する必要があります。", this.EdHm, -125, 20, 2000);
				}
			}
		}

		private void SpScdTyp_Leave(object sender, EventArgs e)
		{
			PeldevexForm.SearchSetSpScdTyp(this.SpScdTyp, this._others);
		}

		private void Jump_Leave(object sender, EventArgs e)
		{
			if (!PeldevexForm.SearchSetHelper(this.Jump, this.HlpList, this.helpers, true))
			{
				this.btnAdd.Enabled = false;
				this.HlpList.Text = "ヘルパー無し";
			}
		}

		private void HlpList_Leave(object sender, EventArgs e)
		{
			if (!PeldevexForm.SearchSetHelper(this.Jump, this.HlpList, this.helpers, false))
			{
				this.btnAdd.Enabled = false;
				this.HlpList.Text = "ヘルパー無し";
				return;
			}
			this.btnAdd.Enabled = true;
		}

		private void SpScdRegs_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				// Enter works like Tab, except in a multiline box that accepts Return, such as the
				// memo.
				if (this.ActiveControl is TextBox)
				{
					TextBox textBox = (TextBox)this.ActiveControl;
					if (textBox.Multiline && textBox.AcceptsReturn)
					{
						return;
					}
				}
				if (this.ActiveControl.Name == this.SpScdTyp.Name && !PeldevexForm.SearchSetSpScdTyp(this.SpScdTyp, this._others))
				{
					this.SpScdTyp.SelectAll();
					return;
				}
				if (this.ActiveControl.Name == this.StHm.Name || this.ActiveControl.Name == this.EdHm.Name)
				{
					TextBox textBox2 = (TextBox)this.ActiveControl;
					textBox2.Text = InputFormatter.TimeFormat(textBox2.Text);
					// Pushes the formatted time into the view model now, so the HasErrors check
					// below sees it.
					textBox2.DataBindings[0].WriteValue();
				}
				if (this.ActiveControl.Name == this.HlpList.Name && !PeldevexForm.SearchSetHelper(this.Jump, this.HlpList, this.helpers, false))
				{
					this.HlpList.Text = "ヘルパー無し";
					// Shift+Enter may leave HlpList even when no helper matched.
					if (!e.Shift)
					{
						this.HlpList.SelectAll();
						return;
					}
				}
				if (this.viewModel.HasErrors && !e.Shift && this.ActiveControl.Name == this.EdHm.Name)
				{
					this.EdHm.SelectAll();
					this.toolTip1.Show(this.viewModel["TimeRange"] ?? "入力に誤りがあります。", this.EdHm, -50, 20, 2000);
					return;
				}
				// Moving forward from EdHm or backward from Jump calls SelectNextControl twice,
				// stepping over the memo box that sits between them in tab order.
				if ((!e.Shift && this.ActiveControl.Name == this.EdHm.Name) || (e.Shift && this.ActiveControl.Name == this.Jump.Name))
				{
					this.SelectNextControl(this.ActiveControl, !e.Shift, true, true, true);
				}
				this.SelectNextControl(this.ActiveControl, !e.Shift, true, true, true);
				return;
			}
			else if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
			{
				// Up and Down on Jump or HlpList are handed to the cycle helpers, which decide
				// whether the key is consumed.
				if (this.ActiveControl.Name == this.Jump.Name)
				{
					e.Handled = PeldevexForm.CycleJump(this.Jump, e.KeyCode == Keys.Up);
					return;
				}
				if (this.ActiveControl.Name == this.HlpList.Name)
				{
					e.Handled = PeldevexForm.CycleList(this.Jump, this.HlpList, e.KeyCode == Keys.Up);
					return;
				}
			}
		}

		private void SpScdRegs_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				if (this.ActiveControl is TextBox)
				{
					TextBox textBox = (TextBox)this.ActiveControl;
					if (textBox.Multiline && textBox.AcceptsReturn)
					{
						return;
					}
				}
				// Stops the Enter character from reaching every control except a multiline memo
				// that accepts Return.
				e.Handled = true;
				return;
			}
		}

		private void btnAdd_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				this.isEnterKey = true;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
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
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.textBox1 = new SynoTec.FixTextBox();
			this.Jump = new System.Windows.Forms.ComboBox();
			this.HlpList = new System.Windows.Forms.ComboBox();
			this.DkList = new System.Windows.Forms.ListBox();
			this.labelHlps = new System.Windows.Forms.Label();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnDel = new System.Windows.Forms.Button();
			this.btnApply = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)this.bindingSource1).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.errorProvider1).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.spScdTypBindingSource).BeginInit();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			base.SuspendLayout();
			this.bindingSource1.DataSource = typeof(SynoTec.View.SpScdRegData);
			this.errorProvider1.ContainerControl = this;
			this.errorProvider1.DataSource = this.bindingSource1;
			this.spScdTypBindingSource.DataMember = "SpScdTyp";
			this.spScdTypBindingSource.DataSource = this.bindingSource1;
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
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(10, 41);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(29, 12);
			this.label1.TabIndex = 1;
			this.label1.Text = "時間";
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(96, 41);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(17, 12);
			this.label2.TabIndex = 2;
			this.label2.Text = "～";
			this.StHm.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSource1, "StHm", true));
			this.StHm.Location = new System.Drawing.Point(45, 38);
			this.StHm.MaxLength = 5;
			this.StHm.Name = "StHm";
			this.StHm.Size = new System.Drawing.Size(45, 19);
			this.StHm.TabIndex = 3;
			this.StHm.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.StHm.Leave += new System.EventHandler(this.Hm_Leave);
			this.EdHm.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSource1, "EdHm", true));
			this.EdHm.Location = new System.Drawing.Point(119, 38);
			this.EdHm.MaxLength = 5;
			this.EdHm.Name = "EdHm";
			this.EdHm.Size = new System.Drawing.Size(45, 19);
			this.EdHm.TabIndex = 4;
			this.EdHm.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.EdHm.Leave += new System.EventHandler(this.Hm_Leave);
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Location = new System.Drawing.Point(12, 63);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(152, 99);
			this.tabControl1.TabIndex = 5;
			this.tabControl1.TabStop = false;
			this.tabPage1.Controls.Add(this.textBox1);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(144, 73);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "メモ";
			this.tabPage1.UseVisualStyleBackColor = true;
			this.textBox1.AcceptsReturn = true;
			this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox1.ImeMode = System.Windows.Forms.ImeMode.On;
			this.textBox1.Location = new System.Drawing.Point(3, 3);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(138, 67);
			this.textBox1.TabIndex = 0;
			this.Jump.FormattingEnabled = true;
			this.Jump.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.Jump.Items.AddRange(new object[]
			{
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
				"わ"
			});
			this.Jump.Location = new System.Drawing.Point(179, 12);
			this.Jump.Name = "Jump";
			this.Jump.Size = new System.Drawing.Size(50, 20);
			this.Jump.TabIndex = 10;
			this.Jump.SelectedIndexChanged += new System.EventHandler(this.Jump_SelectedIndexChanged);
			this.Jump.Leave += new System.EventHandler(this.Jump_Leave);
			this.HlpList.FormattingEnabled = true;
			this.HlpList.ImeMode = System.Windows.Forms.ImeMode.On;
			this.HlpList.Location = new System.Drawing.Point(235, 12);
			this.HlpList.Name = "HlpList";
			this.HlpList.Size = new System.Drawing.Size(96, 20);
			this.HlpList.TabIndex = 11;
			this.HlpList.Leave += new System.EventHandler(this.HlpList_Leave);
			this.DkList.FormattingEnabled = true;
			this.DkList.ItemHeight = 12;
			this.DkList.Location = new System.Drawing.Point(179, 38);
			this.DkList.Name = "DkList";
			this.DkList.Size = new System.Drawing.Size(94, 124);
			this.DkList.TabIndex = 16;
			this.DkList.SelectedIndexChanged += new System.EventHandler(this.DkList_SelectedIndexChanged);
			this.labelHlps.Location = new System.Drawing.Point(279, 114);
			this.labelHlps.Name = "labelHlps";
			this.labelHlps.Size = new System.Drawing.Size(43, 12);
			this.labelHlps.TabIndex = 12;
			this.labelHlps.Text = "0人";
			this.labelHlps.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.btnAdd.Location = new System.Drawing.Point(279, 38);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(52, 23);
			this.btnAdd.TabIndex = 13;
			this.btnAdd.Text = "追加";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			this.btnAdd.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.btnAdd_PreviewKeyDown);
			this.btnDel.Enabled = false;
			this.btnDel.Location = new System.Drawing.Point(279, 67);
			this.btnDel.Name = "btnDel";
			this.btnDel.Size = new System.Drawing.Size(52, 23);
			this.btnDel.TabIndex = 17;
			this.btnDel.Text = "削除";
			this.btnDel.UseVisualStyleBackColor = true;
			this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
			this.btnApply.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.bindingSource1, "CanSubmit", true, System.Windows.Forms.DataSourceUpdateMode.Never));
			this.btnApply.Location = new System.Drawing.Point(279, 168);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(52, 23);
			this.btnApply.TabIndex = 15;
			this.btnApply.Text = "適用";
			this.btnApply.UseVisualStyleBackColor = true;
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			this.btnOK.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.bindingSource1, "CanSubmit", true, System.Windows.Forms.DataSourceUpdateMode.Never));
			this.btnOK.Location = new System.Drawing.Point(207, 168);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(66, 23);
			this.btnOK.TabIndex = 14;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(12, 168);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(66, 23);
			this.btnCancel.TabIndex = 20;
			this.btnCancel.Text = "キャンセル";
			this.btnCancel.UseVisualStyleBackColor = true;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			base.ClientSize = new System.Drawing.Size(343, 202);
			base.Controls.Add(this.btnCancel);
			base.Controls.Add(this.btnOK);
			base.Controls.Add(this.btnApply);
			base.Controls.Add(this.btnDel);
			base.Controls.Add(this.btnAdd);
			base.Controls.Add(this.labelHlps);
			base.Controls.Add(this.DkList);
			base.Controls.Add(this.HlpList);
			base.Controls.Add(this.Jump);
			base.Controls.Add(this.tabControl1);
			base.Controls.Add(this.EdHm);
			base.Controls.Add(this.StHm);
			base.Controls.Add(this.label2);
			base.Controls.Add(this.label1);
			base.Controls.Add(this.SpScdTyp);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			base.Name = "SpScdRegs";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "ヘルパー向け";
			base.Load += new System.EventHandler(this.SpScdRegs_Load);
			base.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SpScdRegs_KeyDown);
			base.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SpScdRegs_KeyPress);
			((System.ComponentModel.ISupportInitialize)this.bindingSource1).EndInit();
			((System.ComponentModel.ISupportInitialize)this.errorProvider1).EndInit();
			((System.ComponentModel.ISupportInitialize)this.spScdTypBindingSource).EndInit();
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
