using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using SynoTec.Model.User;

namespace SynoTec
{
    /// <summary>
    /// メール設定管理クラスです
    /// </summary>
    [Serializable()]
    public class MailSettings
    {
        //-----------------------------サーバー設定

        /// <summary>
        /// 送信専用メールアドレス
        /// </summary>
        public string Addr { get; set; }

        /// <summary>
        /// エラー通知先
        /// </summary>
        public string ErrorNotify { get; set; }

        /// <summary>
        /// ユーザー名
        /// </summary>
        public string User { get; set; }

        /// <summary>
        /// パスワード
        /// </summary>
        public string Pass { get; set; }

        /// <summary>
        /// テストメールのあて先
        /// </summary>
        public string TestTo { get; set; }

        /// <summary>
        /// 機密のため送信通知をCc:する
        /// </summary>
        public bool NotifyAdmin { get; set; }

        /// <summary>
        /// 受信・IMAPサーバー
        /// </summary>
        public string RecvSvr { get; set; }

        /// <summary>
        /// 受信・IMAPポート
        /// </summary>
        public int RecvSvrPort { get; set; }

        /// <summary>
        /// 送信・SMTPサーバー
        /// </summary>
        public string SendSvr { get; set; }

        /// <summary>
        /// 送信・SMTPポート
        /// </summary>
        public int SendSvrPort { get; set; }

        //-----------------------------メール送信

        /// <summary>
        /// 送信時刻(hhmm)
        /// </summary>
        public int TimeHourMinute { get; set; }

        /// <summary>
        /// 前日メッセージ(分前)
        /// </summary>
        public int PrevMinute { get; set; }

        /// <summary>
        /// 何秒間隔でサーバーを監視するか(秒間隔)
        /// </summary>
        public int PollingSecond { get; set; }

        /// <summary>
        /// 利用者フリーメモをスケジュールメールに記録する
        /// </summary>
        public bool ShowRiyFreeMemo { get; set; }

        /// <summary>
        /// 対象となるレベル
        /// </summary>
        public int TargetLevel { get; set; }

        /// <summary>
        /// 送信形式0=案内モード,1=提供票モード,2=HTML送信,3=短文返信
        /// </summary>
        public int MailType { get; set; }

        /// <summary>
        /// 独自ネット参照報告先URL
        /// </summary>
        public string Url { get; set; }

        //-----------------------------開始終了

        /// <summary>
        /// 開始終了調査を行う
        /// </summary>
        public bool InOutCheck { get; set; }

        //-----------------------------定型文

        /// <summary>
        /// 自動送信メール定型文　前挨拶
        /// </summary>
        public string SvcSetTop { get; set; }

        /// <summary>
        /// 自動送信メール定型文　後挨拶
        /// </summary>
        public string SvcSetBottom { get; set; }

        /// <summary>
        /// 当日メール　スケジュール　件名
        /// </summary>
        public string ScdSubject { get; set; }

        /// <summary>
        /// 当日メール　スケジュール　定型文
        /// </summary>
        public string ScdBody { get; set; }

        /// <summary>
        /// 当日メール　スケジュール繰り返し部分　定型文
        /// </summary>
        public string ScdRepeatBody { get; set; }

        /// <summary>
        /// 当日メール　スケジュールなし　定型文
        /// </summary>
        public string ScdNoneBody { get; set; }

        /// <summary>
        /// 前日メッセージ　件名
        /// </summary>
        public string PriorSubject { get; set; }

        /// <summary>
        /// 前日メッセージ　定型文
        /// </summary>
        public string PriorBody { get; set; }

		/// <summary>
		/// 提供票・事前送信の開始終了確認の定型文
		/// </summary>
		public string InPriorBody { get; set; }

		/// <summary>
		/// 提供票・開始時
		/// </summary>
		public string InBody { get; set; }

		/// <summary>
		/// 提供票・終了時
		/// </summary>
		public string OutBody { get; set; }

        //-----------------------------

        public MailSettings()
        {
            // The defaults are the Gmail servers: IMAP over SSL on 993 and SMTP with STARTTLS on
            // 587.
            RecvSvr = "imap.gmail.com";
            RecvSvrPort = 993;
            SendSvr = "smtp.gmail.com";
            SendSvrPort = 587;
            // 1700 is an hhmm value, meaning 17:00.
            TimeHourMinute = 1700;
            PrevMinute = 0;
            PollingSecond = 1800;		// 30分

            SvcSetTop = "自動送信スケジュールメール";
            SvcSetBottom = "";
            // The subject text holds .NET date format letters (yyyy, M, d), which suggests it goes
            // through a date format before sending.
            ScdSubject = "yyyy年M月d日のスケジュール";
            // Text in {{...}} is a placeholder. A name=label form such as {{同行ヘルパー=[同行ヘルパー]}}
            // carries a label with it, and {{※繰返※}} marks where ScdRepeatBody repeats once per
            // booking.
            ScdBody = "{{ヘルパー姓}}ヘルパー\n" +
                "\n" +
                "{{ネット閲覧}}\n" +
                "\n" +
                "{{定型文前}}\n" +
                "\n" +
                "{{※繰返※}}\n" +
                "\n" +
                "{{利用者フリーメモ=利用者フリーメモ}}\n" +
                "\n" +
                "{{ヘルパーフリーメモ=ヘルパーフリーメモ}}\n" +
                "\n" +
                "{{定型文後}}";
            ScdRepeatBody = "{{時間}}\n" +
                "{{利用者姓名}}({{サービス名}})\n" +
                "{{事前メモ}}\n" +
                "\n" +
                "{{同行ヘルパー=[同行ヘルパー]}}";
            ScdNoneBody = @"M月d日のスケジュールはありません。";
            PriorSubject = @"かいすけ";
            // The prior-notice template uses {{分前}} for the minutes before start and {{開始終了管理}}
            // for the start/end check text.
            PriorBody = "{{ヘルパー姓}}ヘルパー\n" +
                "\n" +
                "サービス開始{{分前}}分前です。\n" +
                "{{開始終了管理}}\n" +
                "\n" +
                "{{時間}}\n" +
                "{{利用者姓名}}({{サービス名}})\n" +
                "{{事前メモ}}\n" +
                "\n" +
                "{{同行ヘルパー=[同行ヘルパー]}}";
			InPriorBody = "\n" +
				"サービス開始時に\n" +
				"返信して下さい。";
			// InBody and OutBody are replies for the start and end reports, and {{時刻}} stands for
			// the time of the report.
			InBody = "{{時刻}} サービス開始\n" +
				"受け付けました。\n" +
				"\n" +
				"サービス終了後に\n" +
				"返信して下さい。";
			OutBody = "{{時刻}} サービス終了\n" +
				"受け付けました。\n" +
				"\n" +
				"お疲れ様でした。";
        }

    }

}
