namespace Peldevex
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using SynoTec;
    using SynoTec.Domain;
    using SynoTec.Model.Schedule;
    using SynoTec.Util;
    using SynoTec.View;
    using SynoTec.Model.User;

    public class ScInputHlp : Form
    {
        public FormResult EndCode;
        RiyouEventEx riyouEventEx;
        AttendHelperEx attendHelperEx;
        Helper helper;
        ScInputHlpData viewModel;

        public ScInputHlp(Int32 scd, Int32 h)
        {
            this.InitializeComponent();

            PeldevexForm.InitPeldevexForm(this);

            this.EndCode = FormResult.Invalid;
            this.riyouEventEx = new RiyouEventEx(scd);
            this.attendHelperEx = this.riyouEventEx.GetAttendHelperEx(h);
            this.helper = PeldevexCache.GetHelperByID(h);
            this.viewModel = new ScInputHlpData(this.attendHelperEx.AttendHelper);

            DateTime today = DateTime.Today;
            Int32 d = today.Year * 10000 + today.Month * 100 + today.Day;
            if (d < this.riyouEventEx.RiyouEvent.ymd)
            {
                this.InHm.TabStop = false;
                this.OutHm.TabStop = false;
            }
        }

        private void ScInputHlp_Load(Object sender, EventArgs e)
        {
            PeldevexForm.MoveFormToMouse(this);

            this.bindingSource1.DataSource = this.viewModel;
            // Each change of the view model pushes its values back out, so OK follows CanSubmit.
            this.viewModel.PropertyChanged += (s, a) => this.bindingSource1.ResetBindings(false);

            // 利用日
            this.LabelYmd.Text = RiyouEventFormatter.ToScInputHlpString(this.riyouEventEx.RiyouEvent);

            // 利用者
            this.LabelRiy.Text = this.riyouEventEx.Riyou.GetName();

            //サービス
            this.LabelSrv.Text = this.riyouEventEx.Service.txtL;
            if (PeldevexUtil.IsPsbMode() &&this.riyouEventEx.IsKaigo())
            {
                // 介護(個別型)を表示 「訪問介護(身)」とかその辺
                this.LabelSrv.Text += String.Format("({0})", riyouEventEx.GetKaigoService().txtS);
            }

            // ヘルパー
            if (VariousService.IsTanto(this.riyouEventEx.RiyouEvent.riy, this.helper.id))
            {
                this.LabelHlp.Text = "[専] " + this.helper.GetName(HlpViewType.Fullname);
            } else
            {
                this.LabelHlp.Text = this.helper.GetName(HlpViewType.Fullname);
            }

            // 同行リスト
            this.UpdateDkLabel();

            
            if (!this.attendHelperEx.Exists) // 新規入力
            {
                this.Del.Enabled = false;
                this.OK.Text = "割り当て";

                if (!this.riyouEventEx.IsOther())
                {
                    this.Seiq.Checked = true;
                }
            }
            
            if (PeldevexRoleManager.CurrentUserCan(KOps.edit_schedule_helper) == false)
            {
                this.Del.Enabled = false;
                this.Seiq.Enabled = false;
                this.Doko.Enabled = false;
            }

        }

        private void OK_Click(Object sender, EventArgs e)
        {
            this.viewModel.BindResult();

            this.attendHelperEx.Save();

            this.EndCode = FormResult.DataMod;
            this.DialogResult = DialogResult.OK;
        }

        private void Del_Click(Object sender, EventArgs e)
        {
            this.attendHelperEx.Delete();
            this.EndCode = FormResult.DataDel;
            this.Close();
        }

        private void Doko_Click(Object sender, EventArgs e)
        {
            ScInputDok sid = new ScInputDok(this.riyouEventEx.RiyouEvent.id, this.helper.id);
            sid.ShowDialog();
 
            if (sid.EndCode == FormResult.DataMod)
            {
                this.riyouEventEx = new RiyouEventEx(this.riyouEventEx.RiyouEvent.id);
                this.UpdateDkLabel();

                this.EndCode = FormResult.DataMod;
            }

            sid.Dispose();
        }


        private void UpdateDkLabel()
        {
            AttendHelper[] ahs = this.riyouEventEx.GetAttendHelpersOrderBySeiqWithout(this.helper.id);

            if (ahs.Length > 0)
            {
                this.LabelDoko.Text = String.Format("同行\r\n{0}人", ahs.Length);
            } else
            {
                this.LabelDoko.Text = "同行";
            }

            this.DokoBox.BeginUpdate();
            this.DokoBox.Items.Clear();
            foreach (AttendHelper ah in ahs)
            {
                if (ah.seiq == 1)
                {
                    this.DokoBox.Items.Add(PeldevexCache.GetHelperByID(ah.hlp).GetName());
                }
                else
                {
                    this.DokoBox.Items.Add(String.Format("({0})", PeldevexCache.GetHelperByID(ah.hlp).GetName()));
                }
            }
            this.DokoBox.EndUpdate();
        }

        #region イベント処理
        /// <summary>
        /// [時刻TextBox] フォーカスが外れたとき、&quot;时刻(HHMM|HMM|HH|H)&quot;として評価し、"HH:MM"形式に書き換える
        /// </summary>

        private void Hm_Leave(Object sender, EventArgs e)
        {
            TextBox t = (TextBox)sender;
            if (t != null)
            {
                t.Text = InputFormatter.TimeFormat(t.Text);
            }
        }

        private void ScInputHlp_KeyDown(Object sender, KeyEventArgs e)
        {
            // [Enter] フォーカスを次のコントロールに移す
            if (e.KeyCode == Keys.Return)
            {
                if (this.ActiveControl.Name == this.InHm.Name ||
                    this.ActiveControl.Name == this.OutHm.Name)
                {
                    TextBox t = (TextBox)this.ActiveControl;
                    t.Text = InputFormatter.TimeFormat(t.Text);
                    t.DataBindings[0].WriteValue();
                }

                // ツールチップでエラー表示
                if (this.viewModel.HasErrors && e.Shift == false)
                {
                    if (this.ActiveControl.Name == this.OutHm.Name)
                    {
                        this.OutHm.SelectAll();
                        this.toolTip1.Show(this.viewModel["TimeRange"], this.OutHm, -60, 20, 2000);
                        return;
                    }
                }

                this.SelectNextControl(this.ActiveControl, e.Shift == false, true, true, true);
            }
            // [ESC] 何もせず閉じる
            else if (e.KeyCode == Keys.Escape )
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
        }

        private void ScInputHlp_KeyPress(Object sender, KeyPressEventArgs e)
        {
            // キーのピーという音を消す
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
            }
        }

        #endregion


        /// <summary>
        /// 後始末
        /// </summary>

        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.BindingSource bindingSource1;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label LabelYmd;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label LabelRiy;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label LabelSrv;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label LabelHlp;
        private System.Windows.Forms.CheckBox Seiq;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox InHm;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox OutHm;
        private System.Windows.Forms.Label LabelDoko;
        private System.Windows.Forms.ListBox DokoBox;
        private System.Windows.Forms.Button Doko;
        private System.Windows.Forms.Button OK;
        private System.Windows.Forms.Button Del;
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.LabelYmd = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.LabelRiy = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.LabelSrv = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.OutHm = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.InHm = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.Seiq = new System.Windows.Forms.CheckBox();
            this.LabelHlp = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.LabelDoko = new System.Windows.Forms.Label();
            this.DokoBox = new System.Windows.Forms.ListBox();
            this.Doko = new System.Windows.Forms.Button();
            this.OK = new System.Windows.Forms.Button();
            this.Del = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(SynoTec.View.ScInputHlpData);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            this.errorProvider1.DataSource = this.bindingSource1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "利用日";
            // 
            // LabelYmd
            // 
            this.LabelYmd.AutoSize = true;
            this.LabelYmd.Location = new System.Drawing.Point(62, 12);
            this.LabelYmd.Name = "LabelYmd";
            this.LabelYmd.Size = new System.Drawing.Size(27, 12);
            this.LabelYmd.TabIndex = 1;
            this.LabelYmd.Text = "Ymd";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "利用者";
            // 
            // LabelRiy
            // 
            this.LabelRiy.AutoSize = true;
            this.LabelRiy.Location = new System.Drawing.Point(62, 32);
            this.LabelRiy.Name = "LabelRiy";
            this.LabelRiy.Size = new System.Drawing.Size(22, 12);
            this.LabelRiy.TabIndex = 3;
            this.LabelRiy.Text = "Riy";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 52);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(42, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "サービス";
            // 
            // LabelSrv
            // 
            this.LabelSrv.AutoSize = true;
            this.LabelSrv.Location = new System.Drawing.Point(62, 52);
            this.LabelSrv.Name = "LabelSrv";
            this.LabelSrv.Size = new System.Drawing.Size(22, 12);
            this.LabelSrv.TabIndex = 5;
            this.LabelSrv.Text = "Srv";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.OutHm);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.InHm);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.Seiq);
            this.groupBox1.Controls.Add(this.LabelHlp);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Location = new System.Drawing.Point(6, 66);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(224, 59);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            // 
            // OutHm
            // 
            this.OutHm.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSource1, "OutHm", true));
            this.errorProvider1.SetIconAlignment(this.OutHm, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.OutHm.Location = new System.Drawing.Point(167, 34);
            this.OutHm.MaxLength = 5;
            this.OutHm.Name = "OutHm";
            this.OutHm.Size = new System.Drawing.Size(51, 19);
            this.OutHm.TabIndex = 6;
            this.OutHm.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip1.SetToolTip(this.OutHm, "作業終了時刻を入力します");
            this.OutHm.Leave += new System.EventHandler(this.Hm_Leave);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(109, 37);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(52, 12);
            this.label6.TabIndex = 5;
            this.label6.Text = "OUT時間";
            // 
            // InHm
            // 
            this.InHm.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSource1, "InHm", true));
            this.errorProvider1.SetIconAlignment(this.InHm, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.InHm.Location = new System.Drawing.Point(52, 34);
            this.InHm.MaxLength = 5;
            this.InHm.Name = "InHm";
            this.InHm.Size = new System.Drawing.Size(51, 19);
            this.InHm.TabIndex = 4;
            this.InHm.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip1.SetToolTip(this.InHm, "作業開始時刻を入力します");
            this.InHm.Leave += new System.EventHandler(this.Hm_Leave);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 37);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(40, 12);
            this.label5.TabIndex = 3;
            this.label5.Text = "IN時間";
            // 
            // Seiq
            // 
            this.Seiq.AutoSize = true;
            this.Seiq.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.bindingSource1, "Seiq", true));
            this.Seiq.Location = new System.Drawing.Point(148, 14);
            this.Seiq.Name = "Seiq";
            this.Seiq.Size = new System.Drawing.Size(72, 16);
            this.Seiq.TabIndex = 2;
            this.Seiq.Text = "請求対象";
            this.toolTip1.SetToolTip(this.Seiq, "請求対象かどうかを指定します");
            this.Seiq.UseVisualStyleBackColor = true;
            // 
            // LabelHlp
            // 
            this.LabelHlp.AutoEllipsis = true;
            this.LabelHlp.Location = new System.Drawing.Point(55, 15);
            this.LabelHlp.Name = "LabelHlp";
            this.LabelHlp.Size = new System.Drawing.Size(89, 12);
            this.LabelHlp.TabIndex = 1;
            this.LabelHlp.Text = "Hlp";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 15);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(45, 12);
            this.label4.TabIndex = 0;
            this.label4.Text = "ヘルパー";
            // 
            // LabelDoko
            // 
            this.LabelDoko.AutoSize = true;
            this.LabelDoko.Location = new System.Drawing.Point(12, 136);
            this.LabelDoko.Name = "LabelDoko";
            this.LabelDoko.Size = new System.Drawing.Size(29, 12);
            this.LabelDoko.TabIndex = 7;
            this.LabelDoko.Text = "同行";
            // 
            // DokoBox
            // 
            this.DokoBox.FormattingEnabled = true;
            this.DokoBox.ItemHeight = 12;
            this.DokoBox.Location = new System.Drawing.Point(52, 133);
            this.DokoBox.Name = "DokoBox";
            this.DokoBox.Size = new System.Drawing.Size(94, 52);
            this.DokoBox.TabIndex = 8;
            this.DokoBox.TabStop = false;
            // 
            // Doko
            // 
            this.Doko.Location = new System.Drawing.Point(152, 133);
            this.Doko.Name = "Doko";
            this.Doko.Size = new System.Drawing.Size(72, 23);
            this.Doko.TabIndex = 21;
            this.Doko.Text = "同行設定";
            this.Doko.UseVisualStyleBackColor = true;
            this.Doko.Click += new System.EventHandler(this.Doko_Click);
            // 
            // OK
            // 
            this.OK.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.bindingSource1, "CanSubmit", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.OK.Location = new System.Drawing.Point(149, 199);
            this.OK.Name = "OK";
            this.OK.Size = new System.Drawing.Size(75, 23);
            this.OK.TabIndex = 20;
            this.OK.Text = "OK";
            this.OK.UseVisualStyleBackColor = true;
            this.OK.Click += new System.EventHandler(this.OK_Click);
            // 
            // Del
            // 
            this.Del.Location = new System.Drawing.Point(12, 199);
            this.Del.Name = "Del";
            this.Del.Size = new System.Drawing.Size(75, 23);
            this.Del.TabIndex = 30;
            this.Del.Text = "解除";
            this.Del.UseVisualStyleBackColor = true;
            this.Del.Click += new System.EventHandler(this.Del_Click);
            // 
            // ScInputHlp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(236, 234);
            this.Controls.Add(this.Del);
            this.Controls.Add(this.OK);
            this.Controls.Add(this.Doko);
            this.Controls.Add(this.DokoBox);
            this.Controls.Add(this.LabelDoko);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.LabelSrv);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.LabelRiy);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.LabelYmd);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScInputHlp";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "ヘルパースケジュール";
            this.Load += new System.EventHandler(this.ScInputHlp_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ScInputHlp_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScInputHlp_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
