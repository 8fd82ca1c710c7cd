/*
 * Builds printable HTML schedules from templates. A constructor picks the mode (one person per
 * month, several people per month, or a set of days), loads the items through SkdUtil, sets the
 * output file name and header values, and picks a template from the view type. Create then reads
 * the template and fills it: a single monthly schedule is filled in one pass, while the other
 * modes repeat the template's LOOP block once per person or day, with page breaks between. All
 * substitution values live in one parameter dictionary that each step overwrites. Print settings
 * are static, loaded once per process and written back by SaveSettings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.ComponentModel;
using SynoTec.Model;
using SynoTec.Model.User;

namespace SynoTec.Util
{
    public class SkdBuilder
    {

        /// <summary>
        /// Keys for PutParameter, which wraps each as %%KEY%%, so TAG_YEAR fills %%YEAR%%.
        /// DoProcessMonthly reads that %%YEAR%% entry back.
        /// </summary>
        public const string TAG_LOGOIMG   = "LOGOIMG";
        public const string TAG_TITLE     = "TITLE";
        public const string TAG_NAME      = "NAME";
        public const string TAG_NAMELABEL = "NAMELABEL";
        public const string TAG_YEAR      = "YEAR";
        public const string TAG_MONTH     = "MONTH";
        public const string TAG_DAY       = "DAY";
        public const string TAG_CALBODY   = "CALBODY";
        public const string TAG_TOTAL     = "SYUKEI";

        /// <summary>
        /// Monthly modes come in single (MonthlyHelper, MonthlyRiyou) and list (MonthlyHelpers,
        /// MonthlyRiyous) forms, and Create handles each form differently. The Daily modes iterate
        /// over dates instead of people.
        /// </summary>
        public enum ModeType {
            None = 0,
            MonthlyHelper,
            MonthlyRiyou,
            MonthlyHelpers,
            MonthlyRiyous,
            DailyByHelper,
            DailyByRiyou,
        };


        /// <summary>
        /// Calendar is 0 so that monthly view indices line up with ModeMonthlyNames. Daily callers
        /// pass an index one lower, which is shifted by +1, so daily index 0 becomes SkdBox.
        /// </summary>
        public enum ViewType {
            None = -1,
            Calendar,
            SkdBox,
            SkdList,
            TLHoriz,
            TLVert
        };


        /// <summary>
        /// The four daily choices map to SkdBox through TLVert. There is one fewer than the monthly
        /// list because the daily views have no calendar.
        /// </summary>
        public static readonly string[] ModeDailyNames =
        {
            "リスト (縦:日)",
            "リスト (縦:時)",
            "[廃止予定]タイムライン (縦:日)",
            "[廃止予定]タイムライン (縦:時)"
        };

        public static readonly string[] ModeMonthlyNames =
        {
            "カレンダー",
            "リスト (縦:日)",
            "リスト (縦:時)",
            "[廃止予定]タイムライン (縦:日)",
            "[廃止予定]タイムライン (縦:時)"
        };

        /// <summary>
        /// Loads both settings objects once for the whole process. If deserialization yields
        /// nothing, a fresh default object is used, so the static fields are not left null by this
        /// constructor.
        /// </summary>
        static SkdBuilder()
        {
            var dbs = new DbSerializer(typeof(PrintSettings));
            PrintSettings = dbs.Deserialize() as PrintSettings;
            if (PrintSettings == null) PrintSettings = new PrintSettings();

            var dbs2 = new DbSerializer(typeof(PrintPreviewSettings));
            PrintPreviewSettings = dbs2.Deserialize() as PrintPreviewSettings;
            if (PrintPreviewSettings == null) PrintPreviewSettings = new PrintPreviewSettings();
        }

        /// <summary>
        /// Persists the current static settings through the same serializer types the static
        /// constructor reads, so changes take effect for later runs.
        /// </summary>
        public static void SaveSettings()
        {
            var dbs = new DbSerializer(typeof(PrintSettings));
            dbs.Serialize(PrintSettings);

            var dbs2 = new DbSerializer(typeof(PrintPreviewSettings));
            dbs2.Serialize(PrintPreviewSettings);
        }


        #region Fields

        /// <summary>
        /// Matches the repeated block of a template. Group name is the text after LOOP=, stopping
        /// at a space or hyphen, and group body is everything up to the closing marker. Because .*
        /// is greedy, the match runs to the last /LOOP marker.
        /// </summary>
        private const string replaceLoop = "<!-- LOOP=(?<name>[^ -]+) -->(?<body>.*)<!-- /LOOP -->";
        /// <summary>
        /// Substitution table shared by every fill step, keyed with the %% delimiters already in
        /// place. Later PutParameter calls overwrite earlier values.
        /// </summary>
        private Dictionary<string, string> m_htmlParams = new Dictionary<string, string>();

        private List<MonthlyItem> m_monthlyItems;
        /// <summary>
        /// Holds person ids in list monthly mode or yyyymmdd dates in daily mode. The daily code
        /// counts and walks it.
        /// </summary>
        private int[] m_list;
        private List<DailyItem> m_dailyItems;
        /// <summary>
        /// Items used only by the daily SkdList view. This is either the same list as m_dailyItems
        /// (when grouping by name) or a separately fetched list.
        /// </summary>
        private List<DailyItem> m_dailyItems2;

        private ModeType m_modeType = ModeType.None;
        private ViewType m_viewType = ViewType.None;

        #endregion


        #region Properties

        public List<MonthlyItem> MonthlyItems
        {
            get { return this.m_monthlyItems; }
            set { this.m_monthlyItems = value; }
        }

        public int Year { get; private set; }
        public int Month { get; private set; }

        private string inputHtmlName;
        public string InputHtmlName
        {
            get { return inputHtmlName; }
            // Prefixes the template folder, so callers pass only the file name, and reading the
            // property returns the prefixed path.
            set { inputHtmlName = "template\\" + value; }
        }

        private string outputHtmlName;
        public string OutputHtmlName
        {
            get { return outputHtmlName; }
            // Places the output under a fixed subfolder of PrtUtil.PERSONAL_DIR. Callers assign
            // only the file name.
            set { outputHtmlName = System.IO.Path.Combine(PrtUtil.PERSONAL_DIR, @"selrodor\peldevex\" + value); }
        }


        /// <summary>
        /// Shared by all builders. Changes made through one instance affect every later build and
        /// are saved only by SaveSettings.
        /// </summary>
        public static PrintSettings PrintSettings;
        public static PrintPreviewSettings PrintPreviewSettings;

        #endregion


        #region Constructor

        private SkdBuilder()
        {
            // Sets the stylesheet parameter directly with its %% delimiters; the key matches what
            // PutParameter would produce for CSS.
            this.m_htmlParams["%%CSS%%"] = "styles.css";
        }

        /// <summary>
        /// Builds a single-person monthly schedule. modeFlag chooses the data source and header
        /// texts, and id names the person. For example, year 2024 and month 3 give an output name
        /// ending _202403.html. Every branch assigns m_monthlyItems before MoveUpSixthWeek and the
        /// view selection use it.
        /// </summary>
        public SkdBuilder(int year, int month, int id, int viewType, SkdUtil.ModeFlag modeFlag)
            : this()
        {
            this.Year = year;
            this.Month = month;
            this.m_viewType = (ViewType)viewType;

            if (modeFlag == SkdUtil.ModeFlag.NotSet) {
                // 未設定
                this.m_modeType = ModeType.MonthlyRiyou;
                this.m_monthlyItems = SkdUtil.GetNotSetSchedule(this.Year, this.Month);
                this.OutputHtmlName = string.Format("other_未設定_{0:00}{1:00}.html", this.Year, this.Month);
                this.PutParameter(TAG_TITLE, "");
                this.PutParameter(TAG_NAMELABEL, "");
                this.PutParameter(TAG_NAME, "未設定 一覧");
            } else if (modeFlag == SkdUtil.ModeFlag.HelperOther) {
                // 外出名
                this.m_modeType = ModeType.MonthlyRiyou;
                this.m_monthlyItems = SkdUtil.GetHelperOtherSchedule(this.Year, this.Month, id);
                // The other-outing branch also looks the id up as a Riyou to build the file name
                // and heading.
                var riyou = PeldevexCache.GetRiyouByID(id);
                this.OutputHtmlName = string.Format("other_{0}{1}_{2:00}{3:00}.html", riyou.name1, riyou.name2, this.Year, this.Month);
                this.PutParameter(TAG_TITLE, "");
                this.PutParameter(TAG_NAMELABEL, "");
                this.PutParameter(TAG_NAME, riyou.GetName() + " 一覧");
            } else if (modeFlag == SkdUtil.ModeFlag.Riyou) {
                // 利用者
                this.m_modeType = ModeType.MonthlyRiyou;
                this.m_monthlyItems = SkdUtil.GetMonthlyList(SkdUtil.GetRiyouSchedule(this.Year, this.Month, id), SkdUtil.ModeFlag.Riyou);
                var riyou = PeldevexCache.GetRiyouByID(id);
                this.OutputHtmlName = string.Format("riyou_{0}{1}_{2:00}{3:00}.html", riyou.name1, riyou.name2, this.Year, this.Month);
                this.PutParameter(TAG_TITLE, "利用者スケジュール");
                this.PutParameter(TAG_NAMELABEL, "利用者氏名");
                this.PutParameter(TAG_NAME, riyou.GetName() + " 様");
            } else {
                // ヘルパー
                this.m_modeType = ModeType.MonthlyHelper;
                this.m_monthlyItems = SkdUtil.GetMonthlyList(SkdUtil.GetHelperSchedule(this.Year, this.Month, id), SkdUtil.ModeFlag.Helper);
                var helper = PeldevexCache.GetHelperByID(id);
                this.OutputHtmlName = string.Format("helper_{0}{1}_{2:00}{3:00}.html", helper.name1, helper.name2, this.Year, this.Month);
                this.PutParameter(TAG_TITLE, "ヘルパースケジュール");
                this.PutParameter(TAG_NAMELABEL, "ヘルパー名");
                this.PutParameter(TAG_NAME, helper.GetName());
            }

            // Runs after the items are loaded and before the view is chosen, so every template
            // sees the five-row layout when that setting is on.
            MoveUpSixthWeek();
            this.PutParameter(TAG_LOGOIMG, PrtUtil.IMG_TITLE);
            this.PutParameter(TAG_YEAR, this.Year.ToString());
            this.PutParameter(TAG_MONTH, this.Month.ToString());
            this.RefreshMonthlyView();
        }

        /// <summary>
        /// Builds one document covering several people for the month. Schedules for all ids are
        /// fetched at once and then reordered below to follow the order of ids. When no schedules
        /// come back, m_monthlyItems is null and GetTotalNumber reports -1.
        /// </summary>
        public SkdBuilder(int year, int month, int[] ids, int viewType, SkdUtil.ModeFlag modeFlag)
            : this()
        {
            this.Year = year;
            this.Month = month;
            this.m_list = ids;
            this.m_viewType = (ViewType)viewType;

            List<MonthlyItem> tmplist;
            if (modeFlag == SkdUtil.ModeFlag.Riyou) {
                this.m_modeType = ModeType.MonthlyRiyous;
                var schs = SkdUtil.GetRiyouSchedule(this.Year, this.Month, ids);
                tmplist = schs == null ? null : SkdUtil.GetMonthlyList(schs, modeFlag);
                this.OutputHtmlName = string.Format("riyou_monthlylist_{0:00}{1:00}.html", this.Year, this.Month);
                switch (this.m_viewType) {
                case ViewType.SkdBox:
                case ViewType.SkdList:
                case ViewType.TLHoriz:
                case ViewType.TLVert:
                    this.PutParameter(TAG_TITLE, "利用者月間スケジュールリスト");
                    break;
                default:
                    this.PutParameter(TAG_TITLE, "利用者スケジュール");
                    break;
                }
                this.PutParameter(TAG_NAMELABEL, "利用者氏名");
                this.PutParameter(TAG_NAME, "一覧");
            } else {
                this.m_modeType = ModeType.MonthlyHelpers;
                var schs = SkdUtil.GetHelperSchedule(this.Year, this.Month, ids);
                tmplist = schs == null ? null : SkdUtil.GetMonthlyList(schs, modeFlag);
                this.OutputHtmlName = string.Format("helper_monthlylist_{0:00}{1:00}.html", this.Year, this.Month);
                switch (this.m_viewType) {
                case ViewType.SkdBox:
                case ViewType.SkdList:
                case ViewType.TLHoriz:
                case ViewType.TLVert:
                    this.PutParameter(TAG_TITLE, "ヘルパー月間スケジュールリスト");
                    break;
                default:
                    this.PutParameter(TAG_TITLE, "ヘルパースケジュール");
                    break;
                }
                this.PutParameter(TAG_NAMELABEL, "ヘルパー名");
                this.PutParameter(TAG_NAME, "一覧");
            }

            // For each id in turn, the first matching item is moved from tmplist into
            // m_monthlyItems. Ids without an item are skipped. Iterating over ToArray lets Remove
            // run without changing the list being looped over.
            if (tmplist != null) {
                this.m_monthlyItems = new List<MonthlyItem>();
                foreach (int id in ids) {
                    foreach (MonthlyItem item in tmplist.ToArray()) {
                        if (item.user.id == id) {
                            tmplist.Remove(item);
                            this.m_monthlyItems.Add(item);
                            break;
                        }
                    }
                }
                // Any item whose user matches none of the ids would otherwise be silently dropped,
                // so the constructor stops with an exception instead.
                if (tmplist.Count > 0) throw new Exception("Remained the tmplist count: "+tmplist.Count);
            } else {
                this.m_monthlyItems = null;
            }

            MoveUpSixthWeek();
            this.PutParameter(TAG_LOGOIMG, PrtUtil.IMG_TITLE);
            this.PutParameter(TAG_YEAR, this.Year.ToString());
            this.PutParameter(TAG_MONTH, this.Month.ToString());
            this.RefreshMonthlyView();
        }

        /// <summary>
        /// Builds a document with one page per date in ymds, each a yyyymmdd integer. Year and
        /// month are taken from the first date only.
        /// </summary>
        public SkdBuilder(int[] ymds, List<DailyItem> dailyItems, int viewType, SkdUtil.ModeFlag modeFlag)
            : this()
        {
            // With no dates, the mode stays None, no template or output name is set, and
            // GetTotalNumber returns -1.
            if (ymds.Length == 0) return;
            this.Year = ymds[0] / 10000;
            // For example, 20240315 / 10000 gives 2024, and 20240315 / 100 = 202403 minus 202400
            // gives month 3.
            this.Month = ymds[0] / 100 - this.Year * 100;
            this.m_viewType = (ViewType)(viewType + 1);
            this.m_list = ymds;
            this.m_dailyItems  = dailyItems;
            if (modeFlag == SkdUtil.ModeFlag.Riyou) {
                this.m_modeType = ModeType.DailyByRiyou;
                // With DisplayGroupByName on, the list view reuses the caller's items. Otherwise
                // it fetches the month's list separately with the flag set to true.
                this.m_dailyItems2 = PrintSettings.DisplayGroupByName ? dailyItems : SkdUtil.GetRiyouDailyList(Year, Month, true);
                this.OutputHtmlName = string.Format("riyou_dailylist_{0:00}{1:00}.html", Year, Month);
                this.PutParameter(TAG_TITLE, "利用者日間スケジュール");
            } else {
                this.m_modeType = ModeType.DailyByHelper;
                this.m_dailyItems2 = PrintSettings.DisplayGroupByName ? dailyItems : SkdUtil.GetHelperDailyList(Year, Month, true);
                this.OutputHtmlName = string.Format("helper_dailylist_{0:00}{1:00}.html", Year, Month);
                this.PutParameter(TAG_TITLE, "ヘルパー日間スケジュール");
            }

            this.PutParameter(TAG_YEAR, this.Year.ToString());
            this.PutParameter(TAG_MONTH, this.Month.ToString());
            this.RefreshDailyView();
        }

        /// <summary>
        /// Switches an existing daily builder between the helper and user perspectives. It
        /// refetches both item lists for the stored year and month and keeps the same dates. It
        /// relies on m_list having been set by the daily constructor.
        /// </summary>
        public void Deprecated_SwitchDailyMode(SkdUtil.ModeFlag modeFlag)
        {
            if (this.m_list.Length == 0) return;

            if (modeFlag == SkdUtil.ModeFlag.Riyou) {
                this.m_modeType = ModeType.DailyByRiyou;
                this.m_dailyItems = SkdUtil.GetRiyouDailyList(Year, Month, false);
                this.m_dailyItems2 = PrintSettings.DisplayGroupByName ? this.m_dailyItems : SkdUtil.GetRiyouDailyList(Year, Month, true);
                this.OutputHtmlName = string.Format("riyou_dailylist_{0:00}{1:00}.html", Year, Month);
                this.PutParameter(TAG_TITLE, "利用者日間スケジュール");
            } else {
                this.m_modeType = ModeType.DailyByHelper;
                this.m_dailyItems = SkdUtil.GetHelperDailyList(Year, Month, false);
                this.m_dailyItems2 = PrintSettings.DisplayGroupByName ? this.m_dailyItems : SkdUtil.GetHelperDailyList(Year, Month, true);
                this.OutputHtmlName = string.Format("helper_dailylist_{0:00}{1:00}.html", Year, Month);
                this.PutParameter(TAG_TITLE, "ヘルパー日間スケジュール");
            }
            this.RefreshDailyView();
        }

        /// <summary>
        /// Folds the sixth calendar row into the first row, so a month that spans six weeks prints
        /// in five rows. This only happens when the MoveUpSixthWeek setting is on.
        /// </summary>
        private void MoveUpSixthWeek()
        {
            if (this.m_monthlyItems == null || !PrintSettings.MoveUpSixthWeek) return;

            foreach (MonthlyItem item in this.m_monthlyItems) {
                int m = DateTime.DaysInMonth(item.year, item.month);
                var dt = new DateTime(item.year, item.month, 1);
                int wstart = (int)dt.DayOfWeek;    // SUN=0
                // This counts calendar rows with the week starting on Sunday. For example, a
                // 31-day month that starts on Saturday (wstart 6) gives (31+6+6)/7 = 6 rows, while
                // one starting on Friday gives 42/7 = 6 as well.
                if ((m + wstart + 6) / 7 == 6) {
                    // Copies cells from index 35 onward into the leading cells of the first row,
                    // which are the blanks before day 1. In the Saturday example, day 30 (index
                    // 35) goes to Sunday and day 31 (index 36) goes to Monday. Blank cells are
                    // skipped, but j still advances, so the positions line up.
                    for (int i=5*7, j=0; i<item.items.Length; i++, j++) {
                        if (item.items[i].day == 0) continue;
                        item.items[j] = item.items[i];
                    }
                    // Drops the now-copied sixth row, leaving exactly 35 cells.
                    item.items = item.items.Take(5 * 7).ToArray();
                }
            }
        }

        /// <summary>
        /// Chooses the daily template. Calendar and None have no case here, so the template name
        /// stays as it was.
        /// </summary>
        private void RefreshDailyView()
        {
            switch (this.m_viewType) {
            case ViewType.SkdBox:
                this.InputHtmlName = "dailyScheduleBox.tpl.html";
                break;
            case ViewType.SkdList:
                switch (this.m_modeType) {
                case ModeType.DailyByHelper:
                    // Re-derives the list-view items on each switch, so a DisplayGroupByName
                    // change made since construction is picked up.
                    this.m_dailyItems2 = PrintSettings.DisplayGroupByName ? this.m_dailyItems : SkdUtil.GetHelperDailyList(Year, Month, true);
                    break;
                case ModeType.DailyByRiyou:
                    this.m_dailyItems2 = PrintSettings.DisplayGroupByName ? this.m_dailyItems : SkdUtil.GetRiyouDailyList(Year, Month, true);
                    break;
                }
                this.InputHtmlName = "dailyScheduleList.tpl.html";
                break;
            case ViewType.TLHoriz:
                this.InputHtmlName = "dailyTimelineHoriz.tpl.html";
                break;
            case ViewType.TLVert:
                this.InputHtmlName = "dailyTimelineVert.tpl.html";
                break;
            }
        }

        /// <summary>
        /// Chooses the monthly template. Calendar and any unknown view fall back to the plain
        /// monthly calendar template.
        /// </summary>
        private void RefreshMonthlyView()
        {
            switch (this.m_viewType)
            {
            case ViewType.SkdBox:
                this.InputHtmlName = "monthlyScheduleBox.tpl.html";
                break;
            case ViewType.SkdList:
                this.InputHtmlName = "monthlyScheduleList.tpl.html";
                break;
            case ViewType.TLHoriz:
                this.InputHtmlName = "monthlyTimelineHoriz.tpl.html";
                break;
            case ViewType.TLVert:
                this.InputHtmlName = "monthlyTimelineVert.tpl.html";
                break;
            default:
                this.InputHtmlName = "monthlySchedule.tpl.html";
                break;
            }
        }
        #endregion


        #region Public Methods

        /// <summary>
        /// Wraps the key in %% to match the template placeholders. Repeating a key replaces its
        /// earlier value.
        /// </summary>
        public void PutParameter(string key, string val)
        {
            this.m_htmlParams["%%" + key + "%%"] = val;
        }

        /// <summary>
        /// Takes the same index the constructors receive and applies the daily +1 shift only in
        /// daily modes, then reselects the template.
        /// </summary>
        public void SetViewType(int type)
        {
            switch (this.m_modeType) {
            case ModeType.DailyByHelper:
            case ModeType.DailyByRiyou:
                this.m_viewType = (ViewType)(type+1);
                this.RefreshDailyView();
                break;
            default:
                this.m_viewType = (ViewType)type;
                this.RefreshMonthlyView();
                break;
            }
        }

        public ModeType GetModeType()
        {
            return this.m_modeType;
        }

        /// <summary>
        /// Gives the number of pages the build will report progress over: people for monthly modes
        /// and dates for daily modes. It returns -1 when nothing is loaded or the mode is None.
        /// </summary>
        public int GetTotalNumber()
        {
            switch (this.m_modeType) {
            case ModeType.MonthlyHelper:
            case ModeType.MonthlyHelpers:
            case ModeType.MonthlyRiyou:
            case ModeType.MonthlyRiyous:
                if (this.m_monthlyItems == null) return -1;
                return this.m_monthlyItems.Count;
            case ModeType.DailyByHelper:
            case ModeType.DailyByRiyou:
                return this.m_list.Length;
            }
            return -1;
        }

        /// <summary>
        /// Fills the chosen template and writes the output file. It returns false only when the
        /// BackgroundWorker cancels a looped build, and the file is not written in that case. The
        /// template is read up front even for the single monthly path, which fills from the file
        /// name instead.
        /// </summary>
        public bool Create(BackgroundWorker bw)
        {
            var msg = (string)null;
            var template = PrtUtil.ReadFile(this.InputHtmlName);

            switch (this.m_modeType) {
            case ModeType.DailyByHelper:
            case ModeType.DailyByRiyou:
                msg = this.DoProcessDailyList(bw, template);
                break;
            case ModeType.MonthlyHelper:
            case ModeType.MonthlyRiyou:
                // The single monthly path only sets CALBODY and SYUKEI, then lets PrtUtil fill the
                // whole template from the parameter table.
                this.DoProcessMonthly();
                PrtUtil.MakeFilledFile(this.InputHtmlName, this.OutputHtmlName, this.m_htmlParams);
                return true;
            case ModeType.MonthlyHelpers:
            case ModeType.MonthlyRiyous:
                msg = this.DoProcessMonthlyMulti(bw, template);
                break;
            }

            // A null result means the loop saw CancellationPending, so nothing is written.
            if (msg == null) return false;
            
            PrtUtil.WriteFile(this.OutputHtmlName, msg);

            return true;
        }
        #endregion


        #region Private Methods

        /// <summary>
        /// Renders one page per date by filling the template's LOOP body with that date's DAY and
        /// CALBODY, then joins the pages with break divs. The text outside the loop is filled once,
        /// before any per-date values are set.
        /// </summary>
        private string DoProcessDailyList(BackgroundWorker bw, string template)
        {
            int colspan = PrintSettings.ColumnSpan;
            int timeint = PrintSettings.TimeInterval;
            var loopBody = "";

            var ret = new StringBuilder(template.Length * 2);
            // Singleline lets the body span several template lines.
            Regex rx = new Regex(replaceLoop, RegexOptions.Singleline);
            Match m = rx.Match(template);
            if (m.Success) {
                template = template.Replace(m.Groups[0].Value, "{{targetbody}}");
                // Fills the surrounding page now, while the table still holds only the header
                // values. The per-date values set later in the loop therefore never reach the
                // header.
                template = PrtUtil.SimpleTemplate(template, this.m_htmlParams);
                loopBody = m.Groups["body"].Value;
            }
            for (int n=0; n<this.m_list.Length; n++) {
                int ymd = this.m_list[n];
                // Checked before each page so a cancel stops promptly; the partial output is
                // discarded.
                if (bw.CancellationPending) return null;
                // Reports a 1-based page count rather than a percentage; the count matches
                // GetTotalNumber.
                bw.ReportProgress(n + 1);
                // Gives the day of month, for example 20240315 % 100 = 15.
                this.PutParameter(TAG_DAY, "" + ymd % 100);

                switch (this.m_viewType)
                {
                case ViewType.SkdBox:
                    this.PutParameter(TAG_CALBODY, SkdFormatter.MakeDailyTableStr(ymd, this.m_dailyItems, colspan));
                    break;
                case ViewType.SkdList:
                    this.PutParameter(TAG_CALBODY, SkdFormatter.MakeDailyTableStr(ymd, this.m_dailyItems2));
                    break;
                case ViewType.TLHoriz:
                    this.PutParameter(TAG_CALBODY, SkdFormatter.MakeDailyTimelineTableStr(ymd, this.m_dailyItems, timeint));
                    break;
                case ViewType.TLVert:
                    this.PutParameter(TAG_CALBODY, SkdFormatter.MakeDailyTimelineTableStr(ymd, this.m_dailyItems, timeint, colspan));
                    break;
                }
                ret.Append(PrtUtil.SimpleTemplate(loopBody, this.m_htmlParams));
                // Separator after every page. Its class is the hook the page-break styling relies
                // on.
                ret.Append("\r\n<div class=\"break\"><span>&nbsp;</span></div>\r\n");
            }
            // The separator is 48 characters long. Removing the last 46 takes off the div and
            // trailing CRLF after the final page, leaving only that separator's leading CRLF.
            ret.Remove(ret.Length - 46, 46);

            return template.Replace("{{targetbody}}", ret.ToString());
        }

        /// <summary>
        /// Sets CALBODY and SYUKEI for the single monthly path. Content is rendered only when
        /// exactly one person's items were loaded.
        /// </summary>
        private void DoProcessMonthly()
        {
            bool trackTotals = PrintSettings.DisplayServiceTotal;
            int colspan = PrintSettings.ColumnSpan;
            int timeint = PrintSettings.TimeInterval;

            // Each view type selects a different SkdFormatter table, and the box and vertical
            // views also take the column span. Totals are included only when DisplayServiceTotal
            // is on.
            if (this.m_monthlyItems.Count == 1) {
                switch (this.m_viewType)
                {
                case ViewType.Calendar:
                    this.PutParameter(TAG_CALBODY, SkdFormatter.MakeMonthlyTableStr(this.m_monthlyItems[0]));
                    break;
                case ViewType.SkdBox:
                    this.PutParameter(TAG_CALBODY, SkdFormatter.MakeMonthlyListTableStr(this.m_monthlyItems[0], colspan));
                    break;
                case ViewType.SkdList:
                    this.PutParameter(TAG_CALBODY, SkdFormatter.MakeMonthlyListTableStr(this.m_monthlyItems[0]));
                    break;
                case ViewType.TLHoriz:
                    this.PutParameter(TAG_CALBODY, SkdFormatter.MakeMonthlyTimelineTableStr(this.m_monthlyItems[0], timeint));
                    break;
                case ViewType.TLVert:
                    this.PutParameter(TAG_CALBODY, SkdFormatter.MakeMonthlyTimelineTableStr(this.m_monthlyItems[0], timeint, colspan));
                    break;
                }
                if (trackTotals)
                    this.PutParameter(TAG_TOTAL, SkdFormatter.MakeMonthlyTotalStr(this.m_monthlyItems[0]));
                else
                    this.PutParameter(TAG_TOTAL, "");
            } else {
                // With zero or several items, the page gets no schedule body and no totals.
                this.PutParameter(TAG_CALBODY, "");
                this.PutParameter(TAG_TOTAL, "");

                if (this.m_viewType == ViewType.Calendar) {
                    int yyear, mmonth;
                    // Rebuilds the month from the stored YEAR and MONTH values and accepts it only
                    // if both parse and the month is 1 to 12. For example, 2024 and 3 give
                    // 20240300, from which an empty calendar grid is made.
                    if (Int32.TryParse(this.m_htmlParams["%%YEAR%%"], out yyear) && Int32.TryParse(this.m_htmlParams["%%MONTH%%"], out mmonth) && yyear > 0 && mmonth > 0 && mmonth < 13) {
                        this.PutParameter(TAG_CALBODY, SkdFormatter.MakeMonthlyTableStr(SkdUtil.MakeMonthlyItem(yyear * 10000 + mmonth * 100)));
                    }
                }
            }
        }

        /// <summary>
        /// Renders one page per person for the list monthly modes, resetting NAME, CALBODY and
        /// SYUKEI before each LOOP body is filled. The surrounding page is filled first, so its
        /// heading keeps the value set in the constructor.
        /// </summary>
        private string DoProcessMonthlyMulti(BackgroundWorker bw, string template)
        {
            bool trackTotals = PrintSettings.DisplayServiceTotal;
            int colspan = PrintSettings.ColumnSpan;
            int timeint = PrintSettings.TimeInterval;
            var loopBody = "";

            var ret = new StringBuilder(template.Length * 2);
            Regex rx = new Regex(replaceLoop, RegexOptions.Singleline);
            Match m = rx.Match(template);
            if (m.Success) {
                template = template.Replace(m.Groups[0].Value, "{{targetbody}}");
                // The outer template is filled here, before the loop overwrites NAME, so the
                // header text comes from the constructor.
                template = PrtUtil.SimpleTemplate(template, this.m_htmlParams);
                loopBody = m.Groups["body"].Value;
            }
            for (int n=0; n<this.m_monthlyItems.Count; n++) {
                if (bw.CancellationPending) return null;
                bw.ReportProgress(n + 1);

                switch (this.m_viewType)
                {
                case ViewType.Calendar:
                    // The calendar view uses the display name and adds the honorific only for
                    // Riyou users. The other views join name1 and name2 directly.
                    this.PutParameter(TAG_NAME, this.m_monthlyItems[n].user.GetName() + (this.m_monthlyItems[n].user is Riyou ? " 様" : ""));
                    this.PutParameter(TAG_CALBODY, SkdFormatter.MakeMonthlyTableStr(this.m_monthlyItems[n]));
                    break;
                case ViewType.SkdBox:
                    this.PutParameter(TAG_NAME, this.m_monthlyItems[n].user.name1 + this.m_monthlyItems[n].user.name2);
                    this.PutParameter(TAG_CALBODY, SkdFormatter.MakeMonthlyListTableStr(this.m_monthlyItems[n], colspan));
                    break;
                case ViewType.SkdList:
                    this.PutParameter(TAG_NAME, this.m_monthlyItems[n].user.name1 + this.m_monthlyItems[n].user.name2);
                    this.PutParameter(TAG_CALBODY, SkdFormatter.MakeMonthlyListTableStr(this.m_monthlyItems[n]));
                    break;
                case ViewType.TLHoriz:
                    this.PutParameter(TAG_NAME, this.m_monthlyItems[n].user.name1 + this.m_monthlyItems[n].user.name2);
                    this.PutParameter(TAG_CALBODY, SkdFormatter.MakeMonthlyTimelineTableStr(this.m_monthlyItems[n], timeint));
                    break;
                case ViewType.TLVert:
                    this.PutParameter(TAG_NAME, this.m_monthlyItems[n].user.name1 + this.m_monthlyItems[n].user.name2);
                    this.PutParameter(TAG_CALBODY, SkdFormatter.MakeMonthlyTimelineTableStr(this.m_monthlyItems[n], timeint, colspan));
                    break;
                }
                if (trackTotals)
                    this.PutParameter(TAG_TOTAL, SkdFormatter.MakeMonthlyTotalStr(this.m_monthlyItems[n]));
                else
                    this.PutParameter(TAG_TOTAL, "");

                ret.Append(PrtUtil.SimpleTemplate(loopBody, this.m_htmlParams));
                ret.Append("\r\n<div class=\"break\"><span>&nbsp;</span></div>\r\n");
            }
            // This trims the final separator in the same way as the daily list: 46 of its 48
            // characters are removed, leaving its leading CRLF.
            ret.Remove(ret.Length - 46, 46);

            return template.Replace("{{targetbody}}", ret.ToString());
        }
        #endregion
    }
}
