namespace Peldevex
{
    partial class ScInputTpl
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
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.srvListBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.chkNi = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.Jump = new System.Windows.Forms.ComboBox();
            this.RiyList = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.SrvList = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.stHm = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.edHm = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.mvHm = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.listHlp = new System.Windows.Forms.ListBox();
            this.btnHlp = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.txtMemo = new SynoTec.FixTextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnDel = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.srvListBindingSource)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(SynoTec.View.ScInputTplData);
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
            this.chkNi.TabIndex = 19;
            this.chkNi.Text = "2人介";
            this.chkNi.UseVisualStyleBackColor = true;
            this.chkNi.CheckedChanged += new System.EventHandler(this.chkNi_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(97, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "0番\u3000第0週（曜日）";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 35);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "利用者";
            // 
            // Jump
            // 
            this.Jump.FormattingEnabled = true;
            this.Jump.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.Jump.Items.AddRange(new object[] {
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
            this.Jump.TabIndex = 2;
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
            this.RiyList.TabIndex = 3;
            this.RiyList.SelectedIndexChanged += new System.EventHandler(this.RiyList_SelectedIndexChanged);
            this.RiyList.Leave += new System.EventHandler(this.RiyList_Leave);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 61);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(42, 12);
            this.label3.TabIndex = 4;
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
            this.SrvList.TabIndex = 5;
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
            this.label4.TabIndex = 6;
            this.label4.Text = "開始時間";
            // 
            // stHm
            // 
            this.stHm.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSource1, "StHm", true));
            this.stHm.Location = new System.Drawing.Point(71, 84);
            this.stHm.MaxLength = 5;
            this.stHm.Name = "stHm";
            this.stHm.Size = new System.Drawing.Size(45, 19);
            this.stHm.TabIndex = 7;
            this.stHm.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.stHm.Leave += new System.EventHandler(this.Hm_Leave);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(122, 87);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 8;
            this.label5.Text = "終了時間";
            // 
            // edHm
            // 
            this.edHm.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSource1, "EdHm", true));
            this.edHm.Location = new System.Drawing.Point(181, 84);
            this.edHm.MaxLength = 5;
            this.edHm.Name = "edHm";
            this.edHm.Size = new System.Drawing.Size(45, 19);
            this.edHm.TabIndex = 9;
            this.edHm.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.edHm.Leave += new System.EventHandler(this.Hm_Leave);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 112);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(45, 12);
            this.label6.TabIndex = 10;
            this.label6.Text = "うち移動";
            // 
            // mvHm
            // 
            this.mvHm.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSource1, "MvHm", true));
            this.mvHm.Location = new System.Drawing.Point(71, 109);
            this.mvHm.MaxLength = 5;
            this.mvHm.Name = "mvHm";
            this.mvHm.Size = new System.Drawing.Size(45, 19);
            this.mvHm.TabIndex = 11;
            this.mvHm.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.mvHm.Leave += new System.EventHandler(this.Hm_Leave);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 139);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(45, 12);
            this.label7.TabIndex = 12;
            this.label7.Text = "ヘルパー";
            // 
            // listHlp
            // 
            this.listHlp.FormattingEnabled = true;
            this.listHlp.ItemHeight = 12;
            this.listHlp.Location = new System.Drawing.Point(62, 134);
            this.listHlp.Name = "listHlp";
            this.listHlp.Size = new System.Drawing.Size(112, 40);
            this.listHlp.TabIndex = 13;
            this.listHlp.TabStop = false;
            // 
            // btnHlp
            // 
            this.btnHlp.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.bindingSource1, "CanHlpChg", true));
            this.btnHlp.Location = new System.Drawing.Point(181, 151);
            this.btnHlp.Name = "btnHlp";
            this.btnHlp.Size = new System.Drawing.Size(45, 23);
            this.btnHlp.TabIndex = 14;
            this.btnHlp.Text = "設定";
            this.btnHlp.UseVisualStyleBackColor = true;
            this.btnHlp.Click += new System.EventHandler(this.btnHlp_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Location = new System.Drawing.Point(14, 180);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(212, 76);
            this.tabControl1.TabIndex = 15;
            this.tabControl1.TabStop = false;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.txtMemo);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(204, 50);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "事前メモ";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // txtMemo
            // 
            this.txtMemo.AcceptsReturn = true;
            this.txtMemo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtMemo.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtMemo.Location = new System.Drawing.Point(3, 3);
            this.txtMemo.Multiline = true;
            this.txtMemo.Name = "txtMemo";
            this.txtMemo.Size = new System.Drawing.Size(198, 44);
            this.txtMemo.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.bindingSource1, "CanSubmit", true));
            this.btnOk.Location = new System.Drawing.Point(120, 262);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(55, 23);
            this.btnOk.TabIndex = 16;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnApply
            // 
            this.btnApply.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.bindingSource1, "CanSubmit", true));
            this.btnApply.Location = new System.Drawing.Point(181, 262);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(45, 23);
            this.btnApply.TabIndex = 17;
            this.btnApply.Text = "適用";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            this.btnApply.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.btnApply_PreviewKeyDown);
            // 
            // btnDel
            // 
            this.btnDel.Location = new System.Drawing.Point(14, 262);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(55, 23);
            this.btnDel.TabIndex = 18;
            this.btnDel.Text = "削除";
            this.btnDel.UseVisualStyleBackColor = true;
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // ScInputTpl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(240, 297);
            this.Controls.Add(this.btnDel);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnHlp);
            this.Controls.Add(this.listHlp);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.mvHm);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.edHm);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.stHm);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.SrvList);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.RiyList);
            this.Controls.Add(this.Jump);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.chkNi);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScInputTpl";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "スケジュール";
            this.Load += new System.EventHandler(this.ScInputTpl_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ScInputTpl_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScInputTpl_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.srvListBindingSource)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.BindingSource bindingSource1;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.BindingSource srvListBindingSource;
        private System.Windows.Forms.CheckBox chkNi;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox Jump;
        private System.Windows.Forms.ComboBox RiyList;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox SrvList;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox stHm;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox edHm;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox mvHm;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ListBox listHlp;
        private System.Windows.Forms.Button btnHlp;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private SynoTec.FixTextBox txtMemo;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnDel;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
