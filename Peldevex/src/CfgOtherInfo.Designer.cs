namespace Peldevex
{
    partial class CfgOtherInfo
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
                if (pictureBox1.Image != null)
                {
                    pictureBox1.Image.Dispose();
                }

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
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labelVer = new System.Windows.Forms.Label();
            this.labelRight = new System.Windows.Forms.Label();
            this.labelSys = new System.Windows.Forms.Label();
            this.linkLabelMan = new System.Windows.Forms.LinkLabel();
            this.groupBoxInfo = new System.Windows.Forms.GroupBox();
            this.buttonRegister = new System.Windows.Forms.Button();
            this.labelInfo = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBoxInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(139, 128);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // labelVer
            // 
            this.labelVer.AutoSize = true;
            this.labelVer.Location = new System.Drawing.Point(173, 18);
            this.labelVer.Margin = new System.Windows.Forms.Padding(7, 0, 7, 0);
            this.labelVer.Name = "labelVer";
            this.labelVer.Size = new System.Drawing.Size(180, 24);
            this.labelVer.TabIndex = 1;
            this.labelVer.Text = "かいすけ　v0.0.0.0";
            // 
            // labelRight
            // 
            this.labelRight.AutoSize = true;
            this.labelRight.Location = new System.Drawing.Point(173, 60);
            this.labelRight.Margin = new System.Windows.Forms.Padding(7, 0, 7, 0);
            this.labelRight.Name = "labelRight";
            this.labelRight.Size = new System.Drawing.Size(293, 24);
            this.labelRight.TabIndex = 2;
            this.labelRight.Text = "(C) サンプルソフト株式会社";
            // 
            // labelSys
            // 
            this.labelSys.AutoSize = true;
            this.labelSys.Location = new System.Drawing.Point(173, 104);
            this.labelSys.Margin = new System.Windows.Forms.Padding(7, 0, 7, 0);
            this.labelSys.Name = "labelSys";
            this.labelSys.Size = new System.Drawing.Size(134, 24);
            this.labelSys.TabIndex = 3;
            this.labelSys.Text = "システム情報";
            // 
            // linkLabelMan
            // 
            this.linkLabelMan.AutoSize = true;
            this.linkLabelMan.Location = new System.Drawing.Point(492, 18);
            this.linkLabelMan.Margin = new System.Windows.Forms.Padding(7, 0, 7, 0);
            this.linkLabelMan.Name = "linkLabelMan";
            this.linkLabelMan.Size = new System.Drawing.Size(188, 24);
            this.linkLabelMan.TabIndex = 4;
            this.linkLabelMan.TabStop = true;
            this.linkLabelMan.Text = "オンラインマニュアル";
            this.linkLabelMan.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelMan_LinkClicked);
            // 
            // groupBoxInfo
            // 
            this.groupBoxInfo.Controls.Add(this.buttonRegister);
            this.groupBoxInfo.Controls.Add(this.labelInfo);
            this.groupBoxInfo.Location = new System.Drawing.Point(7, 266);
            this.groupBoxInfo.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.groupBoxInfo.Name = "groupBoxInfo";
            this.groupBoxInfo.Padding = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.groupBoxInfo.Size = new System.Drawing.Size(897, 118);
            this.groupBoxInfo.TabIndex = 5;
            this.groupBoxInfo.TabStop = false;
            this.groupBoxInfo.Text = "登録情報";
            // 
            // buttonRegister
            // 
            this.buttonRegister.Location = new System.Drawing.Point(490, 44);
            this.buttonRegister.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.buttonRegister.Name = "buttonRegister";
            this.buttonRegister.Size = new System.Drawing.Size(232, 46);
            this.buttonRegister.TabIndex = 1;
            this.buttonRegister.Text = "登録する";
            this.buttonRegister.UseVisualStyleBackColor = true;
            this.buttonRegister.Click += new System.EventHandler(this.buttonRegister_Click);
            // 
            // labelInfo
            // 
            this.labelInfo.AutoSize = true;
            this.labelInfo.Location = new System.Drawing.Point(17, 54);
            this.labelInfo.Margin = new System.Windows.Forms.Padding(7, 0, 7, 0);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(106, 24);
            this.labelInfo.TabIndex = 0;
            this.labelInfo.Text = "登録状態";
            // 
            // CfgOtherInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(13F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxInfo);
            this.Controls.Add(this.linkLabelMan);
            this.Controls.Add(this.labelSys);
            this.Controls.Add(this.labelRight);
            this.Controls.Add(this.labelVer);
            this.Controls.Add(this.pictureBox1);
            this.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.Name = "CfgOtherInfo";
            this.Size = new System.Drawing.Size(910, 390);
            this.Load += new System.EventHandler(this.CfgOtherInfo_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBoxInfo.ResumeLayout(false);
            this.groupBoxInfo.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label labelVer;
        private System.Windows.Forms.Label labelRight;
        private System.Windows.Forms.Label labelSys;
        private System.Windows.Forms.LinkLabel linkLabelMan;
        private System.Windows.Forms.GroupBox groupBoxInfo;
        private System.Windows.Forms.Label labelInfo;
        private System.Windows.Forms.Button buttonRegister;



    }
}
