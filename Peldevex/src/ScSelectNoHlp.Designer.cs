namespace Peldevex
{
    partial class ScSelectNoHlp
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

        #region Windows フォーム デザイナーで生成されたコード

        private void InitializeComponent()
        {
            this.ScList = new System.Windows.Forms.ListBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ScList
            // 
            this.ScList.FormattingEnabled = true;
            this.ScList.ItemHeight = 12;
            this.ScList.Location = new System.Drawing.Point(12, 12);
            this.ScList.Name = "ScList";
            this.ScList.Size = new System.Drawing.Size(210, 88);
            this.ScList.TabIndex = 0;
            this.ScList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ScList_MouseDoubleClick);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(147, 106);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(12, 106);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 2;
            this.button2.Text = "キャンセル";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // ScSelectNoHlp
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(234, 140);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.ScList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScSelectNoHlp";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "スケジュール選択";
            this.Load += new System.EventHandler(this.ScSelectNoHlp_Load);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ListBox ScList;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
    }
}
