namespace MailSetting
{
    partial class Form1
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBoxErrTo = new System.Windows.Forms.TextBox();
            this.labelErrTo = new System.Windows.Forms.Label();
            this.textBoxFrom = new System.Windows.Forms.TextBox();
            this.labelFrom = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkBoxSmtpSsl = new System.Windows.Forms.CheckBox();
            this.textBoxSmtpPort = new System.Windows.Forms.TextBox();
            this.labelSmtpPort = new System.Windows.Forms.Label();
            this.textBoxSmtp = new System.Windows.Forms.TextBox();
            this.labelSmtp = new System.Windows.Forms.Label();
            this.checkBoxImapSsl = new System.Windows.Forms.CheckBox();
            this.textBoxImapPort = new System.Windows.Forms.TextBox();
            this.labelImapPort = new System.Windows.Forms.Label();
            this.textBoxImap = new System.Windows.Forms.TextBox();
            this.labelImap = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxPass = new System.Windows.Forms.TextBox();
            this.labelPass = new System.Windows.Forms.Label();
            this.textBoxId = new System.Windows.Forms.TextBox();
            this.labelId = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBoxAdmin = new System.Windows.Forms.CheckBox();
            this.buttonSvc = new System.Windows.Forms.Button();
            this.checkBoxIdle = new System.Windows.Forms.CheckBox();
            this.labelTime3 = new System.Windows.Forms.Label();
            this.textBoxPolling = new System.Windows.Forms.TextBox();
            this.labelPolling = new System.Windows.Forms.Label();
            this.labelTime2 = new System.Windows.Forms.Label();
            this.textBoxLast = new System.Windows.Forms.TextBox();
            this.labelLast = new System.Windows.Forms.Label();
            this.labelTime1 = new System.Windows.Forms.Label();
            this.textBoxPeriod = new System.Windows.Forms.TextBox();
            this.labelPeriod = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.buttonMail = new System.Windows.Forms.Button();
            this.buttonTest = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textBoxErrTo);
            this.groupBox1.Controls.Add(this.labelErrTo);
            this.groupBox1.Controls.Add(this.textBoxFrom);
            this.groupBox1.Controls.Add(this.labelFrom);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(280, 70);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "ユーザー情報";
            // 
            // textBoxErrTo
            // 
            this.textBoxErrTo.Location = new System.Drawing.Point(104, 43);
            this.textBoxErrTo.Name = "textBoxErrTo";
            this.textBoxErrTo.Size = new System.Drawing.Size(170, 19);
            this.textBoxErrTo.TabIndex = 3;
            // 
            // labelErrTo
            // 
            this.labelErrTo.AutoSize = true;
            this.labelErrTo.Location = new System.Drawing.Point(6, 46);
            this.labelErrTo.Name = "labelErrTo";
            this.labelErrTo.Size = new System.Drawing.Size(91, 12);
            this.labelErrTo.TabIndex = 2;
            this.labelErrTo.Text = "エラー通知先(To:)";
            // 
            // textBoxFrom
            // 
            this.textBoxFrom.Location = new System.Drawing.Point(104, 18);
            this.textBoxFrom.Name = "textBoxFrom";
            this.textBoxFrom.Size = new System.Drawing.Size(170, 19);
            this.textBoxFrom.TabIndex = 1;
            // 
            // labelFrom
            // 
            this.labelFrom.AutoSize = true;
            this.labelFrom.Location = new System.Drawing.Point(6, 21);
            this.labelFrom.Name = "labelFrom";
            this.labelFrom.Size = new System.Drawing.Size(77, 12);
            this.labelFrom.TabIndex = 0;
            this.labelFrom.Text = "送信元(From:)";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.checkBoxSmtpSsl);
            this.groupBox2.Controls.Add(this.textBoxSmtpPort);
            this.groupBox2.Controls.Add(this.labelSmtpPort);
            this.groupBox2.Controls.Add(this.textBoxSmtp);
            this.groupBox2.Controls.Add(this.labelSmtp);
            this.groupBox2.Controls.Add(this.checkBoxImapSsl);
            this.groupBox2.Controls.Add(this.textBoxImapPort);
            this.groupBox2.Controls.Add(this.labelImapPort);
            this.groupBox2.Controls.Add(this.textBoxImap);
            this.groupBox2.Controls.Add(this.labelImap);
            this.groupBox2.Location = new System.Drawing.Point(12, 88);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(280, 120);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "サーバー情報";
            // 
            // checkBoxSmtpSsl
            // 
            this.checkBoxSmtpSsl.AutoSize = true;
            this.checkBoxSmtpSsl.Checked = true;
            this.checkBoxSmtpSsl.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSmtpSsl.Enabled = false;
            this.checkBoxSmtpSsl.Location = new System.Drawing.Point(204, 95);
            this.checkBoxSmtpSsl.Name = "checkBoxSmtpSsl";
            this.checkBoxSmtpSsl.Size = new System.Drawing.Size(70, 16);
            this.checkBoxSmtpSsl.TabIndex = 9;
            this.checkBoxSmtpSsl.Text = "SSL/TLS";
            this.checkBoxSmtpSsl.UseVisualStyleBackColor = true;
            // 
            // textBoxSmtpPort
            // 
            this.textBoxSmtpPort.Location = new System.Drawing.Point(104, 93);
            this.textBoxSmtpPort.Name = "textBoxSmtpPort";
            this.textBoxSmtpPort.ReadOnly = true;
            this.textBoxSmtpPort.Size = new System.Drawing.Size(62, 19);
            this.textBoxSmtpPort.TabIndex = 8;
            // 
            // labelSmtpPort
            // 
            this.labelSmtpPort.AutoSize = true;
            this.labelSmtpPort.Location = new System.Drawing.Point(12, 96);
            this.labelSmtpPort.Name = "labelSmtpPort";
            this.labelSmtpPort.Size = new System.Drawing.Size(63, 12);
            this.labelSmtpPort.TabIndex = 7;
            this.labelSmtpPort.Text = "SMTPポート";
            // 
            // textBoxSmtp
            // 
            this.textBoxSmtp.Location = new System.Drawing.Point(104, 68);
            this.textBoxSmtp.Name = "textBoxSmtp";
            this.textBoxSmtp.Size = new System.Drawing.Size(170, 19);
            this.textBoxSmtp.TabIndex = 6;
            // 
            // labelSmtp
            // 
            this.labelSmtp.AutoSize = true;
            this.labelSmtp.Location = new System.Drawing.Point(6, 71);
            this.labelSmtp.Name = "labelSmtp";
            this.labelSmtp.Size = new System.Drawing.Size(69, 12);
            this.labelSmtp.TabIndex = 5;
            this.labelSmtp.Text = "送信サーバー";
            // 
            // checkBoxImapSsl
            // 
            this.checkBoxImapSsl.AutoSize = true;
            this.checkBoxImapSsl.Checked = true;
            this.checkBoxImapSsl.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxImapSsl.Enabled = false;
            this.checkBoxImapSsl.Location = new System.Drawing.Point(204, 45);
            this.checkBoxImapSsl.Name = "checkBoxImapSsl";
            this.checkBoxImapSsl.Size = new System.Drawing.Size(70, 16);
            this.checkBoxImapSsl.TabIndex = 4;
            this.checkBoxImapSsl.Text = "SSL/TLS";
            this.checkBoxImapSsl.UseVisualStyleBackColor = true;
            // 
            // textBoxImapPort
            // 
            this.textBoxImapPort.Location = new System.Drawing.Point(104, 43);
            this.textBoxImapPort.Name = "textBoxImapPort";
            this.textBoxImapPort.ReadOnly = true;
            this.textBoxImapPort.Size = new System.Drawing.Size(62, 19);
            this.textBoxImapPort.TabIndex = 3;
            // 
            // labelImapPort
            // 
            this.labelImapPort.AutoSize = true;
            this.labelImapPort.Location = new System.Drawing.Point(15, 46);
            this.labelImapPort.Name = "labelImapPort";
            this.labelImapPort.Size = new System.Drawing.Size(60, 12);
            this.labelImapPort.TabIndex = 2;
            this.labelImapPort.Text = "IMAPポート";
            // 
            // textBoxImap
            // 
            this.textBoxImap.Location = new System.Drawing.Point(104, 18);
            this.textBoxImap.Name = "textBoxImap";
            this.textBoxImap.Size = new System.Drawing.Size(170, 19);
            this.textBoxImap.TabIndex = 1;
            // 
            // labelImap
            // 
            this.labelImap.AutoSize = true;
            this.labelImap.Location = new System.Drawing.Point(6, 21);
            this.labelImap.Name = "labelImap";
            this.labelImap.Size = new System.Drawing.Size(69, 12);
            this.labelImap.TabIndex = 0;
            this.labelImap.Text = "受信サーバー";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.textBoxPass);
            this.groupBox3.Controls.Add(this.labelPass);
            this.groupBox3.Controls.Add(this.textBoxId);
            this.groupBox3.Controls.Add(this.labelId);
            this.groupBox3.Location = new System.Drawing.Point(12, 214);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(280, 90);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "メールサーバーへのログオン情報";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(104, 70);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(136, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "IMAP/SMTP共通アカウント";
            // 
            // textBoxPass
            // 
            this.textBoxPass.Location = new System.Drawing.Point(104, 43);
            this.textBoxPass.Name = "textBoxPass";
            this.textBoxPass.PasswordChar = '*';
            this.textBoxPass.Size = new System.Drawing.Size(170, 19);
            this.textBoxPass.TabIndex = 3;
            // 
            // labelPass
            // 
            this.labelPass.AutoSize = true;
            this.labelPass.Location = new System.Drawing.Point(6, 46);
            this.labelPass.Name = "labelPass";
            this.labelPass.Size = new System.Drawing.Size(52, 12);
            this.labelPass.TabIndex = 2;
            this.labelPass.Text = "パスワード";
            // 
            // textBoxId
            // 
            this.textBoxId.Location = new System.Drawing.Point(104, 18);
            this.textBoxId.Name = "textBoxId";
            this.textBoxId.Size = new System.Drawing.Size(170, 19);
            this.textBoxId.TabIndex = 1;
            // 
            // labelId
            // 
            this.labelId.AutoSize = true;
            this.labelId.Location = new System.Drawing.Point(6, 21);
            this.labelId.Name = "labelId";
            this.labelId.Size = new System.Drawing.Size(61, 12);
            this.labelId.TabIndex = 0;
            this.labelId.Text = "アカウント名";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Controls.Add(this.checkBoxAdmin);
            this.groupBox4.Controls.Add(this.buttonSvc);
            this.groupBox4.Controls.Add(this.checkBoxIdle);
            this.groupBox4.Controls.Add(this.labelTime3);
            this.groupBox4.Controls.Add(this.textBoxPolling);
            this.groupBox4.Controls.Add(this.labelPolling);
            this.groupBox4.Controls.Add(this.labelTime2);
            this.groupBox4.Controls.Add(this.textBoxLast);
            this.groupBox4.Controls.Add(this.labelLast);
            this.groupBox4.Controls.Add(this.labelTime1);
            this.groupBox4.Controls.Add(this.textBoxPeriod);
            this.groupBox4.Controls.Add(this.labelPeriod);
            this.groupBox4.Controls.Add(this.button2);
            this.groupBox4.Controls.Add(this.button1);
            this.groupBox4.Location = new System.Drawing.Point(310, 12);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(280, 196);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "バックグラウンドサービス";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 178);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(185, 12);
            this.label2.TabIndex = 14;
            this.label2.Text = "※サービス起動時に有効な設定です。";
            // 
            // checkBoxAdmin
            // 
            this.checkBoxAdmin.AutoSize = true;
            this.checkBoxAdmin.Location = new System.Drawing.Point(8, 153);
            this.checkBoxAdmin.Name = "checkBoxAdmin";
            this.checkBoxAdmin.Size = new System.Drawing.Size(214, 16);
            this.checkBoxAdmin.TabIndex = 13;
            this.checkBoxAdmin.Text = "定期メール送信結果を管理者宛に通知";
            this.checkBoxAdmin.UseVisualStyleBackColor = true;
            // 
            // buttonSvc
            // 
            this.buttonSvc.Location = new System.Drawing.Point(214, 127);
            this.buttonSvc.Name = "buttonSvc";
            this.buttonSvc.Size = new System.Drawing.Size(60, 23);
            this.buttonSvc.TabIndex = 12;
            this.buttonSvc.Text = "サービス";
            this.buttonSvc.UseVisualStyleBackColor = true;
            this.buttonSvc.Click += new System.EventHandler(this.buttonSvc_Click);
            // 
            // checkBoxIdle
            // 
            this.checkBoxIdle.AutoSize = true;
            this.checkBoxIdle.Enabled = false;
            this.checkBoxIdle.Location = new System.Drawing.Point(8, 131);
            this.checkBoxIdle.Name = "checkBoxIdle";
            this.checkBoxIdle.Size = new System.Drawing.Size(79, 16);
            this.checkBoxIdle.TabIndex = 11;
            this.checkBoxIdle.Text = "IMAP IDLE";
            this.checkBoxIdle.UseVisualStyleBackColor = true;
            // 
            // labelTime3
            // 
            this.labelTime3.AutoEllipsis = true;
            this.labelTime3.Location = new System.Drawing.Point(221, 106);
            this.labelTime3.Name = "labelTime3";
            this.labelTime3.Size = new System.Drawing.Size(53, 12);
            this.labelTime3.TabIndex = 10;
            this.labelTime3.Text = "00m00s";
            // 
            // textBoxPolling
            // 
            this.textBoxPolling.Location = new System.Drawing.Point(149, 103);
            this.textBoxPolling.Name = "textBoxPolling";
            this.textBoxPolling.Size = new System.Drawing.Size(66, 19);
            this.textBoxPolling.TabIndex = 9;
            this.textBoxPolling.TextChanged += new System.EventHandler(this.textBoxPolling_TextChanged);
            // 
            // labelPolling
            // 
            this.labelPolling.AutoSize = true;
            this.labelPolling.Location = new System.Drawing.Point(6, 106);
            this.labelPolling.Name = "labelPolling";
            this.labelPolling.Size = new System.Drawing.Size(121, 12);
            this.labelPolling.TabIndex = 8;
            this.labelPolling.Text = "IMAPポーリング間隔(秒)";
            // 
            // labelTime2
            // 
            this.labelTime2.AutoEllipsis = true;
            this.labelTime2.Location = new System.Drawing.Point(221, 81);
            this.labelTime2.Name = "labelTime2";
            this.labelTime2.Size = new System.Drawing.Size(53, 12);
            this.labelTime2.TabIndex = 7;
            this.labelTime2.Text = "00h00m";
            // 
            // textBoxLast
            // 
            this.textBoxLast.Location = new System.Drawing.Point(149, 79);
            this.textBoxLast.Name = "textBoxLast";
            this.textBoxLast.Size = new System.Drawing.Size(66, 19);
            this.textBoxLast.TabIndex = 6;
            this.textBoxLast.TextChanged += new System.EventHandler(this.textBoxLast_TextChanged);
            // 
            // labelLast
            // 
            this.labelLast.AutoSize = true;
            this.labelLast.Location = new System.Drawing.Point(6, 81);
            this.labelLast.Name = "labelLast";
            this.labelLast.Size = new System.Drawing.Size(137, 12);
            this.labelLast.TabIndex = 5;
            this.labelLast.Text = "直前メール送信時間(分前)";
            // 
            // labelTime1
            // 
            this.labelTime1.AutoEllipsis = true;
            this.labelTime1.Location = new System.Drawing.Point(221, 56);
            this.labelTime1.Name = "labelTime1";
            this.labelTime1.Size = new System.Drawing.Size(53, 12);
            this.labelTime1.TabIndex = 4;
            this.labelTime1.Text = "00h00m";
            // 
            // textBoxPeriod
            // 
            this.textBoxPeriod.Location = new System.Drawing.Point(149, 53);
            this.textBoxPeriod.Name = "textBoxPeriod";
            this.textBoxPeriod.Size = new System.Drawing.Size(66, 19);
            this.textBoxPeriod.TabIndex = 3;
            this.textBoxPeriod.TextChanged += new System.EventHandler(this.textBoxPeriod_TextChanged);
            // 
            // labelPeriod
            // 
            this.labelPeriod.AutoSize = true;
            this.labelPeriod.Location = new System.Drawing.Point(6, 56);
            this.labelPeriod.Name = "labelPeriod";
            this.labelPeriod.Size = new System.Drawing.Size(137, 12);
            this.labelPeriod.TabIndex = 2;
            this.labelPeriod.Text = "定期メール送信時刻(時分)";
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(148, 18);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(126, 23);
            this.button2.TabIndex = 1;
            this.button2.Text = "アンインストール";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(6, 18);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(126, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "インストール";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // buttonMail
            // 
            this.buttonMail.Location = new System.Drawing.Point(310, 214);
            this.buttonMail.Name = "buttonMail";
            this.buttonMail.Size = new System.Drawing.Size(96, 23);
            this.buttonMail.TabIndex = 4;
            this.buttonMail.Text = "メール詳細設定";
            this.buttonMail.UseVisualStyleBackColor = true;
            this.buttonMail.Click += new System.EventHandler(this.buttonMail_Click);
            // 
            // buttonTest
            // 
            this.buttonTest.Location = new System.Drawing.Point(310, 281);
            this.buttonTest.Name = "buttonTest";
            this.buttonTest.Size = new System.Drawing.Size(96, 23);
            this.buttonTest.TabIndex = 5;
            this.buttonTest.Text = "接続テスト";
            this.buttonTest.UseVisualStyleBackColor = true;
            this.buttonTest.Click += new System.EventHandler(this.buttonTest_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(494, 281);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(96, 23);
            this.buttonSave.TabIndex = 6;
            this.buttonSave.Text = "設定保存";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(602, 316);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonTest);
            this.Controls.Add(this.buttonMail);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.Text = "メール設定";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label labelFrom;
        private System.Windows.Forms.TextBox textBoxFrom;
        private System.Windows.Forms.Label labelErrTo;
        private System.Windows.Forms.TextBox textBoxErrTo;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label labelImap;
        private System.Windows.Forms.TextBox textBoxImap;
        private System.Windows.Forms.Label labelImapPort;
        private System.Windows.Forms.TextBox textBoxImapPort;
        private System.Windows.Forms.CheckBox checkBoxImapSsl;
        private System.Windows.Forms.Label labelSmtp;
        private System.Windows.Forms.TextBox textBoxSmtp;
        private System.Windows.Forms.Label labelSmtpPort;
        private System.Windows.Forms.TextBox textBoxSmtpPort;
        private System.Windows.Forms.CheckBox checkBoxSmtpSsl;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label labelId;
        private System.Windows.Forms.TextBox textBoxId;
        private System.Windows.Forms.Label labelPass;
        private System.Windows.Forms.TextBox textBoxPass;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label labelPeriod;
        private System.Windows.Forms.Label labelTime2;
        private System.Windows.Forms.TextBox textBoxPeriod;
        private System.Windows.Forms.Label labelLast;
        private System.Windows.Forms.Label labelTime1;
        private System.Windows.Forms.Label labelTime3;
        private System.Windows.Forms.TextBox textBoxPolling;
        private System.Windows.Forms.Label labelPolling;
        private System.Windows.Forms.TextBox textBoxLast;
        private System.Windows.Forms.Button buttonMail;
        private System.Windows.Forms.Button buttonTest;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox checkBoxIdle;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonSvc;
        private System.Windows.Forms.CheckBox checkBoxAdmin;
    }
}
