using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using SynoTec.Model.User;

namespace SynoTec
{
    /// <summary>
    /// 設定クラスです
    /// </summary>
    [Serializable()]
    public class PeldevexSetting
    {
        //-----------------------------商品登録

        /// <summary>
        /// レジストリキー
        /// </summary>
        public string RegKey { get; set; }

        /// <summary>
        /// レジストリコード
        /// </summary>
        public string RegCode { get; set; }

        //-----------------------------システム

        /// <summary>
        /// ログイン状態を隠す
        /// </summary>
        public bool HideLogin { get; set; }

        /// <summary>
        /// 障害者区分支給認定者一括更新Ⅱ実行番号
        /// </summary>
        public int PsbJigNo { get; set; }

        /// <summary>
        /// 介護給付費明細書入力
        /// </summary>
        public bool PsbImpKaigo { get; set; }

        /// <summary>
        /// 最後の処理日付
        /// </summary>
        public int LastChkPsbMonth { get; set; }

        /// <summary>
        /// 最後の処理日付
        /// </summary>
        public string LastChkPsbDate { get; set; }

        //-----------------------------スケジュール

        /// <summary>
        /// 土曜日日曜日 背景時刻表の背景色を変える
        /// </summary>
        public bool SatSunBack { get; set; }

        /// <summary>
        /// スケジュール背景色　利用者名
        /// </summary>
        public bool NameBack { get; set; }

        /// <summary>
        /// スケジュールに予約担当を表示する
        /// </summary>
        public bool ShowBookingTanto { get; set; }

        /// <summary>
        /// ID表示
        /// </summary>
        public bool ShowUserId { get; set; }

        /// <summary>
        /// 時間割規格表示
        /// </summary>
        public bool ShowItemId { get; set; }

        /// <summary>
        /// ヘルパー表示方法
        /// </summary>
        public HlpViewType HelperViewType { get; set; }

        /// <summary>
        /// 利用者表示方法
        /// </summary>
        public RiyViewType RiyouViewType { get; set; }

        /// <summary>
        /// 時刻水平線の間隔（分）
        /// </summary>
        public int InterScdMin { get; set; }

        //-----------------------------文字フォント

        /// <summary>
        /// システムフォント　フォント名
        /// </summary>
        public string SystemFontName { get; set; }

        /// <summary>
        /// システムフォント　フォントサイズ
        /// </summary>
        public float SystemFontSize { get; set; }

        //-----------------------------スケジュールのセルのコピー

        /// <summary>
        /// メモ１を含めて貼り付けることがある
        /// </summary>
        public bool CopyWithMemo1 { get; set; }

        //-----------------------------時間割

        /// <summary>
        /// 備考欄編集の無い人物は編集不可
        /// </summary>
        public bool EnableRiyBk { get; set; }

        //-----------------------------操作ログ

        /// <summary>
        /// 記録する
        /// </summary>
        public bool EnableLog { get; set; }

        /// <summary>
        /// ログイン履歴を記録する
        /// </summary>
        public bool EnableLogLogin { get; set; }

        //-----------------------------自動ロック

        /// <summary>
        /// 操作がなかった場合にロックする(分後)
        /// </summary>
        public int MinForAutoLock { get; set; }

        //-----------------------------

        public PeldevexSetting()
            : base()
        {
            // Defaults that apply when a setting has no stored value: the login state is hidden,
            // the font is the Windows Forms default, user IDs are shown, and auto-lock happens
            // after 30 minutes.
            HideLogin = true;
            SystemFontName = Control.DefaultFont.Name;
            SystemFontSize = Control.DefaultFont.Size;
            ShowUserId = true;
            HelperViewType = HlpViewType.HPlus;
            RiyouViewType = RiyViewType.Nickname;
            MinForAutoLock = 30;
        }

    }

}
