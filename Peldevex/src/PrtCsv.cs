/*
 * Writes one month of schedule data to a CSV file the user picks, encoded as Shift_JIS. Types 0
 * and 1 pass m_list to SkdUtil for monthly schedule maps and write one row per entry that has a
 * helper. Types 2 and 3 take daily lists and keep only the days whose ymd appears in m_list.
 * SaveCsv builds the whole text in a StringBuilder before opening the file, and it closes the form
 * once the save dialog has been handled.
 */
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Collections.Generic;
using SynoTec;
using SynoTec.View;
using SynoTec.Util;
using SynoTec.Model.User;
using SynoTec.Model.Care;

namespace Peldevex
{
    /// <summary>
    /// CSV出力ダイアログ
    /// </summary>
    public partial class PrtCsv : Form
    {
        /// <summary>
        /// 0 and 1 are the monthly riyou and helper layouts, and 2 and 3 the daily riyou and helper
        /// lists, as the file names and headers below show.
        /// </summary>
        private int m_type;
        /// <summary>
        /// For types 2 and 3 this holds ymd values matched by Exists; for 0 and 1 it is handed to
        /// SkdUtil.
        /// </summary>
        private int[] m_list;
        private int m_year;
        private int m_month;

        //*********************************************************************
        // メソッド(Designer向け)
        //*********************************************************************

        private PrtCsv(int type, int[] list)
        {
            // Only this constructor runs InitializeComponent and InitPeldevexForm.
            InitializeComponent();
            PeldevexForm.InitPeldevexForm(this);
        }

        //*********************************************************************
        // メソッド(Public)
        //*********************************************************************

        public PrtCsv(int type, int[] list, int year, int month)
        {
            m_type = type;
            m_list = list;
            m_year = year;
            m_month = month;
        }

        public void SaveCsv()
        {
            SaveFileDialog save = new SaveFileDialog();
            save.Filter = "CSV ファイル (*.csv)|*.csv|すべてのファイル (*.*)|*.*";
            save.OverwritePrompt = true;

            List<DailyItem> dailyList = null;
            List<Dictionary<string, string>> monthlyList = null;
            // A null monthly list, or an empty m_list for the daily types, ends the method before
            // the save dialog appears and without closing the form.
            switch (m_type)
            {
                case 0:
                    monthlyList = SkdUtil.GetRiyouSchedule(m_year, m_month, m_list);
                    if (monthlyList == null)
                    {
                        return;
                    }
                    save.FileName = "利用者";
                    break;
                case 1:
                    monthlyList = SkdUtil.GetHelperSchedule(m_year, m_month, m_list);
                    if (monthlyList == null)
                    {
                        return;
                    }
                    save.FileName = "ヘルパー";
                    break;
                case 2:
                    if (m_list.Length == 0)
                    {
                        return;
                    }
                    dailyList = SkdUtil.GetRiyouDailyList(m_year, m_month, false);
                    save.FileName = "利用者リスト";
                    break;
                case 3:
                    if (m_list.Length == 0)
                    {
                        return;
                    }
                    dailyList = SkdUtil.GetHelperDailyList(m_year, m_month, false);
                    save.FileName = "ヘルパーリスト";
                    break;
            }
            
            // 保存先が選択されたら出力する
            if (save.ShowDialog() == DialogResult.OK)
            {
                HlpViewType type = SkdBuilder.PrintSettings.HelperViewType;
                StringBuilder sb = new StringBuilder();
                // A null dailyList marks the monthly layouts, because only types 2 and 3 set it.
                if (dailyList == null)
                {
                    bool isFirst = false;
                    foreach (Dictionary<string, string> map in monthlyList)
                    {
                        // The first map with a memo key ends the loop, so no later map is written.
                        if (map.ContainsKey("memo"))
                        {
                            break;
                        }
                        // Maps whose hlp value is null produce no row.
                        if (map["hlp"] != null)
                        {
                            Riyou riyou = PeldevexCache.GetRiyouByID(int.Parse(map["riy"]));
                            Helper helper = PeldevexCache.GetHelperByID(int.Parse(map["hlp"]));
                            int ymd = int.Parse(map["ymd"]);
                            int sthm = int.Parse(map["sthm"]);
                            int edhm = int.Parse(map["edhm"]);
                            Service sv = PeldevexCache.GetService(
                                map["srv"]);

                            // isFirst becomes true once the header is written with the first row.
                            // If no map qualifies, the file is left empty.
                            if (!isFirst)
                            {
                                isFirst = true;
                                // ヘッダ
                                if (m_type == 0)
                                    sb.Append("利用者,年月日,開始,終了,サービス,ヘルパー\r\n");
                                else
                                    sb.Append("ヘルパー,年月日,開始,終了,サービス,利用者\r\n");
                            }

                            if (m_type == 0)
                            {
                                sb.Append(riyou.name1).Append(riyou.name2).Append(',');
                                sb.Append(ymd).Append(',');
                                // sthm and edhm are hhmm integers: 930 prints as 9:30 and 1405 as
                                // 14:05, with the minutes padded to two digits. ymd is written as
                                // the raw integer.
                                sb.Append(sthm / 100).AppendFormat(":{0:D2}", sthm % 100).Append(',');
                                sb.Append(edhm / 100).AppendFormat(":{0:D2}", edhm % 100).Append(',');
                                sb.Append(sv.txtL).Append(',');
                                // The helper name follows the view type from
                                // SkdBuilder.PrintSettings, while the riyou name is name1 and
                                // name2 joined with no separator.
                                sb.Append(helper.GetName(type));
                            }
                            else
                            {
                                sb.Append(helper.name1).Append(helper.name2).Append(',');
                                sb.Append(ymd).Append(',');
                                sb.Append(sthm / 100).AppendFormat(":{0:D2}", sthm % 100).Append(',');
                                sb.Append(edhm / 100).AppendFormat(":{0:D2}", edhm % 100).Append(',');
                                // When IsSpScd is true, only name1 is written, in the service
                                // column, and the last column is left empty, so the row still has
                                // six fields.
                                if (riyou.IsSpScd())
                                {
                                    sb.Append(riyou.name1).Append(',');
                                }
                                else
                                {
                                    sb.Append(sv.txtL).Append(',');
                                    sb.Append(riyou.name1).Append(riyou.name2);
                                }
                            }
                            sb.Append("\r\n");
                        }
                    }
                }
                else
                {
                    // The daily header is written even when no day matches, unlike the monthly
                    // layouts.
                    if (m_type == 2)
                        sb.Append("年月日,利用者,開始,終了,サービス,ヘルパー\r\n");
                    else
                        sb.Append("年月日,ヘルパー,開始,終了,サービス,利用者\r\n");

                    foreach (var dailyItem in dailyList)
                    {
                        // Only the days listed in m_list are written.
                        if (Exists(dailyItem.ymd))
                        {
                            // ymd is split by arithmetic. For year Y, month 3, day 5, ymd is
                            // Y*10000+305, so yy is Y, mm is (Y*100+3)-Y*100 = 3 and dd is 5,
                            // printed as Y/3/5 without zero padding.
                            int yy = dailyItem.ymd / 10000;
                            int mm = (dailyItem.ymd / 100) - (yy * 100);
                            int dd = (dailyItem.ymd % 100);
                            foreach (var day in dailyItem.items)
                            {
                                // Each time slot yields one row per counterpart user in day.users;
                                // the int values of that map are not written.
                                foreach (KeyValuePair<UserBase, int> map in day.users)
                                {
                                    sb.Append(yy).Append('/').Append(mm).Append('/').Append(dd).Append(',');
                                    sb.Append(dailyItem.user.name1).Append(dailyItem.user.name2);
                                    sb.Append(',').Append(day.sthm / 100);
                                    sb.Append(':').AppendFormat("{0:D2}", day.sthm % 100);
                                    sb.Append(',').Append(day.edhm / 100);
                                    sb.Append(':').AppendFormat("{0:D2}", day.edhm % 100);
                                    // The IsSpScd rule matches the monthly layout: name1 goes in
                                    // the service column and the last column stays empty.
                                    if (map.Key is Riyou && ((Riyou)map.Key).IsSpScd())
                                    {
                                        sb.Append(',').Append(map.Key.name1).Append(',');
                                    }
                                    else
                                    {
                                        sb.Append(',').Append(day.service.txtL);
                                        sb.Append(',').Append(map.Key.name1).Append(map.Key.name2);
                                    }
                                    sb.Append("\r\n");
                                }
                            }
                        }
                    }
                }

                try
                {
                    // save.OpenFile creates or truncates the chosen file. Any exception while
                    // opening or writing is shown in a message box, and the form still closes.
                    using (StreamWriter writer = new StreamWriter(
                        save.OpenFile(), Encoding.GetEncoding("Shift_JIS")))
                    {
                        writer.Write(sb.ToString());
                    }
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }

            // Reached whether the user saved or cancelled the dialog.
            this.Close();
        }

        /// <summary>
        /// A linear search of m_list, so each daily item costs one pass over the list.
        /// </summary>
        private bool Exists(int ymd)
        {
            foreach (int i in m_list)
            {
                if (i == ymd)
                    return true;
            }
            return false;
        }
    }
}
