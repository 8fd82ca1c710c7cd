using System;
using SynoTec.Model.User;

namespace SynoTec
{
    /// <summary>
    /// 印刷設定クラスです
    /// </summary>
    [Serializable()]
    public class PrintSettings
    {
        public bool DisplayServiceHours { get; set; } = true;
        public bool DisplayServiceType { get; set; } = true;
        public bool DisplayServiceTotal { get; set; } = true;
        public bool DisplayBeforeMemo { get; set; } = true;
        public int BeforeMemoMaxLine { get; set; } = 2;
        public bool DisplayFreeMemo { get; set; } = true;
        public bool DisplayHolidayName { get; set; } = true;
        public bool DisplayAllHelpers { get; set; }
        public bool DisplayDokoHelpers { get; set; }
        public bool DisplayGroupByName { get; set; }
        public bool DisplaySeparateOtherSum { get; set; }
        public bool UnDisplayHelpers { get; set; }
        public bool ViewTimeByHH { get; set; }
        public bool MoveUpSixthWeek { get; set; }
        public HlpViewType HelperViewType { get; set; }
        public RiyViewType RiyouViewType { get; set; }

        /// <summary>日別一覧の横並び人数</summary>
        public int ColumnSpan { get; set; } = 4;
        /// <summary>タイムラインの刻み（分）</summary>
        public int TimeInterval { get; set; } = 15;
        /// <summary>1 で予定の区切り線を引く</summary>
        public int ScheduleDivideLine { get; set; }
        public string DayCellHeight { get; set; } = "80";
        public string ScheduleFontSize { get; set; } = "9";
        public string FreeMemoFontSize { get; set; } = "9";
        public string LogoNameAppend { get; set; } = "";
        public bool UsePrintTemplate { get; set; }
    }

    /// <summary>
    /// 印刷プレビューの余白設定クラスです
    /// </summary>
    [Serializable()]
    public class PrintPreviewSettings
    {
        public bool UseMargin { get; set; }
        public float MarginLeft { get; set; } = 10;
        public float MarginRight { get; set; } = 10;
        public float MarginTop { get; set; } = 10;
        public float MarginBottom { get; set; } = 10;
    }
}
