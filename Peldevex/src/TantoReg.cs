/*
 * A form for editing which helpers are assigned to one user (riyou) and saving that assignment.
 * The user is picked through the JumpR group combo and RiyList, which loads the current assignment
 * into TantoList and the parallel tanto id list. Helpers are offered through JumpH and HlpList
 * from the helper buckets that HlpListUpdate rebuilds. Add and remove edit TantoList and tanto
 * together, and button3 writes tanto to VariousService.SaveTanto. Load must fill riyou before any
 * combo selection fires the handlers that index into it.
 */
namespace Peldevex
{
    using SynoTec.Model.User;
    using SynoTec.Util;
    using SynoTec.View;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;

    public class TantoReg : Form
    {
        /// <summary>
        /// Helper ids in the same order as the names in TantoList, so an index into one is an index
        /// into the other.
        /// </summary>
        private List<int> tanto;
        /// <summary>
        /// Eleven buckets whose index matches JumpH.SelectedIndex: slot 0 holds every helper and
        /// slot k+1 holds those whose kana falls in group k.
        /// </summary>
        private List<SynoTec.Model.User.Helper>[] helper;
        /// <summary>
        /// Built by PeldevexForm.InitRiyCombo in Load and indexed by JumpR.SelectedIndex, then by
        /// RiyList.SelectedIndex; it stays null until Load runs.
        /// </summary>
        private List<SynoTec.Model.User.Riyou>[] riyou;
        private IContainer components;
        private Button button2;
        private Button button1;
        public ListBox TantoList;
        public ComboBox HlpList;
        public ComboBox JumpH;
        public ComboBox RiyList;
        private Button button3;
        public ComboBox JumpR;
        private Label label1;
        private Label label2;

        public TantoReg()
        {
            this.InitializeComponent();
            PeldevexForm.InitPeldevexForm(this);
            this.helper = new List<SynoTec.Model.User.Helper>[11];
            for (int i = 0; i < 11; i++)
            {
                this.helper[i] = new List<SynoTec.Model.User.Helper>();
            }
            this.tanto = new List<int>();
        }

        /// <summary>
        /// Adds the chosen helper's id to tanto and its name to TantoList. It then rebuilds HlpList
        /// with the same index, so the next name moves under the cursor. For example, after adding
        /// index 3 of 4, index 2 is selected.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            int selectedIndex = this.HlpList.SelectedIndex;
            this.tanto.Add(this.helper[this.JumpH.SelectedIndex][selectedIndex].id);
            this.TantoList.Items.Add(this.HlpList.Text);
            this.button3.Enabled = true;
            this.HlpListUpdate(selectedIndex);
        }

        private void button2_Click(object sender, EventArgs e)
        {
            int selectedIndex = this.TantoList.SelectedIndex;
            this.tanto.Remove(this.tanto[selectedIndex]);
            this.TantoList.Items.Remove(this.TantoList.Text);
            this.button3.Enabled = true;
            // The helper buckets are rebuilt from the reduced tanto list, and the JumpH refresh
            // below repopulates HlpList from them; setting index 0 fires that same handler.
            this.HlpListUpdate(0);
            if (this.JumpH.SelectedIndex != -1)
            {
                this.JumpH_SelectedIndexChanged(this, EventArgs.Empty);
            }
            else
            {
                this.JumpH.SelectedIndex = 0;
            }
            // When the last row was removed, the selection moves to the previous row. For example,
            // removing row 2 of 3 leaves a count of 2, so row 1 is selected. An emptied list gets
            // -1.
            if (this.TantoList.Items.Count == selectedIndex)
            {
                this.TantoList.SelectedIndex = selectedIndex - 1;
            }
            else
            {
                this.TantoList.SelectedIndex = selectedIndex;
            }
            if (this.TantoList.Items.Count > 0)
            {
                this.TantoList.Select();
            }
            else
            {
                this.JumpH.Select();
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // Saving needs a user selected in both combos, because the id comes from
            // riyou[JumpR][RiyList].
            if ((this.JumpR.SelectedIndex != -1) && (this.RiyList.SelectedIndex != -1))
            {
                VariousService.SaveTanto(this.riyou[this.JumpR.SelectedIndex][this.RiyList.SelectedIndex].id, this.tanto.ToArray());
                MessageDlg.ShowBox("専任ヘルパーの設定を保存しました。", "情報");
            }
        }

        /// <summary>
        /// Disables Add, so a name typed into HlpList that did not match cannot be added.
        /// </summary>
        private void ClearHelperInfo()
        {
            this.HlpList.Text = "ヘルパー無し";
            this.button1.Enabled = false;
        }

        /// <summary>
        /// Clears TantoList only; the tanto id list is left as it was until a user is selected
        /// again.
        /// </summary>
        private void ClearRiyouInfo()
        {
            this.RiyList.Text = "利用者無し";
            this.TantoList.Items.Clear();
            this.button2.Enabled = false;
            this.button3.Enabled = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// SearchSetHelper matches the typed text against the buckets; a match enables Add, and no
        /// match clears the helper text.
        /// </summary>
        private void HlpList_Leave(object sender, EventArgs e)
        {
            if (PeldevexForm.SearchSetHelper(this.JumpH, this.HlpList, this.helper, false))
            {
                this.button1.Enabled = true;
            }
            else
            {
                this.ClearHelperInfo();
            }
        }

        /// <summary>
        /// Rebuilds every bucket from UserService.GetHelpers, passing tanto as a comma-joined
        /// string, for example [5,12] gives "5,12", or "0" when empty. HlpList is then filled from
        /// the current JumpH bucket, and idx is selected, or idx-1 when idx equals the new count.
        /// The list is cleared when it ends up empty.
        /// </summary>
        private void HlpListUpdate(int idx = 0)
        {
            for (int j = 0; j < 11; j++)
            {
                this.helper[j].Clear();
            }
            StringBuilder builder = new StringBuilder();
            if (this.tanto.Count > 0)
            {
                builder.Append(string.Join<int>(",", this.tanto));
            }
            else
            {
                builder.Append(0);
            }
            foreach (SynoTec.Model.User.Helper helper in UserService.GetHelpers(builder.ToString()))
            {
                // The returned index is offset by one to skip slot 0, so it must stay within 0..9
                // to fit the eleven buckets.
                int index = StringUtil.IndexOfHalfKana(helper.kana);
                this.helper[index + 1].Add(helper);
                this.helper[0].Add(helper);
            }
            // With no group selected, HlpList is emptied and the buckets are kept for the next
            // JumpH change.
            if (this.JumpH.SelectedIndex == -1)
            {
                this.HlpList.Text = "";
                this.HlpList.Items.Clear();
            }
            else
            {
                this.HlpList.BeginUpdate();
                this.HlpList.Text = "";
                this.HlpList.Items.Clear();
                for (int i = 0; i < this.helper[this.JumpH.SelectedIndex].Count; i++)
                {
                    this.HlpList.Items.Add(this.helper[this.JumpH.SelectedIndex][i].GetName());
                }
                if (this.HlpList.Items.Count == idx)
                {
                    if (idx == 0)
                    {
                        this.ClearHelperInfo();
                    }
                    else
                    {
                        this.HlpList.SelectedIndex = idx - 1;
                    }
                }
                else
                {
                    this.HlpList.SelectedIndex = idx;
                }
                this.HlpList.EndUpdate();
                // The rebuild changes TantoList state elsewhere, so Remove is switched off until a
                // row is selected again.
                this.button2.Enabled = false;
            }
        }

        /// <summary>
        /// JumpH and JumpR each get eleven entries, matching the helper bucket count and the riyou
        /// groups.
        /// </summary>
        private void InitializeComponent()
        {
            this.button2 = new Button();
            this.button1 = new Button();
            this.TantoList = new ListBox();
            this.HlpList = new ComboBox();
            this.JumpH = new ComboBox();
            this.RiyList = new ComboBox();
            this.button3 = new Button();
            this.JumpR = new ComboBox();
            this.label1 = new Label();
            this.label2 = new Label();
            base.SuspendLayout();
            this.button2.Location = new Point(0x73, 0x89);
            this.button2.Name = "button2";
            this.button2.Size = new Size(0x3b, 0x17);
            this.button2.TabIndex = 8;
            this.button2.Text = "削除";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            this.button1.Location = new Point(0x73, 0x6c);
            this.button1.Name = "button1";
            this.button1.Size = new Size(0x3b, 0x17);
            this.button1.TabIndex = 5;
            this.button1.Text = "追加";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.TantoList.FormattingEnabled = true;
            this.TantoList.ItemHeight = 12;
            this.TantoList.Location = new Point(0xc, 0x6c);
            this.TantoList.Name = "TantoList";
            this.TantoList.Size = new Size(0x61, 0x58);
            this.TantoList.TabIndex = 7;
            this.TantoList.SelectedIndexChanged += new EventHandler(this.TantoList_SelectedIndexChanged);
            this.HlpList.FormattingEnabled = true;
            this.HlpList.Location = new Point(0x47, 0x4c);
            this.HlpList.Name = "HlpList";
            this.HlpList.Size = new Size(0x67, 20);
            this.HlpList.TabIndex = 4;
            this.HlpList.Leave += new EventHandler(this.HlpList_Leave);
            this.JumpH.FormattingEnabled = true;
            this.JumpH.ImeMode = ImeMode.NoControl;
            this.JumpH.Items.AddRange(new object[] { "全", "あ", "か", "さ", "た", "な", "は", "ま", "や", "ら", "わ" });
            this.JumpH.Location = new Point(0xc, 0x4c);
            this.JumpH.Name = "JumpH";
            this.JumpH.Size = new Size(0x35, 20);
            this.JumpH.TabIndex = 3;
            this.JumpH.SelectedIndexChanged += new EventHandler(this.JumpH_SelectedIndexChanged);
            this.JumpH.Leave += new EventHandler(this.JumpH_Leave);
            this.RiyList.FormattingEnabled = true;
            this.RiyList.Location = new Point(0x47, 0x1b);
            this.RiyList.Name = "RiyList";
            this.RiyList.Size = new Size(0x67, 20);
            this.RiyList.TabIndex = 2;
            this.RiyList.SelectedIndexChanged += new EventHandler(this.RiyList_SelectedIndexChanged);
            this.RiyList.Leave += new EventHandler(this.RiyList_Leave);
            this.button3.Location = new Point(0x73, 0xad);
            this.button3.Name = "button3";
            this.button3.Size = new Size(0x3b, 0x17);
            this.button3.TabIndex = 6;
            this.button3.Text = "登録";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new EventHandler(this.button3_Click);
            this.JumpR.FormattingEnabled = true;
            this.JumpR.ImeMode = ImeMode.NoControl;
            this.JumpR.Items.AddRange(new object[] { "全", "あ", "か", "さ", "た", "な", "は", "ま", "や", "ら", "わ" });
            this.JumpR.Location = new Point(0xc, 0x1b);
            this.JumpR.Name = "JumpR";
            this.JumpR.Size = new Size(0x35, 20);
            this.JumpR.TabIndex = 1;
            this.JumpR.SelectedIndexChanged += new EventHandler(this.JumpR_SelectedIndexChanged);
            this.JumpR.Leave += new EventHandler(this.JumpR_Leave);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x29, 12);
            this.label1.TabIndex = 10;
            this.label1.Text = "利用者";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 0x3a);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x2d, 12);
            this.label2.TabIndex = 11;
            this.label2.Text = "ヘルパー";
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0xb9, 210);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.JumpR);
            base.Controls.Add(this.RiyList);
            base.Controls.Add(this.button3);
            base.Controls.Add(this.button2);
            base.Controls.Add(this.button1);
            base.Controls.Add(this.TantoList);
            base.Controls.Add(this.HlpList);
            base.Controls.Add(this.JumpH);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.ImeMode = ImeMode.On;
            base.KeyPreview = true;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "TantoReg";
            base.StartPosition = FormStartPosition.Manual;
            this.Text = "専任ヘルパー登録";
            base.Load += new EventHandler(this.TantoReg_Load);
            base.KeyDown += new KeyEventHandler(this.TantoReg_KeyDown);
            base.KeyPress += new KeyPressEventHandler(this.TantoReg_KeyPress);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void JumpH_Leave(object sender, EventArgs e)
        {
            if (!PeldevexForm.SearchSetHelper(this.JumpH, this.HlpList, this.helper, true))
            {
                this.ClearHelperInfo();
            }
        }

        private void JumpH_SelectedIndexChanged(object sender, EventArgs e)
        {
            PeldevexForm.JumpHelper(this.JumpH, this.HlpList, this.helper);
            // Add is enabled only when both a user list and a helper list have entries.
            this.button1.Enabled = (this.RiyList.Items.Count > 0) && (this.HlpList.Items.Count > 0);
            this.button2.Enabled = false;
        }

        private void JumpR_Leave(object sender, EventArgs e)
        {
            if (!PeldevexForm.SearchSetRiyou(this.JumpR, this.RiyList, this.riyou, true))
            {
                this.ClearRiyouInfo();
            }
        }

        private void JumpR_SelectedIndexChanged(object sender, EventArgs e)
        {
            PeldevexForm.JumpRiyou(this.JumpR, this.RiyList, this.riyou);
            if (this.RiyList.Items.Count == 0)
            {
                this.TantoList.Items.Clear();
            }
            this.button1.Enabled = (this.RiyList.Items.Count > 0) && (this.HlpList.Items.Count > 0);
            // Save stays disabled after a group change until Add or Remove edits the assignment.
            this.button3.Enabled = false;
            this.button2.Enabled = false;
        }

        private void RiyList_Leave(object sender, EventArgs e)
        {
            if (!PeldevexForm.SearchSetRiyou(this.JumpR, this.RiyList, this.riyou, false))
            {
                this.ClearRiyouInfo();
            }
        }

        /// <summary>
        /// Reloads the selected user's assigned helpers into TantoList and tanto in the same order,
        /// then rebuilds HlpList against the new tanto.
        /// </summary>
        private void RiyList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.JumpR.SelectedIndex != -1)
            {
                this.TantoList.Items.Clear();
                this.tanto.Clear();
                foreach (SynoTec.Model.User.Helper helper in UserService.GetTantoHelpers(this.riyou[this.JumpR.SelectedIndex][this.RiyList.SelectedIndex].id))
                {
                    this.TantoList.Items.Add(helper.GetName());
                    this.tanto.Add(helper.id);
                }
                this.HlpListUpdate(0);
            }
        }

        private void TantoList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.TantoList.SelectedIndex != -1)
            {
                this.button2.Enabled = true;
            }
            else
            {
                this.button2.Enabled = false;
            }
        }

        private void TantoReg_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter validates typed text in RiyList or HlpList. On no match it clears the field,
            // selects the text and keeps focus there; otherwise focus moves forward, or backward
            // with Shift.
            if (e.KeyCode == Keys.Return)
            {
                if (this.ActiveControl.Name == this.RiyList.Name)
                {
                    if (!PeldevexForm.SearchSetRiyou(this.JumpR, this.RiyList, this.riyou, false))
                    {
                        this.ClearRiyouInfo();
                        this.RiyList.SelectAll();
                        return;
                    }
                }
                else if (this.ActiveControl.Name == this.HlpList.Name)
                {
                    if (!PeldevexForm.SearchSetHelper(this.JumpH, this.HlpList, this.helper, false))
                    {
                        this.ClearHelperInfo();
                        this.HlpList.SelectAll();
                        return;
                    }
                    this.button1.Enabled = true;
                }
                base.SelectNextControl(this.ActiveControl, !e.Shift, true, true, true);
            }
            else
            {
                // Up and Down step through the group combos or the lists inside the current group,
                // and Escape closes the form.
                if ((e.KeyCode != Keys.Up) && (e.KeyCode != Keys.Down))
                {
                    if (e.KeyCode == Keys.Escape)
                    {
                        base.Close();
                    }
                    return;
                }
                if (this.ActiveControl.Name == this.JumpR.Name)
                {
                    e.Handled = PeldevexForm.CycleJump(this.JumpR, e.KeyCode == Keys.Up);
                }
                else if (this.ActiveControl.Name == this.RiyList.Name)
                {
                    e.Handled = PeldevexForm.CycleList(this.JumpR, this.RiyList, e.KeyCode == Keys.Up);
                }
                else if (this.ActiveControl.Name == this.JumpH.Name)
                {
                    e.Handled = PeldevexForm.CycleJump(this.JumpH, e.KeyCode == Keys.Up);
                }
                else if (this.ActiveControl.Name == this.HlpList.Name)
                {
                    e.Handled = PeldevexForm.CycleList(this.JumpH, this.HlpList, e.KeyCode == Keys.Up);
                }
            }
        }

        private void TantoReg_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Swallows the Enter character that KeyDown already handled, since KeyPreview routes
            // keys through the form first.
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// riyou is filled before JumpR gets index 0, because that selection fires handlers that
        /// index riyou. JumpH is set last because HlpListUpdate leaves HlpList empty while JumpH
        /// has no selection.
        /// </summary>
        private void TantoReg_Load(object sender, EventArgs e)
        {
            PeldevexForm.MoveFormToMouse(this);
            this.riyou = PeldevexForm.InitRiyCombo(this.RiyList);
            this.JumpR.SelectedIndex = 0;
            this.JumpH.SelectedIndex = 0;
        }
    }
}
