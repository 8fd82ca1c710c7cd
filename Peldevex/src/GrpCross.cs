/*
 * Dialog that lets a helper be assigned to several groups at once, recorded as helper/group pairs.
 * The constructor copies the manager's pairs into a working list. It fills the combo box with
 * helpers from GetHelperBy(64, 80, 96), minus those returned by GetGroupHelpers(true), sorted by
 * kana, and fills the left list with every group. Picking a helper rebuilds the right list from
 * the working pairs, and the >> and << buttons add or remove pairs in both. Save hands the working
 * list to PeldevexRoleManager and persists it, so no edit reaches the manager before then.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SynoTec;
using SynoTec.Model;
using SynoTec.Model.User;
using SynoTec.Util;

namespace Peldevex
{
    public class GrpCross : Form
    {
        private IContainer components;
        private Label label1;
        private ComboBox comboBox1;
        private Label labelCross;
        private ListBox listBoxCross;
        private Button btnCrossIn;
        private Button btnCrossOut;
        private Label labelCrossG;
        private ListBox listBoxCrossG;
        private Button btnSave;
        private Label label2;

        /// <summary>
        /// Working pairs: edits go into this list, not PeldevexRoleManager.leaderGroup, until
        /// btnSave_Click assigns it.
        /// </summary>
        private List<LeaderGroup> tmpLeaderList = new List<LeaderGroup>();

        /// <summary>
        /// Items are (group name, group id) tuples, shown through Item1 and read back through
        /// Item2. BindingList lets adds and removes show up in the bound list boxes.
        /// </summary>
        private BindingList<Tuple<string, int>> crossList = new BindingList<Tuple<string, int>>();
        private BindingList<Tuple<string, int>> crossListG = new BindingList<Tuple<string, int>>();

        public GrpCross()
        {
            InitializeComponent();

            this.listBoxCross.DisplayMember = "Item1";
            this.listBoxCross.ValueMember = "Item2";
            this.listBoxCross.DataSource = crossList;

            this.listBoxCrossG.DisplayMember = "Item1";
            this.listBoxCrossG.ValueMember = "Item2";
            this.listBoxCrossG.DataSource = crossListG;

            // The copy is made before the combo box is bound, because setting its DataSource can
            // raise SelectedIndexChanged, and that handler reads tmpLeaderList.
            tmpLeaderList = PeldevexRoleManager.leaderGroup.DeepClone();

            //リーダー権限のあるヘルパー一覧を表示（なお、グループに属しているヘルパーは除く）
            var helperList = PeldevexRoleManager.GetHelperBy(64, 80, 96)
                .Select(n => n.id).Except(PeldevexRoleManager.GetGroupHelpers(true))
                .Select((n) => new { id = n, hlp = PeldevexCache.GetHelperByID(n) })
                .OrderBy(a => a.hlp.kana)
                .Select((a) => new { Name = a.hlp.GetName(), Id = a.hlp.id }).ToList();

            this.comboBox1.DisplayMember = "Name";
            this.comboBox1.ValueMember = "Id";
            this.comboBox1.DataSource = helperList;

            var groupList = PeldevexRoleManager.groups
                .Select(n => Tuple.Create(n.name, n.id));

            crossList.Clear();
            foreach (var lblGrp in groupList)
            {
                crossList.Add(lblGrp);
            }
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Example: pairs (hlp 5, grp 2) and (hlp 5, grp 7) with helper 5 selected give the
            // names of groups 2 and 7. First() throws if a pair's group id is not in groups.
            var crossG = tmpLeaderList.Where(n => n.hlp == (int)comboBox1.SelectedValue)
                .Select((n) => new { l = n, g = PeldevexRoleManager.groups.Where(a => a.id == n.grp).First() })
                .Select(a => Tuple.Create(a.g.name, a.g.id));

            crossListG.Clear();
            foreach (var cg in crossG)
            {
                crossListG.Add(cg);
            }
        }

        private void btnCrossIn_Click(object sender, EventArgs e)
        {
            // With no helper selected there is no id to pair with, so nothing changes.
            if (comboBox1.SelectedIndex == -1)
                return;
            var selectedID = (int)comboBox1.SelectedValue;

            // Selected items are copied first, so the loop does not depend on the live selection
            // while crossListG changes.
            var list = listBoxCross.SelectedItems.Cast<Tuple<string, int>>().ToArray();

            for (int i = 0; i < list.Length; ++i)
            {
                var t = list[i];
                // Groups already shown are skipped, so pressing >> again adds no duplicate. The
                // inner check keeps tmpLeaderList free of duplicate pairs.
                if (!(crossListG.Any(n => n.Item2 == t.Item2)))
                {
                    crossListG.Add(t);
                    if (!tmpLeaderList.Any(n => n.grp == t.Item2 && n.hlp == selectedID))
                    {
                        tmpLeaderList.Add(new LeaderGroup() { grp = t.Item2, hlp = selectedID });
                    }
                }
            }
        }

        private void btnCrossOut_Click(object sender, EventArgs e)
        {
            if (comboBox1.SelectedIndex == -1)
                return;
            var selectedID = (int)comboBox1.SelectedValue;
            var list = listBoxCrossG.SelectedItems.Cast<Tuple<string, int>>().ToArray();

            for (int i = 0; i < list.Length; ++i)
            {
                var t = list[i];
                // Tuple equality compares values, so the matching item is removed. RemoveAll drops
                // every pair for this helper and group.
                crossListG.Remove(t);
                tmpLeaderList.RemoveAll(n => n.grp == t.Item2 && n.hlp == selectedID);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // The manager now holds this same list instance, and setting DialogResult closes a
            // modal dialog.
            PeldevexRoleManager.leaderGroup = tmpLeaderList;
            PeldevexRoleManager.SaveLeaderGroup();
            this.DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.comboBox1 = new ComboBox();
            this.labelCross = new Label();
            this.listBoxCross = new ListBox();
            this.btnCrossIn = new Button();
            this.btnCrossOut = new Button();
            this.labelCrossG = new Label();
            this.listBoxCrossG = new ListBox();
            this.btnSave = new Button();
            this.label2 = new Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new Size(69, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "対象ヘルパー";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = ComboBoxStyle.Simple;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new Point(12, 27);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(121, 126);
            this.comboBox1.TabIndex = 1;
            this.comboBox1.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // labelCross
            // 
            this.labelCross.AutoSize = true;
            this.labelCross.Location = new Point(148, 12);
            this.labelCross.Name = "labelCross";
            this.labelCross.Size = new Size(67, 12);
            this.labelCross.TabIndex = 2;
            this.labelCross.Text = "グループ一覧";
            // 
            // listBoxCross
            // 
            this.listBoxCross.FormattingEnabled = true;
            this.listBoxCross.ItemHeight = 12;
            this.listBoxCross.Location = new Point(150, 27);
            this.listBoxCross.Name = "listBoxCross";
            this.listBoxCross.SelectionMode = SelectionMode.MultiExtended;
            this.listBoxCross.Size = new Size(120, 124);
            this.listBoxCross.TabIndex = 3;
            // 
            // btnCrossIn
            // 
            this.btnCrossIn.Location = new Point(276, 42);
            this.btnCrossIn.Name = "btnCrossIn";
            this.btnCrossIn.Size = new Size(34, 23);
            this.btnCrossIn.TabIndex = 4;
            this.btnCrossIn.Text = ">>";
            this.btnCrossIn.UseVisualStyleBackColor = true;
            this.btnCrossIn.Click += new EventHandler(this.btnCrossIn_Click);
            // 
            // btnCrossOut
            // 
            this.btnCrossOut.Location = new Point(276, 71);
            this.btnCrossOut.Name = "btnCrossOut";
            this.btnCrossOut.Size = new Size(34, 23);
            this.btnCrossOut.TabIndex = 5;
            this.btnCrossOut.Text = "<<";
            this.btnCrossOut.UseVisualStyleBackColor = true;
            this.btnCrossOut.Click += new EventHandler(this.btnCrossOut_Click);
            // 
            // labelCrossG
            // 
            this.labelCrossG.AutoSize = true;
            this.labelCrossG.Location = new Point(314, 12);
            this.labelCrossG.Name = "labelCrossG";
            this.labelCrossG.Size = new Size(91, 12);
            this.labelCrossG.TabIndex = 6;
            this.labelCrossG.Text = "グループ横断リスト";
            // 
            // listBoxCrossG
            // 
            this.listBoxCrossG.FormattingEnabled = true;
            this.listBoxCrossG.ItemHeight = 12;
            this.listBoxCrossG.Location = new Point(316, 27);
            this.listBoxCrossG.Name = "listBoxCrossG";
            this.listBoxCrossG.SelectionMode = SelectionMode.MultiExtended;
            this.listBoxCrossG.Size = new Size(120, 124);
            this.listBoxCrossG.TabIndex = 7;
            // 
            // btnSave
            // 
            this.btnSave.Location = new Point(361, 162);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(75, 23);
            this.btnSave.TabIndex = 8;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 161);
            this.label2.Name = "label2";
            this.label2.Size = new Size(318, 24);
            this.label2.TabIndex = 9;
            this.label2.Text = "対象ヘルパーを選択し、グループ横断対象を決定してください。\r\nなお、設定された横断ヘルパーは、グループに所属できなくなります。";
            // 
            // GrpCross
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(448, 197);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.listBoxCrossG);
            this.Controls.Add(this.labelCrossG);
            this.Controls.Add(this.btnCrossOut);
            this.Controls.Add(this.btnCrossIn);
            this.Controls.Add(this.listBoxCross);
            this.Controls.Add(this.labelCross);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GrpCross";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "グループ横断ヘルパー設定";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
