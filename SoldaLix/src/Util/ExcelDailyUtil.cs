/*
 * For each requested day of a month, this code copies the first sheet of an Excel template into a
 * new sheet, fills in a date header and one block of rows per scheduled entry, and saves the
 * workbook to the desktop. DataToExcel builds the output path and passes everything to DoProcess.
 * DoProcess loads, filters and orders the day entries and drives Excel through COM. For each sheet
 * it calls the list-based DailyFill, which writes data rows from sheet row 19 and reports how many
 * rows and entries it used. It then calls the defLine overload, which draws the headers in rows
 * 17–18, the column borders and blank numbered rows. Columns run left to right from column B, in
 * the order of the CoreItem array; each item takes Space columns and is recognised by its Name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using SynoTec.Model.User;
using SynoTec.Util;
using Microsoft.Office.Interop.Excel;
using SoldaLix.ViewModel;
using System.Drawing;

namespace SoldaLix.Util
{
    /// <summary>
    /// Holds no state: every Excel object is created, used and released within a single DoProcess
    /// call.
    /// </summary>
    internal static class ExcelDailyUtil
    {
        // Input.
        private const string INPUT_NAME = "朝の点検表.xls";
        /// <summary>
        /// 朝の点検表をExcelに出力する.
        /// </summary>
        /// <param name="year">年</param>
        /// <param name="month">月</param>
        /// <param name="defLine">最低記述行数</param>
        /// <param name="sw">true:サービスの種類別に表示, false:サービスの種類別に表示しない.</param>
        /// <param name="mu">true:利用者で絞る.</param>
        /// <param name="ymds">対象日群.</param>
        /// <param name="excluderiyous">対象外日群.</param>
        /// <param name="preriyous">必ず先頭に記載する利用者ID群.</param>
        public static void DataToExcel(
            int year, int month, int defLine, bool sw, bool mu, int[] ymds, int[] excluderiyous, int[] preriyous, CoreItem[] coreItems)
        {
            // The current date is read once for the file name; the sheet header reads the clock
            // again later.
            DateTime now = DateTime.Now;

            // The file is named after the report month and today's month and day, so a second run
            // on the same day for the same month produces the same name.
            string output = ExtensionUtil.GetXlsName(Path.Combine(
                (string)Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory),
                string.Format("{0}月の朝の点検表　{1}月{2}日", 
                month, now.Month, now.Day)));

            // The template path is resolved against the process's current directory, not against
            // the executable's folder.
            DoProcess(Path.GetFullPath(@"template\朝の点検表.xls"), output, year, month, defLine, sw, mu, ymds, excluderiyous, preriyous, coreItems);
        }

        /// <summary>
        /// Takes the same inputs as DataToExcel plus explicit template and output paths. The
        /// variables below are declared outside the try block so that the finally block can release
        /// whatever is still held when an exception is thrown.
        /// </summary>
        private static void DoProcess(string input, string output, int year, int month, int defLine, bool sw, bool mu, int[] ymds, int[] excluderiyous, int[] preriyous, CoreItem[] coreItems)
        {
            // Each COM reference is set to null once it is released, so the finally block only
            // cleans up objects that the normal path has not already released.
            Application oExcel = null;
            _Workbook oBook = null;
            _Worksheet oSheetSrc = null;
            _Worksheet oSheetDst = null;

            try
            {
                // Entries are merged by service type only when grouping by type is requested and
                // filtering by user is not; the same flag is passed to the data query.
                bool mergeFlag = (sw && mu == false);

                List<DailyItem> allDailyList =
                    SynoTec.Util.SkdUtil.GetRiyouDailyList(year, month, mergeFlag);

                // Removes the entries of every excluded user ID. If nothing remains, the method
                // returns before Excel is started, so no file is written.
                allDailyList = allDailyList.Where(n => excluderiyous.Contains(n.user.id) == false).ToList();
                if (allDailyList.Count == 0)
                {
                    return;
                }

                List<DailyItem> preDailyList = new List<DailyItem>();


                // Moves the entries of the leading users out of the general list, in the order of
                // preriyous. A repeated ID finds nothing the second time because its entries have
                // already been removed. Entries for one user therefore stay adjacent, which the
                // merge step below depends on.
                foreach (int riyouid in preriyous)
                {
                    // Iterates over a snapshot array because entries are removed from the list
                    // inside the loop.
                    foreach (var n in allDailyList.ToArray())
                    {
                        if (riyouid == n.user.id)
                        {
                            preDailyList.Add(n);
                            allDailyList.Remove(n);
                        }
                    }
                }

                // Starts a hidden Excel instance through its COM class ID.
                oExcel = (Application)System.Activator.CreateInstance(System.Type.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
                oExcel.Visible = false;
                // Opens the template workbook; every optional argument is left at its default.
                oBook = oExcel.Workbooks.Open(input, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                // シート名の確認.
                var names = new Dictionary<string, int>();
                // Collects the names of the template's existing sheets. GetExcelSheetName receives
                // this set together with the weekday name.
                foreach (var ws in oBook.Sheets)
                {
                    names[((_Worksheet)ws).Name] = 1;
                }

                // シートのコピー.
                oSheetSrc = (Microsoft.Office.Interop.Excel._Worksheet)oBook.Sheets[1];

                // The table starts at Saturday because day is 1-based. With cdow1 from DayOfWeek
                // (Sunday = 0), day 1 of a month that starts on a Sunday gives (0 + 1) % 7 = 1,
                // which is 日曜日. A month that starts on a Saturday gives (6 + 1) % 7 = 0, which is
                // 土曜日.
                var week_jp = new string[] { "土曜日", "日曜日", "月曜日", "火曜日", "水曜日", "木曜日", "金曜日" };
                var cdt1 = new DateTime(year, month, 1);
                var cdow1 = (int)cdt1.DayOfWeek;

                // Each copy is inserted directly after the template, at position 2. Walking the
                // days in reverse therefore leaves the sheets in ascending order: for days 1, 2,
                // 3, day 3 is inserted first and is pushed back by days 2 and 1.
                foreach (int ymd in ymds.Reverse())
                {
                    // Only the last two digits of ymd are used, so each target day is taken to
                    // fall in year and month.
                    int day = ymd % 100;

                    oSheetSrc.Copy(Type.Missing, oSheetSrc);
                    // The copy just inserted after sheet 1 is always at index 2.
                    oSheetDst = (Microsoft.Office.Interop.Excel._Worksheet)oBook.Sheets[2];

                    oSheetDst.Name = ExtensionUtil.GetExcelSheetName(names, week_jp[(cdow1 + day) % 7]);

                    // The header row A2:AG2 is read as a 1-based array and written back in one
                    // call. Month goes to A2, day to D2, weekday to G2 and the output date to Z2.
                    Range oRange = oSheetDst.Range["A2", "AG2"];
                    object[,] values = oRange.Value;
                    values[1, 1] = month;
                    values[1, 4] = day;
                    values[1, 7] = week_jp[(cdow1 + day) % 7];
                    values[1, 26] = DateTime.Now.ToString("M月d日");
                    oRange.Value = values;
                    // Each Range obtained through COM is released right after use so that Excel
                    // can shut down cleanly at Quit.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(oRange); oRange = null;

                    // 通常.
                    var nomal_items = preDailyList.Where(n => n.ymd == ymd);
                    // 複数予定有り.
                    var multi_items = allDailyList.Where(n => n.ymd == ymd && n.items.Count > 1);
                    // 通常 + 複数(重複なし)
                    // ただし,サービスの種類で並べ替えが必要.
                    var nomal_items_others = allDailyList.Where(n => n.ymd == ymd);
                    // When filtering by user, users who have more than one entry that day are
                    // listed separately and are removed from the remaining list, so that no user
                    // appears twice. The multi-entry users come first, sorted by the start time of
                    // their first item.
                    if (mu)
                    {
                        nomal_items_others = nomal_items_others.Where(n => !multi_items.Select(m => m.user.id).ToArray().Contains(n.user.id));

                        // 複数を先頭に表示.
                        multi_items = multi_items.OrderBy(n => n.items[0].sthm);
                        // The remaining users are sorted by start time only when grouping by type.
                        // Otherwise they keep the order returned by the query.
                        if (sw)
                        {
                            nomal_items_others = nomal_items_others.OrderBy(n => n.items[0].sthm);
                        }
                    }

                    // サービス内容種別.
                    if (mergeFlag)
                    {
                        List<DailyItem> emsg = new List<DailyItem>();
                        DailyItem t = null;
                        int riyouid = -1;

                        // Folds adjacent entries of the same leading user into the first one by
                        // appending their items. This extends that entry's item list in place, so
                        // the merged entry has one row per item.
                        foreach (DailyItem items in nomal_items)
                        {
                            if (items.user.id != riyouid)
                            {
                                if (t != null)
                                {
                                    emsg.Add(t);
                                }
                                riyouid = items.user.id;
                                t = items;
                            }
                            else
                            {
                                t.items.AddRange(items.items);
                            }
                        }
                        // Adds the last group, which the loop only adds when a different user
                        // follows.
                        if (t != null)
                        {
                            emsg.Add(t);
                        }

                        nomal_items = emsg;
                    }

                    int[] res;
                    // Leading users always come first. With mu, users with several entries follow,
                    // and then everyone else.
                    if (mu)
                    {
                        res = DailyFill(oSheetDst, nomal_items.Concat(multi_items).Concat(nomal_items_others).ToArray(), coreItems);
                    }
                    else
                    {
                        res = DailyFill(oSheetDst, nomal_items.Concat(nomal_items_others).ToArray(), coreItems);
                    }
                    // res[0] is the number of data rows used and res[1] is the number of entries
                    // written. The layout pass uses them to place blank rows and to continue the
                    // numbering.
                    DailyFill(oSheetDst, defLine, res[0], res[1], coreItems);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(oSheetDst);
                    oSheetDst = null;
                }

                System.Runtime.InteropServices.Marshal.ReleaseComObject(oSheetSrc);
                oSheetSrc = null;

                // Alerts are turned off so that SaveAs does not stop to ask before replacing an
                // existing file of the same name.
                oBook.Application.DisplayAlerts = false;
                oBook.SaveAs(output, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                oBook.Close(false, Type.Missing, Type.Missing);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(oBook); oBook = null;
                oExcel.Quit();
                System.Runtime.InteropServices.Marshal.ReleaseComObject(oExcel); oExcel = null;
            }
            finally
            {
                // On the normal path every reference is already null and none of these branches
                // runs. After an exception, the workbook is closed without saving and Excel is
                // quit.
                if (oSheetDst != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(oSheetDst);
                    oSheetDst = null;
                }
                if (oSheetSrc != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(oSheetSrc);
                    oSheetSrc = null;
                }
                if (oBook != null)
                {
                    oBook.Close(false, Type.Missing, Type.Missing);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(oBook);
                    oBook = null;
                }
                if (oExcel != null)
                {
                    oExcel.Quit();
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(oExcel);
                    oExcel = null;
                }
            }
        }

        /// <summary>
        /// Writes one block per entry starting at sheet row 19, with one row per item in that
        /// entry. Returns { total item rows, number of entries }. It merges cells directly on the
        /// sheet while the text goes into an array that is written back in one call at the end.
        /// </summary>
        private static int[] DailyFill(_Worksheet oSheet, DailyItem[] dailyItems, CoreItem[] coreItems)
        {
            // The total item count equals the number of sheet rows needed. An empty list returns {
            // 0, 0 } and the sheet is left untouched.
            int sum = dailyItems.Select(n => n.items.Count).Sum();
            if (sum == 0)
            {
                return new int[] { sum, 0 };
            }

            int[] res = new int[2];
            // Covers rows 19 to sum + 18 and columns A to AM (1–39). Array row r maps to sheet row
            // r + 18.
            Range oRange = (Range)oSheet.Range[oSheet.Cells[19, 1], oSheet.Cells[sum + 18, 39]];
            object[,] values = oRange.Value;

            // row is the array offset of the current entry's first row; it advances by that
            // entry's item count.
            int row = 0;
            for (int didx = 0; didx < dailyItems.Length; didx++)
            {
                // Column A holds the entry's 1-based sequence number, on its first row only.
                values[row + 1, 1] = didx + 1;
                res[1] = didx + 1;
                // Column of the user name. It is used below to merge the name vertically across
                // the entry's rows. It stays at 1 if no 利用者名 item is configured.
                int fst_idx = 1;

                for (int iidx = 0; iidx < dailyItems[didx].items.Count; iidx++)
                {
                    int cidx = 2;
                    // rpos is the array row of this item. For example, the second item (iidx 1) of
                    // an entry starting at offset 3 is array row 5, which is sheet row 23.
                    int rpos = iidx + row + 1;

                    foreach (var n in coreItems)
                    {
                        // The user name is written on the entry's first row only, but every row
                        // gets the same horizontal merge and font size so that the grid stays
                        // uniform.
                        if (n.Name == "利用者名")
                        {
                            if (iidx == 0)
                            {
                                values[rpos, cidx] = dailyItems[didx].user.name1 + dailyItems[didx].user.name2;
                                fst_idx = cidx;
                            }
                            Range oRnx = (Range)oSheet.Range[oSheet.Cells[rpos + 18, cidx], oSheet.Cells[rpos + 18, cidx + n.Space - 1]];
                            oRnx.Merge();
                            oRnx.Font.Size = 12;
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(oRnx);
                        }
                        else if (n.Name == "ヘルパー名")
                        {
                            int didx1 = 0;
                            // Takes the first helper of the item and stops. If the item has no
                            // helpers, a placeholder is written instead.
                            foreach (KeyValuePair<UserBase, int> helper in dailyItems[didx].items[iidx].users)
                            {
                                if (didx1++ == 0)
                                {
                                    values[rpos, cidx] = helper.Key.name1 + helper.Key.name2;
                                    break;
                                }
                            }
                            if (dailyItems[didx].items[iidx].users.Count == 0)
                            {
                                values[rpos, cidx] = "(　　　)";
                            }
                            Range oRnx = (Range)oSheet.Range[oSheet.Cells[rpos + 18, cidx], oSheet.Cells[rpos + 18, cidx + n.Space - 1]];
                            oRnx.Merge();
                            oRnx.Font.Size = 12;
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(oRnx);
                        }
                        else if (n.Name == "2人目同行者")
                        {
                            int didx1 = 0;
                            // Takes the second helper if there is one. Otherwise the cell keeps
                            // whatever the template holds.
                            foreach (KeyValuePair<UserBase, int> helper in dailyItems[didx].items[iidx].users)
                            {
                                if (didx1++ == 1)
                                {
                                    values[rpos, cidx] = helper.Key.name1 + helper.Key.name2;
                                    break;
                                }
                            }
                            Range oRnx = (Range)oSheet.Range[oSheet.Cells[rpos + 18, cidx], oSheet.Cells[rpos + 18, cidx + n.Space - 1]];
                            oRnx.Merge();
                            oRnx.Font.Size = 12;
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(oRnx);
                        }
                        else if (n.Name == "サービス内容")
                        {
                            // A null memo becomes an empty string, and trailing whitespace is
                            // trimmed.
                            string memo = dailyItems[didx].items[iidx].memo1 ?? "";
                            values[rpos, cidx] = memo.TrimEnd();

                            Range oRnx = (Range)oSheet.Range[oSheet.Cells[rpos + 18, cidx], oSheet.Cells[rpos + 18, cidx + n.Space - 1]];
                            oRnx.Merge();
                            oRnx.Font.Size = 12;
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(oRnx);
                        }
                        else if (n.Name == "開始報告時刻")
                        {
                        }
                        else if (n.Name == "派遣予定時間")
                        {
                            // Times are stored as hour * 100 + minute. For example, 930 becomes
                            // "9:30" and 1745 becomes "17:45". The start goes in the first two
                            // columns of this item and the end in its fourth and fifth. The third
                            // column receives "～" in the layout pass.
                            values[rpos, cidx] = string.Format("{0}:{1}", dailyItems[didx].items[iidx].sthm / 100, dailyItems[didx].items[iidx].sthm % 100);
                            values[rpos, cidx + 3] = string.Format("{0}:{1}", dailyItems[didx].items[iidx].edhm / 100, dailyItems[didx].items[iidx].edhm % 100);

                            // These merges use fixed offsets 0–1 and 3–4 rather than Space, so
                            // this item needs at least five columns.
                            Range oRnx = (Range)oSheet.Range[oSheet.Cells[rpos + 18, cidx], oSheet.Cells[rpos + 18, cidx + 1]];
                            oRnx.Merge();
                            oRnx.Font.Size = 11; oRnx.NumberFormat = "[h]:mm";
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(oRnx);

                            Range oRny = (Range)oSheet.Range[oSheet.Cells[rpos + 18, cidx + 3], oSheet.Cells[rpos + 18, cidx + 4]];
                            oRny.Merge();
                            oRny.Font.Size = 11; oRny.NumberFormat = "[h]:mm";
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(oRny);
                        }
                        else if (n.Name == "終了実績時間")
                        {
                        }
                        else if (n.Name == "終了報告時刻")
                        {
                        }
                        // Every core item advances the column by its Space, including those whose
                        // data is left blank and those with unrecognised names.
                        cidx += n.Space;
                    }

                    // A hairline under each item row separates the rows inside an entry.
                    Range oRex = (Range)oSheet.Range[oSheet.Cells[rpos + 18, 2], oSheet.Cells[rpos + 18, 39]];
                    Borders bored = oRex.Borders;
                    bored[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlHairline;
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(bored);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(oRex);
                }
                {
                    // Draws an outline around the whole entry, with a thin bottom edge that
                    // separates it from the next entry.
                    Range oRnx = (Range)oSheet.Range[oSheet.Cells[row + 19, 1], oSheet.Cells[row + dailyItems[didx].items.Count + 18, 39]];
                    Borders bored = oRnx.Borders;
                    bored[XlBordersIndex.xlEdgeLeft].LineStyle = XlLineStyle.xlContinuous;
                    bored[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
                    bored[XlBordersIndex.xlEdgeRight].LineStyle = XlLineStyle.xlContinuous;
                    bored[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
                    bored[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThin;
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(bored);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(oRnx);

                    // For an entry with several rows, the number column and the user-name column
                    // are merged vertically so that each value shows once.
                    if (dailyItems[didx].items.Count > 1)
                    {
                        Range oRny = (Range)oSheet.Range[oSheet.Cells[row + 19, 1], oSheet.Cells[row + dailyItems[didx].items.Count + 18, 1]];
                        oRny.Merge();
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(oRny);
                        Range oRnz = (Range)oSheet.Range[oSheet.Cells[row + 19, fst_idx], oSheet.Cells[row + dailyItems[didx].items.Count + 18, fst_idx]];
                        oRnz.Merge();
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(oRnz);
                    }
                }
                row += dailyItems[didx].items.Count;
            }
            // Written back after the loop, so all text lands in a single COM call.
            oRange.Value = values;
            System.Runtime.InteropServices.Marshal.ReleaseComObject(oRange); oRange = null;
            res[0] = sum;
            return res;
        }

        /// <summary>
        /// Draws the table header in rows 17–18, the vertical column lines and, when the data is
        /// shorter than the minimum, blank numbered rows. sum is the number of data rows, tit is
        /// the last number used, and defLine is a sheet row number.
        /// </summary>
        private static void DailyFill(_Worksheet oSheet, int defLine, int sum, int tit, CoreItem[] coreItems)
        {
            // The number column's header spans both header rows and is written vertically.
            Range oTxt = (Range)oSheet.Range[oSheet.Cells[17, 1], oSheet.Cells[18, 1]];
            oTxt.Merge();
            oTxt.Orientation = XlOrientation.xlVertical;
            oTxt.Value = "件数";
            System.Runtime.InteropServices.Marshal.ReleaseComObject(oTxt);

            // Converts the last sheet row into a count of rows below the header. For example,
            // defLine 40 becomes 22, which covers rows 19–40.
            defLine -= 18;
            // The column lines and the "～" separators cover whichever is longer, the data rows or
            // the minimum rows.
            int max = sum > defLine ? sum : defLine;
            Range oLong = (Range)oSheet.Range[oSheet.Cells[19, 1], oSheet.Cells[18 + max, 1]];
            oLong.Font.Size = 12;
            System.Runtime.InteropServices.Marshal.ReleaseComObject(oLong);

            // Header labels follow the same column walk as the data rows, so headers and data line
            // up for the same coreItems.
            int cidx = 2;
            foreach (var n in coreItems)
            {
                if (n.Name == "利用者名")
                {
                    Range oRnx = (Range)oSheet.Range[oSheet.Cells[17, cidx], oSheet.Cells[18, cidx + n.Space - 1]];
                    oRnx.Merge();
                    oRnx.Value = "利用者名";
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(oRnx);

                }
                else if (n.Name == "ヘルパー名")
                {
                    Range oRnx = (Range)oSheet.Range[oSheet.Cells[17, cidx], oSheet.Cells[18, cidx + n.Space - 1]];
                    oRnx.Merge();
                    oRnx.Value = "ヘルパー名";
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(oRnx);
                }
                else if (n.Name == "2人目同行者")
                {
                    Range oRnx = (Range)oSheet.Range[oSheet.Cells[17, cidx], oSheet.Cells[18, cidx + n.Space - 1]];
                    oRnx.Merge();
                    oRnx.Value = "2人目・同行者";
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(oRnx);
                }
                else if (n.Name == "サービス内容")
                {
                    Range oRnx = (Range)oSheet.Range[oSheet.Cells[17, cidx], oSheet.Cells[18, cidx + n.Space - 1]];
                    oRnx.Merge();
                    oRnx.Value = "サービス内容";
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(oRnx);
                }
                else if (n.Name == "開始報告時刻")
                {
                    Range oRnx = (Range)oSheet.Range[oSheet.Cells[17, cidx], oSheet.Cells[18, cidx + n.Space - 1]];
                    oRnx.Merge();
                    oRnx.Value = "開始報\r\n告時刻";
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(oRnx);
                }
                else if (n.Name == "派遣予定時間")
                {
                    {
                        Range oRnx = (Range)oSheet.Range[oSheet.Cells[17, cidx], oSheet.Cells[18, cidx + n.Space - 1]];
                        oRnx.Merge();
                        oRnx.Value = "派遣予定時間";
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(oRnx);
                    }
                    {
                        // Fills the separator column between the start and end times with "～" on
                        // every row up to max, including blank rows.
                        Range oRex = (Range)oSheet.Range[oSheet.Cells[19, cidx + 2], oSheet.Cells[18 + max, cidx + 2]];
                        oRex.HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlBoth;
                        oRex.Font.Size = 11;
                        oRex.Value = "～";
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(oRex);
                    }
                }
                else if (n.Name == "終了実績時間")
                {
                    Range oRnx = (Range)oSheet.Range[oSheet.Cells[17, cidx], oSheet.Cells[18, cidx + n.Space - 1]];
                    oRnx.Merge();
                    oRnx.Value = "終了実績時間";
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(oRnx);
                }
                else if (n.Name == "終了報告時刻")
                {
                    Range oRnx = (Range)oSheet.Range[oSheet.Cells[17, cidx], oSheet.Cells[18, cidx + n.Space - 1]];
                    oRnx.Merge();
                    oRnx.Font.Size = 9;
                    oRnx.Value = "終了報\r\n告時刻";
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(oRnx);
                }
                cidx += n.Space;
            }

            {
                // Outlines the two header rows on the left, top and right. The bottom edge comes
                // from the data rows' outlines.
                Range oRnx = (Range)oSheet.Range[oSheet.Cells[17, 1], oSheet.Cells[18, 39]];
                Borders bored = oRnx.Borders;
                bored[XlBordersIndex.xlEdgeLeft].LineStyle = XlLineStyle.xlContinuous;
                bored[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
                bored[XlBordersIndex.xlEdgeRight].LineStyle = XlLineStyle.xlContinuous;
                System.Runtime.InteropServices.Marshal.ReleaseComObject(bored); bored = null;
                System.Runtime.InteropServices.Marshal.ReleaseComObject(oRnx);
            }

            cidx = 2;
            int d_non_memo = 0;
            foreach (var n in coreItems)
            {
                // Only every other column group gets left and right borders. Each bordered group's
                // edges also separate it from its neighbours, so every group ends up divided.
                if (d_non_memo++ % 2 == 0)
                {
                    Range oRnx = (Range)oSheet.Range[oSheet.Cells[17, cidx], oSheet.Cells[18 + max, cidx + n.Space - 1]];
                    Borders bored = oRnx.Borders;
                    bored[XlBordersIndex.xlEdgeLeft].LineStyle = XlLineStyle.xlContinuous;
                    bored[XlBordersIndex.xlEdgeRight].LineStyle = XlLineStyle.xlContinuous;
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(bored);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(oRnx);
                }
                cidx += n.Space;
            }

            // No padding is needed once the data fills the minimum number of rows.
            if (sum >= defLine)
            {
                return;
            }

            // Column A of the blank rows, from the row after the data down to row 18 + defLine.
            Range oHen = (Range)oSheet.Range[oSheet.Cells[19 + sum, 1], oSheet.Cells[18 + defLine, 1]];
            object[,] values = oHen.Value;

            // Each blank row gets the same merges and formats as a data row so that it can be
            // filled in by hand.
            for (int i = 0; i < defLine - sum; i++)
            {
                cidx = 2;
                foreach (var n in coreItems)
                {
                    if (n.Name == "利用者名" || n.Name == "ヘルパー名" || n.Name == "2人目同行者" || n.Name == "サービス内容")
                    {
                        Range oRnx = (Range)oSheet.Range[oSheet.Cells[19 + i + sum, cidx], oSheet.Cells[19 + i + sum, cidx + n.Space - 1]];
                        oRnx.Merge();
                        oRnx.Font.Size = 12;
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(oRnx);
                    }
                    else if (n.Name == "開始報告時刻")
                    {
                    }
                    else if (n.Name == "派遣予定時間")
                    {
                        {
                            Range oRnx = (Range)oSheet.Range[oSheet.Cells[19 + i + sum, cidx], oSheet.Cells[19 + i + sum, cidx + 1]];
                            oRnx.Merge();
                            oRnx.Font.Size = 11; oRnx.NumberFormat = "[h]:mm";
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(oRnx);
                        }
                        {
                            Range oRnx = (Range)oSheet.Range[oSheet.Cells[19 + i + sum, cidx + 3], oSheet.Cells[19 + i + sum, cidx + 4]];
                            oRnx.Merge();
                            oRnx.Font.Size = 11; oRnx.NumberFormat = "[h]:mm";
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(oRnx);
                        }
                    }
                    else if (n.Name == "終了実績時間")
                    {
                    }
                    else if (n.Name == "終了報告時刻")
                    {
                    }
                    cidx += n.Space;
                }
                // Blank rows continue the numbering after the last entry. For example, with tit 5,
                // sum 8 and defLine 12, the four blank rows (27–30) are numbered 6 to 9.
                if (values != null)
                {
                    values[i + 1, 1] = i + tit + 1;
                }
            }
            // With exactly one blank row the range is a single cell, which has no 2-D array of
            // values. When that cell is empty, the number is written directly.
            if (values != null)
            {
                oHen.Value = values;
            }
            else
            {
                oHen.Value = tit + 1;
            }
            System.Runtime.InteropServices.Marshal.ReleaseComObject(oHen); oHen = null;

            // Outlines the blank area on the left, right and bottom.
            Range oSum = (Range)oSheet.Range[oSheet.Cells[19 + sum, 1], oSheet.Cells[18 + defLine, 39]];
            {
                Borders bored = oSum.Borders;
                bored[XlBordersIndex.xlEdgeLeft].LineStyle = XlLineStyle.xlContinuous;
                bored[XlBordersIndex.xlEdgeRight].LineStyle = XlLineStyle.xlContinuous;
                bored[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
                // Inner horizontal lines are added only when the blank area has at least two rows.
                if (defLine - sum > 1)
                {
                    bored[XlBordersIndex.xlInsideHorizontal].LineStyle = XlLineStyle.xlContinuous;
                }
                System.Runtime.InteropServices.Marshal.ReleaseComObject(bored); bored = null;
            }
            System.Runtime.InteropServices.Marshal.ReleaseComObject(oSum);
        }
    }
}
