/*
 * Builds WPF flow documents for daily or monthly schedules, paginates them into an XPS file on the
 * desktop, and shows that file in a DocumentViewer; it also sends paginated documents to a
 * printer. MakeXpsView picks the daily or monthly builder, and each builder fetches items through
 * SkdUtil and turns them into tables and paragraphs styled by SkdBuilder.PrintSettings. SaveXps
 * then writes the pages and reopens the file read-only for the viewer, keeping that package in a
 * static field until the next preview replaces it. For printing, AdjustFlowDocumentToPage is meant
 * to run before PrintPaginatedDocumentWithSize.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.IO;
using System.IO.Packaging;
using System.Windows.Controls;
using System.Windows.Xps.Packaging;
using System.Windows.Xps;
using System.Printing;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using SynoTec;
using SynoTec.Util;
using SynoTec.Model.User;
using SynoTec.Model.Care;
using SoldaLix.Common;

namespace SoldaLix.Util
{
	class PrintUtil
	{
		/// <summary>
		/// Pack URI under which CreateXpsStream registers its in-memory package with PackageStore.
		/// </summary>
		private const string packageUriString = "pack://inMemoryPeldevexSchedule.xps";

		/// <summary>
		/// プレビュー表示(印刷ボタン選択時／ドキュメントビュー表示)
		/// </summary>
		public static void MakeXpsView(DocumentViewer docView, int year, int month, int[] ids, ViewMode vm, ViewType vt)
		{
			// Each preview overwrites the same file on the desktop, and SaveXps keeps it open for
			// reading while it is shown.
			string xpsFilePath = Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory), "PeldevexSchedule.xps");
			FlowDocument flowDoc;
			if (vm == ViewMode.Daily) {
				flowDoc = MakeXpsDaily(year, month, ids, vt);
				SaveXps(xpsFilePath, flowDoc, docView);
			}
			else {
				flowDoc = MakeXpsMonthly(year, month, ids, vt);
				SaveXps(xpsFilePath, flowDoc, docView);
			}
		}

		/// <summary>
		/// 印刷プレビュー用のオブジェクトをメモリに準備する
		/// </summary>
		private void CreateXpsStream()
		{
			// Registering the package in PackageStore lets the XpsDocument resolve parts through
			// the pack URI; it is removed again before the stream is disposed.
			using (var ms = new MemoryStream()) {
				// パッケージをメモリストリーム上に作成
				using (Package package = Package.Open(ms, FileMode.Create)) {
					var packUri= new Uri(packageUriString);
					PackageStore.AddPackage(packUri, package);

					//XPSドキュメントをメモリストリーム上に作成
					var myXpsDoc = new XpsDocument(package, CompressionOption.SuperFast, packageUriString);
					FixedDocumentSequence fds = myXpsDoc.GetFixedDocumentSequence();
					var xw = XpsDocument.CreateXpsDocumentWriter(myXpsDoc);
					xw.Write(fds);

					// ストリームをクリア
					PackageStore.RemovePackage(packUri);
				}
			}
		}

		/// <summary>
		/// Here the int array holds yyyymmdd values, one per printed day; the whole month's daily
		/// list is fetched once and MakeDailyTable filters it per day.
		/// </summary>
		private static FlowDocument MakeXpsDaily(int year, int month, int[] ymds, ViewType vt)
		{
			List<DailyItem> dailyItems;
			if (vt == ViewType.Riyou) {
				dailyItems = SkdUtil.GetRiyouDailyList(year, month, false);
			}
			else {
				dailyItems = SkdUtil.GetHelperDailyList(year, month, false);
			}
			// An empty list returns null, and SaveXps then shows no document.
			if (dailyItems.Count == 0)
				return null;
			var flwDoc = new FlowDocument();
			flwDoc.FontFamily = new FontFamily("Meiryo");
			flwDoc.FontSize = 13.0;
			// A very large column width keeps the FlowDocument in a single column instead of
			// splitting each page into several.
			flwDoc.ColumnWidth = 999999.0;
			foreach (int ymd in ymds) {
				// BreakPageBefore starts each day on a new page.
				Section sec = new Section(){BreakPageBefore = true};
				sec.Blocks.Add(MakeDailyTable(ymd, dailyItems));
				flwDoc.Blocks.Add(sec);
			}
			return flwDoc;
		}

		/// <summary>
		/// Produces one page-broken section per MonthlyItem: a title table, the calendar grid, and
		/// the service totals when DisplayServiceTotal is set; an empty list returns null so
		/// SaveXps clears the viewer.
		/// </summary>
		private static FlowDocument MakeXpsMonthly(int year, int month, int[] ids, ViewType vt)
		{
			List<MonthlyItem> monthlyItems;
			if (vt == ViewType.Riyou) {
				monthlyItems = SkdUtil.GetMonthlyList(SkdUtil.GetRiyouSchedule(year, month, ids), SkdUtil.ModeFlag.Riyou);
			}
			else {
				monthlyItems = SkdUtil.GetMonthlyList(SkdUtil.GetHelperSchedule(year, month, ids), SkdUtil.ModeFlag.Helper);
			}
			if (monthlyItems.Count == 0)
				return null;
			var flwDoc = new FlowDocument();
			flwDoc.FontFamily = new FontFamily("Meiryo");
			flwDoc.FontSize = 13.0;
			flwDoc.ColumnWidth = 999999.0;
			foreach (MonthlyItem mItem in monthlyItems) {
				Section sec = new Section(){BreakPageBefore = true};
				sec.Blocks.Add(MakeTitleTable(mItem.year, mItem.month, mItem.user));
				sec.Blocks.Add(MakeMonthlyTable(mItem));
				if (SkdBuilder.PrintSettings.DisplayServiceTotal) {
					sec.Blocks.Add(MakeMonthlyTotal(mItem));
				}
				flwDoc.Blocks.Add(sec);
			}
			return flwDoc;
		}

		private static Table MakeDailyTable(int ymd, List<DailyItem> dailyItems)
		{
			// Splits a yyyymmdd integer: ymd / 100 leaves yyyymm, subtracting year * 100 leaves
			// the month, and ymd % 100 is the day.
			int year = ymd / 10000;
			int month = ymd / 100 - year * 100;
			int day = ymd % 100;
			// The table starts at Saturday so that (weekday of the 1st + day) % 7 lands on the
			// right name: if the 1st is a Wednesday (3), day 5 gives (3 + 5) % 7 = 1, which is
			// Sunday.
			string[] wds = new string[]{"土", "日", "月", "火", "水", "木", "金"};
			DateTime ymdt = new DateTime(year, month, 1);
			int w1 = (int)ymdt.DayOfWeek;
			int maxLine = SkdBuilder.PrintSettings.BeforeMemoMaxLine;
			bool dispBfMemo = SkdBuilder.PrintSettings.DisplayBeforeMemo;
			bool dispHours = SkdBuilder.PrintSettings.DisplayServiceHours;
			bool dispX = SkdBuilder.PrintSettings.DisplayServiceType;
			bool viewTimeByHH = SkdBuilder.PrintSettings.ViewTimeByHH;
			HlpViewType hlpViewType = SkdBuilder.PrintSettings.HelperViewType;
			// Base columns are name, start, end and counterpart; service hours, service type and
			// memo each add one, so the header cell below spans all of them.
			int colNum = 4;
			if (dispHours)
				colNum += 1;
			if (dispX)
				colNum += 1;
			if (dispBfMemo && maxLine > 0)
				colNum += 1;
			Table tbl = new Table();
			var converter = new BrushConverter();
			tbl.CellSpacing = 0;
			Style cellStyle = new Style(typeof(TableCell));
			cellStyle.Setters.Add(new Setter(TableCell.BorderBrushProperty, converter.ConvertFromString("#FF999999")));
			cellStyle.Setters.Add(new Setter(TableCell.BorderThicknessProperty, new Thickness(0, 0, 0, 1)));
			tbl.Resources.Add(typeof(TableCell), cellStyle);
			for (int i = 0; i < colNum; i++) {
				tbl.Columns.Add(new TableColumn(){Width = GridLength.Auto});
			}
			TableRowGroup rows = new TableRowGroup();
			TableRow row = new TableRow();
			TableCell cell = new TableCell();
			cell.ColumnSpan = colNum;
			cell.Blocks.Add(new Paragraph(new Run(string.Format("{0}/{1}/{2}({3})",year,month,day,wds[(w1+day) % 7]))));
			row.Cells.Add(cell);
			rows.Rows.Add(row);
			row = new TableRow();
			cell = new TableCell();
			// The first item decides whether the rows list helpers or service users; callers
			// return before this point when the list is empty, so index 0 exists.
			if (dailyItems[0].user is Helper) {
				cell.Blocks.Add(new Paragraph(new Run("ヘルパー"){FontWeight = FontWeights.Bold}));
			}
			else {
				cell.Blocks.Add(new Paragraph(new Run("利用者"){FontWeight = FontWeights.Bold}));
			}
			row.Cells.Add(cell);
			cell = new TableCell();
			cell.Blocks.Add(new Paragraph(new Run("開始"){FontWeight = FontWeights.Bold}));
			row.Cells.Add(cell);
			cell = new TableCell();
			cell.Blocks.Add(new Paragraph(new Run("終了"){FontWeight = FontWeights.Bold}));
			row.Cells.Add(cell);
			if (dispHours) {
				cell = new TableCell();
				cell.Blocks.Add(new Paragraph(new Run("時間"){FontWeight = FontWeights.Bold}));
				row.Cells.Add(cell);
			}
			cell = new TableCell();
			if (dailyItems[0].user is Helper) {
				cell.Blocks.Add(new Paragraph(new Run("利用者"){FontWeight = FontWeights.Bold}));
			}
			else {
				cell.Blocks.Add(new Paragraph(new Run("ヘルパー"){FontWeight = FontWeights.Bold}));
			}
			row.Cells.Add(cell);
			if (dispX) {
				cell = new TableCell();
				cell.Blocks.Add(new Paragraph(new Run("サービス種別"){FontWeight = FontWeights.Bold}));
				row.Cells.Add(cell);
			}
			if (dispBfMemo && maxLine > 0) {
				cell = new TableCell();
				cell.Blocks.Add(new Paragraph(new Run("メモ"){FontWeight = FontWeights.Bold}));
				row.Cells.Add(cell);
			}
			rows.Rows.Add(row);
			// Only items whose ymd matches this page's day produce rows; each DayItem of a
			// matching entry becomes one row.
			foreach (DailyItem dItem in dailyItems) {
				if (dItem.ymd != ymd)
					continue;
				foreach (DayItem item in dItem.items) {
					row = new TableRow();
					cell = new TableCell();
					cell.Blocks.Add(new Paragraph(new Run(dItem.user.GetName())));
					row.Cells.Add(cell);
					cell = new TableCell();
					if (viewTimeByHH) {
						// Times are stored as hhmm integers: 1430 gives 14:30 in 24-hour form, or
						// 午後02:30 when the hour is above 12.
						cell.Blocks.Add(new Paragraph(new Run(string.Format("{0:00}:{1:00}",item.sthm/100,item.sthm%100))));
					}
					else {
						if (item.sthm/100 > 12)
							cell.Blocks.Add(new Paragraph(new Run(string.Format("午後{0:00}:{1:00}",item.sthm/100-12,item.sthm%100))));
						else
							cell.Blocks.Add(new Paragraph(new Run(string.Format("午前{0:00}:{1:00}",item.sthm/100,item.sthm%100))));
					}
					row.Cells.Add(cell);
					cell = new TableCell();
					Run run = new Run();
					// The end-time cell carries the service's colour as its background.
					run.Background = new SolidColorBrush(Color.FromRgb(item.service.red, item.service.green, item.service.blue));
					if (viewTimeByHH) {
						run.Text = string.Format("{0:00}:{1:00}",item.edhm/100,item.edhm%100);
					}
					else {
						if (item.edhm/100 > 12)
							run.Text = string.Format("午後{0:00}:{1:00}",item.edhm/100-12,item.edhm%100);
						else
							run.Text = string.Format("午前{0:00}:{1:00}",item.edhm/100,item.edhm%100);
					}
					cell.Blocks.Add(new Paragraph(run));
					row.Cells.Add(cell);
					if (dispHours) {
						cell = new TableCell();
						// Duration in minutes from the two hhmm values: start 0945 and end 1130
						// give 690 - 585 = 105, printed as 1:45.
						int hmnt = (item.edhm / 100) * 60 + (item.edhm % 100) - (item.sthm / 100 * 60 + item.sthm % 100);
						cell.Blocks.Add(new Paragraph(new Run(string.Format("{0}:{1:00}", hmnt / 60, hmnt % 60))));
						row.Cells.Add(cell);
					}
					Paragraph para = new Paragraph();
					if (item.users.Count == 0)
						para.Inlines.Add("(未設定)");
					else if (dailyItems[0].user is Helper) {
						KeyValuePair<UserBase, int> usr = item.users.First();
						para.Inlines.Add(usr.Key.name1 + usr.Key.name2);
					}
					else {
						int cnt = 0;
						foreach (KeyValuePair<UserBase, int> usr in item.users) {
							para.Inlines.Add(((Helper)usr.Key).GetName(hlpViewType));
							if (++cnt < item.users.Count) {
								para.Inlines.Add(new LineBreak());
							}
						}
					}
					cell = new TableCell();
					cell.Blocks.Add(para);
					row.Cells.Add(cell);
					if (dispX) {
						cell = new TableCell();
						cell.Blocks.Add(new Paragraph(new Run(item.service.txtS)));
						row.Cells.Add(cell);
					}
					if (dispBfMemo && maxLine > 0) {
						para = new Paragraph();
						if (!string.IsNullOrEmpty(item.memo1)) {
							// At most maxLine lines of the memo are printed; TrimEnd drops
							// trailing blank lines first, and a LineBreak goes only between
							// printed lines, so with maxLine 2 and three lines the result is
							// line1, break, line2.
							int cnt = maxLine;
							using (StringReader sr = new StringReader(item.memo1.TrimEnd())) {
								string line;
								while ((line = sr.ReadLine()) != null) {
									para.Inlines.Add(line);
									if (--cnt <= 0)
										break;
									para.Inlines.Add(new LineBreak());
								}
							}
						}
						cell = new TableCell();
						cell.Blocks.Add(para);
						row.Cells.Add(cell);
					}
					rows.Rows.Add(row);
				}
			}
			tbl.RowGroups.Add(rows);
			return tbl;
		}

		/// <summary>
		/// Builds a three-column header row: the underlined name (with 様 for service users), the
		/// centred title with year and month, and a right-aligned logo when the image file exists
		/// under the relative template folder.
		/// </summary>
		private static Table MakeTitleTable(int year, int month, UserBase user)
		{
			string strName;
			if (user is Riyou) {
				strName = "利用者氏名　" + user.GetName() + " 様";
			}
			else {
				strName = "ヘルパー名　" + user.GetName();
			}
			Table tbl = new Table(){CellSpacing = 0, FontSize = 16, Columns = {new TableColumn(), new TableColumn(), new TableColumn()}};
			TableRowGroup rows = new TableRowGroup();
			TableRow row = new TableRow();
			TableCell cell = new TableCell();
			Paragraph para = new Paragraph(new Run(strName)){
				BorderBrush = Brushes.Black,
				BorderThickness = new Thickness(0, 0, 0, 1),
				Margin = new Thickness(0, 13, 0, 0)
			};
			cell.Blocks.Add(para);
			row.Cells.Add(cell);
			cell = new TableCell();
			para = new Paragraph(){TextAlignment = TextAlignment.Center};
			para.Inlines.Add("＜スケジュール表＞");
			para.Inlines.Add(new LineBreak());
			para.Inlines.Add(string.Format("{0} 年 {1} 月", year, month));
			cell.Blocks.Add(para);
			row.Cells.Add(cell);
			cell = new TableCell();
			string imagePath = @"template\" + PrtUtil.IMG_TITLE;
			if (File.Exists(imagePath)) {
				var img = new BitmapImage();
				img.BeginInit();
				img.UriSource = new Uri(imagePath, UriKind.Relative);
				img.EndInit();
				cell.Blocks.Add(new BlockUIContainer(
					new Image(){
						HorizontalAlignment = HorizontalAlignment.Right,
						Source = img,
						Height = 50
					}
				));
			}
			row.Cells.Add(cell);
			rows.Rows.Add(row);
			tbl.RowGroups.Add(rows);
			return tbl;
		}

		/// <summary>
		/// Builds a seven-column calendar, Sunday first, from monthlyItem.items read as consecutive
		/// cells; a day of 0 marks an empty cell, and Sunday and Saturday numbers are drawn red and
		/// blue.
		/// </summary>
		private static Table MakeMonthlyTable(MonthlyItem monthlyItem)
		{
			Style paraCenter = new Style(typeof(Paragraph));
			paraCenter.Setters.Add(new Setter(Block.TextAlignmentProperty, TextAlignment.Center));
			Style paraSun = new Style(typeof(Paragraph), paraCenter);
			paraSun.Setters.Add(new Setter(TextElement.ForegroundProperty, Brushes.Red));
			Style paraSat = new Style(typeof(Paragraph), paraCenter);
			paraSat.Setters.Add(new Setter(TextElement.ForegroundProperty, Brushes.Blue));
			Table tbl = new Table();
			var converter = new BrushConverter();
			tbl.CellSpacing = 0;
			tbl.BorderBrush = new SolidColorBrush(Color.FromRgb(0x99, 0x99, 0x99));
			tbl.BorderThickness = new Thickness(1, 1, 0,0);
			Style cellStyle = new Style(typeof(TableCell));
			cellStyle.Setters.Add(new Setter(TableCell.BorderBrushProperty, converter.ConvertFromString("#FF999999")));
			cellStyle.Setters.Add(new Setter(TableCell.BorderThicknessProperty, new Thickness(0, 0, 1, 1)));
			tbl.Resources.Add(typeof(TableCell), cellStyle);
			tbl.Columns.Add(new TableColumn(){Width = new GridLength(1, GridUnitType.Star)});
			tbl.Columns.Add(new TableColumn(){Width = new GridLength(1, GridUnitType.Star)});
			tbl.Columns.Add(new TableColumn(){Width = new GridLength(1, GridUnitType.Star)});
			tbl.Columns.Add(new TableColumn(){Width = new GridLength(1, GridUnitType.Star)});
			tbl.Columns.Add(new TableColumn(){Width = new GridLength(1, GridUnitType.Star)});
			tbl.Columns.Add(new TableColumn(){Width = new GridLength(1, GridUnitType.Star)});
			tbl.Columns.Add(new TableColumn(){Width = new GridLength(1, GridUnitType.Star)});
			TableRowGroup rows = new TableRowGroup();
			TableRow row = new TableRow();
			TableCell cell = new TableCell();
			cell.Blocks.Add(new Paragraph(new Run("日") {FontWeight = FontWeights.Bold}){Style = paraSun});
			row.Cells.Add(cell);
			cell = new TableCell();
			cell.Blocks.Add(new Paragraph(new Run("月") {FontWeight = FontWeights.Bold}){Style = paraCenter});
			row.Cells.Add(cell);
			cell = new TableCell();
			cell.Blocks.Add(new Paragraph(new Run("火") {FontWeight = FontWeights.Bold}){Style = paraCenter});
			row.Cells.Add(cell);
			cell = new TableCell();
			cell.Blocks.Add(new Paragraph(new Run("水") {FontWeight = FontWeights.Bold}){Style = paraCenter});
			row.Cells.Add(cell);
			cell = new TableCell();
			cell.Blocks.Add(new Paragraph(new Run("木") {FontWeight = FontWeights.Bold}){Style = paraCenter});
			row.Cells.Add(cell);
			cell = new TableCell();
			cell.Blocks.Add(new Paragraph(new Run("金") {FontWeight = FontWeights.Bold}){Style = paraCenter});
			row.Cells.Add(cell);
			cell = new TableCell();
			cell.Blocks.Add(new Paragraph(new Run("土") {FontWeight = FontWeights.Bold}){Style = paraSat});
			row.Cells.Add(cell);
			rows.Rows.Add(row);
			bool isSchedule = false;
			int w = 0, count = 0;
			Style[] paras = new Style[]{paraSun, paraCenter, paraCenter, paraCenter, paraCenter, paraCenter, paraSat};
			foreach (CellItem cItem in monthlyItem.items) {
				// count runs through all cells, so w is the weekday column; a new row starts at
				// column 0 and is appended to the table when column 6 is filled.
				w = count++ % 7;
				if (w == 0) {
					isSchedule = false;
					row = new TableRow();
				}
				cell = new TableCell();
				if (cItem.day != 0) {
					cell.Blocks.Add(new Paragraph(new Run(cItem.day.ToString()))
						{Style = paras[w]}
					);
					foreach (DayItem dItem in cItem.schedules) {
						isSchedule = true;
						cell.Blocks.Add(MakeScheduleField(dItem, monthlyItem.user));
					}
				}
				row.Cells.Add(cell);
				if (w == 6) {
					double height;
					// DayCellHeight is read as millimetres and converted to device-independent
					// pixels (96 per inch, 25.4 mm per inch), so 10 mm gives about 37.8; the
					// padding on the Saturday cell only stretches weeks that have no schedule.
					if (!isSchedule && double.TryParse(SkdBuilder.PrintSettings.DayCellHeight, out height)) {
						cell.Padding = new Thickness(0,0,0,height * 96 / 25.4);
					}
					rows.Rows.Add(row);
				}
			}
			tbl.RowGroups.Add(rows);
			return tbl;
		}

		/// <summary>
		/// Formats one schedule as a paragraph: a coloured time range, then optional duration and
		/// service type, the linked names, optional accompanying helpers, and up to
		/// BeforeMemoMaxLine memo lines in a smaller span; usr is the calendar owner and is only
		/// used for the accompanying-helper list.
		/// </summary>
		private static Paragraph MakeScheduleField(DayItem dayItem, UserBase usr = null)
		{
			HlpViewType hlpViewType = SkdBuilder.PrintSettings.HelperViewType;
			StringBuilder strb = new StringBuilder();
			double fontSize;
			// Unparsable font-size settings fall back to 12.
			if (!double.TryParse(SkdBuilder.PrintSettings.ScheduleFontSize, out fontSize)) {
				fontSize = 12.0;
			}
			double freeMemoFontSize;
			if (!double.TryParse(SkdBuilder.PrintSettings.FreeMemoFontSize, out freeMemoFontSize)) {
				freeMemoFontSize = 12.0;
			}
			Paragraph para = new Paragraph(){FontSize = fontSize};
			Run run = new Run();
			run.Background = new SolidColorBrush(Color.FromRgb(dayItem.service.red, dayItem.service.green, dayItem.service.blue));
			if (SkdBuilder.PrintSettings.ViewTimeByHH) {
				strb.AppendFormat("{0:00}:{1:00}～{2:00}:{3:00}", dayItem.sthm/100, dayItem.sthm%100, dayItem.edhm/100, dayItem.edhm%100);
			}
			else {
				// 午後 is written once: 0900 to 1300 gives 午前09:00～午後01:00, while 1300 to 1500 gives
				// 午後01:00～03:00 because the start already carries it.
				if (dayItem.sthm/100 > 12)
					strb.AppendFormat("午後{0:00}:{1:00}～", dayItem.sthm/100-12, dayItem.sthm%100);
				else
					strb.AppendFormat("午前{0:00}:{1:00}～", dayItem.sthm/100, dayItem.sthm%100);
				if (dayItem.edhm/100 > 12) {
					if (dayItem.sthm/100 <= 12)
						strb.Append("午後");
					strb.AppendFormat("{0:00}:{1:00}", dayItem.edhm/100-12, dayItem.edhm%100);
				}
				else
					strb.AppendFormat("{0:00}:{1:00}", dayItem.edhm/100, dayItem.edhm%100);
			}
			run.Text = strb.ToString();
			para.Inlines.Add(run);
			strb.Clear();
			if (SkdBuilder.PrintSettings.DisplayServiceHours) {
				strb.Append("　").AppendFormat("{0}:{1:00}", 
					(dayItem.edhm/100 * 60 + dayItem.edhm%100 - (dayItem.sthm/100 * 60 + dayItem.sthm%100)) / 60,
					(dayItem.edhm/100 * 60 + dayItem.edhm%100 - (dayItem.sthm/100 * 60 + dayItem.sthm%100)) % 60);
			}
			if (SkdBuilder.PrintSettings.DisplayServiceType) {
				strb.Append("　").Append(dayItem.service.txtS);
			}
			int cnt = dayItem.users.Count;
			if (cnt == 0)
				strb.Append("（未設定）");
			else if (cnt == 2 || SkdBuilder.PrintSettings.DisplayAllHelpers) {
				foreach (KeyValuePair<UserBase, int> pair in dayItem.users) {
					strb.Append(' ');
					if (pair.Value == 0)
						strb.Append('(');
					if (pair.Key is Helper)
						strb.Append(((Helper)pair.Key).GetName(hlpViewType));
					else
						strb.Append(pair.Key.name1).Append(pair.Key.name2);
					if (pair.Value == 0)
						strb.Append(')');
				}
			}
			else {
				// Otherwise only the first name is shown and the rest are counted, so three people
				// give "name 他2人".
				strb.Append(' ');
				KeyValuePair<UserBase, int> item = dayItem.users.First();
				if (item.Key is Helper) {
					if (item.Value == 0)
						strb.Append('(');
					strb.Append(((Helper)item.Key).GetName(hlpViewType));
					if (item.Value == 0)
						strb.Append(')');
				}
				else
					strb.Append(item.Key.name1).Append(item.Key.name2);
				if (cnt > 1) {
					strb.AppendFormat(" 他{0}人", cnt - 1);
				}
			}
			if (SkdBuilder.PrintSettings.DisplayDokoHelpers) {
				// Accompanying helpers are added only when a single service user is linked and a
				// calendar owner was passed; the owner is skipped so the helper viewing the
				// calendar is not listed twice.
				if (cnt == 1 &&usr != null) {
					if (dayItem.users.First().Key is Riyou) {
						foreach (KeyValuePair<Helper, int> pair in SkdUtil.GetDoukouHelper(dayItem.id)) {
							if (usr.id != pair.Key.id) {
								strb.Append(' ');
								if (pair.Value == 0) {
									strb.Append('(');
								}
								strb.Append(pair.Key.GetName(hlpViewType));
								if (pair.Value == 0) {
									strb.Append(')');
								}
							}
						}
					}
				}
			}
			para.Inlines.Add(strb.ToString());
			Span span = null;
			var maxLine = SkdBuilder.PrintSettings.BeforeMemoMaxLine;
			if (SkdBuilder.PrintSettings.DisplayBeforeMemo && maxLine > 0 && !string.IsNullOrEmpty(dayItem.memo1)) {
				using (StringReader sr = new StringReader(dayItem.memo1.TrimEnd())){
					para.Inlines.Add(new LineBreak());
					span = new Span(){FontSize = freeMemoFontSize};
					string line;
					while ((line = sr.ReadLine()) != null) {
						span.Inlines.Add(line);
						if (--maxLine <= 0)
							break;
						span.Inlines.Add(new LineBreak());
					}
				}
			}
			if(span != null)
				para.Inlines.Add(span);
			return para;
		}

		/// <summary>
		/// Sums the visible service totals of one month into a line of coloured service names with
		/// their times and a grand total in h:mm.
		/// </summary>
		private static Paragraph MakeMonthlyTotal(MonthlyItem monthlyItem)
		{
			StringBuilder strb = new StringBuilder();
			int totaltime = 0, otjitotal = 0;
			bool isExcSati = false;
			// Unless DisplaySeparateOtherSum is set, every "OT" entry is folded into one combined
			// figure printed after the others.
			bool isSumSetTime = !SkdBuilder.PrintSettings.DisplaySeparateOtherSum;
			Paragraph para = new Paragraph();
			foreach (KeyValuePair<ServiceKey, ServiceTotal> pair in monthlyItem.totals) {
				if (!pair.Value.visible)
					continue;
				if (isSumSetTime && pair.Key.service.code == "OT") {
					otjitotal += pair.Value.totaltime;
					totaltime += pair.Value.totaltime;
				}
				else {
					// Text gathered for the previous service is flushed before the next coloured
					// run, so each time stays after its own service name.
					if (strb.Length > 0)
						para.Inlines.Add(strb.ToString());
					Run run = new Run(pair.Value.name);
					run.Background = new SolidColorBrush(Color.FromRgb(pair.Key.service.red, pair.Key.service.green, pair.Key.service.blue));
					para.Inlines.Add(run);
					strb.Clear();
					strb.Append("　");
					if (monthlyItem.user.GetType() == typeof(Riyou)) {
						// For service users, services with sisetsu 1 are shown as visit counts and
						// left out of the time total, which adds the " 施設除く" note at the end.
						if (pair.Key.service.sisetsu == 1) {
							isExcSati = true;
							strb.AppendFormat("{0}{1}回", 
								pair.Value.totalcount, 
								SkdUtil.GetSikyukettei((Riyou)monthlyItem.user, pair.Key.service));
						}
						else {
							strb.AppendFormat("{0}:{1:00}{2}", 
								pair.Value.totaltime / 60,
								pair.Value.totaltime % 60,
								SkdUtil.GetSikyukettei((Riyou)monthlyItem.user, pair.Key.service));
							totaltime += pair.Value.totaltime;
						}
					}
					else {
						strb.AppendFormat("{0}:{1:00}", 
							pair.Value.totaltime / 60,
							pair.Value.totaltime % 60);
						totaltime += pair.Value.totaltime;
					}
					strb.Append("　");
				}
			}
			if (isSumSetTime && otjitotal != 0) {
				if (strb.Length > 0)
					para.Inlines.Add(strb.ToString());
				strb.Clear();
				Service service = PeldevexCache.GetService("OT");
				Run run = new Run(service.txtS);
				run.Background = new SolidColorBrush(Color.FromRgb(service.red, service.green, service.blue));
				para.Inlines.Add(run);
				strb.AppendFormat("　{0}:{1:00}　", otjitotal/60, otjitotal%60);
			}
			// The total is in minutes: entries of 90 and 45 give 135, printed as 2:15.
			strb.Append("トータル　").AppendFormat("{0}:{1:00}", totaltime/60, totaltime%60);
			if (isExcSati)
				strb.Append(" 施設除く");
			para.Inlines.Add(strb.ToString());
			return para;
		}

		/// <summary>
		/// The read-only package shown in the viewer, kept open so pages can load later.
		/// </summary>
		private static XpsDocument viewXps;

		/// <summary>
		/// A null document clears the viewer. Otherwise the page is set to 1056 x 816
		/// device-independent pixels (11 x 8.5 inches at 96 per inch).
		/// </summary>
		private static void SaveXps(string fileName, FlowDocument flowDoc, DocumentViewer docView)
		{
			if (flowDoc == null) {
				docView.Document = null;
				return;
			}
			DocumentPaginator pagi = ((IDocumentPaginatorSource)flowDoc).DocumentPaginator;
			pagi.PageSize = new Size(1056.0, 816.0);
			flowDoc.PagePadding = new Thickness(73.4);
			// The previous read-only package is closed and detached first, so the file it holds
			// open can be deleted and rewritten.
			if (viewXps != null) {
				docView.Document = null;
				viewXps.Close();
				viewXps = null;
			}
			File.Delete(fileName);
			// The file is written and closed before it is reopened read-only for display.
			using (XpsDocument xpsd = new XpsDocument(fileName, FileAccess.ReadWrite)) {
				XpsDocumentWriter xw = XpsDocument.CreateXpsDocumentWriter(xpsd);
				xw.Write(pagi);
				xpsd.Close();
			}
			// The read-only package stays open while the viewer shows it and is closed before
			// the next preview.
			viewXps = new XpsDocument(fileName, FileAccess.Read);
			docView.Document = viewXps.GetFixedDocumentSequence();
		}

		/// <summary>
		/// 印刷を行う
		/// </summary>
		public static void PrintPaginatedDocumentWithSize(IDocumentPaginatorSource dps)
		{
			PrintDocumentImageableArea ia = null;
			// Shows the print dialog; the writer is null when the user cancels, and on success ia
			// holds the printable area used as the page size.
			XpsDocumentWriter xpsdw = PrintQueue.CreateXpsDocumentWriter(ref ia);
			if (xpsdw != null) {
				DocumentPaginator pagi = dps.DocumentPaginator;
				pagi.PageSize = new Size(ia.ExtentWidth, ia.ExtentHeight);
				xpsdw.Write(pagi);
			}
		}

		/// <summary>
		/// フローデキュメンドをページサイズに適合させる
		/// </summary>
		/// <remarks>この処理をPrintPaginatedDocumentWithSizeの前に実行する</remarks>
		public static void AdjustFlowDocumentToPage(DocumentPaginator document, PrintQueue printQueue)
		{
			// Media sizes are in 1/96-inch units; the fixed margins of 120 left and right and 96
			// top and bottom are subtracted, so an 816 x 1056 page becomes 576 x 864.
			PrintTicket ticket = printQueue.UserPrintTicket;

			//ページの大きさを取得する
			double w = ticket.PageMediaSize.Width.Value;
			double h = ticket.PageMediaSize.Height.Value;

			//余白を取得する
			double leftMargin = 120.0;
			double rightMargin = 120.0;
			double topMargin = 96.0;
			double bottomMargin = 96.0;

			//ページサイズを設定する
			double fdSizeW = w - leftMargin - rightMargin;
			double fdSizeH = h - topMargin - bottomMargin;
			document.PageSize = new Size(fdSizeW, fdSizeH);
		}
		
	}
}
