namespace Peldevex
{
    partial class CfgOtherLink
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxPSB = new System.Windows.Forms.GroupBox();
            this.buttonPsbImport = new System.Windows.Forms.Button();
            this.monthPicker1 = new SynoTec.MonthPicker();
            this.buttonPath = new System.Windows.Forms.Button();
            this.labelNote = new System.Windows.Forms.Label();
            this.textBoxPath = new System.Windows.Forms.TextBox();
            this.labelPath = new System.Windows.Forms.Label();
            this.textBoxNum = new System.Windows.Forms.TextBox();
            this.labelNum = new System.Windows.Forms.Label();
            this.groupBoxOpt = new System.Windows.Forms.GroupBox();
            this.checkBoxPsbImpKaigo = new System.Windows.Forms.CheckBox();
            this.groupBoxPSB.SuspendLayout();
            this.groupBoxOpt.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxPSB
            // 
            this.groupBoxPSB.Controls.Add(this.buttonPsbImport);
            this.groupBoxPSB.Controls.Add(this.monthPicker1);
            this.groupBoxPSB.Controls.Add(this.buttonPath);
            this.groupBoxPSB.Controls.Add(this.labelNote);
            this.groupBoxPSB.Controls.Add(this.textBoxPath);
            this.groupBoxPSB.Controls.Add(this.labelPath);
            this.groupBoxPSB.Controls.Add(this.textBoxNum);
            this.groupBoxPSB.Controls.Add(this.labelNum);
            this.groupBoxPSB.Location = new System.Drawing.Point(7, 6);
            this.groupBoxPSB.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.groupBoxPSB.Name = "groupBoxPSB";
            this.groupBoxPSB.Padding = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.groupBoxPSB.Size = new System.Drawing.Size(897, 272);
            this.groupBoxPSB.TabIndex = 0;
            this.groupBoxPSB.TabStop = false;
            this.groupBoxPSB.Text = "PSB連携";
            // 
            // buttonPsbImport
            // 
            this.buttonPsbImport.Location = new System.Drawing.Point(553, 202);
            this.buttonPsbImport.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.buttonPsbImport.Name = "buttonPsbImport";
            this.buttonPsbImport.Size = new System.Drawing.Size(331, 46);
            this.buttonPsbImport.TabIndex = 7;
            this.buttonPsbImport.Text = "PSBマスター手動インポート";
            this.buttonPsbImport.UseVisualStyleBackColor = true;
            this.buttonPsbImport.Click += new System.EventHandler(this.buttonPsbImport_Click);
            // 
            // monthPicker1
            // 
            this.monthPicker1.Location = new System.Drawing.Point(17, 206);
            this.monthPicker1.Margin = new System.Windows.Forms.Padding(15, 12, 15, 12);
            this.monthPicker1.Name = "monthPicker1";
            this.monthPicker1.Size = new System.Drawing.Size(505, 42);
            this.monthPicker1.TabIndex = 6;
            // 
            // buttonPath
            // 
            this.buttonPath.Location = new System.Drawing.Point(674, 130);
            this.buttonPath.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.buttonPath.Name = "buttonPath";
            this.buttonPath.Size = new System.Drawing.Size(210, 46);
            this.buttonPath.TabIndex = 5;
            this.buttonPath.Text = "参照";
            this.buttonPath.UseVisualStyleBackColor = true;
            this.buttonPath.Click += new System.EventHandler(this.buttonPath_Click);
            // 
            // labelNote
            // 
            this.labelNote.AutoSize = true;
            this.labelNote.Location = new System.Drawing.Point(282, 50);
            this.labelNote.Margin = new System.Windows.Forms.Padding(7, 0, 7, 0);
            this.labelNote.Name = "labelNote";
            this.labelNote.Size = new System.Drawing.Size(320, 48);
            this.labelNote.TabIndex = 4;
            this.labelNote.Text = "※PSB連携を使用しない場合は\r\nデータ格納欄を空にしてください。";
            // 
            // textBoxPath
            // 
            this.textBoxPath.Location = new System.Drawing.Point(13, 134);
            this.textBoxPath.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.textBoxPath.Name = "textBoxPath";
            this.textBoxPath.Size = new System.Drawing.Size(643, 31);
            this.textBoxPath.TabIndex = 3;
            // 
            // labelPath
            // 
            this.labelPath.AutoSize = true;
            this.labelPath.Location = new System.Drawing.Point(13, 104);
            this.labelPath.Margin = new System.Windows.Forms.Padding(7, 0, 7, 0);
            this.labelPath.Name = "labelPath";
            this.labelPath.Size = new System.Drawing.Size(184, 24);
            this.labelPath.TabIndex = 2;
            this.labelPath.Text = "データ格納フォルダ";
            // 
            // textBoxNum
            // 
            this.textBoxNum.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.textBoxNum.Location = new System.Drawing.Point(13, 60);
            this.textBoxNum.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.textBoxNum.Name = "textBoxNum";
            this.textBoxNum.Size = new System.Drawing.Size(132, 31);
            this.textBoxNum.TabIndex = 1;
            // 
            // labelNum
            // 
            this.labelNum.AutoSize = true;
            this.labelNum.Location = new System.Drawing.Point(13, 30);
            this.labelNum.Margin = new System.Windows.Forms.Padding(7, 0, 7, 0);
            this.labelNum.Name = "labelNum";
            this.labelNum.Size = new System.Drawing.Size(130, 24);
            this.labelNum.TabIndex = 0;
            this.labelNum.Text = "事業所番号";
            // 
            // groupBoxOpt
            // 
            this.groupBoxOpt.Controls.Add(this.checkBoxPsbImpKaigo);
            this.groupBoxOpt.Location = new System.Drawing.Point(7, 290);
            this.groupBoxOpt.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.groupBoxOpt.Name = "groupBoxOpt";
            this.groupBoxOpt.Padding = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.groupBoxOpt.Size = new System.Drawing.Size(585, 80);
            this.groupBoxOpt.TabIndex = 1;
            this.groupBoxOpt.TabStop = false;
            this.groupBoxOpt.Text = "オプション";
            // 
            // checkBoxPsbImpKaigo
            // 
            this.checkBoxPsbImpKaigo.AutoSize = true;
            this.checkBoxPsbImpKaigo.Location = new System.Drawing.Point(13, 36);
            this.checkBoxPsbImpKaigo.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.checkBoxPsbImpKaigo.Name = "checkBoxPsbImpKaigo";
            this.checkBoxPsbImpKaigo.Size = new System.Drawing.Size(502, 28);
            this.checkBoxPsbImpKaigo.TabIndex = 0;
            this.checkBoxPsbImpKaigo.Text = "PSB介護保険計画データをインポート対象にする";
            this.checkBoxPsbImpKaigo.UseVisualStyleBackColor = true;
            // 
            // CfgOtherLink
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(13F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxOpt);
            this.Controls.Add(this.groupBoxPSB);
            this.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.Name = "CfgOtherLink";
            this.Size = new System.Drawing.Size(910, 390);
            this.Load += new System.EventHandler(this.CfgOtherLink_Load);
            this.groupBoxPSB.ResumeLayout(false);
            this.groupBoxPSB.PerformLayout();
            this.groupBoxOpt.ResumeLayout(false);
            this.groupBoxOpt.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxPSB;
        private System.Windows.Forms.Label labelNum;
        private System.Windows.Forms.TextBox textBoxNum;
        private System.Windows.Forms.Label labelPath;
        private System.Windows.Forms.TextBox textBoxPath;
        private System.Windows.Forms.Label labelNote;
        private System.Windows.Forms.Button buttonPath;
        private SynoTec.MonthPicker monthPicker1;
        private System.Windows.Forms.Button buttonPsbImport;
        private System.Windows.Forms.GroupBox groupBoxOpt;
        private System.Windows.Forms.CheckBox checkBoxPsbImpKaigo;


    }
}
