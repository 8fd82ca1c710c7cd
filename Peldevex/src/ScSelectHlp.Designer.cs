namespace Peldevex
{
    partial class ScSelectHlp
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
            this.buttonMemo = new System.Windows.Forms.Button();
            this.YasumiEtc = new System.Windows.Forms.Button();
            this.ScList = new System.Windows.Forms.ListBox();
            this.EmptyScList = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonMemo
            // 
            this.buttonMemo.Location = new System.Drawing.Point(122, 12);
            this.buttonMemo.Name = "buttonMemo";
            this.buttonMemo.Size = new System.Drawing.Size(88, 23);
            this.buttonMemo.TabIndex = 2;
            this.buttonMemo.Text = "フリーメモ";
            this.buttonMemo.UseVisualStyleBackColor = true;
            this.buttonMemo.Click += new System.EventHandler(this.buttonMemo_Click);
            // 
            // YasumiEtc
            // 
            this.YasumiEtc.Location = new System.Drawing.Point(12, 12);
            this.YasumiEtc.Name = "YasumiEtc";
            this.YasumiEtc.Size = new System.Drawing.Size(104, 23);
            this.YasumiEtc.TabIndex = 1;
            this.YasumiEtc.Text = "休み・会議等";
            this.YasumiEtc.UseVisualStyleBackColor = true;
            this.YasumiEtc.Click += new System.EventHandler(this.YasumiEtc_Click);
            // 
            // ScList
            // 
            this.ScList.FormattingEnabled = true;
            this.ScList.ItemHeight = 12;
            this.ScList.Location = new System.Drawing.Point(12, 41);
            this.ScList.Name = "ScList";
            this.ScList.Size = new System.Drawing.Size(198, 112);
            this.ScList.TabIndex = 4;
            this.ScList.SelectedIndexChanged += new System.EventHandler(this.ScList_SelectedIndexChanged);
            // 
            // EmptyScList
            // 
            this.EmptyScList.FormattingEnabled = true;
            this.EmptyScList.ItemHeight = 12;
            this.EmptyScList.Location = new System.Drawing.Point(12, 180);
            this.EmptyScList.Name = "EmptyScList";
            this.EmptyScList.Size = new System.Drawing.Size(198, 112);
            this.EmptyScList.TabIndex = 5;
            this.EmptyScList.SelectedIndexChanged += new System.EventHandler(this.EmptyScList_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 165);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(137, 12);
            this.label1.TabIndex = 6;
            this.label1.Text = "ヘルパー未設定スケジュール";
            // 
            // ScSelectHlp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(223, 305);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.EmptyScList);
            this.Controls.Add(this.buttonMemo);
            this.Controls.Add(this.YasumiEtc);
            this.Controls.Add(this.ScList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScSelectHlp";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "スケジュール選択";
            this.Load += new System.EventHandler(this.ScSelectHlp_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ScSelectHlp_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button buttonMemo;
        private System.Windows.Forms.Button YasumiEtc;
        private System.Windows.Forms.ListBox ScList;
        private System.Windows.Forms.ListBox EmptyScList;
        private System.Windows.Forms.Label label1;
    }
}
