namespace Peldevex
{
    partial class MthCopySelect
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
            this.btnTplEdit = new System.Windows.Forms.Button();
            this.sheetList = new System.Windows.Forms.ComboBox();
            this.btnCopyTemplate = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.btnPrevMonthCopy = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnTplEdit);
            this.groupBox1.Controls.Add(this.sheetList);
            this.groupBox1.Controls.Add(this.btnCopyTemplate);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(202, 73);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "テンプレートコピー";
            // 
            // btnTplEdit
            // 
            this.btnTplEdit.Location = new System.Drawing.Point(105, 41);
            this.btnTplEdit.Name = "btnTplEdit";
            this.btnTplEdit.Size = new System.Drawing.Size(75, 23);
            this.btnTplEdit.TabIndex = 2;
            this.btnTplEdit.Text = "内容確認";
            this.btnTplEdit.UseVisualStyleBackColor = true;
            this.btnTplEdit.Click += new System.EventHandler(this.btnTplEdit_Click);
            // 
            // sheetList
            // 
            this.sheetList.FormattingEnabled = true;
            this.sheetList.Location = new System.Drawing.Point(105, 15);
            this.sheetList.Name = "sheetList";
            this.sheetList.Size = new System.Drawing.Size(75, 20);
            this.sheetList.TabIndex = 1;
            this.sheetList.Leave += new System.EventHandler(this.sheetList_Leave);
            // 
            // btnCopyTemplate
            // 
            this.btnCopyTemplate.Location = new System.Drawing.Point(15, 27);
            this.btnCopyTemplate.Name = "btnCopyTemplate";
            this.btnCopyTemplate.Size = new System.Drawing.Size(75, 23);
            this.btnCopyTemplate.TabIndex = 0;
            this.btnCopyTemplate.Text = "コピー開始";
            this.btnCopyTemplate.UseVisualStyleBackColor = true;
            this.btnCopyTemplate.Click += new System.EventHandler(this.btnCopyTemplate_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.checkBox1);
            this.groupBox2.Controls.Add(this.btnPrevMonthCopy);
            this.groupBox2.Location = new System.Drawing.Point(12, 100);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(202, 73);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "前月コピー";
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(105, 31);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(90, 16);
            this.checkBox1.TabIndex = 1;
            this.checkBox1.Text = "ヘルパもコピー";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // btnPrevMonthCopy
            // 
            this.btnPrevMonthCopy.Location = new System.Drawing.Point(15, 27);
            this.btnPrevMonthCopy.Name = "btnPrevMonthCopy";
            this.btnPrevMonthCopy.Size = new System.Drawing.Size(75, 23);
            this.btnPrevMonthCopy.TabIndex = 0;
            this.btnPrevMonthCopy.Text = "コピー開始";
            this.btnPrevMonthCopy.UseVisualStyleBackColor = true;
            this.btnPrevMonthCopy.Click += new System.EventHandler(this.btnPrevMonthCopy_Click);
            // 
            // MthCopySelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(226, 185);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MthCopySelect";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "月コピー選択";
            this.Load += new System.EventHandler(this.MthCopySelect_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MthCopySelect_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnCopyTemplate;
        private System.Windows.Forms.ComboBox sheetList;
        private System.Windows.Forms.Button btnTplEdit;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnPrevMonthCopy;
        private System.Windows.Forms.CheckBox checkBox1;
    }
}
