/*
 * Builds a monthly assignment-notice workbook from an Excel template, adding one filled-in sheet
 * for each user who has helper schedule entries in the given month. DataToExcel picks an output
 * path on the desktop and hands off to DoProcess. DoProcess drives a hidden Excel instance: for
 * each user it copies the template's first sheet, fills the header cells, then calls HakenFill to
 * write the day-by-day table, its formatting and a notes block beneath it. ExcelNone and
 * GetTimeStr are helpers of HakenFill. Sheets, ranges and border collections kept in variables are
 * released with Marshal.ReleaseComObject as soon as each is finished with.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;

using Excel = Microsoft.Office.Interop.Excel;

using SynoTec;
using SynoTec.Util;
using SynoTec.Model.User;

namespace SoldaLix.Util {
    internal static class ExcelHakenUtil {
        /// <summary>
        /// Template file name, looked up in a "template" folder by DataToExcel.
        /// </summary>
        const string INPUT_NAME = "派遣確定通知.xls";
        public static void DataToExcel(int year, int month, int dashin, string[] lines, UserBase[] users) {
            var now = DateTime.Now;
            var report = ExtensionUtil.GetXlsName(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory),
                    string.Format("{0}月派遣確定通知　{1}月{2}日", month, now.Month, now.Day)));
            // Path.GetFullPath resolves this relative path against the process's current
            // directory, so the template folder must sit under that directory.
            DoProcess(Path.GetFullPath("template\\" + INPUT_NAME), report, year, month, dashin, lines, users);
        }

        private static void DoProcess(string input, string output, int year, int month, int dashin, string[] lines, UserBase[] users) {
            Excel.Application xlsApp = null;
            Excel.Workbook xlsBook = null;
            Excel.Worksheet xlsWSheet = null;
            Excel.Worksheet template = null;
            try {
                xlsApp = new Excel.Application();
                xlsApp.Visible = false;
                // The opened workbook is only ever saved under the output path with SaveAs, so the
                // template file itself is not written.
                xlsBook = xlsApp.Workbooks.Open(input);

                // Holds every sheet name already in the workbook, each mapped to 1. The dictionary
                // is passed to ExtensionUtil.GetExcelSheetName with each user's name when the
                // copies are named.
                var sn = new Dictionary<string, int>();
                foreach (Excel.Worksheet item in xlsBook.Sheets) {
                    sn[item.Name] = 1;
                }
                // Interop sheet indexes start at 1, so this is the first sheet, the source of all
                // copies; it stays in the saved workbook.
                template = (Excel.Worksheet)xlsBook.Sheets[1];

                // Each copy is inserted directly after the template, pushing earlier copies to the
                // right, so walking the users in reverse keeps their original order. For users A,
                // B, C the copies for C, then B, then A are made, giving template, A, B, C.
                foreach (var user in users.Reverse()) {
                    var items = SkdUtil.GetMonthlyList(SkdUtil.GetHelperSchedule(year, month, user.id), SkdUtil.ModeFlag.Helper);
                    // Users with no monthly items get no sheet.
                    if (items.Count == 0) continue;

                    //テンプレートコピー
                    template.Copy(Type.Missing, template);

                    // The copy just made sits right after the template, at index 2.
                    xlsWSheet = (Excel.Worksheet)xlsBook.Sheets[2];
                    xlsWSheet.Name = ExtensionUtil.GetExcelSheetName(sn, user.name1);
                    {
                        // B2:J6 is read as a 5x9 array with indexes from 1 and written back in one
                        // assignment: [1,1] is B2, [3,2] is C4, [5,2] is C6 and [1,9] is J2. C4
                        // and C6 get the month number put in front of their existing text, or in
                        // front of nothing if the cell is blank.
                        var ts = xlsWSheet.Range["B2", "J6"];
                        var v2 = (object[,])ts.Value;
                        v2[1, 1] = user.name1 + "　様";
                        var s = v2[3, 2] != null ? v2[3, 2].ToString() : "";
                        v2[3, 2] = month.ToString() + s;
                        s = v2[5, 2] != null ? v2[5, 2].ToString() : "";
                        v2[5, 2] = month.ToString() + s;
                        v2[1, 9] = System.DateTime.Now.ToString("M月d日");
                        ts.Value = v2;
                        Marshal.ReleaseComObject(ts);
                        ts = null;

                        // Only the first monthly item is written into the table.
                        HakenFill(xlsWSheet, items[0], lines);
                        Marshal.ReleaseComObject(xlsWSheet);
                        xlsWSheet = null;
                    }
                }

                Marshal.ReleaseComObject(template);
                template = null;

                // With alerts off, SaveAs replaces an existing file of the same name without
                // prompting.
                xlsBook.Application.DisplayAlerts = false;
                xlsBook.SaveAs(output,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                // Each reference is set to null after release, so on success the finally block
                // finds nothing left to clean up.
                xlsBook.Close(false, Type.Missing, Type.Missing);
                Marshal.ReleaseComObject(xlsBook);
                xlsBook = null;
                xlsApp.Quit();
                Marshal.ReleaseComObject(xlsApp);
                xlsApp = null;
            }
            finally {
                // References are still set here only when an exception skipped the normal path.
                // The workbook is then closed without saving and Excel is quit, so no hidden
                // instance keeps running.
                if (xlsWSheet != null) {
                    Marshal.ReleaseComObject(xlsWSheet);
                    xlsWSheet = null;
                }
                if (template != null) {
                    Marshal.ReleaseComObject(template);
                    template = null;
                }
                if (xlsBook != null) {
                    xlsBook.Close(false, Type.Missing, Type.Missing);
                    Marshal.ReleaseComObject(xlsBook);
                    xlsBook = null;
                }
                if (xlsApp != null) {
                    xlsApp.Quit();
                    Marshal.ReleaseComObject(xlsApp);
                    xlsApp = null;
                }
            }
        }

        /// <summary>
        /// Writes the table from sheet row 10, columns B to J: one line per day, plus extra lines
        /// when a day has more than one listed schedule. row tracks the zero-based offset of the
        /// next free line. It then decides exactly which lines get formatting and where the footer
        /// goes.
        /// </summary>
        private static void HakenFill(Excel._Worksheet oSheet, MonthlyItem monthlyItem, string[] lines) {
            //初期値ダミーを更新する
            int row = 0;
            {
                // One row is reserved for each day above 0 that has no schedules, and one per
                // schedule otherwise. Days with 0, 2 and 1 schedules give 4 rows, B10:J13. In the
                // array, column 1 is B and column 9 is J.
                var range = oSheet.Range[oSheet.Cells[10, 2], oSheet.Cells[monthlyItem.items.Where(n => n.day > 0).Sum(n => n.schedules.Count == 0 ? 1 : n.schedules.Count) + 9, 10]];
                var list = (object[,])range.Value;
                // Index 0 is Saturday, so (wd + day) % 7 gives the weekday. If the 1st falls on a
                // Wednesday (wd 3), day 1 gives index 4, 水.
                string[] YOUBI = { "土", "日", "月", "火", "水", "木", "金" };
                var dt = new DateTime(monthlyItem.year, monthlyItem.month, 1);
                var wd = (int)dt.DayOfWeek;
                foreach (var item in monthlyItem.items) {
                    if (item.day == 0) continue;

                    list[row + 1, 1] = item.day;
                    list[row + 1, 2] = YOUBI[(wd + item.day) % 7];
                    list[row + 1, 4] = "～";
                    // cnt counts this day's schedules that are folded into the summary text and
                    // take no line. i - cnt is therefore the line within the day where the next
                    // listed schedule goes.
                    int cnt = 0;
                    var ktimes = new List<int>();
                    for (int i = 0; i < item.schedules.Count; ++i) {
                        var userr = item.schedules[i].users.First();
                        // OT entries whose first user passes IsSpScd and is named "×" are not
                        // listed as ordinary rows.
                        if (item.schedules[i].service.code == "OT"
                            && ((Riyou)(object)userr.Key).IsSpScd()
                            && userr.Key.name1 == "×") {
                            if (item.schedules[i].sthm == 0 && item.schedules[i].edhm == 2400) {
                                //空きスケ
                                ExcelNone(oSheet, i - cnt + row + 10);
                                list[i - cnt + row + 1, 9] = "×";
                            }
                            else {
                                cnt++;
                                // Packs the pair as start*10000 + end, so 900 to 1200 becomes
                                // 9001200; the pair is unpacked below.
                                ktimes.Add(item.schedules[i].sthm * 10000 + item.schedules[i].edhm);
                            }
                        }
                        else {
                            // Times are hours*100 + minutes, and minutes are not zero-padded: 930
                            // gives "9:30", 900 gives "9:0".
                            list[i - cnt + row + 1, 3] = string.Format("{0}:{1}", item.schedules[i].sthm / 100, item.schedules[i].sthm % 100);
                            list[i - cnt + row + 1, 4] = "～";
                            list[i - cnt + row + 1, 5] = string.Format("{0}:{1}", item.schedules[i].edhm / 100, item.schedules[i].edhm % 100);

                            list[i - cnt + row + 1, 8] = item.schedules[i].memo1;
                            // For special OT entries the user's name1 goes into G and H is left as
                            // read. Otherwise G gets the cached service text and H the user's full
                            // name.
                            if (item.schedules[i].service.code == "OT" && ((Riyou)(object)userr.Key).IsSpScd()) {
                                list[i - cnt + row + 1, 6] = userr.Key.name1;
                            }
                            else {
                                list[i - cnt + row + 1, 6] = PeldevexCache.GetService(item.schedules[i].service.code).txtL;
                                list[i - cnt + row + 1, 7] = userr.Key.name1 + userr.Key.name2;
                            }
                        }
                    }
                    // Lists the gaps between the folded entries in the order they arrived. Blocks
                    // 900–1200 and 1300–1700 give "○～9、○12～13、○17～". A block ending where the next
                    // one starts adds nothing, and a last block ending at 2400 adds no open-ended
                    // tail.
                    if (cnt > 0) {
                        var ss = new StringBuilder();
                        for (int k = 0; k < ktimes.Count; ++k) {
                            int n, e, v=-1;
                            n = ktimes[k] / 10000;
                            e = ktimes[k] - n * 10000;
                            if (k + 1 < ktimes.Count) {
                                v = ktimes[k + 1] / 10000;
                            }
                            if (k == 0 && n != 0) {
                                ss.AppendFormat("○～{0}、", GetTimeStr(n));
                            }
                            if (e == v) {
                                continue;
                            }
                            if (v != -1) {
                                ss.AppendFormat("○{0}～{1}、", GetTimeStr(e), GetTimeStr(v));
                            }
                            else if (e != 2400) {
                                ss.AppendFormat("○{0}～、", GetTimeStr(e));
                            }
                        }
                        // Goes into J on the day's first line, with the trailing "、" removed. If
                        // nothing was produced, as with blocks 0–1200 and 1200–2400, it becomes
                        // "×".
                        list[row + 1, 9] = ss.Length > 0 ? ss.Remove(ss.Length - 1, 1).ToString() : "×";

                        // Advances by the lines actually used: schedules minus folded ones, but at
                        // least one, because the day and weekday are always written.
                        int added = item.schedules.Count - cnt;
                        if (added <= 0) {
                            row += 1;
                        }
                        else {
                            row += added;
                        }
                    }
                    else if (item.schedules.Count != 0) {
                        row += item.schedules.Count;
                    }
                    else {
                        row += 1;
                    }
                }
                // All values are written back in one call. Lines reserved above but not reached
                // because entries were folded are written back exactly as they were read.
                range.Value = list;
                Marshal.ReleaseComObject(range);
                range = null;

                //色変えや行高さなどはセルの値設定と別に必要です
                range = oSheet.Range[oSheet.Cells[10, 2], oSheet.Cells[row + 9, 10]];
                // Formatting covers only the lines used, B10 to J(row+9), with a full grid of
                // borders.
                range.RowHeight = 18;
                range.Font.Name = "ＭＳ ゴシック";
                var border = range.Borders;
                border[Excel.XlBordersIndex.xlEdgeLeft].LineStyle = Excel.XlLineStyle.xlContinuous;
                border[Excel.XlBordersIndex.xlEdgeTop].LineStyle = Excel.XlLineStyle.xlContinuous;
                border[Excel.XlBordersIndex.xlEdgeRight].LineStyle = Excel.XlLineStyle.xlContinuous;
                border[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlContinuous;
                border[Excel.XlBordersIndex.xlInsideHorizontal].LineStyle = Excel.XlLineStyle.xlContinuous;
                border[Excel.XlBordersIndex.xlInsideVertical].LineStyle = Excel.XlLineStyle.xlContinuous;


                Marshal.ReleaseComObject(border);
                Marshal.ReleaseComObject(range);
                range = null;
            }

            {
                // Centers B and C, the day and weekday.
                var range = oSheet.Range[oSheet.Cells[10, 2], oSheet.Cells[row + 9, 3]];

                range.HorizontalAlignment = Excel.Constants.xlCenter;

                Marshal.ReleaseComObject(range);
                range = null;
            }

            {
                // Removes the vertical lines between D and F, so start, "～" and end read as one
                // time column.
                var range = oSheet.Range[oSheet.Cells[10, 4], oSheet.Cells[row + 9, 6]];
                var border2 = range.Borders;
                border2[Excel.XlBordersIndex.xlInsideVertical].LineStyle = Excel.XlLineStyle.xlLineStyleNone;

                Marshal.ReleaseComObject(border2);
                Marshal.ReleaseComObject(range);
                range = null;
            }
            {
                var range = oSheet.Range[oSheet.Cells[10, 9], oSheet.Cells[row + 9, 10]];
                range.Font.Name = "ＭＳ 明朝";
                range.Font.Size = 9;

                Marshal.ReleaseComObject(range);
                range = null;
            }
            {
                // Row row+10 is a spacer under the table; cell A is used only to set its height.
                var range = oSheet.Cells[row + 10, 1];
                range.RowHeight = 14.25;
                Marshal.ReleaseComObject(range);

                range  = oSheet.Cells[row + 11, 2];
                range.Font.Size = 14;
                range.Value = "　　事務所からの連絡";

                Marshal.ReleaseComObject(range);

                range = oSheet.Cells[row+11, 9];
                range.HorizontalAlignment = Excel.Constants.xlRight;
                range.Value = "確認の連絡　　";
                Marshal.ReleaseComObject(range);

                range = oSheet.Cells[row+11, 10];
                range.RowHeight = 18;
                range.Value = "月　　　　日　　";
                range.HorizontalAlignment = Excel.Constants.xlRight;
                var border2 = range.Borders;
                border2[Excel.XlBordersIndex.xlEdgeLeft].LineStyle = Excel.XlLineStyle.xlContinuous;
                border2[Excel.XlBordersIndex.xlEdgeLeft].Weight = Excel.XlBorderWeight.xlMedium;
                border2[Excel.XlBordersIndex.xlEdgeTop].LineStyle = Excel.XlLineStyle.xlContinuous;
                border2[Excel.XlBordersIndex.xlEdgeTop].Weight = Excel.XlBorderWeight.xlMedium;
                border2[Excel.XlBordersIndex.xlEdgeRight].LineStyle = Excel.XlLineStyle.xlContinuous;
                border2[Excel.XlBordersIndex.xlEdgeRight].Weight = Excel.XlBorderWeight.xlMedium;
                border2[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlContinuous;
                border2[Excel.XlBordersIndex.xlEdgeBottom].Weight = Excel.XlBorderWeight.xlMedium;
                Marshal.ReleaseComObject(border2);
                Marshal.ReleaseComObject(range);
            }
            // With no lines the range below would be a single cell, whose Value is not a 2-D
            // array, so returning here also avoids that cast.
            if (lines.Length == 0) {
                return;
            }
            {
                // The range is one cell taller than lines. C(row+12) is left as it was, and the
                // text starts at row+13, so 2 lines fill C(row+13) and C(row+14).
                var range = oSheet.Range[oSheet.Cells[row + 12, 3], oSheet.Cells[row + lines.Length + 12, 3]];
                range.Font.Size = 12;

                var list = (object[,])range.Value;
                for (int i = 0; i < lines.Length; ++i) {
                    list[i + 2, 1] = lines[i];
                }
                range.Value = list;
                Marshal.ReleaseComObject(range);
            }
        }
        private static void ExcelNone(Excel._Worksheet oSheet, int n) {
            var range = oSheet.Range[oSheet.Cells[n, 4], oSheet.Cells[n, 9]];
            range.Interior.ColorIndex = 15;
            Marshal.ReleaseComObject(range);

            range = oSheet.Cells[n, 10];
            range.HorizontalAlignment = Excel.Constants.xlCenter;
            Marshal.ReleaseComObject(range);
        }

        /// <summary>
        /// Takes hours*100 + minutes and drops a zero minute part: 900 gives "9", 1230 gives
        /// "12:30", 905 gives "9:5".
        /// </summary>
        private static string GetTimeStr(int time) {
            int h = time / 100;
            int m = time % 100;
            if (m == 0) return h.ToString();
            return string.Format("{0}:{1}", h, m);
        }
    }
}
