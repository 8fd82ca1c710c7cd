namespace MailSetting
{
    partial class Form2
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のすべてのリソースをクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBoxScdRepeatBody = new System.Windows.Forms.TextBox();
            this.labelScdRepeatBody = new System.Windows.Forms.Label();
            this.textBoxScdBody = new System.Windows.Forms.TextBox();
            this.labelScdBody = new System.Windows.Forms.Label();
            this.textBoxScdSubject = new System.Windows.Forms.TextBox();
            this.labelScdSubject = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.textBoxPriorBody = new System.Windows.Forms.TextBox();
            this.labelPriorBody = new System.Windows.Forms.Label();
            this.textBoxPriorSubject = new System.Windows.Forms.TextBox();
            this.labelPriorSubject = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.checkBoxRiyMemo = new System.Windows.Forms.CheckBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.textBoxSetBottom = new System.Windows.Forms.TextBox();
            this.labelSetBottom = new System.Windows.Forms.Label();
            this.textBoxSetTop = new System.Windows.Forms.TextBox();
            this.labelSetTop = new System.Windows.Forms.Label();
            this.textBoxScdNoneBody = new System.Windows.Forms.TextBox();
            this.labelScdNoneBody = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.textBoxOutBody = new System.Windows.Forms.TextBox();
            this.labelOutBody = new System.Windows.Forms.Label();
            this.textBoxInBody = new System.Windows.Forms.TextBox();
            this.labelInBody = new System.Windows.Forms.Label();
            this.textBoxInPriorBody = new System.Windows.Forms.TextBox();
            this.labelInPriorBody = new System.Windows.Forms.Label();
            this.labelType = new System.Windows.Forms.Label();
            this.comboBoxType = new System.Windows.Forms.ComboBox();
            this.labelUrl = new System.Windows.Forms.Label();
            this.textBoxUrl = new System.Windows.Forms.TextBox();
            this.checkBoxInOut = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textBoxScdRepeatBody);
            this.groupBox1.Controls.Add(this.labelScdRepeatBody);
            this.groupBox1.Controls.Add(this.textBoxScdBody);
            this.groupBox1.Controls.Add(this.labelScdBody);
            this.groupBox1.Controls.Add(this.textBoxScdSubject);
            this.groupBox1.Controls.Add(this.labelScdSubject);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(280, 188);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "1日のスケジュールお知らせメール";
            // 
            // textBoxScdRepeatBody
            // 
            this.textBoxScdRepeatBody.AcceptsReturn = true;
            this.textBoxScdRepeatBody.Location = new System.Drawing.Point(44, 115);
            this.textBoxScdRepeatBody.Multiline = true;
            this.textBoxScdRepeatBody.Name = "textBoxScdRepeatBody";
            this.textBoxScdRepeatBody.ReadOnly = true;
            this.textBoxScdRepeatBody.Size = new System.Drawing.Size(230, 66);
            this.textBoxScdRepeatBody.TabIndex = 5;
            this.textBoxScdRepeatBody.WordWrap = false;
            this.textBoxScdRepeatBody.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            
            
            // labelScdRepeatBody
            // 
            this.labelScdRepeatBody.AutoSize = true;
            this.labelScdRepeatBody.Location = new System.Drawing.Point(6, 118);
            this.labelScdRepeatBody.Name = "labelScdRepeatBody";
            this.labelScdRepeatBody.Size = new System.Drawing.Size(29, 12);
            this.labelScdRepeatBody.TabIndex = 4;
            this.labelScdRepeatBody.Text = "繰返";
            // 
            // textBoxScdBody
            // 
            this.textBoxScdBody.AcceptsReturn = true;
            this.textBoxScdBody.Location = new System.Drawing.Point(44, 43);
            this.textBoxScdBody.Multiline = true;
            this.textBoxScdBody.Name = "textBoxScdBody";
            this.textBoxScdBody.ReadOnly = true;
            this.textBoxScdBody.Size = new System.Drawing.Size(230, 66);
            this.textBoxScdBody.TabIndex = 3;
            this.textBoxScdBody.WordWrap = false;
            this.textBoxScdBody.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            
            // 
            // labelScdBody
            // 
            this.labelScdBody.AutoSize = true;
            this.labelScdBody.Location = new System.Drawing.Point(6, 46);
            this.labelScdBody.Name = "labelScdBody";
            this.labelScdBody.Size = new System.Drawing.Size(29, 12);
            this.labelScdBody.TabIndex = 2;
            this.labelScdBody.Text = "本文";
            // 
            // textBoxScdSubject
            // 
            this.textBoxScdSubject.Location = new System.Drawing.Point(44, 18);
            this.textBoxScdSubject.Name = "textBoxScdSubject";
            this.textBoxScdSubject.ReadOnly = true;
            this.textBoxScdSubject.Size = new System.Drawing.Size(230, 19);
            this.textBoxScdSubject.TabIndex = 1;
            // 
            // labelScdSubject
            // 
            this.labelScdSubject.AutoSize = true;
            this.labelScdSubject.Location = new System.Drawing.Point(6, 21);
            this.labelScdSubject.Name = "labelScdSubject";
            this.labelScdSubject.Size = new System.Drawing.Size(29, 12);
            this.labelScdSubject.TabIndex = 0;
            this.labelScdSubject.Text = "件名";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.textBoxPriorBody);
            this.groupBox2.Controls.Add(this.labelPriorBody);
            this.groupBox2.Controls.Add(this.textBoxPriorSubject);
            this.groupBox2.Controls.Add(this.labelPriorSubject);
            this.groupBox2.Location = new System.Drawing.Point(12, 206);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(280, 116);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "事前通知 各サービスのスケジュールお知らせメール";
            // 
            // textBoxPriorBody
            // 
            this.textBoxPriorBody.AcceptsReturn = true;
            this.textBoxPriorBody.Location = new System.Drawing.Point(44, 43);
            this.textBoxPriorBody.Multiline = true;
            this.textBoxPriorBody.Name = "textBoxPriorBody";
            this.textBoxPriorBody.ReadOnly = true;
            this.textBoxPriorBody.Size = new System.Drawing.Size(230, 66);
            this.textBoxPriorBody.TabIndex = 3;
            this.textBoxPriorBody.WordWrap = false;
            this.textBoxPriorBody.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            
            // 
            // labelPriorBody
            // 
            this.labelPriorBody.AutoSize = true;
            this.labelPriorBody.Location = new System.Drawing.Point(6, 46);
            this.labelPriorBody.Name = "labelPriorBody";
            this.labelPriorBody.Size = new System.Drawing.Size(29, 12);
            this.labelPriorBody.TabIndex = 2;
            this.labelPriorBody.Text = "本文";
            // 
            // textBoxPriorSubject
            // 
            this.textBoxPriorSubject.Location = new System.Drawing.Point(44, 18);
            this.textBoxPriorSubject.Name = "textBoxPriorSubject";
            this.textBoxPriorSubject.ReadOnly = true;
            this.textBoxPriorSubject.Size = new System.Drawing.Size(230, 19);
            this.textBoxPriorSubject.TabIndex = 1;
            // 
            // labelPriorSubject
            // 
            this.labelPriorSubject.AutoSize = true;
            this.labelPriorSubject.Location = new System.Drawing.Point(6, 21);
            this.labelPriorSubject.Name = "labelPriorSubject";
            this.labelPriorSubject.Size = new System.Drawing.Size(29, 12);
            this.labelPriorSubject.TabIndex = 0;
            this.labelPriorSubject.Text = "件名";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.checkBoxRiyMemo);
            this.groupBox3.Location = new System.Drawing.Point(12, 328);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(280, 40);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "オプション設定";
            // 
            // checkBoxRiyMemo
            // 
            this.checkBoxRiyMemo.AutoSize = true;
            this.checkBoxRiyMemo.Location = new System.Drawing.Point(8, 18);
            this.checkBoxRiyMemo.Name = "checkBoxRiyMemo";
            this.checkBoxRiyMemo.Size = new System.Drawing.Size(154, 16);
            this.checkBoxRiyMemo.TabIndex = 0;
            this.checkBoxRiyMemo.Text = "利用者フリーメモを表示する";
            this.checkBoxRiyMemo.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.textBoxSetBottom);
            this.groupBox4.Controls.Add(this.labelSetBottom);
            this.groupBox4.Controls.Add(this.textBoxSetTop);
            this.groupBox4.Controls.Add(this.labelSetTop);
            this.groupBox4.Controls.Add(this.textBoxScdNoneBody);
            this.groupBox4.Controls.Add(this.labelScdNoneBody);
            this.groupBox4.Location = new System.Drawing.Point(310, 12);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(418, 94);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "スケジュール";
            // 
            // textBoxSetBottom
            // 
            this.textBoxSetBottom.AcceptsReturn = true;
            this.textBoxSetBottom.Location = new System.Drawing.Point(280, 32);
            this.textBoxSetBottom.Multiline = true;
            this.textBoxSetBottom.Name = "textBoxSetBottom";
            this.textBoxSetBottom.Size = new System.Drawing.Size(130, 54);
            this.textBoxSetBottom.TabIndex = 5;
            this.textBoxSetBottom.WordWrap = false;
            this.textBoxSetBottom.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            
            // 
            // labelSetBottom
            // 
            this.labelSetBottom.AutoSize = true;
            this.labelSetBottom.Location = new System.Drawing.Point(278, 17);
            this.labelSetBottom.Name = "labelSetBottom";
            this.labelSetBottom.Size = new System.Drawing.Size(101, 12);
            this.labelSetBottom.TabIndex = 4;
            this.labelSetBottom.Text = "定期送信定型文後";
            // 
            // textBoxSetTop
            // 
            this.textBoxSetTop.AcceptsReturn = true;
            this.textBoxSetTop.Location = new System.Drawing.Point(144, 32);
            this.textBoxSetTop.Multiline = true;
            this.textBoxSetTop.Name = "textBoxSetTop";
            this.textBoxSetTop.Size = new System.Drawing.Size(130, 54);
            this.textBoxSetTop.TabIndex = 3;
            this.textBoxSetTop.WordWrap = false;
            this.textBoxSetTop.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            
            // 
            // labelSetTop
            // 
            this.labelSetTop.AutoSize = true;
            this.labelSetTop.Location = new System.Drawing.Point(142, 17);
            this.labelSetTop.Name = "labelSetTop";
            this.labelSetTop.Size = new System.Drawing.Size(101, 12);
            this.labelSetTop.TabIndex = 2;
            this.labelSetTop.Text = "定期送信定型文前";
            // 
            // textBoxScdNoneBody
            // 
            this.textBoxScdNoneBody.AcceptsReturn = true;
            this.textBoxScdNoneBody.Location = new System.Drawing.Point(8, 32);
            this.textBoxScdNoneBody.Multiline = true;
            this.textBoxScdNoneBody.Name = "textBoxScdNoneBody";
            this.textBoxScdNoneBody.Size = new System.Drawing.Size(130, 54);
            this.textBoxScdNoneBody.TabIndex = 1;
            this.textBoxScdNoneBody.WordWrap = false;
            this.textBoxScdNoneBody.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            
            // 
            // labelScdNoneBody
            // 
            this.labelScdNoneBody.AutoSize = true;
            this.labelScdNoneBody.Location = new System.Drawing.Point(6, 17);
            this.labelScdNoneBody.Name = "labelScdNoneBody";
            this.labelScdNoneBody.Size = new System.Drawing.Size(82, 12);
            this.labelScdNoneBody.TabIndex = 0;
            this.labelScdNoneBody.Text = "スケジュール無し";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.textBoxOutBody);
            this.groupBox5.Controls.Add(this.labelOutBody);
            this.groupBox5.Controls.Add(this.textBoxInBody);
            this.groupBox5.Controls.Add(this.labelInBody);
            this.groupBox5.Controls.Add(this.textBoxInPriorBody);
            this.groupBox5.Controls.Add(this.labelInPriorBody);
            this.groupBox5.Location = new System.Drawing.Point(310, 112);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(418, 106);
            this.groupBox5.TabIndex = 4;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "開始終了時間管理";
            // 
            // textBoxOutBody
            // 
            this.textBoxOutBody.AcceptsReturn = true;
            this.textBoxOutBody.Location = new System.Drawing.Point(280, 32);
            this.textBoxOutBody.Multiline = true;
            this.textBoxOutBody.Name = "textBoxOutBody";
            this.textBoxOutBody.ReadOnly = true;
            this.textBoxOutBody.Size = new System.Drawing.Size(130, 66);
            this.textBoxOutBody.TabIndex = 5;
            this.textBoxOutBody.WordWrap = false;
            this.textBoxOutBody.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            
            // 
            // labelOutBody
            // 
            this.labelOutBody.AutoSize = true;
            this.labelOutBody.Location = new System.Drawing.Point(278, 17);
            this.labelOutBody.Name = "labelOutBody";
            this.labelOutBody.Size = new System.Drawing.Size(53, 12);
            this.labelOutBody.TabIndex = 4;
            this.labelOutBody.Text = "終了本文";
            // 
            // textBoxInBody
            // 
            this.textBoxInBody.AcceptsReturn = true;
            this.textBoxInBody.Location = new System.Drawing.Point(144, 32);
            this.textBoxInBody.Multiline = true;
            this.textBoxInBody.Name = "textBoxInBody";
            this.textBoxInBody.ReadOnly = true;
            this.textBoxInBody.Size = new System.Drawing.Size(130, 66);
            this.textBoxInBody.TabIndex = 3;
            this.textBoxInBody.WordWrap = false;
            this.textBoxInBody.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            
            // 
            // labelInBody
            // 
            this.labelInBody.AutoSize = true;
            this.labelInBody.Location = new System.Drawing.Point(142, 17);
            this.labelInBody.Name = "labelInBody";
            this.labelInBody.Size = new System.Drawing.Size(53, 12);
            this.labelInBody.TabIndex = 2;
            this.labelInBody.Text = "開始本文";
            // 
            // textBoxInPriorBody
            // 
            this.textBoxInPriorBody.AcceptsReturn = true;
            this.textBoxInPriorBody.Location = new System.Drawing.Point(8, 32);
            this.textBoxInPriorBody.Multiline = true;
            this.textBoxInPriorBody.Name = "textBoxInPriorBody";
            this.textBoxInPriorBody.ReadOnly = true;
            this.textBoxInPriorBody.Size = new System.Drawing.Size(130, 66);
            this.textBoxInPriorBody.TabIndex = 1;
            this.textBoxInPriorBody.WordWrap = false;
            this.textBoxInPriorBody.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            
            // 
            // labelInPriorBody
            // 
            this.labelInPriorBody.AutoSize = true;
            this.labelInPriorBody.Location = new System.Drawing.Point(6, 17);
            this.labelInPriorBody.Name = "labelInPriorBody";
            this.labelInPriorBody.Size = new System.Drawing.Size(77, 12);
            this.labelInPriorBody.TabIndex = 0;
            this.labelInPriorBody.Text = "開始終了管理";
            // 
            // labelType
            // 
            this.labelType.AutoSize = true;
            this.labelType.Location = new System.Drawing.Point(316, 235);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(57, 12);
            this.labelType.TabIndex = 5;
            this.labelType.Text = "メール形式";
            // 
            // comboBoxType
            // 
            this.comboBoxType.FormattingEnabled = true;
            this.comboBoxType.Items.AddRange(new object[] {
            "テキストメール",
            "HTMLメール"});
            this.comboBoxType.Location = new System.Drawing.Point(379, 232);
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.Size = new System.Drawing.Size(100, 20);
            this.comboBoxType.TabIndex = 6;
            this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
            // 
            // labelUrl
            // 
            this.labelUrl.AutoSize = true;
            this.labelUrl.Location = new System.Drawing.Point(316, 260);
            this.labelUrl.Name = "labelUrl";
            this.labelUrl.Size = new System.Drawing.Size(56, 12);
            this.labelUrl.TabIndex = 7;
            this.labelUrl.Text = "ベースURL";
            // 
            // textBoxUrl
            // 
            this.textBoxUrl.Location = new System.Drawing.Point(378, 258);
            this.textBoxUrl.Name = "textBoxUrl";
            this.textBoxUrl.Size = new System.Drawing.Size(210, 19);
            this.textBoxUrl.TabIndex = 8;
            // 
            // checkBoxInOut
            // 
            this.checkBoxInOut.AutoSize = true;
            this.checkBoxInOut.Location = new System.Drawing.Point(318, 285);
            this.checkBoxInOut.Name = "checkBoxInOut";
            this.checkBoxInOut.Size = new System.Drawing.Size(228, 16);
            this.checkBoxInOut.TabIndex = 9;
            this.checkBoxInOut.Text = "サービスの開始終了時間管理を有効にする";
            this.checkBoxInOut.UseVisualStyleBackColor = true;
            this.checkBoxInOut.CheckedChanged += new System.EventHandler(this.checkBoxInOut_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(316, 310);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 10;
            this.label1.Text = "送信対象：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(381, 310);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 11;
            this.label2.Text = "対象者";
            // 
            // trackBar1
            // 
            this.trackBar1.LargeChange = 1;
            this.trackBar1.Location = new System.Drawing.Point(318, 327);
            this.trackBar1.Maximum = 2;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size(104, 45);
            this.trackBar1.TabIndex = 12;
            this.trackBar1.Scroll += new System.EventHandler(this.trackBar1_Scroll);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(572, 345);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 13;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(653, 345);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 14;
            this.button2.Text = "キャンセル";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // Form2
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(740, 380);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.trackBar1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.checkBoxInOut);
            this.Controls.Add(this.textBoxUrl);
            this.Controls.Add(this.labelUrl);
            this.Controls.Add(this.comboBoxType);
            this.Controls.Add(this.labelType);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form2";
            this.ShowInTaskbar = false;
            this.Text = "メール詳細設定";
            this.Load += new System.EventHandler(this.Form2_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label labelScdSubject;
        private System.Windows.Forms.TextBox textBoxScdSubject;
        private System.Windows.Forms.Label labelScdBody;
        private System.Windows.Forms.TextBox textBoxScdBody;
        private System.Windows.Forms.Label labelScdRepeatBody;
        private System.Windows.Forms.TextBox textBoxScdRepeatBody;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label labelPriorSubject;
        private System.Windows.Forms.TextBox textBoxPriorSubject;
        private System.Windows.Forms.Label labelPriorBody;
        private System.Windows.Forms.TextBox textBoxPriorBody;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox checkBoxRiyMemo;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label labelScdNoneBody;
        private System.Windows.Forms.TextBox textBoxScdNoneBody;
        private System.Windows.Forms.Label labelSetTop;
        private System.Windows.Forms.TextBox textBoxSetTop;
        private System.Windows.Forms.Label labelSetBottom;
        private System.Windows.Forms.TextBox textBoxSetBottom;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label labelInPriorBody;
        private System.Windows.Forms.TextBox textBoxInPriorBody;
        private System.Windows.Forms.Label labelInBody;
        private System.Windows.Forms.TextBox textBoxInBody;
        private System.Windows.Forms.Label labelOutBody;
        private System.Windows.Forms.TextBox textBoxOutBody;
        private System.Windows.Forms.Label labelType;
        private System.Windows.Forms.ComboBox comboBoxType;
        private System.Windows.Forms.Label labelUrl;
        private System.Windows.Forms.TextBox textBoxUrl;
        private System.Windows.Forms.CheckBox checkBoxInOut;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TrackBar trackBar1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
    }
}
