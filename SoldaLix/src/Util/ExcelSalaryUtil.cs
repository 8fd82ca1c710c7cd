/*
 * Fills a copy of an Excel salary template with one worksheet per user and saves it to the desktop
 * through COM interop. DataToExcel builds the output and template paths and hands off to
 * DoProcess. DoProcess opens the template hidden, copies its first sheet for each user who has
 * schedule data, writes a header and calls SalaryFill for the per-schedule rows. Progress and
 * cancellation go through the supplied BackgroundWorker. Sheets, workbook and application are
 * released and nulled as soon as they are done with, so the finally block only handles what an
 * early return or exception left open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using SynoTec.Model.User;
using SynoTec.Util;
using Excel = Microsoft.Office.Interop.Excel;

namespace SoldaLix.Util
{
    internal static class ExcelSalaryUtil
    {
        private const string INPUT_NAME = "給料の計算.xls";

        public static void DataToExcel(BackgroundWorker bw, int year, int month, UserBase[] users)
        {
            var now = DateTime.Now;
            // Output goes to the desktop, named from the requested month plus today's month and
            // day.
            var fileName = ExtensionUtil.GetXlsName(Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory),
                string.Format("{0}月給料の計算　{1}月{2}日", month, now.Month, now.Day)));
            // The path is resolved against the process's current directory, so the template folder
            // must sit there.
            string inPath = Path.GetFullPath("template\\" + INPUT_NAME);
            DoProcess(bw, inPath, fileName, year, month, users);
        }

        private static void DoProcess(BackgroundWorker bw, string input, string output, int year, int month, UserBase[] users)
        {
            Excel.Application oXls = null;
            Excel._Workbook oWorkbook = null;
            Excel._Worksheet newSheet = null;
            Excel._Worksheet templateSheet = null;
            try
            {
                oXls = new Excel.Application { Visible = false };
                oWorkbook = oXls.Workbooks.Open(input, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing);

                // Collects the template's existing sheet names so GetExcelSheetName is given the
                // names already in use.
                var d = new Dictionary<string, int>();
                foreach (Excel._Worksheet s in oWorkbook.Sheets)
                {
                    d[s.Name] = 1;
                }

                templateSheet = (Excel.Worksheet)oWorkbook.Sheets[1];

                // Each copy is inserted right after the template, which pushes earlier copies
                // back, so iterating in reverse makes the final order follow users. For users A,
                // B: B goes to position 2, then A takes position 2 and B moves to 3.
                foreach (var user in users.Reverse())
                {
                    // Cancelling returns without saving, and the finally block closes the workbook
                    // unsaved and quits Excel.
                    if (bw.CancellationPending) return;
                    bw.ReportProgress(0, "");
                    var monthlyItems = SkdUtil.GetMonthlyList(SkdUtil.GetHelperSchedule(year, month, user.id), SkdUtil.ModeFlag.Helper);
                    // Users with no schedule for the month get no sheet and only the 0 progress
                    // report.
                    if (monthlyItems.Count == 0) continue;
                    templateSheet.Copy(Type.Missing, templateSheet);
                    newSheet = (Excel.Worksheet)oWorkbook.Sheets[2];
                    newSheet.Name = d.GetExcelSheetName(user.name1);

                    var ins = newSheet.Range["A1", "A3"];
                    var item = monthlyItems[0];
                    // A multi-cell Value is a 1-based two-dimensional array, so rows 1 to 3 map to
                    // A1 to A3 and the whole block is written back in one call.
                    dynamic insObj = ins.Value;
                    insObj[1, 1] = item.year;
                    insObj[2, 1] = item.month;
                    insObj[3, 1] = user.name1 + "　" + user.name2;
                    ins.Value = insObj;
                    
                    Marshal.ReleaseComObject(ins);
                    // Nulling after release keeps the finally block from releasing it a second
                    // time.
                    ins = null;

                    SalaryFill(newSheet, item);
                    
                    Marshal.ReleaseComObject(newSheet);
                    newSheet = null;

                    bw.ReportProgress(1, "");
                }

                Marshal.ReleaseComObject(templateSheet);
                templateSheet = null;

                // Suppresses Excel's prompts, such as overwrite confirmation, so SaveAs does not
                // block the hidden instance.
                oWorkbook.Application.DisplayAlerts = false;
                oWorkbook.SaveAs(output, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, 
                    Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing);
                oWorkbook.Close(false, Type.Missing, Type.Missing);
                Marshal.ReleaseComObject(oWorkbook);
                oWorkbook = null;
                oXls.Quit();
                Marshal.ReleaseComObject(oXls);
                oXls = null;
            }
            finally
            {
                if (newSheet != null)
                {
                    Marshal.ReleaseComObject(newSheet);
                    newSheet = null;
                }
                if (templateSheet != null)
                {
                    Marshal.ReleaseComObject(templateSheet);
                    templateSheet = null;
                }
                if (oWorkbook != null)
                {
                    oWorkbook.Close(false, Type.Missing, Type.Missing);
                    Marshal.ReleaseComObject(oWorkbook);
                    oWorkbook = null;
                }
                if (oXls != null)
                {
                    oXls.Quit();
                    Marshal.ReleaseComObject(oXls);
                    oXls = null;
                }
            }
        }

        /// <summary>
        /// 指定したシートのA7以下に指定したデータを入力する
        /// </summary>
        private static void SalaryFill(Excel._Worksheet oSheet, MonthlyItem monthlyItem)
        {
            // This is a deferred query, so each Sum below and the loop re-run the filter.
            // Schedules with service code OT are dropped only when their first user, cast to
            // Riyou, reports IsSpScd. Days of 0 or less, or left with no schedules, are skipped.
            var items = monthlyItem.items
                .Select(a => new CellItem { day = a.day, memos = a.memos, schedules = a.schedules.Where(b => b.service.code != "OT" || !((Riyou)b.users.First().Key).IsSpScd()).ToList() })
                .Where(c => c.day > 0 && c.schedules.Count > 0);
            // With N schedules in total, column A spans rows 7 to N+7, columns C to E span rows 7
            // to N+6, and column G spans rows 7 to N+7.
            Excel.Range a = oSheet.Range[
                oSheet.Cells[7, 1], oSheet.Cells[items.Sum(n => n.schedules.Count) + 7, 1]];
            dynamic aObj = a.Value;
            Excel.Range b = oSheet.Range[
                oSheet.Cells[7, 3], oSheet.Cells[items.Sum(n => n.schedules.Count) + 6, 5]];
            dynamic bObj = b.Value;
            Excel.Range c = oSheet.Range[
                oSheet.Cells[7, 7], oSheet.Cells[items.Sum(n => n.schedules.Count) + 7, 7]];
            dynamic cObj = c.Value;
            int count = 0;
            foreach (var item in items)
            {
                // count is the row offset of this day's block, and the day is written only on its
                // first row. For example, day 3 with two schedules fills rows 7 and 8 with A7 = 3,
                // and day 5 with one schedule then writes A9 = 5.
                aObj[count + 1, 1] = item.day;
                for (int i = 0; i < item.schedules.Count; i++)
                {
                    var schedule = item.schedules[i];
                    var first = schedule.users.First();
                    bObj[i + count + 1, 1] = i + 1;
                    // Times are stored as hour*100+minute, so 930 becomes "9:30".
                    bObj[i + count + 1, 2] = (schedule.sthm / 100) + ":" + (schedule.sthm % 100);
                    bObj[i + count + 1, 3] = (schedule.edhm / 100) + ":" + (schedule.edhm % 100);
                    cObj[i + count + 1, 1] = first.Key.name1 + first.Key.name2;
                }
                count += item.schedules.Count;
            }

            // Each array is written back in one assignment before its range is released.
            a.Value = aObj;
            Marshal.ReleaseComObject(a);
            a = null;
            b.Value = bObj;
            Marshal.ReleaseComObject(b);
            b = null;
            c.Value = cObj;
            Marshal.ReleaseComObject(c);
            c = null;
        }
    }
}
