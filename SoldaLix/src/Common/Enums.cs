namespace SoldaLix.Common
{
    /// <summary>
    /// ソートモード
    /// </summary>
    public enum SortMode
    {
        NameToTime,     // 名前順
        TimeToName,     // 時間帯別
    }

    /// <summary>
    /// 表示モード
    /// </summary>
    public enum ViewMode
    {
        Daily,          // 日間表示
        Monthly         // 月間表示
    }

    /// <summary>
    /// 表示種別
    /// </summary>
    public enum ViewType
    {
        Riyou,          // 利用者
        Helper          // ヘルパー
    }
}
