namespace Peldevex
{
    partial class ScInputDokTpl
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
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
            this.Jump = new System.Windows.Forms.ComboBox();
            this.HlpList = new System.Windows.Forms.ComboBox();
            this.listDoko = new System.Windows.Forms.ListBox();
            this.chkSeiq = new System.Windows.Forms.CheckBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnDel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.listBk = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // Jump
            // 
            this.Jump.FormattingEnabled = true;
            this.Jump.Items.AddRange(new object[] {
            "専任",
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
            this.Jump.Location = new System.Drawing.Point(12, 12);
            this.Jump.Name = "Jump";
            this.Jump.Size = new System.Drawing.Size(53, 20);
            this.Jump.TabIndex = 10;
            this.Jump.SelectedIndexChanged += new System.EventHandler(this.Jump_SelectedIndexChanged);
            this.Jump.Leave += new System.EventHandler(this.Jump_Leave);
            // 
            // HlpList
            // 
            this.HlpList.FormattingEnabled = true;
            this.HlpList.ImeMode = System.Windows.Forms.ImeMode.On;
            this.HlpList.Location = new System.Drawing.Point(71, 12);
            this.HlpList.Name = "HlpList";
            this.HlpList.Size = new System.Drawing.Size(96, 20);
            this.HlpList.TabIndex = 1;
            this.HlpList.SelectedIndexChanged += new System.EventHandler(this.HlpList_SelectedIndexChanged);
            this.HlpList.Leave += new System.EventHandler(this.HlpList_Leave);
            // 
            // listDoko
            // 
            this.listDoko.FormattingEnabled = true;
            this.listDoko.ItemHeight = 12;
            this.listDoko.Location = new System.Drawing.Point(12, 74);
            this.listDoko.Name = "listDoko";
            this.listDoko.Size = new System.Drawing.Size(97, 76);
            this.listDoko.TabIndex = 5;
            this.listDoko.SelectedIndexChanged += new System.EventHandler(this.listDoko_SelectedIndexChanged);
            // 
            // chkSeiq
            // 
            this.chkSeiq.AutoSize = true;
            this.chkSeiq.Checked = true;
            this.chkSeiq.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSeiq.Location = new System.Drawing.Point(115, 38);
            this.chkSeiq.Name = "chkSeiq";
            this.chkSeiq.Size = new System.Drawing.Size(48, 16);
            this.chkSeiq.TabIndex = 2;
            this.chkSeiq.Text = "請求";
            this.chkSeiq.UseVisualStyleBackColor = true;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(115, 60);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(52, 23);
            this.btnAdd.TabIndex = 3;
            this.btnAdd.Text = "追加";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            this.btnAdd.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.btnAdd_PreviewKeyDown);
            // 
            // btnDel
            // 
            this.btnDel.Enabled = false;
            this.btnDel.Location = new System.Drawing.Point(115, 89);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(52, 23);
            this.btnDel.TabIndex = 6;
            this.btnDel.Text = "削除";
            this.btnDel.UseVisualStyleBackColor = true;
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Enabled = false;
            this.btnOk.Location = new System.Drawing.Point(115, 127);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(52, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // listBk
            // 
            this.listBk.FormattingEnabled = true;
            this.listBk.ItemHeight = 12;
            this.listBk.Location = new System.Drawing.Point(12, 38);
            this.listBk.Name = "listBk";
            this.listBk.Size = new System.Drawing.Size(97, 28);
            this.listBk.TabIndex = 7;
            this.listBk.DoubleClick += new System.EventHandler(this.listBk_DoubleClick);
            // 
            // ScInputDokTpl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(179, 164);
            this.Controls.Add(this.listBk);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnDel);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.chkSeiq);
            this.Controls.Add(this.listDoko);
            this.Controls.Add(this.HlpList);
            this.Controls.Add(this.Jump);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScInputDokTpl";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "ヘルパー選択";
            this.Load += new System.EventHandler(this.ScInputDokTpl_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ScInputDokTpl_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScInputDokTpl_KeyPress);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox Jump;
        private System.Windows.Forms.ComboBox HlpList;
        private System.Windows.Forms.ListBox listDoko;
        private System.Windows.Forms.CheckBox chkSeiq;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnDel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.ListBox listBk;
    }
}
