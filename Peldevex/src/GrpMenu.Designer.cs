namespace Peldevex {
  partial class GrpMenu {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.label1 = new System.Windows.Forms.Label();
      this.comboBox1 = new System.Windows.Forms.ComboBox();
      this.btnAdd = new System.Windows.Forms.Button();
      this.btnCross = new System.Windows.Forms.Button();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.chkRiys = new System.Windows.Forms.CheckBox();
      this.label5 = new System.Windows.Forms.Label();
      this.btnDel = new System.Windows.Forms.Button();
      this.btnUpdate = new System.Windows.Forms.Button();
      this.listBoxTanto = new System.Windows.Forms.ListBox();
      this.labelTanto = new System.Windows.Forms.Label();
      this.btnTantoOut = new System.Windows.Forms.Button();
      this.btnTantoIn = new System.Windows.Forms.Button();
      this.listBoxRiyG = new System.Windows.Forms.ListBox();
      this.labelRiyG = new System.Windows.Forms.Label();
      this.btnRiyOut = new System.Windows.Forms.Button();
      this.btnRiyIn = new System.Windows.Forms.Button();
      this.listBoxRiy = new System.Windows.Forms.ListBox();
      this.labelRiy = new System.Windows.Forms.Label();
      this.listBoxHlpG = new System.Windows.Forms.ListBox();
      this.labelHlpG = new System.Windows.Forms.Label();
      this.btnHlpOut = new System.Windows.Forms.Button();
      this.btnHlpIn = new System.Windows.Forms.Button();
      this.listBoxHlp = new System.Windows.Forms.ListBox();
      this.labelHlp = new System.Windows.Forms.Label();
      this.checkBox1 = new System.Windows.Forms.CheckBox();
      this.comboBox2 = new System.Windows.Forms.ComboBox();
      this.label4 = new System.Windows.Forms.Label();
      this.textBox2 = new System.Windows.Forms.TextBox();
      this.label3 = new System.Windows.Forms.Label();
      this.textBox1 = new System.Windows.Forms.TextBox();
      this.label2 = new System.Windows.Forms.Label();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(12, 12);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(67, 12);
      this.label1.TabIndex = 0;
      this.label1.Text = "グループ一覧";
      // 
      // comboBox1
      // 
      this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
      this.comboBox1.FormattingEnabled = true;
      this.comboBox1.Location = new System.Drawing.Point(12, 27);
      this.comboBox1.Name = "comboBox1";
      this.comboBox1.Size = new System.Drawing.Size(121, 234);
      this.comboBox1.TabIndex = 1;
      this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
      // 
      // btnAdd
      // 
      this.btnAdd.Location = new System.Drawing.Point(12, 267);
      this.btnAdd.Name = "btnAdd";
      this.btnAdd.Size = new System.Drawing.Size(121, 23);
      this.btnAdd.TabIndex = 2;
      this.btnAdd.Text = "グループ新規追加";
      this.btnAdd.UseVisualStyleBackColor = true;
      this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
      // 
      // btnCross
      // 
      this.btnCross.Location = new System.Drawing.Point(12, 303);
      this.btnCross.Name = "btnCross";
      this.btnCross.Size = new System.Drawing.Size(121, 23);
      this.btnCross.TabIndex = 3;
      this.btnCross.Text = "グループ横断ヘルパー";
      this.btnCross.UseVisualStyleBackColor = true;
      this.btnCross.Click += new System.EventHandler(this.btnCross_Click);
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.chkRiys);
      this.groupBox1.Controls.Add(this.label5);
      this.groupBox1.Controls.Add(this.btnDel);
      this.groupBox1.Controls.Add(this.btnUpdate);
      this.groupBox1.Controls.Add(this.listBoxTanto);
      this.groupBox1.Controls.Add(this.labelTanto);
      this.groupBox1.Controls.Add(this.btnTantoOut);
      this.groupBox1.Controls.Add(this.btnTantoIn);
      this.groupBox1.Controls.Add(this.listBoxRiyG);
      this.groupBox1.Controls.Add(this.labelRiyG);
      this.groupBox1.Controls.Add(this.btnRiyOut);
      this.groupBox1.Controls.Add(this.btnRiyIn);
      this.groupBox1.Controls.Add(this.listBoxRiy);
      this.groupBox1.Controls.Add(this.labelRiy);
      this.groupBox1.Controls.Add(this.listBoxHlpG);
      this.groupBox1.Controls.Add(this.labelHlpG);
      this.groupBox1.Controls.Add(this.btnHlpOut);
      this.groupBox1.Controls.Add(this.btnHlpIn);
      this.groupBox1.Controls.Add(this.listBoxHlp);
      this.groupBox1.Controls.Add(this.labelHlp);
      this.groupBox1.Controls.Add(this.checkBox1);
      this.groupBox1.Controls.Add(this.comboBox2);
      this.groupBox1.Controls.Add(this.label4);
      this.groupBox1.Controls.Add(this.textBox2);
      this.groupBox1.Controls.Add(this.label3);
      this.groupBox1.Controls.Add(this.textBox1);
      this.groupBox1.Controls.Add(this.label2);
      this.groupBox1.Location = new System.Drawing.Point(139, 12);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(569, 317);
      this.groupBox1.TabIndex = 4;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "グループ設定";
      // 
      // chkRiys
      // 
      this.chkRiys.AutoSize = true;
      this.chkRiys.Location = new System.Drawing.Point(339, 125);
      this.chkRiys.Name = "chkRiys";
      this.chkRiys.Size = new System.Drawing.Size(190, 16);
      this.chkRiys.TabIndex = 26;
      this.chkRiys.Text = "既に所属済みの利用者を表示する";
      this.chkRiys.UseVisualStyleBackColor = true;
      this.chkRiys.CheckedChanged += new System.EventHandler(this.chkRiys_CheckedChanged);
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Location = new System.Drawing.Point(464, 211);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(103, 24);
      this.label5.TabIndex = 25;
      this.label5.Text = "グループの反映には\r\n再起動が必要です。";
      // 
      // btnDel
      // 
      this.btnDel.Location = new System.Drawing.Point(488, 286);
      this.btnDel.Name = "btnDel";
      this.btnDel.Size = new System.Drawing.Size(75, 23);
      this.btnDel.TabIndex = 24;
      this.btnDel.Text = "グループ削除";
      this.btnDel.UseVisualStyleBackColor = true;
      this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
      // 
      // btnUpdate
      // 
      this.btnUpdate.Location = new System.Drawing.Point(488, 185);
      this.btnUpdate.Name = "btnUpdate";
      this.btnUpdate.Size = new System.Drawing.Size(75, 23);
      this.btnUpdate.TabIndex = 23;
      this.btnUpdate.Text = "グループ更新";
      this.btnUpdate.UseVisualStyleBackColor = true;
      this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
      // 
      // listBoxTanto
      // 
      this.listBoxTanto.FormattingEnabled = true;
      this.listBoxTanto.ItemHeight = 12;
      this.listBoxTanto.Location = new System.Drawing.Point(338, 185);
      this.listBoxTanto.Name = "listBoxTanto";
      this.listBoxTanto.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this.listBoxTanto.Size = new System.Drawing.Size(120, 124);
      this.listBoxTanto.TabIndex = 22;
      // 
      // labelTanto
      // 
      this.labelTanto.AutoSize = true;
      this.labelTanto.Location = new System.Drawing.Point(336, 170);
      this.labelTanto.Name = "labelTanto";
      this.labelTanto.Size = new System.Drawing.Size(101, 12);
      this.labelTanto.TabIndex = 21;
      this.labelTanto.Text = "担当（閲覧制限用）";
      // 
      // btnTantoOut
      // 
      this.btnTantoOut.Location = new System.Drawing.Point(298, 229);
      this.btnTantoOut.Name = "btnTantoOut";
      this.btnTantoOut.Size = new System.Drawing.Size(34, 23);
      this.btnTantoOut.TabIndex = 20;
      this.btnTantoOut.Text = "<<";
      this.btnTantoOut.UseVisualStyleBackColor = true;
      this.btnTantoOut.Click += new System.EventHandler(this.btnTantoOut_Click);
      // 
      // btnTantoIn
      // 
      this.btnTantoIn.Enabled = false;
      this.btnTantoIn.Location = new System.Drawing.Point(298, 200);
      this.btnTantoIn.Name = "btnTantoIn";
      this.btnTantoIn.Size = new System.Drawing.Size(34, 23);
      this.btnTantoIn.TabIndex = 19;
      this.btnTantoIn.Text = ">>";
      this.btnTantoIn.UseVisualStyleBackColor = true;
      this.btnTantoIn.Click += new System.EventHandler(this.btnTantoIn_Click);
      // 
      // listBoxRiyG
      // 
      this.listBoxRiyG.FormattingEnabled = true;
      this.listBoxRiyG.HorizontalScrollbar = true;
      this.listBoxRiyG.ItemHeight = 12;
      this.listBoxRiyG.Location = new System.Drawing.Point(172, 185);
      this.listBoxRiyG.Name = "listBoxRiyG";
      this.listBoxRiyG.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this.listBoxRiyG.Size = new System.Drawing.Size(120, 124);
      this.listBoxRiyG.TabIndex = 18;
      // 
      // labelRiyG
      // 
      this.labelRiyG.AutoSize = true;
      this.labelRiyG.Location = new System.Drawing.Point(171, 170);
      this.labelRiyG.Name = "labelRiyG";
      this.labelRiyG.Size = new System.Drawing.Size(67, 12);
      this.labelRiyG.TabIndex = 17;
      this.labelRiyG.Text = "グループ所属";
      // 
      // btnRiyOut
      // 
      this.btnRiyOut.Location = new System.Drawing.Point(132, 229);
      this.btnRiyOut.Name = "btnRiyOut";
      this.btnRiyOut.Size = new System.Drawing.Size(34, 23);
      this.btnRiyOut.TabIndex = 16;
      this.btnRiyOut.Text = "<<";
      this.btnRiyOut.UseVisualStyleBackColor = true;
      this.btnRiyOut.Click += new System.EventHandler(this.btnRiyOut_Click);
      // 
      // btnRiyIn
      // 
      this.btnRiyIn.Location = new System.Drawing.Point(132, 200);
      this.btnRiyIn.Name = "btnRiyIn";
      this.btnRiyIn.Size = new System.Drawing.Size(34, 23);
      this.btnRiyIn.TabIndex = 15;
      this.btnRiyIn.Text = ">>";
      this.btnRiyIn.UseVisualStyleBackColor = true;
      this.btnRiyIn.Click += new System.EventHandler(this.btnRiyIn_Click);
      // 
      // listBoxRiy
      // 
      this.listBoxRiy.FormattingEnabled = true;
      this.listBoxRiy.HorizontalScrollbar = true;
      this.listBoxRiy.ItemHeight = 12;
      this.listBoxRiy.Location = new System.Drawing.Point(6, 185);
      this.listBoxRiy.Name = "listBoxRiy";
      this.listBoxRiy.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this.listBoxRiy.Size = new System.Drawing.Size(120, 124);
      this.listBoxRiy.TabIndex = 14;
      // 
      // labelRiy
      // 
      this.labelRiy.AutoSize = true;
      this.labelRiy.Location = new System.Drawing.Point(6, 170);
      this.labelRiy.Name = "labelRiy";
      this.labelRiy.Size = new System.Drawing.Size(65, 12);
      this.labelRiy.TabIndex = 13;
      this.labelRiy.Text = "利用者一覧";
      // 
      // listBoxHlpG
      // 
      this.listBoxHlpG.FormattingEnabled = true;
      this.listBoxHlpG.HorizontalScrollbar = true;
      this.listBoxHlpG.ItemHeight = 12;
      this.listBoxHlpG.Location = new System.Drawing.Point(172, 33);
      this.listBoxHlpG.Name = "listBoxHlpG";
      this.listBoxHlpG.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this.listBoxHlpG.Size = new System.Drawing.Size(120, 124);
      this.listBoxHlpG.TabIndex = 12;
      this.listBoxHlpG.SelectedIndexChanged += new System.EventHandler(this.listBoxHlpG_SelectedIndexChanged);
      // 
      // labelHlpG
      // 
      this.labelHlpG.AutoSize = true;
      this.labelHlpG.Location = new System.Drawing.Point(170, 18);
      this.labelHlpG.Name = "labelHlpG";
      this.labelHlpG.Size = new System.Drawing.Size(67, 12);
      this.labelHlpG.TabIndex = 11;
      this.labelHlpG.Text = "グループ所属";
      // 
      // btnHlpOut
      // 
      this.btnHlpOut.Location = new System.Drawing.Point(132, 77);
      this.btnHlpOut.Name = "btnHlpOut";
      this.btnHlpOut.Size = new System.Drawing.Size(34, 23);
      this.btnHlpOut.TabIndex = 10;
      this.btnHlpOut.Text = "<<";
      this.btnHlpOut.UseVisualStyleBackColor = true;
      this.btnHlpOut.Click += new System.EventHandler(this.btnHlpOut_Click);
      // 
      // btnHlpIn
      // 
      this.btnHlpIn.Location = new System.Drawing.Point(132, 48);
      this.btnHlpIn.Name = "btnHlpIn";
      this.btnHlpIn.Size = new System.Drawing.Size(34, 23);
      this.btnHlpIn.TabIndex = 9;
      this.btnHlpIn.Text = ">>";
      this.btnHlpIn.UseVisualStyleBackColor = true;
      this.btnHlpIn.Click += new System.EventHandler(this.btnHlpIn_Click);
      // 
      // listBoxHlp
      // 
      this.listBoxHlp.FormattingEnabled = true;
      this.listBoxHlp.HorizontalScrollbar = true;
      this.listBoxHlp.ItemHeight = 12;
      this.listBoxHlp.Location = new System.Drawing.Point(6, 33);
      this.listBoxHlp.Name = "listBoxHlp";
      this.listBoxHlp.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this.listBoxHlp.Size = new System.Drawing.Size(120, 124);
      this.listBoxHlp.TabIndex = 8;
      // 
      // labelHlp
      // 
      this.labelHlp.AutoSize = true;
      this.labelHlp.Location = new System.Drawing.Point(6, 18);
      this.labelHlp.Name = "labelHlp";
      this.labelHlp.Size = new System.Drawing.Size(69, 12);
      this.labelHlp.TabIndex = 7;
      this.labelHlp.Text = "ヘルパー一覧";
      // 
      // checkBox1
      // 
      this.checkBox1.AutoSize = true;
      this.checkBox1.Enabled = false;
      this.checkBox1.Location = new System.Drawing.Point(384, 94);
      this.checkBox1.Name = "checkBox1";
      this.checkBox1.Size = new System.Drawing.Size(140, 16);
      this.checkBox1.TabIndex = 6;
      this.checkBox1.Text = "管理者にメール通知する";
      this.checkBox1.UseVisualStyleBackColor = true;
      this.checkBox1.Visible = false;
      // 
      // comboBox2
      // 
      this.comboBox2.FormattingEnabled = true;
      this.comboBox2.Location = new System.Drawing.Point(384, 68);
      this.comboBox2.Name = "comboBox2";
      this.comboBox2.Size = new System.Drawing.Size(121, 20);
      this.comboBox2.TabIndex = 5;
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(337, 71);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(41, 12);
      this.label4.TabIndex = 4;
      this.label4.Text = "管理者";
      // 
      // textBox2
      // 
      this.textBox2.Location = new System.Drawing.Point(372, 43);
      this.textBox2.Name = "textBox2";
      this.textBox2.Size = new System.Drawing.Size(191, 19);
      this.textBox2.TabIndex = 3;
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(337, 47);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(22, 12);
      this.label3.TabIndex = 2;
      this.label3.Text = "メモ";
      // 
      // textBox1
      // 
      this.textBox1.Location = new System.Drawing.Point(372, 18);
      this.textBox1.Name = "textBox1";
      this.textBox1.Size = new System.Drawing.Size(100, 19);
      this.textBox1.TabIndex = 1;
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(337, 21);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(29, 12);
      this.label2.TabIndex = 0;
      this.label2.Text = "名前";
      // 
      // GrpMenu
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(720, 338);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.btnCross);
      this.Controls.Add(this.btnAdd);
      this.Controls.Add(this.comboBox1);
      this.Controls.Add(this.label1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.Name = "GrpMenu";
      this.Text = "グループ設定";
      this.Load += new System.EventHandler(this.GrpMenu_Load);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ComboBox comboBox1;
    private System.Windows.Forms.Button btnAdd;
    private System.Windows.Forms.Button btnCross;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.CheckBox chkRiys;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Button btnDel;
    private System.Windows.Forms.Button btnUpdate;
    private System.Windows.Forms.ListBox listBoxTanto;
    private System.Windows.Forms.Label labelTanto;
    private System.Windows.Forms.Button btnTantoOut;
    private System.Windows.Forms.Button btnTantoIn;
    private System.Windows.Forms.ListBox listBoxRiyG;
    private System.Windows.Forms.Label labelRiyG;
    private System.Windows.Forms.Button btnRiyOut;
    private System.Windows.Forms.Button btnRiyIn;
    private System.Windows.Forms.ListBox listBoxRiy;
    private System.Windows.Forms.Label labelRiy;
    private System.Windows.Forms.ListBox listBoxHlpG;
    private System.Windows.Forms.Label labelHlpG;
    private System.Windows.Forms.Button btnHlpOut;
    private System.Windows.Forms.Button btnHlpIn;
    private System.Windows.Forms.ListBox listBoxHlp;
    private System.Windows.Forms.Label labelHlp;
    private System.Windows.Forms.CheckBox checkBox1;
    private System.Windows.Forms.ComboBox comboBox2;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.TextBox textBox2;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.TextBox textBox1;
    private System.Windows.Forms.Label label2;
  }
}
