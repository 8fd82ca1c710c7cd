namespace Peldevex
{
    partial class ScSelectOth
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
            this.btnOth = new System.Windows.Forms.Button();
            this.ScList = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // btnOth
            // 
            this.btnOth.Location = new System.Drawing.Point(12, 12);
            this.btnOth.Name = "btnOth";
            this.btnOth.Size = new System.Drawing.Size(147, 23);
            this.btnOth.TabIndex = 0;
            this.btnOth.Text = "休み・会議等";
            this.btnOth.UseVisualStyleBackColor = true;
            this.btnOth.Click += new System.EventHandler(this.btnOth_Click);
            // 
            // ScList
            // 
            this.ScList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ScList.FormattingEnabled = true;
            this.ScList.HorizontalScrollbar = true;
            this.ScList.ItemHeight = 12;
            this.ScList.Location = new System.Drawing.Point(12, 41);
            this.ScList.Name = "ScList";
            this.ScList.Size = new System.Drawing.Size(147, 112);
            this.ScList.TabIndex = 1;
            this.ScList.SelectedIndexChanged += new System.EventHandler(this.ScList_SelectedIndexChanged);
            // 
            // ScSelectOth
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(171, 167);
            this.Controls.Add(this.ScList);
            this.Controls.Add(this.btnOth);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(187, 205);
            this.Name = "ScSelectOth";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "スケジュール選択";
            this.Load += new System.EventHandler(this.ScSelectOth_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ScSelectOth_KeyDown);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btnOth;
        private System.Windows.Forms.ListBox ScList;
    }
}
