/*
 * Builds a weekly schedule workbook from an Excel template, with one worksheet per week of the
 * requested month and one block of rows per service user. DataToExcel picks the template and a
 * desktop output path. DoProcess then loads the weekly data, drops excluded users, sorts the rest
 * by kana and moves the 'pre' users to a separate group. The first MonthlyFill overload writes a
 * group of user blocks and returns the rows it used on each sheet. DoProcess adds those counts to
 * a per-sheet start row, so pre users come first, then the others, and last the date header and
 * blank filler rows from the second overload.
 */
using SynoTec;
using SynoTec.Model.User;
using SynoTec.Util;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldaLix.Util
{
    internal static class ExcelWeeklyUtil
    {
        private const string INPUT_NAME = "週間カレンダー.xls";

        /// <summary>
        /// ExcelWeekly処理
        /// </summary>
        /// <param name="year">希望年</param>
        /// <param name="month">希望月</param>
        /// <param name="length">明細の文字数</param>
        /// <param name="defLine">行数</param>
        /// <param name="excluderiyous">除外する利用者IDの配列</param>
        /// <param name="preriyous">先名前行を作る利用者IDの配列</param>
        /// <param name="timespriyous">支給時間を記載する利用者IDの配列</param>
        /// <param name="enShort">名称を略すフラグ</param>
        public static void DataToExcel(int year, int month, int length, int defLine, int[] excluderiyous, int[] preriyous, int[] timespriyous, bool enShort)
        {
            // The current date is used only in the output file name, not for the schedule data.
            DateTime now = DateTime.Now;
            string input = INPUT_NAME;
            // The name is built from the requested month and today's month and day, then passed
            // through ExtensionUtil.GetXlsName before use.
            string output = ExtensionUtil.GetXlsName(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), string.Format("{0}月のカレンダー　{1}月{2}日", month, now.Month, now.Day)));
            //Excel出力処理
            DoProcess(System.IO.Path.GetFullPath(@"template\" + input), output, year, month, length, defLine, excluderiyous, preriyous, timespriyous, enShort);
        }

        /// <summary>
        /// Excel処理
        /// </summary>
        /// <param name="input">インプットパス</param>
        /// <param name="output">アウトプットパス</param>
        /// <param name="year">希望年</param>
        /// <param name="month">希望月</param>
        /// <param name="length">明細の文字数</param>
        /// <param name="defLine">行数</param>
        /// <param name="excluderiyous">除外する利用者IDの配列</param>
        /// <param name="preriyous">先名前行を作る利用者IDの配列</param>
        /// <param name="timespriyous">支給時間を記載する利用者IDの配列</param>
        /// <param name="enShort">名称を略すフラグ</param>
        private static void DoProcess(string input, string output, int year, int month, int length, int defLine, int[] excluderiyous, int[] preriyous, int[] timespriyous, bool enShort)
        {
            Application oXls = null;
            _Workbook oWBook = null;
            try
            {
                // Each ExcelWeeklyItem holds one user and an items array with one entry per week,
                // where index i is written to sheet i+1.
                List<ExcelWeeklyItem> weeklyItems = ScheduleUtil.GetWeeklyList(year, month, enShort);
                // excluderiyous must not be null, because Enumerable.Contains throws on a null
                // source.
                weeklyItems = weeklyItems.Where(n => !excluderiyous.Contains(n.user.id)).ToList();
                // With nothing to print, the method returns before Excel starts, so no file is
                // written and the finally block finds both references null.
                if (weeklyItems.Count == 0) { return; }
                // OrderBy is stable, so users with the same kana keep the order GetWeeklyList gave
                // them.
                weeklyItems = weeklyItems.OrderBy(n => n.user.kana).ToList();
                //週間カレンダー作成
                ExcelWeekItem[] weekItems = weeklyItems[0].items;
                //先名前行を作る利用者を別で抽出
                List<ExcelWeeklyItem> preItems = new List<ExcelWeeklyItem>();
                // Pre users are collected in the order of preriyous, not by kana. A duplicate ID
                // does nothing the second time because that user has already been removed.
                foreach (int preriyou in preriyous)
                {
                    // The list is iterated through an array copy because the matched entry is
                    // removed from weeklyItems inside the loop.
                    foreach (ExcelWeeklyItem ewi in weeklyItems.ToArray())
                    {
                        if (preriyou == ewi.user.id)
                        {
                            //先名前行を作る利用者に入れて、元からは除外
                            preItems.Add(ewi);
                            weeklyItems.Remove(ewi);
                            break;
                        }
                    }
                }

                //Excel起動&初期化
                oXls = new Application();
                // Excel stays hidden for the whole run. If it is not quit and released, an orphan
                // EXCEL process can remain.
                oXls.Visible = false;
                oWBook = oXls.Workbooks.Open(input,
                    Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing);

                //週間カレンダー用データ入力
                int[] start = null;
                // The pre group starts at row 6 on every sheet (start is null), and its returned
                // per-sheet row counts are stored in start.
                if (preItems.Count != 0)
                {
                    start = MonthlyFill(oWBook, preItems.ToArray(), length, timespriyous, null);
                }
                if (start != null)
                {
                    //7行上に書いているので7行増やす
                    for (int i = 0; i < start.Length; i++)
                    {
                        // This turns a row count into the next free row plus one blank separator
                        // row. For example, if the pre block wrote 4 rows (rows 6 to 9), start
                        // becomes 11 and row 10 stays empty.
                        start[i] += 7;
                    }
                }
                if (weeklyItems.Count != 0)
                {
                    // When start is non-null, the remaining users begin right after the pre block,
                    // and ipp holds only the rows this call added.
                    int[] ipp = MonthlyFill(oWBook, weeklyItems.ToArray(), length, timespriyous, start);
                    if (start != null)
                    {
                        for (int i = 0; i < start.Length; i++)
                        {
                            // start now points to the first row after all written blocks. For
                            // example, 11 + 8 gives 19 when rows 11 to 18 were used.
                            start[i] += ipp[i];
                        }
                    }
                    else
                    {
                        // With no pre group the blocks began at row 6, so 6 + count is the first
                        // free row. For example, 10 rows used gives 16.
                        start = ipp.Select(n => n + 6).ToArray();
                    }
                }
                //月間カレンダーに日付を記載
                MonthlyFill(oWBook, weekItems, year, month, defLine, start);

                // Alerts are turned off so SaveAs replaces an existing file of the same name
                // without a dialog that a hidden Excel could not show.
                oWBook.Application.DisplayAlerts = false;
                oWBook.SaveAs(output,
                    Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, XlSaveAsAccessMode.xlNoChange,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                // The workbook has already been saved, so it is closed without saving again.
                oWBook.Close(false, Type.Missing, Type.Missing);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(oWBook);
                // The references are set to null after a normal shutdown so the finally block does
                // not close or quit them a second time.
                oWBook = null;
                oXls.Quit();
                System.Runtime.InteropServices.Marshal.ReleaseComObject(oXls);
                oXls = null;
            }
            finally
            {
                //後始末
                if (oWBook != null)
                {
                    // This branch runs only when an exception left the workbook open. It closes
                    // the workbook without saving, so no partial file is written.
                    oWBook.Close(false, Type.Missing, Type.Missing);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(oWBook);
                    oWBook = null;
                }
                if (oXls != null)
                {
                    oXls.Quit();
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(oXls);
                    oXls = null;
                }
            }
        }

        /// <summary>
        /// 週間カレンダー挿入
        /// </summary>
        /// <param name="oWBook">エクセルブック</param>
        /// <param name="weeklyItems">週間カレンダー用エクセルアイテム配列</param>
        /// <param name="length">明細記載文字数</param>
        /// <param name="timespriyous">支給時間を記載する利用者IDの配列</param>
        /// <param name="start">サービス行配置開始行</param>
        /// <returns>出力行数</returns>
        private static int[] MonthlyFill(_Workbook oWBook, ExcelWeeklyItem[] weeklyItems, int length, int[] timespriyous, int[] start)
        {
            _Worksheet oSheet = null;
            try
            {
                Range oRng;

                // The default start row is 6 on every sheet, matching the first free row below the
                // template header.
                if (start == null)
                {
                    start = new int[weeklyItems[0].items.Length];
                    for (int i = 0; i < start.Length; i++)
                    {
                        start[i] = 6;
                    }
                }

                // outputs[i] counts the rows this call has used on sheet i. It is sized from the
                // first user's week count, so every user is expected to have the same number of
                // weeks.
                int[] outputs = new int[weeklyItems[0].items.Length];
                foreach (ExcelWeeklyItem weeklyItem in weeklyItems)
                {
                    for (int i = 0; i < weeklyItem.items.Length; i++)
                    {
                        // A week with row 0 has nothing for this user, so no block is drawn and no
                        // rows are used on that sheet.
                        if (weeklyItem.items[i].row != 0)
                        {
                            int maxSchedule = 0;

                            // nm is the first row of this user's block: the sheet's start row plus
                            // the rows already used by earlier users.
                            int nm = outputs[i] + start[i];
                            oSheet = ((_Worksheet)oWBook.Sheets[i + 1]);
                            // Each slot takes two rows (upper and lower), so row slots cover row*2
                            // rows across columns 1 to 31. The block is read into one 1-based
                            // array, edited in memory, and written back in a single call.
                            oRng = oSheet.Range[oSheet.Cells[nm, 1], oSheet.Cells[weeklyItem.items[i].row * 2 + nm - 1, 31]];
                            object[,] saArray = oRng.Value;

                            for (int j = 0; j < weeklyItem.items[i].items.Length; j++)
                            {
                                // Day 0 marks a column outside the month, and it is left blank.
                                if (weeklyItem.items[i].items[j].day != 0)
                                {
                                    // Supply-time users get one slot per schedule, in order. Other
                                    // users get slots grouped by service through the sn table.
                                    if (timespriyous.Contains(weeklyItem.user.id))
                                    {
                                        //支給時間を記載する場合
                                        for (int k = 0; k < weeklyItem.items[i].items[j].schedules.Count; k++)
                                        {
                                            // Times are stored as hhmm integers, so 1330 becomes
                                            // "13:30". The start time goes on the upper row and
                                            // the end time on the lower row of each slot.
                                            saArray[k * 2 + 1, j * 4 + 3] = string.Format("{0}:{1}", weeklyItem.items[i].items[j].schedules[k].sthm / 100, weeklyItem.items[i].items[j].schedules[k].sthm % 100);
                                            saArray[k * 2 + 2, j * 4 + 3] = string.Format("{0}:{1}", weeklyItem.items[i].items[j].schedules[k].edhm / 100, weeklyItem.items[i].items[j].schedules[k].edhm % 100);
                                            // Each day has four columns starting at column j*4+3:
                                            // time, the "～" mark, and two memo or helper columns.
                                            // So day 0 uses columns 3 to 6 and day 6 uses columns
                                            // 27 to 30.
                                            saArray[k * 2 + 1, j * 4 + 4] = "～";
                                            string memo1 = weeklyItem.items[i].items[j].schedules[k].memo1 ?? "";
                                            if (length > 0 && memo1.Length > 0)
                                            {
                                                // A positive length cuts the memo to at most that
                                                // many characters. With length 0 or less, the whole
                                                // memo is written with trailing spaces removed.
                                                saArray[k * 2 + 1, j * 4 + 5] = memo1.Substring(0, length > memo1.Length ? memo1.Length : length);
                                            }
                                            else
                                            {
                                                saArray[k * 2 + 1, j * 4 + 5] = memo1.TrimEnd();
                                            }
                                            int hNum = 0;
                                            // At most two helpers are written, in the two columns
                                            // after the mark on the lower row. Any further helpers
                                            // are skipped.
                                            foreach (KeyValuePair<UserBase, int> item in weeklyItem.items[i].items[j].schedules[k].users)
                                            {
                                                Helper helper = PeldevexCache.GetHelperByID(item.Key.id);
                                                saArray[k * 2 + 2, j * 4 + hNum + 5] = helper.GetName(SkdBuilder.PrintSettings.HelperViewType);
                                                if (++hNum == 2) { break; }
                                            }
                                        }
                                        // maxSchedule tracks the largest number of schedules on
                                        // any day in this week, and it later sets the block
                                        // height.
                                        if (maxSchedule < weeklyItem.items[i].items[j].schedules.Count)
                                        {
                                            maxSchedule = weeklyItem.items[i].items[j].schedules.Count;
                                        }
                                    }
                                    else
                                    {
                                        //支給時間を記載しない場合　
                                        foreach (ExcelDayItem item in weeklyItem.items[i].items[j].ss)
                                        {
                                            int num = 0;
                                            // The row offset is the total slot count of all
                                            // services listed before this item's service in sn.
                                            // For example, with sn = [A:2, B:1] an item for B gets
                                            // num = 2, which is 4 rows after doubling. If no code
                                            // matches, the offset is the total of all services.
                                            for (int m = 0; m < weeklyItem.items[i].sn.Length; m++)
                                            {
                                                if (item.key.code == weeklyItem.items[i].sn[m].svc.code)
                                                {
                                                    break;
                                                }
                                                num += weeklyItem.items[i].sn[m].num;
                                            }
                                            num *= 2;
                                            for (int k = 0; k < item.values.Count; k++)
                                            {
                                                saArray[k * 2 + num + 1, j * 4 + 3] = string.Format("{0}:{1}", item.values[k].sthm / 100, item.values[k].sthm % 100);
                                                saArray[k * 2 + num + 2, j * 4 + 3] = string.Format("{0}:{1}", item.values[k].edhm / 100, item.values[k].edhm % 100);
                                                saArray[k * 2 + num + 1, j * 4 + 4] = "～";
                                                string memo1 = item.values[k].memo1 ?? "";
                                                if (length > 0 && memo1.Length > 0)
                                                {
                                                    saArray[k * 2 + num + 1, j * 4 + 5] = memo1.Substring(0, length > memo1.Length ? memo1.Length : length);
                                                }
                                                else
                                                {
                                                    saArray[k * 2 + num + 1, j * 4 + 5] = memo1.TrimEnd();
                                                }
                                                int hNum = 0;
                                                foreach (KeyValuePair<UserBase, int> helperItem in item.values[k].users)
                                                {
                                                    Helper helper = PeldevexCache.GetHelperByID(helperItem.Key.id);
                                                    saArray[k * 2 + num + 2, j * 4 + hNum + 5] = helper.GetName(SkdBuilder.PrintSettings.HelperViewType);
                                                    if (++hNum == 2)
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // The user's name is written in the first and last column of the
                            // block's top row, and those cells are merged down the whole block
                            // afterwards.
                            saArray[1, 1] = weeklyItem.user.name1 + weeklyItem.user.name2;
                            saArray[1, 31] = weeklyItem.user.name1 + weeklyItem.user.name2;
                            oRng.Value = saArray;
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(oRng);
                            oRng = null;

                            // Supply-time blocks are as tall as the busiest day. Otherwise the
                            // precomputed row count is used.
                            int height = maxSchedule > 0 ? maxSchedule : weeklyItem.items[i].row;
                            oRng = oSheet.Range[oSheet.Cells[nm, 1], oSheet.Cells[(height - 1) * 2 + nm + 1, 1]];
                            // Column 1 is merged over all 2*height rows and given a thick outline.
                            oRng.Merge(Type.Missing);

                            ExcelBordering(oRng);
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(oRng);
                            oRng = null;

                            //支給時間を記載しない場合　サービス名を表示
                            if (maxSchedule > 0)
                            {
                                // In supply-time mode column 2 becomes one merged cell with no
                                // service name.
                                oRng = oSheet.Range[oSheet.Cells[nm, 2], oSheet.Cells[(height - 1) * 2 + nm + 1, 2]];
                                oRng.Merge(Type.Missing);
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(oRng);
                                oRng = null;
                            }
                            else
                            {
                                int n = 0;
                                foreach (SvcNum svcNum in weeklyItem.items[i].sn)
                                {
                                    // Each service gets column 2 merged over its num*2 rows and
                                    // labelled with its shortened name. n moves down by the same
                                    // number of rows, so the labels line up with the slot offsets
                                    // used above.
                                    oRng = oSheet.Range[oSheet.Cells[nm + n, 2], oSheet.Cells[(svcNum.num - 1) * 2 + nm + n + 1, 2]];
                                    oRng.Merge(Type.Missing);
                                    oRng.Value = GetServiceName(svcNum.svc.txtL);
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(oRng);
                                    oRng = null;
                                    n += svcNum.num * 2;
                                }
                            }

                            // Only the upper row of each slot has its two memo columns merged, so
                            // the lower row keeps two separate helper cells.
                            for (int j = 0; j < height; j++)
                            {
                                for (int k = 0; k < 7; k++)
                                {
                                    oRng = oSheet.Range[oSheet.Cells[j * 2 + nm, k * 4 + 5], oSheet.Cells[j * 2 + nm, k * 4 + 6]];
                                    oRng.Merge(Type.Missing);
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(oRng);
                                    oRng = null;
                                }
                            }
                            oRng = oSheet.Range[oSheet.Cells[nm, 31], oSheet.Cells[(height - 1) * 2 + nm + 1, 31]];
                            oRng.Merge(Type.Missing);
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(oRng);
                            oRng = null;
                            // Column 32 lies outside the range written above, but it is merged to
                            // the same height as the name columns.
                            oRng = oSheet.Range[oSheet.Cells[nm, 32], oSheet.Cells[(height - 1) * 2 + nm + 1, 32]];
                            oRng.Merge(Type.Missing);
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(oRng);
                            oRng = null;
                            for (int j = 0; j < height; j++)
                            {
                                // Each range starts at nm, but only its bottom edge matters here:
                                // it puts a dotted line under the lower row of slot j, which
                                // separates the slots.
                                oRng = oSheet.Range[oSheet.Cells[nm, 2], oSheet.Cells[j * 2 + nm + 1, 30]];
                                oRng.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlDot;
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(oRng);
                                oRng = null;
                            }

                            // The thick outline around columns 2 to 31 also replaces the last
                            // slot's dotted bottom line with a medium solid one.
                            oRng = oSheet.Range[oSheet.Cells[nm, 2], oSheet.Cells[(height - 1) * 2 + nm + 1, 31]];
                            ExcelBordering(oRng);
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(oRng);
                            oRng = null;

                            // The block's rows are added to this sheet's count, so the next user
                            // on the sheet starts directly below.
                            outputs[i] += height * 2;
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(oSheet);
                            oSheet = null;
                        }
                    }
                }
                //枠線処理
                for (int i = 0; i < weeklyItems[0].items.Length; i++)
                {
                    if (outputs[i] != 0)
                    {
                        oSheet = ((_Worksheet)oWBook.Sheets[i + 1]);
                        // Solid left and right lines on day columns 0, 2, 4 and 6 (columns 3–6,
                        // 11–14, 19–22 and 27–30) also form the edges of days 1, 3 and 5. This
                        // separates all seven days from start down to the last written row.
                        for (int j = 0; j < 4; j++)
                        {
                            oRng = oSheet.Range[oSheet.Cells[start[i], j * 8 + 3], oSheet.Cells[outputs[i] + start[i] - 1, j * 8 + 6]];
                            Borders borders = oRng.Borders;
                            borders[XlBordersIndex.xlEdgeLeft].LineStyle = XlLineStyle.xlContinuous;
                            borders[XlBordersIndex.xlEdgeRight].LineStyle = XlLineStyle.xlContinuous;
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(borders);
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(oRng);
                            oRng = null;
                        }
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(oSheet);
                        oSheet = null;
                    }
                }
                // The counts are rows used per sheet, not row positions. The caller turns them
                // into the next start rows.
                return outputs;
            }
            finally
            {
                //後始末
                if (oSheet != null) { System.Runtime.InteropServices.Marshal.ReleaseComObject(oSheet); oSheet = null; }
            }
        }

        /// <summary>
        /// 月間カレンダー挿入
        /// </summary>
        /// <param name="oWBook">エクセルブック</param>
        /// <param name="weekItems">週間カレンダー用エクセルアイテム配列</param>
        /// <param name="year">希望年</param>
        /// <param name="month">希望月</param>
        /// <param name="defLine">行数</param>
        /// <param name="start">サービス行配置開始行</param>
        private static void MonthlyFill(_Workbook oWBook, ExcelWeekItem[] weekItems, int year, int month, int defLine, int[] start)
        {
            _Worksheet oSheet = null;
            try
            {
                Range oRng;
                // weekItems comes from the first sorted user and gives the days for each week's
                // sheet.
                for (int i = 0; i < weekItems.Length; i++)
                {
                    oSheet = ((_Worksheet)oWBook.Sheets[i + 1]);
                    // The header spans A1:AA3. AA is column 27, the time column of the seventh
                    // day, so row 3 can hold every day number.
                    oRng = oSheet.Range["A1", "AA3"];
                    object[,] saArray = oRng.Value;
                    saArray[1, 1] = month.ToString() + "月";
                    saArray[1, 11] = year;
                    saArray[1, 15] = month;
                    // The print date is written as text in the year/month/day form with no zero
                    // padding, using the current date.
                    saArray[1, 23] = DateTime.Now.ToString("yyyy/M/d");//印刷日
                    for (int j = 0; j < weekItems[i].items.Length; j++)
                    {
                        if (weekItems[i].items[j].day != 0)
                        {
                            // Day numbers go in the same column as that day's times, j*4+3.
                            // Columns for day 0 stay empty.
                            saArray[3, j * 4 + 3] = weekItems[i].items[j].day;
                        }
                    }
                    oRng.Value = saArray;
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(oRng);
                    oRng = null;
                    // Blank two-row slots fill the space from the first free row down to defLine,
                    // so short sheets still show empty lines. Sheets already at or past defLine
                    // get no filler.
                    if (start[i] < defLine)
                    {
                        int j = 0;
                        // Slots are added in steps of two while j is below the gap, so the last
                        // slot can go one row past defLine. For example, start 20 and defLine 25
                        // give rows 20–21, 22–23 and 24–25, which ends with j = 6.
                        for (; j < defLine - start[i]; j += 2)
                        {
                            int nm = j + start[i];
                            oRng = oSheet.Range[oSheet.Cells[nm, 1], oSheet.Cells[nm + 1, 1]];
                            oRng.Merge(Type.Missing);

                            ExcelBordering(oRng);
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(oRng);
                            oRng = null;
                            oRng = oSheet.Range[oSheet.Cells[nm, 2], oSheet.Cells[nm + 1, 2]];
                            oRng.Merge(Type.Missing);
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(oRng);
                            oRng = null;
                            // Filler slots copy the layout of a real one-slot block: merged name,
                            // service, memo, last-name and column-32 cells, and a thick outline.
                            for (int k = 0; k < 7; k++)
                            {
                                oRng = oSheet.Range[oSheet.Cells[nm, k * 4 + 5], oSheet.Cells[nm, k * 4 + 6]];
                                oRng.Merge(Type.Missing);
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(oRng);
                                oRng = null;
                            }
                            oRng = oSheet.Range[oSheet.Cells[nm, 31], oSheet.Cells[nm + 1, 31]];
                            oRng.Merge(Type.Missing);
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(oRng);
                            oRng = null;
                            oRng = oSheet.Range[oSheet.Cells[nm, 32], oSheet.Cells[nm + 1, 32]];
                            oRng.Merge(Type.Missing);
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(oRng);
                            oRng = null;
                            oRng = oSheet.Range[oSheet.Cells[nm, 1], oSheet.Cells[nm + 1, 31]];
                            ExcelBordering(oRng);
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(oRng);
                            oRng = null;
                        }
                        for (int k = 0; k < 4; k++)
                        {
                            if (j == 0) { break; }
                            // After the loop, j is the number of filler rows, so the day separator
                            // lines run from start to the last filler row, as in the first
                            // overload.
                            oRng = oSheet.Range[oSheet.Cells[start[i], k * 8 + 3], oSheet.Cells[j + start[i] - 1, k * 8 + 6]];
                            Borders borders = oRng.Borders;
                            borders[XlBordersIndex.xlEdgeLeft].LineStyle = XlLineStyle.xlContinuous;
                            borders[XlBordersIndex.xlEdgeRight].LineStyle = XlLineStyle.xlContinuous;
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(borders);
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(oRng);
                            oRng = null;
                        }
                    }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(oSheet);
                    oSheet = null;
                }
            }
            finally
            {
                //後始末
                if (oSheet != null) { System.Runtime.InteropServices.Marshal.ReleaseComObject(oSheet); oSheet = null; }
            }
        }

        #region 飾り付け
        /// <summary>
        /// 外枠を太線にする
        /// </summary>
        /// <param name="range">対象範囲</param>
        private static void ExcelBordering(Range range)
        {
            // Only the four outer edges of the range get a medium solid line. Inner cell borders
            // stay unchanged.
            Borders borders = range.Borders;

            borders[XlBordersIndex.xlEdgeLeft].LineStyle = XlLineStyle.xlContinuous;
            borders[XlBordersIndex.xlEdgeLeft].Weight = XlBorderWeight.xlMedium;

            //上実線
            borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
            borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlMedium;

            //右実線
            borders[XlBordersIndex.xlEdgeRight].LineStyle = XlLineStyle.xlContinuous;
            borders[XlBordersIndex.xlEdgeRight].Weight = XlBorderWeight.xlMedium;
            //下実線
            borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
            borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlMedium;
            System.Runtime.InteropServices.Marshal.ReleaseComObject(borders);
        }

        /// <summary>
        /// サービスの文言を若干弄る
        /// </summary>
        private static string GetServiceName(string txt)
        {

            // This exact service text is replaced as a whole before the general parenthesis rule
            // runs.
            if (txt == "重度訪問介護(区分６)")
            {
                return "重度訪問介護";
            }
            else if (txt.IndexOf('(') > 0)
            {
                // The rule applies only when "(" comes after at least one character. datas[0] is
                // the text before it and datas[1] is the text inside the first pair of
                // parentheses. Anything after the closing parenthesis is dropped.
                string[] datas = txt.Split('(', ')');
                if (datas[1].Length > 4)
                {
                    // Inner text longer than four characters is shortened by removing characters
                    // at index 2. For example, "AB介護をCD" becomes "ABCD". The removal is at index 2
                    // whatever position the match was found at.
                    if (datas[1].IndexOf("介護を") > 0)
                    {
                        datas[1] = datas[1].Remove(2, 3);
                    }
                    else if (datas[1].IndexOf("介護") > 0)
                    {
                        datas[1] = datas[1].Remove(2, 2);
                    }
                }
                // The name and the bracketed part are put on separate lines inside the merged
                // service cell.
                return string.Format("{0}\r\n({1})", datas[0], datas[1]);
            }
            return txt;
        }
        #endregion
    }
}
