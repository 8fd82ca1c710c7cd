using System;
using System.Drawing;
using System.Windows.Forms;

namespace SynoTec
{
    /// <summary>
    /// 年月選択コントロール（前月・翌月ボタンと年・月の入力）
    /// 起動時は今月を選択している。
    /// </summary>
    public class MonthPicker : UserControl
    {
        private Button btnPrev;
        private FixNumericUpDown numYear;
        private Label lblYear;
        private FixNumericUpDown numMonth;
        private Label lblMonth;
        private Button btnNext;

        public MonthPicker()
        {
            InitializeComponent();
            SetMonth(DateTime.Today);
        }

        /// <summary>
        /// 選択している年
        /// </summary>
        public int SelectedYear
        {
            get { return (int)numYear.Value; }
        }

        /// <summary>
        /// 選択している月
        /// </summary>
        public int SelectedMonth
        {
            get { return (int)numMonth.Value; }
        }

        /// <summary>
        /// 年月を設定する
        /// </summary>
        private void SetMonth(DateTime dt)
        {
            numYear.Value = dt.Year;
            numMonth.Value = dt.Month;
        }

        private void AddMonths(int n)
        {
            // Starting from day 1 keeps AddMonths from clamping the day, and a step past December
            // or January carries into the year.
            SetMonth(new DateTime(SelectedYear, SelectedMonth, 1).AddMonths(n));
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
            AddMonths(-1);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            AddMonths(1);
        }

        /// <summary>
        /// 子コントロールを幅に合わせて並べる（置かれた画面の拡大縮小に関係なく収まるように）
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            // Widths are percentages of the current client width. The next button's width is w -
            // w*84/100, so its right edge lands exactly on w despite integer rounding. For w=505
            // it starts at 424 and is 81 wide.
            int w = ClientSize.Width, h = ClientSize.Height;
            btnPrev.SetBounds(0, 0, w * 16 / 100, h);
            numYear.SetBounds(w * 18 / 100, (h - numYear.Height) / 2, w * 26 / 100, numYear.Height);
            lblYear.Location = new Point(w * 45 / 100, (h - lblYear.Height) / 2);
            numMonth.SetBounds(w * 49 / 100, (h - numMonth.Height) / 2, w * 19 / 100, numMonth.Height);
            lblMonth.Location = new Point(w * 69 / 100, (h - lblMonth.Height) / 2);
            btnNext.SetBounds(w * 84 / 100, 0, w - w * 84 / 100, h);
        }

        private void InitializeComponent()
        {
            this.btnPrev = new Button();
            this.numYear = new FixNumericUpDown();
            this.lblYear = new Label();
            this.numMonth = new FixNumericUpDown();
            this.lblMonth = new Label();
            this.btnNext = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.numYear)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMonth)).BeginInit();
            this.SuspendLayout();
            // btnPrev
            this.btnPrev.Location = new Point(0, 0);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new Size(110, 42);
            this.btnPrev.TabIndex = 0;
            this.btnPrev.Text = "◀";
            this.btnPrev.Click += new EventHandler(this.btnPrev_Click);
            // numYear
            this.numYear.Location = new Point(124, 5);
            this.numYear.Minimum = 2000;
            this.numYear.Maximum = 2099;
            this.numYear.Name = "numYear";
            this.numYear.Size = new Size(110, 31);
            this.numYear.TabIndex = 1;
            // lblYear
            this.lblYear.AutoSize = true;
            this.lblYear.Location = new Point(236, 9);
            this.lblYear.Name = "lblYear";
            this.lblYear.Text = "年";
            // numMonth
            this.numMonth.Location = new Point(276, 5);
            this.numMonth.Minimum = 1;
            this.numMonth.Maximum = 12;
            this.numMonth.Name = "numMonth";
            this.numMonth.Size = new Size(70, 31);
            this.numMonth.TabIndex = 2;
            // lblMonth
            this.lblMonth.AutoSize = true;
            this.lblMonth.Location = new Point(348, 9);
            this.lblMonth.Name = "lblMonth";
            this.lblMonth.Text = "月";
            // btnNext
            this.btnNext.Location = new Point(392, 0);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(110, 42);
            this.btnNext.TabIndex = 3;
            this.btnNext.Text = "▶";
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            // MonthPicker
            this.Controls.Add(this.numYear);
            this.Controls.Add(this.numMonth);
            this.Controls.Add(this.btnPrev);
            this.Controls.Add(this.lblYear);
            this.Controls.Add(this.lblMonth);
            this.Controls.Add(this.btnNext);
            this.Name = "MonthPicker";
            this.Size = new Size(505, 42);
            ((System.ComponentModel.ISupportInitialize)(this.numYear)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMonth)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
