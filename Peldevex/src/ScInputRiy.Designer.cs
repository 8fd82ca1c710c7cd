namespace Peldevex
{
    partial class ScInputRiy
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.srvListBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.chkNi = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.LabelYmd = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.Jump = new System.Windows.Forms.ComboBox();
            this.RiyList = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.SrvList = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.StHm = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.EdHm = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.mvHm = new System.Windows.Forms.TextBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.Memo1 = new SynoTec.FixTextBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.kakoMemo = new System.Windows.Forms.TextBox();
            this.OK = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.srvListBindingSource)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(SynoTec.View.ScInputRiyData);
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
            // chkNi
            // 
            this.chkNi.AutoSize = true;
            this.chkNi.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.bindingSource1, "IsNimei", true));
            this.chkNi.Location = new System.Drawing.Point(172, 10);
            this.chkNi.Name = "chkNi";
            this.chkNi.Size = new System.Drawing.Size(54, 16);
            this.chkNi.TabIndex = 16;
            this.chkNi.Text = "2人介";
            this.chkNi.UseVisualStyleBackColor = true;
            this.chkNi.CheckedChanged += new System.EventHandler(this.chkNi_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "利用日";
            // 
            // LabelYmd
            // 
            this.LabelYmd.AutoSize = true;
            this.LabelYmd.Location = new System.Drawing.Point(62, 12);
            this.LabelYmd.Name = "LabelYmd";
            this.LabelYmd.Size = new System.Drawing.Size(27, 12);
            this.LabelYmd.TabIndex = 1;
            this.LabelYmd.Text = "Ymd";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 35);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "利用者";
            // 
            // Jump
            // 
            this.Jump.FormattingEnabled = true;
            this.Jump.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.Jump.Items.AddRange(new object[] {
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
            this.Jump.Location = new System.Drawing.Point(62, 32);
            this.Jump.Name = "Jump";
            this.Jump.Size = new System.Drawing.Size(33, 20);
            this.Jump.TabIndex = 3;
            this.Jump.SelectedIndexChanged += new System.EventHandler(this.Jump_SelectedIndexChanged);
            this.Jump.Leave += new System.EventHandler(this.Jump_Leave);
            // 
            // RiyList
            // 
            this.RiyList.FormattingEnabled = true;
            this.RiyList.ImeMode = System.Windows.Forms.ImeMode.On;
            this.RiyList.Location = new System.Drawing.Point(101, 32);
            this.RiyList.Name = "RiyList";
            this.RiyList.Size = new System.Drawing.Size(125, 20);
            this.RiyList.TabIndex = 4;
            this.RiyList.SelectedIndexChanged += new System.EventHandler(this.RiyList_SelectedIndexChanged);
            this.RiyList.Leave += new System.EventHandler(this.RiyList_Leave);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 61);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(42, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "サービス";
            // 
            // SrvList
            // 
            this.SrvList.DataBindings.Add(new System.Windows.Forms.Binding("SelectedItem", this.bindingSource1, "SrvListItem", true));
            this.SrvList.DataSource = this.srvListBindingSource;
            this.SrvList.DisplayMember = "Name";
            this.SrvList.FormattingEnabled = true;
            this.SrvList.Location = new System.Drawing.Point(62, 58);
            this.SrvList.Name = "SrvList";
            this.SrvList.Size = new System.Drawing.Size(164, 20);
            this.SrvList.TabIndex = 6;
            this.SrvList.ValueMember = "Code";
            this.SrvList.SelectedValueChanged += new System.EventHandler(this.SrvList_SelectedValueChanged);
            this.SrvList.Leave += new System.EventHandler(this.SrvList_Leave);
            this.SrvList.Validated += new System.EventHandler(this.SrvList_Validated);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 87);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 7;
            this.label4.Text = "開始時間";
            // 
            // StHm
            // 
            this.StHm.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSource1, "StHm", true));
            this.StHm.Location = new System.Drawing.Point(71, 84);
            this.StHm.MaxLength = 5;
            this.StHm.Name = "StHm";
            this.StHm.Size = new System.Drawing.Size(45, 19);
            this.StHm.TabIndex = 8;
            this.StHm.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.StHm.Leave += new System.EventHandler(this.Hm_Leave);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(122, 87);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 9;
            this.label5.Text = "終了時間";
            // 
            // EdHm
            // 
            this.EdHm.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSource1, "EdHm", true));
            this.EdHm.Location = new System.Drawing.Point(181, 84);
            this.EdHm.MaxLength = 5;
            this.EdHm.Name = "EdHm";
            this.EdHm.Size = new System.Drawing.Size(45, 19);
            this.EdHm.TabIndex = 10;
            this.EdHm.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.EdHm.Leave += new System.EventHandler(this.Hm_Leave);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 112);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(45, 12);
            this.label6.TabIndex = 11;
            this.label6.Text = "うち移動";
            // 
            // mvHm
            // 
            this.mvHm.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSource1, "MvHm", true));
            this.mvHm.Location = new System.Drawing.Point(71, 109);
            this.mvHm.MaxLength = 5;
            this.mvHm.Name = "mvHm";
            this.mvHm.Size = new System.Drawing.Size(45, 19);
            this.mvHm.TabIndex = 12;
            this.mvHm.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.mvHm.Leave += new System.EventHandler(this.Hm_Leave);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(14, 134);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(212, 111);
            this.tabControl1.TabIndex = 13;
            this.tabControl1.TabStop = false;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.Memo1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(204, 85);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "事前メモ";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // Memo1
            // 
            this.Memo1.AcceptsReturn = true;
            this.Memo1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSource1, "Memo1", true));
            this.Memo1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Memo1.ImeMode = System.Windows.Forms.ImeMode.On;
            this.Memo1.Location = new System.Drawing.Point(3, 3);
            this.Memo1.Multiline = true;
            this.Memo1.Name = "Memo1";
            this.Memo1.Size = new System.Drawing.Size(198, 79);
            this.Memo1.TabIndex = 0;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.kakoMemo);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(204, 85);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "過去メモ";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // kakoMemo
            // 
            this.kakoMemo.AcceptsReturn = true;
            this.kakoMemo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kakoMemo.Location = new System.Drawing.Point(3, 3);
            this.kakoMemo.Multiline = true;
            this.kakoMemo.Name = "kakoMemo";
            this.kakoMemo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.kakoMemo.Size = new System.Drawing.Size(198, 79);
            this.kakoMemo.TabIndex = 0;
            // 
            // OK
            // 
            this.OK.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.bindingSource1, "CanSubmit", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.OK.Location = new System.Drawing.Point(149, 253);
            this.OK.Name = "OK";
            this.OK.Size = new System.Drawing.Size(75, 23);
            this.OK.TabIndex = 14;
            this.OK.Text = "OK";
            this.OK.UseVisualStyleBackColor = true;
            this.OK.Click += new System.EventHandler(this.OK_Click);
            // 
            // Cancel
            // 
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Location = new System.Drawing.Point(12, 253);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(75, 23);
            this.Cancel.TabIndex = 15;
            this.Cancel.Text = "キャンセル";
            this.Cancel.UseVisualStyleBackColor = true;
            // 
            // ScInputRiy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancel;
            this.ClientSize = new System.Drawing.Size(236, 288);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.OK);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.mvHm);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.EdHm);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.StHm);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.SrvList);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.RiyList);
            this.Controls.Add(this.Jump);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.LabelYmd);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.chkNi);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScInputRiy";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "利用者スケジュール";
            this.Load += new System.EventHandler(this.ScInputRiy_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ScInputRiy_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScInputRiy_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.srvListBindingSource)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.BindingSource bindingSource1;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.BindingSource srvListBindingSource;
        private System.Windows.Forms.CheckBox chkNi;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label LabelYmd;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox Jump;
        private System.Windows.Forms.ComboBox RiyList;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox SrvList;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox StHm;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox EdHm;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox mvHm;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private SynoTec.FixTextBox Memo1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TextBox kakoMemo;
        private System.Windows.Forms.Button OK;
        private System.Windows.Forms.Button Cancel;
    }
}
