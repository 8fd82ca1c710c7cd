namespace Peldevex
{
    partial class MthCopyMenu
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

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.numYear = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.numMonth = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.radioRiy = new System.Windows.Forms.RadioButton();
            this.radioHlp = new System.Windows.Forms.RadioButton();
            this.comboSource = new System.Windows.Forms.ComboBox();
            this.sheetList = new System.Windows.Forms.ComboBox();
            this.checkWithHlp = new System.Windows.Forms.CheckBox();
            this.listNames = new System.Windows.Forms.ListView();
            this.columnName = new System.Windows.Forms.ColumnHeader();
            this.columnKana = new System.Windows.Forms.ColumnHeader();
            this.columnCount = new System.Windows.Forms.ColumnHeader();
            this.btnAll = new System.Windows.Forms.Button();
            this.checkOnly = new System.Windows.Forms.CheckBox();
            this.btnCopy = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.listResult = new System.Windows.Forms.ListView();
            this.columnKind = new System.Windows.Forms.ColumnHeader();
            this.columnResName = new System.Windows.Forms.ColumnHeader();
            this.columnMsg = new System.Windows.Forms.ColumnHeader();
            ((System.ComponentModel.ISupportInitialize)(this.numYear)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMonth)).BeginInit();
            this.SuspendLayout();
            // 
            // numYear
            // 
            this.numYear.Location = new System.Drawing.Point(12, 12);
            this.numYear.Maximum = new decimal(new int[] {
            2099,
            0,
            0,
            0});
            this.numYear.Minimum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numYear.Name = "numYear";
            this.numYear.Size = new System.Drawing.Size(55, 19);
            this.numYear.TabIndex = 0;
            this.numYear.Value = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numYear.ValueChanged += new System.EventHandler(this.Condition_Changed);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(69, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(17, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "年";
            // 
            // numMonth
            // 
            this.numMonth.Location = new System.Drawing.Point(90, 12);
            this.numMonth.Maximum = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.numMonth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numMonth.Name = "numMonth";
            this.numMonth.Size = new System.Drawing.Size(40, 19);
            this.numMonth.TabIndex = 2;
            this.numMonth.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numMonth.ValueChanged += new System.EventHandler(this.Condition_Changed);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(132, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "月へ転記";
            // 
            // radioRiy
            // 
            this.radioRiy.AutoSize = true;
            this.radioRiy.Location = new System.Drawing.Point(12, 40);
            this.radioRiy.Name = "radioRiy";
            this.radioRiy.Size = new System.Drawing.Size(59, 16);
            this.radioRiy.TabIndex = 4;
            this.radioRiy.Text = "利用者";
            this.radioRiy.UseVisualStyleBackColor = true;
            this.radioRiy.CheckedChanged += new System.EventHandler(this.Condition_Changed);
            // 
            // radioHlp
            // 
            this.radioHlp.AutoSize = true;
            this.radioHlp.Location = new System.Drawing.Point(77, 40);
            this.radioHlp.Name = "radioHlp";
            this.radioHlp.Size = new System.Drawing.Size(65, 16);
            this.radioHlp.TabIndex = 5;
            this.radioHlp.Text = "ヘルパー";
            this.radioHlp.UseVisualStyleBackColor = true;
            this.radioHlp.CheckedChanged += new System.EventHandler(this.Condition_Changed);
            // 
            // comboSource
            // 
            this.comboSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSource.FormattingEnabled = true;
            this.comboSource.Items.AddRange(new object[] {
            "テンプレートから",
            "前月から"});
            this.comboSource.Location = new System.Drawing.Point(152, 38);
            this.comboSource.Name = "comboSource";
            this.comboSource.Size = new System.Drawing.Size(110, 20);
            this.comboSource.TabIndex = 6;
            this.comboSource.SelectedIndexChanged += new System.EventHandler(this.Condition_Changed);
            // 
            // sheetList
            // 
            this.sheetList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sheetList.FormattingEnabled = true;
            this.sheetList.Location = new System.Drawing.Point(268, 38);
            this.sheetList.Name = "sheetList";
            this.sheetList.Size = new System.Drawing.Size(70, 20);
            this.sheetList.TabIndex = 7;
            // 
            // checkWithHlp
            // 
            this.checkWithHlp.AutoSize = true;
            this.checkWithHlp.Location = new System.Drawing.Point(268, 40);
            this.checkWithHlp.Name = "checkWithHlp";
            this.checkWithHlp.Size = new System.Drawing.Size(108, 16);
            this.checkWithHlp.TabIndex = 8;
            this.checkWithHlp.Text = "ヘルパーもコピー";
            this.checkWithHlp.UseVisualStyleBackColor = true;
            this.checkWithHlp.Visible = false;
            // 
            // listNames
            // 
            this.listNames.CheckBoxes = true;
            this.listNames.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnName,
            this.columnKana,
            this.columnCount});
            this.listNames.FullRowSelect = true;
            this.listNames.GridLines = true;
            this.listNames.HideSelection = false;
            this.listNames.Location = new System.Drawing.Point(12, 64);
            this.listNames.Name = "listNames";
            this.listNames.Size = new System.Drawing.Size(376, 200);
            this.listNames.TabIndex = 9;
            this.listNames.UseCompatibleStateImageBehavior = false;
            this.listNames.View = System.Windows.Forms.View.Details;
            // 
            // columnName
            // 
            this.columnName.Text = "名前";
            this.columnName.Width = 130;
            // 
            // columnKana
            // 
            this.columnKana.Text = "カナ";
            this.columnKana.Width = 130;
            // 
            // columnCount
            // 
            this.columnCount.Text = "予定数";
            this.columnCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnCount.Width = 60;
            // 
            // btnAll
            // 
            this.btnAll.Location = new System.Drawing.Point(12, 270);
            this.btnAll.Name = "btnAll";
            this.btnAll.Size = new System.Drawing.Size(75, 23);
            this.btnAll.TabIndex = 10;
            this.btnAll.Text = "全選択";
            this.btnAll.UseVisualStyleBackColor = true;
            this.btnAll.Click += new System.EventHandler(this.btnAll_Click);
            // 
            // checkOnly
            // 
            this.checkOnly.AutoSize = true;
            this.checkOnly.Location = new System.Drawing.Point(100, 274);
            this.checkOnly.Name = "checkOnly";
            this.checkOnly.Size = new System.Drawing.Size(84, 16);
            this.checkOnly.TabIndex = 11;
            this.checkOnly.Text = "チェックのみ";
            this.checkOnly.UseVisualStyleBackColor = true;
            // 
            // btnCopy
            // 
            this.btnCopy.Location = new System.Drawing.Point(232, 270);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(75, 23);
            this.btnCopy.TabIndex = 12;
            this.btnCopy.Text = "転記";
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(313, 270);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 13;
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // listResult
            // 
            this.listResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listResult.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnKind,
            this.columnResName,
            this.columnMsg});
            this.listResult.FullRowSelect = true;
            this.listResult.GridLines = true;
            this.listResult.HideSelection = false;
            this.listResult.Location = new System.Drawing.Point(12, 299);
            this.listResult.Name = "listResult";
            this.listResult.Size = new System.Drawing.Size(376, 130);
            this.listResult.TabIndex = 14;
            this.listResult.UseCompatibleStateImageBehavior = false;
            this.listResult.View = System.Windows.Forms.View.Details;
            // 
            // columnKind
            // 
            this.columnKind.Text = "区分";
            this.columnKind.Width = 40;
            // 
            // columnResName
            // 
            this.columnResName.Text = "名前";
            this.columnResName.Width = 90;
            // 
            // columnMsg
            // 
            this.columnMsg.Text = "内容";
            this.columnMsg.Width = 240;
            // 
            // MthCopyMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 441);
            this.Controls.Add(this.listResult);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnCopy);
            this.Controls.Add(this.checkOnly);
            this.Controls.Add(this.btnAll);
            this.Controls.Add(this.listNames);
            this.Controls.Add(this.checkWithHlp);
            this.Controls.Add(this.sheetList);
            this.Controls.Add(this.comboSource);
            this.Controls.Add(this.radioHlp);
            this.Controls.Add(this.radioRiy);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.numMonth);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numYear);
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(416, 400);
            this.Name = "MthCopyMenu";
            this.Text = "スケジュールコピー";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MthCopyMenu_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.numYear)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMonth)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.NumericUpDown numYear;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numMonth;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton radioRiy;
        private System.Windows.Forms.RadioButton radioHlp;
        private System.Windows.Forms.ComboBox comboSource;
        private System.Windows.Forms.ComboBox sheetList;
        private System.Windows.Forms.CheckBox checkWithHlp;
        private System.Windows.Forms.ListView listNames;
        private System.Windows.Forms.ColumnHeader columnName;
        private System.Windows.Forms.ColumnHeader columnKana;
        private System.Windows.Forms.ColumnHeader columnCount;
        private System.Windows.Forms.Button btnAll;
        private System.Windows.Forms.CheckBox checkOnly;
        private System.Windows.Forms.Button btnCopy;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.ListView listResult;
        private System.Windows.Forms.ColumnHeader columnKind;
        private System.Windows.Forms.ColumnHeader columnResName;
        private System.Windows.Forms.ColumnHeader columnMsg;
    }
}
