namespace Peldevex
{
    partial class ScSelectRiy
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
            this.components = new System.ComponentModel.Container();
            this.ScList = new System.Windows.Forms.ListBox();
            this.newSc = new System.Windows.Forms.Button();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenu1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenu2 = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonMemo = new System.Windows.Forms.Button();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // ScList
            // 
            this.ScList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ScList.FormattingEnabled = true;
            this.ScList.ItemHeight = 12;
            this.ScList.Location = new System.Drawing.Point(12, 70);
            this.ScList.Name = "ScList";
            this.ScList.Size = new System.Drawing.Size(147, 112);
            this.ScList.TabIndex = 3;
            this.ScList.SelectedIndexChanged += new System.EventHandler(this.ScList_SelectedIndexChanged);
            // 
            // newSc
            // 
            this.newSc.Location = new System.Drawing.Point(12, 12);
            this.newSc.Name = "newSc";
            this.newSc.Size = new System.Drawing.Size(147, 23);
            this.newSc.TabIndex = 1;
            this.newSc.Text = "新規スケジュール登録";
            this.newSc.UseVisualStyleBackColor = true;
            this.newSc.Click += new System.EventHandler(this.newSc_Click);
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenu1,
            this.ToolStripMenu2});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(173, 48);
            // 
            // ToolStripMenu1
            // 
            this.ToolStripMenu1.Name = "ToolStripMenu1";
            this.ToolStripMenu1.Size = new System.Drawing.Size(172, 22);
            this.ToolStripMenu1.Text = "時間変更など";
            this.ToolStripMenu1.Click += new System.EventHandler(this.ToolStripMenu1_Click);
            // 
            // ToolStripMenu2
            // 
            this.ToolStripMenu2.Name = "ToolStripMenu2";
            this.ToolStripMenu2.Size = new System.Drawing.Size(172, 22);
            this.ToolStripMenu2.Text = "ヘルパー変更など";
            this.ToolStripMenu2.Click += new System.EventHandler(this.ToolStripMenu2_Click);
            // 
            // buttonMemo
            // 
            this.buttonMemo.Location = new System.Drawing.Point(12, 41);
            this.buttonMemo.Name = "buttonMemo";
            this.buttonMemo.Size = new System.Drawing.Size(147, 23);
            this.buttonMemo.TabIndex = 2;
            this.buttonMemo.Text = "フリーメモ入力";
            this.buttonMemo.UseVisualStyleBackColor = true;
            this.buttonMemo.Click += new System.EventHandler(this.buttonMemo_Click);
            // 
            // ScSelectRiy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(171, 196);
            this.Controls.Add(this.newSc);
            this.Controls.Add(this.buttonMemo);
            this.Controls.Add(this.ScList);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(187, 234);
            this.Name = "ScSelectRiy";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "スケジュール選択";
            this.Load += new System.EventHandler(this.ScSelectRiy_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ScSelectRiy_KeyDown);
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ListBox ScList;
        private System.Windows.Forms.Button newSc;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenu1;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenu2;
        private System.Windows.Forms.Button buttonMemo;
    }
}
