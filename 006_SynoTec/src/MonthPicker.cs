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
        private Button btnToday;

        public MonthPicker()
        {
            InitializeComponent();
            SetMonth(DateTime.Today.Year, DateTime.Today.Month);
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
        public void SetMonth(int year, int month)
        {
            var dt = new DateTime(year, 1, 1).AddMonths(month - 1);
            numYear.Value = dt.Year;
            numMonth.Value = dt.Month;
        }

        private void AddMonths(int n)
        {
            var dt = new DateTime(SelectedYear, SelectedMonth, 1).AddMonths(n);
            if (dt.Year < numYear.Minimum || dt.Year > numYear.Maximum) return;
            SetMonth(dt.Year, dt.Month);
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
            AddMonths(-1);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            AddMonths(1);
        }

        private void btnToday_Click(object sender, EventArgs e)
        {
            SetMonth(DateTime.Today.Year, DateTime.Today.Month);
        }

        private void InitializeComponent()
        {
            this.btnPrev = new Button();
            this.numYear = new FixNumericUpDown();
            this.lblYear = new Label();
            this.numMonth = new FixNumericUpDown();
            this.lblMonth = new Label();
            this.btnNext = new Button();
            this.btnToday = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.numYear)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMonth)).BeginInit();
            this.SuspendLayout();
            // btnPrev
            this.btnPrev.Location = new Point(3, 6);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new Size(75, 30);
            this.btnPrev.TabIndex = 0;
            this.btnPrev.Text = "◀ 前月";
            this.btnPrev.Click += new EventHandler(this.btnPrev_Click);
            // numYear
            this.numYear.Font = new Font(this.Font.FontFamily, 12F);
            this.numYear.Location = new Point(90, 8);
            this.numYear.Minimum = 2000;
            this.numYear.Maximum = 2099;
            this.numYear.Name = "numYear";
            this.numYear.Size = new Size(80, 23);
            this.numYear.TabIndex = 1;
            this.numYear.TextAlign = HorizontalAlignment.Right;
            // lblYear
            this.lblYear.AutoSize = true;
            this.lblYear.Font = new Font(this.Font.FontFamily, 12F);
            this.lblYear.Location = new Point(172, 11);
            this.lblYear.Name = "lblYear";
            this.lblYear.Text = "年";
            // numMonth
            this.numMonth.Font = new Font(this.Font.FontFamily, 12F);
            this.numMonth.Location = new Point(205, 8);
            this.numMonth.Minimum = 1;
            this.numMonth.Maximum = 12;
            this.numMonth.Name = "numMonth";
            this.numMonth.Size = new Size(55, 23);
            this.numMonth.TabIndex = 2;
            this.numMonth.TextAlign = HorizontalAlignment.Right;
            // lblMonth
            this.lblMonth.AutoSize = true;
            this.lblMonth.Font = new Font(this.Font.FontFamily, 12F);
            this.lblMonth.Location = new Point(262, 11);
            this.lblMonth.Name = "lblMonth";
            this.lblMonth.Text = "月";
            // btnNext
            this.btnNext.Location = new Point(300, 6);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(75, 30);
            this.btnNext.TabIndex = 3;
            this.btnNext.Text = "翌月 ▶";
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            // btnToday
            this.btnToday.Location = new Point(390, 6);
            this.btnToday.Name = "btnToday";
            this.btnToday.Size = new Size(75, 30);
            this.btnToday.TabIndex = 4;
            this.btnToday.Text = "今月";
            this.btnToday.Click += new EventHandler(this.btnToday_Click);
            // MonthPicker
            this.Controls.Add(this.btnPrev);
            this.Controls.Add(this.numYear);
            this.Controls.Add(this.lblYear);
            this.Controls.Add(this.numMonth);
            this.Controls.Add(this.lblMonth);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnToday);
            this.Name = "MonthPicker";
            this.Size = new Size(505, 42);
            ((System.ComponentModel.ISupportInitialize)(this.numYear)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMonth)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
