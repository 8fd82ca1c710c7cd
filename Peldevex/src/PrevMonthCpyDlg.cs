/*
 * Copies one riyou's schedule entries from the previous month into the given month as soon as the
 * dialog is built, then closes itself. The constructor packs the arguments into a PrevMonthCpyDat
 * and starts bgWorker. DoWork pairs each previous-month day with the target-month day in the same
 * grid cell and copies that day's entries. RunWorkerCompleted reports any exception and closes the
 * form, which has no control box of its own.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using SynoTec;
using SynoTec.Domain;
using SynoTec.View;

namespace Peldevex
{
    /// <summary>
    /// 前月のスケジュールをコピーするダイアログ
    /// </summary>
    public partial class PrevMonthCpyDlg : Form
    {
        public PrevMonthCpyDlg(int y, int m, int r, bool with_hlp)
        {
            InitializeComponent();
            PeldevexForm.InitPeldevexDlg(this);
            // The worker starts before the form is shown, so DoWork may already be running when
            // Load fires.
            bgWorker.RunWorkerAsync(new PrevMonthCpyDat(y, m, r, with_hlp));
        }

        /// <summary>
        /// 開始時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PrevMonthCpyDlg_Load(object sender, EventArgs e)
        {
            PeldevexForm.MoveFormToMouse(this);
        }

        /// <summary>
        /// 動作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            PrevMonthCpyDat dat = (PrevMonthCpyDat)e.Argument;

            // The 42 cells form a six-week by seven-day grid. Column 0 holds target-month dates
            // and column 1 previous-month dates, each as Year*10000+Month*100+day; a cell left at
            // 0 has no date.
            int[,] date_array = new int[6 * 7, 2];
            DateTime[] monthBase = new DateTime[2];
            int yy = dat.m_year;
            int mm = dat.m_month;

            monthBase[0] = new DateTime(yy, mm, 1);
            // Stepping back from January gives December of the year before, so month 1 of year Y
            // becomes month 12 of Y-1.
            if (--mm == 0)
            {
                yy--;
                mm = 12;
            }
            monthBase[1] = new DateTime(yy, mm, 1);

            for (int i = 0; i < 2; i++)
            {
                int p;
                int wb;
                switch (monthBase[i].DayOfWeek)
                {
                    case DayOfWeek.Sunday: p = 0; break;
                    case DayOfWeek.Monday: p = 1; break;
                    case DayOfWeek.Tuesday: p = 2; break;
                    case DayOfWeek.Wednesday: p = 3; break;
                    case DayOfWeek.Thursday: p = 4; break;
                    case DayOfWeek.Friday: p = 5; break;
                    default: p = 6; break;
                }

                wb = 0;
                int j;
                // Because p is advanced before each store, day j lands in cell (weekday of the
                // 1st)+j. A month whose 1st is a Wednesday (p=3) puts day 1 in cell 4 and day 31
                // in cell 34, and the largest possible cell, 6+31=37, fits in 42.
                for (j = 1; j <= 28; j++)
                {
                    p++;
                    if (p == 7)
                    {
                        p = 0;
                        wb++;
                    }
                    date_array[7 * wb + p, i] = monthBase[i].Year * 10000
                        + monthBase[i].Month * 100 + j;
                }
                for (; j <= 31; j++)
                {
                    // Days 29 to 31 are added only while CheckDate accepts them, and the first
                    // invalid day ends the month.
                    if (!PeldevexUtil.CheckDate(monthBase[i].Year, monthBase[i].Month, j))
                    {
                        break;
                    }
                    p++;
                    if (p == 7)
                    {
                        p = 0;
                        wb++;
                    }
                    date_array[7 * wb + p, i] = monthBase[i].Year * 10000
                        + monthBase[i].Month * 100 + j;
                }
            }

            PeldevexDbCore db = new PeldevexDbCore(PeldevexUtil.peldevex_config);

            var list = new System.Collections.Generic.List<int>();
            for (int i = 0; i < 6 * 7; i++)
            {
                // Cells filled in only one of the two months are skipped, so a previous-month day
                // with no counterpart in the same cell is not copied.
                if (date_array[i, 0] == 0 || date_array[i, 1] == 0)
                {
                    continue;
                }

                string sql = string.Format(
                    "SELECT id FROM scd WHERE ymd={0} AND riy={1} AND ksvcd=0 ORDER BY ymd,sthm",
                    date_array[i, 1],
                    dat.m_riyou);
                var reader = db.GetSqlReader(sql);
                list.Clear();
                while (reader.Read())
                {
                    list.Add(reader.GetInt32("id"));
                }
                reader.Close();

                // All ids are read and the reader closed before any copy runs, so CopyToM never
                // executes while the query is still open.
                foreach (int id in list)
                {
                    RiyouEventEx rei = new RiyouEventEx(id);
                    // Each entry goes to the target-month date in the same cell, with m_with_hlp
                    // passed through.
                    rei.CopyToM(date_array[i, 0], dat.m_with_hlp);
                }
            }

            db.Close();
        }

        /// <summary>
        /// 終了時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception thrown in DoWork arrives here as e.Error and is shown first; the form
            // closes in every case.
            if (e.Error != null)
            {
                MessageBox.Show(this, e.Error.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Close();
        }
    }

    /// <summary>
    /// Carries the constructor arguments to DoWork through RunWorkerAsync.
    /// </summary>
    public class PrevMonthCpyDat
    {
        public int m_year;
        public int m_month;
        public int m_riyou;
        public bool m_with_hlp;

        public PrevMonthCpyDat(int y, int m, int r, bool h)
        {
            m_year = y;
            m_month = m;
            m_riyou = r;
            m_with_hlp = h;
        }
    }
}
