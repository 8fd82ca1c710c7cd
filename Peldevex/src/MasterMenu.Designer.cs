namespace Peldevex
{
    partial class MasterMenu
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnTanto = new System.Windows.Forms.Button();
            this.btnGroup = new System.Windows.Forms.Button();
            this.btnCsvHelper = new System.Windows.Forms.Button();
            this.btnCsvRiyou = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.masViewHol1 = new Peldevex.MasViewHol();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnTanto);
            this.groupBox1.Controls.Add(this.btnGroup);
            this.groupBox1.Controls.Add(this.btnCsvHelper);
            this.groupBox1.Controls.Add(this.btnCsvRiyou);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(170, 186);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "マスタ";
            // 
            // btnTanto
            // 
            this.btnTanto.Location = new System.Drawing.Point(10, 22);
            this.btnTanto.Name = "btnTanto";
            this.btnTanto.Size = new System.Drawing.Size(150, 32);
            this.btnTanto.TabIndex = 0;
            this.btnTanto.Text = "専任ヘルパー登録";
            this.btnTanto.UseVisualStyleBackColor = true;
            this.btnTanto.Click += new System.EventHandler(this.btnTanto_Click);
            // 
            // btnGroup
            // 
            this.btnGroup.Location = new System.Drawing.Point(10, 60);
            this.btnGroup.Name = "btnGroup";
            this.btnGroup.Size = new System.Drawing.Size(150, 32);
            this.btnGroup.TabIndex = 1;
            this.btnGroup.Text = "グループ設定";
            this.btnGroup.UseVisualStyleBackColor = true;
            this.btnGroup.Click += new System.EventHandler(this.btnGroup_Click);
            // 
            // btnCsvHelper
            // 
            this.btnCsvHelper.Location = new System.Drawing.Point(10, 106);
            this.btnCsvHelper.Name = "btnCsvHelper";
            this.btnCsvHelper.Size = new System.Drawing.Size(150, 32);
            this.btnCsvHelper.TabIndex = 2;
            this.btnCsvHelper.Text = "ヘルパーCSV取込";
            this.btnCsvHelper.UseVisualStyleBackColor = true;
            this.btnCsvHelper.Click += new System.EventHandler(this.btnCsvHelper_Click);
            // 
            // btnCsvRiyou
            // 
            this.btnCsvRiyou.Location = new System.Drawing.Point(10, 144);
            this.btnCsvRiyou.Name = "btnCsvRiyou";
            this.btnCsvRiyou.Size = new System.Drawing.Size(150, 32);
            this.btnCsvRiyou.TabIndex = 3;
            this.btnCsvRiyou.Text = "利用者CSV取込";
            this.btnCsvRiyou.UseVisualStyleBackColor = true;
            this.btnCsvRiyou.Click += new System.EventHandler(this.btnCsvRiyou_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.masViewHol1);
            this.groupBox2.Location = new System.Drawing.Point(192, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(513, 443);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "休日";
            // 
            // masViewHol1
            // 
            this.masViewHol1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.masViewHol1.Location = new System.Drawing.Point(3, 15);
            this.masViewHol1.Name = "masViewHol1";
            this.masViewHol1.Size = new System.Drawing.Size(507, 425);
            this.masViewHol1.TabIndex = 0;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "CSVファイル (*.csv)|*.csv|すべてのファイル (*.*)|*.*";
            this.openFileDialog1.Title = "CSVファイルを選択";
            // 
            // MasterMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(717, 467);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MasterMenu";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "マスタメンテナンス";
            this.Load += new System.EventHandler(this.MasterMenu_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnTanto;
        private System.Windows.Forms.Button btnGroup;
        private System.Windows.Forms.Button btnCsvHelper;
        private System.Windows.Forms.Button btnCsvRiyou;
        private System.Windows.Forms.GroupBox groupBox2;
        private MasViewHol masViewHol1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
    }
}
