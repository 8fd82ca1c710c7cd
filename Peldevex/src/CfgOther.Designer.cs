namespace Peldevex
{
    partial class CfgOther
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

        #region コンポーネント デザイナーで生成されたコード

        private void InitializeComponent()
        {
            this.groupBoxSchedule = new System.Windows.Forms.GroupBox();
            this.checkBoxRiyBk = new System.Windows.Forms.CheckBox();
            this.checkBoxCopyMemo1 = new System.Windows.Forms.CheckBox();
            this.checkBoxNoTime = new System.Windows.Forms.CheckBox();
            this.textBoxInterMin = new System.Windows.Forms.TextBox();
            this.labelInterMin = new System.Windows.Forms.Label();
            this.buttonMail = new System.Windows.Forms.Button();
            this.groupBoxSchedule.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxSchedule
            // 
            this.groupBoxSchedule.Controls.Add(this.checkBoxRiyBk);
            this.groupBoxSchedule.Controls.Add(this.checkBoxCopyMemo1);
            this.groupBoxSchedule.Controls.Add(this.checkBoxNoTime);
            this.groupBoxSchedule.Controls.Add(this.textBoxInterMin);
            this.groupBoxSchedule.Controls.Add(this.labelInterMin);
            this.groupBoxSchedule.Location = new System.Drawing.Point(3, 3);
            this.groupBoxSchedule.Name = "groupBoxSchedule";
            this.groupBoxSchedule.Size = new System.Drawing.Size(414, 86);
            this.groupBoxSchedule.TabIndex = 0;
            this.groupBoxSchedule.TabStop = false;
            this.groupBoxSchedule.Text = "スケジュール";
            // 
            // checkBoxRiyBk
            // 
            this.checkBoxRiyBk.AutoSize = true;
            this.checkBoxRiyBk.Location = new System.Drawing.Point(168, 59);
            this.checkBoxRiyBk.Name = "checkBoxRiyBk";
            this.checkBoxRiyBk.Size = new System.Drawing.Size(206, 16);
            this.checkBoxRiyBk.TabIndex = 4;
            this.checkBoxRiyBk.Text = "利用者のブッキングチェックを有効にする";
            this.checkBoxRiyBk.UseVisualStyleBackColor = true;
            // 
            // checkBoxCopyMemo1
            // 
            this.checkBoxCopyMemo1.AutoSize = true;
            this.checkBoxCopyMemo1.Location = new System.Drawing.Point(168, 37);
            this.checkBoxCopyMemo1.Name = "checkBoxCopyMemo1";
            this.checkBoxCopyMemo1.Size = new System.Drawing.Size(168, 16);
            this.checkBoxCopyMemo1.TabIndex = 3;
            this.checkBoxCopyMemo1.Text = "コピー時に事前メモをコピーする";
            this.checkBoxCopyMemo1.UseVisualStyleBackColor = true;
            // 
            // checkBoxNoTime
            // 
            this.checkBoxNoTime.AutoSize = true;
            this.checkBoxNoTime.Location = new System.Drawing.Point(168, 15);
            this.checkBoxNoTime.Name = "checkBoxNoTime";
            this.checkBoxNoTime.Size = new System.Drawing.Size(157, 16);
            this.checkBoxNoTime.TabIndex = 2;
            this.checkBoxNoTime.Text = "時間未定を入力可能にする";
            this.checkBoxNoTime.UseVisualStyleBackColor = true;
            this.checkBoxNoTime.Visible = false;
            // 
            // textBoxInterMin
            // 
            this.textBoxInterMin.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.textBoxInterMin.Location = new System.Drawing.Point(8, 30);
            this.textBoxInterMin.Name = "textBoxInterMin";
            this.textBoxInterMin.Size = new System.Drawing.Size(100, 19);
            this.textBoxInterMin.TabIndex = 1;
            // 
            // labelInterMin
            // 
            this.labelInterMin.AutoSize = true;
            this.labelInterMin.Location = new System.Drawing.Point(6, 15);
            this.labelInterMin.Name = "labelInterMin";
            this.labelInterMin.Size = new System.Drawing.Size(101, 12);
            this.labelInterMin.TabIndex = 0;
            this.labelInterMin.Text = "移動考慮時間（分）";
            // 
            // buttonMail
            // 
            this.buttonMail.Location = new System.Drawing.Point(11, 125);
            this.buttonMail.Name = "buttonMail";
            this.buttonMail.Size = new System.Drawing.Size(100, 29);
            this.buttonMail.TabIndex = 1;
            this.buttonMail.Text = "メール設定";
            this.buttonMail.UseVisualStyleBackColor = true;
            this.buttonMail.Click += new System.EventHandler(this.buttonMail_Click);
            // 
            // CfgOther
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonMail);
            this.Controls.Add(this.groupBoxSchedule);
            this.Name = "CfgOther";
            this.Size = new System.Drawing.Size(420, 195);
            this.Load += new System.EventHandler(this.CfgOther_Load);
            this.groupBoxSchedule.ResumeLayout(false);
            this.groupBoxSchedule.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxSchedule;
        private System.Windows.Forms.Label labelInterMin;
        private System.Windows.Forms.TextBox textBoxInterMin;
        private System.Windows.Forms.CheckBox checkBoxNoTime;
        private System.Windows.Forms.CheckBox checkBoxCopyMemo1;
        private System.Windows.Forms.CheckBox checkBoxRiyBk;
        private System.Windows.Forms.Button buttonMail;
    }
}
