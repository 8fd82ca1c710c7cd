namespace Peldevex
{
    partial class MainMenu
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
            this.monthPicker = new SynoTec.MonthPicker();
            this.btnScdRiy = new System.Windows.Forms.Button();
            this.btnScdHlp = new System.Windows.Forms.Button();
            this.btnScdDay = new System.Windows.Forms.Button();
            this.btnLimitChk = new System.Windows.Forms.Button();
            this.btnPrtMenu = new System.Windows.Forms.Button();
            this.btnPrtMisc = new System.Windows.Forms.Button();
            this.btnScdMail = new System.Windows.Forms.Button();
            this.btnScdCopy = new System.Windows.Forms.Button();
            this.btnMasterEdit = new System.Windows.Forms.Button();
            this.btnPsbExport = new System.Windows.Forms.Button();
            this.btnConfig = new System.Windows.Forms.Button();
            this.EditFlagChecker = new System.ComponentModel.BackgroundWorker();
            this.activator = new System.ComponentModel.BackgroundWorker();
            this.btnPsbKaigoImport = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // monthPicker
            // 
            this.monthPicker.Location = new System.Drawing.Point(26, 16);
            this.monthPicker.Margin = new System.Windows.Forms.Padding(11, 8, 11, 8);
            this.monthPicker.Name = "monthPicker";
            this.monthPicker.Size = new System.Drawing.Size(519, 42);
            this.monthPicker.TabIndex = 100;
            // 
            // btnScdRiy
            // 
            this.btnScdRiy.Location = new System.Drawing.Point(26, 70);
            this.btnScdRiy.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.btnScdRiy.Name = "btnScdRiy";
            this.btnScdRiy.Size = new System.Drawing.Size(316, 46);
            this.btnScdRiy.TabIndex = 1;
            this.btnScdRiy.Text = "利用者スケジュール";
            this.btnScdRiy.UseVisualStyleBackColor = true;
            this.btnScdRiy.Click += new System.EventHandler(this.btnScdRiy_Click);
            // 
            // btnScdHlp
            // 
            this.btnScdHlp.Location = new System.Drawing.Point(26, 128);
            this.btnScdHlp.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.btnScdHlp.Name = "btnScdHlp";
            this.btnScdHlp.Size = new System.Drawing.Size(316, 46);
            this.btnScdHlp.TabIndex = 2;
            this.btnScdHlp.Text = "ヘルパースケジュール";
            this.btnScdHlp.UseVisualStyleBackColor = true;
            this.btnScdHlp.Click += new System.EventHandler(this.btnScdHlp_Click);
            // 
            // btnScdDay
            // 
            this.btnScdDay.Location = new System.Drawing.Point(355, 128);
            this.btnScdDay.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.btnScdDay.Name = "btnScdDay";
            this.btnScdDay.Size = new System.Drawing.Size(316, 46);
            this.btnScdDay.TabIndex = 3;
            this.btnScdDay.Text = "ヘルパー日別スケジュール";
            this.btnScdDay.UseVisualStyleBackColor = true;
            this.btnScdDay.Click += new System.EventHandler(this.btnScdDay_Click);
            // 
            // btnLimitChk
            // 
            this.btnLimitChk.Location = new System.Drawing.Point(355, 186);
            this.btnLimitChk.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.btnLimitChk.Name = "btnLimitChk";
            this.btnLimitChk.Size = new System.Drawing.Size(316, 46);
            this.btnLimitChk.TabIndex = 6;
            this.btnLimitChk.Text = "サービス期限チェック";
            this.btnLimitChk.UseVisualStyleBackColor = true;
            this.btnLimitChk.Click += new System.EventHandler(this.btnLimitChk_Click);
            // 
            // btnPrtMenu
            // 
            this.btnPrtMenu.Location = new System.Drawing.Point(26, 186);
            this.btnPrtMenu.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.btnPrtMenu.Name = "btnPrtMenu";
            this.btnPrtMenu.Size = new System.Drawing.Size(316, 46);
            this.btnPrtMenu.TabIndex = 7;
            this.btnPrtMenu.Text = "まとめて印刷";
            this.btnPrtMenu.UseVisualStyleBackColor = true;
            this.btnPrtMenu.Click += new System.EventHandler(this.btnPrtMenu_Click);
            // 
            // btnPrtMisc
            // 
            this.btnPrtMisc.Location = new System.Drawing.Point(26, 244);
            this.btnPrtMisc.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.btnPrtMisc.Name = "btnPrtMisc";
            this.btnPrtMisc.Size = new System.Drawing.Size(316, 46);
            this.btnPrtMisc.TabIndex = 8;
            this.btnPrtMisc.Text = "いろいろ印刷";
            this.btnPrtMisc.UseVisualStyleBackColor = true;
            this.btnPrtMisc.Click += new System.EventHandler(this.btnPrtMisc_Click);
            // 
            // btnScdMail
            // 
            this.btnScdMail.Location = new System.Drawing.Point(355, 244);
            this.btnScdMail.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.btnScdMail.Name = "btnScdMail";
            this.btnScdMail.Size = new System.Drawing.Size(316, 46);
            this.btnScdMail.TabIndex = 9;
            this.btnScdMail.Text = "スケジュールメール";
            this.btnScdMail.UseVisualStyleBackColor = true;
            this.btnScdMail.Click += new System.EventHandler(this.btnScdMail_Click);
            // 
            // btnScdCopy
            // 
            this.btnScdCopy.Location = new System.Drawing.Point(26, 302);
            this.btnScdCopy.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.btnScdCopy.Name = "btnScdCopy";
            this.btnScdCopy.Size = new System.Drawing.Size(316, 46);
            this.btnScdCopy.TabIndex = 10;
            this.btnScdCopy.Text = "スケジュールコピー";
            this.btnScdCopy.UseVisualStyleBackColor = true;
            this.btnScdCopy.Click += new System.EventHandler(this.btnScdCopy_Click);
            // 
            // btnMasterEdit
            // 
            this.btnMasterEdit.Location = new System.Drawing.Point(355, 70);
            this.btnMasterEdit.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.btnMasterEdit.Name = "btnMasterEdit";
            this.btnMasterEdit.Size = new System.Drawing.Size(316, 46);
            this.btnMasterEdit.TabIndex = 11;
            this.btnMasterEdit.Text = "マスター編集";
            this.btnMasterEdit.UseVisualStyleBackColor = true;
            this.btnMasterEdit.Click += new System.EventHandler(this.btnMasterEdit_Click);
            // 
            // btnPsbExport
            // 
            this.btnPsbExport.Location = new System.Drawing.Point(355, 360);
            this.btnPsbExport.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.btnPsbExport.Name = "btnPsbExport";
            this.btnPsbExport.Size = new System.Drawing.Size(316, 46);
            this.btnPsbExport.TabIndex = 12;
            this.btnPsbExport.Text = "PSB側に計画データを送る";
            this.btnPsbExport.UseVisualStyleBackColor = true;
            this.btnPsbExport.Click += new System.EventHandler(this.btnPsbExport_Click);
            // 
            // btnConfig
            // 
            this.btnConfig.Location = new System.Drawing.Point(563, 12);
            this.btnConfig.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.btnConfig.Name = "btnConfig";
            this.btnConfig.Size = new System.Drawing.Size(108, 46);
            this.btnConfig.TabIndex = 13;
            this.btnConfig.Text = "設定";
            this.btnConfig.UseVisualStyleBackColor = true;
            this.btnConfig.Click += new System.EventHandler(this.btnConfig_Click);
            // 
            // EditFlagChecker
            // 
            this.EditFlagChecker.WorkerReportsProgress = true;
            this.EditFlagChecker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.EditFlagChecker_DoWork);
            this.EditFlagChecker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.EditFlagChecker_ProgressChanged);
            // 
            // activator
            // 
            this.activator.DoWork += new System.ComponentModel.DoWorkEventHandler(this.activator_DoWork);
            this.activator.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.activator_Complete);
            // 
            // btnPsbKaigoImport
            // 
            this.btnPsbKaigoImport.Location = new System.Drawing.Point(26, 360);
            this.btnPsbKaigoImport.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.btnPsbKaigoImport.Name = "btnPsbKaigoImport";
            this.btnPsbKaigoImport.Size = new System.Drawing.Size(316, 46);
            this.btnPsbKaigoImport.TabIndex = 101;
            this.btnPsbKaigoImport.Text = "PSB介護保険計画の取込";
            this.btnPsbKaigoImport.UseVisualStyleBackColor = true;
            this.btnPsbKaigoImport.Click += new System.EventHandler(this.btnPsbKaigoImport_Click);
            // 
            // MainMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(13F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(702, 426);
            this.Controls.Add(this.btnPsbKaigoImport);
            this.Controls.Add(this.btnConfig);
            this.Controls.Add(this.btnPsbExport);
            this.Controls.Add(this.btnMasterEdit);
            this.Controls.Add(this.btnScdCopy);
            this.Controls.Add(this.btnScdMail);
            this.Controls.Add(this.btnPrtMisc);
            this.Controls.Add(this.btnPrtMenu);
            this.Controls.Add(this.btnLimitChk);
            this.Controls.Add(this.btnScdDay);
            this.Controls.Add(this.btnScdHlp);
            this.Controls.Add(this.btnScdRiy);
            this.Controls.Add(this.monthPicker);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainMenu";
            this.Text = "かいすけ";
            this.Activated += new System.EventHandler(this.MainMenu_Activated);
            this.Load += new System.EventHandler(this.MainMenu_Load);
            this.ResumeLayout(false);

        }

        public SynoTec.MonthPicker monthPicker;
        private System.Windows.Forms.Button btnScdRiy;
        private System.Windows.Forms.Button btnScdHlp;
        private System.Windows.Forms.Button btnScdDay;
        private System.Windows.Forms.Button btnLimitChk;
        private System.Windows.Forms.Button btnPrtMenu;
        private System.Windows.Forms.Button btnPrtMisc;
        private System.Windows.Forms.Button btnScdMail;
        private System.Windows.Forms.Button btnScdCopy;
        private System.Windows.Forms.Button btnMasterEdit;
        private System.Windows.Forms.Button btnPsbExport;
        private System.Windows.Forms.Button btnConfig;
        private System.ComponentModel.BackgroundWorker EditFlagChecker;
        private System.ComponentModel.BackgroundWorker activator;
        private System.Windows.Forms.Button btnPsbKaigoImport;
    }
}
