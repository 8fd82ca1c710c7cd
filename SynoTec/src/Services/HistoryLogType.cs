/*
 * Log event kinds grouped by explicit starting numbers: 1 for login, from 6 for PSB, 11 schedule,
 * 21 mail, 31 service master, 36, 41 and 51 for the other masters.
 */
using System.ComponentModel;

namespace SynoTec.Services
{
	public enum HistoryLogType
	{
		[Description("")]
		Empty = 0,
		[Description("ログイン")]
		Login = 1,

		/// <summary>
		/// Members without a value take the previous one plus one, so PsbExport is 7 and HlpChange
		/// is 43.
		/// </summary>
		[Description("PSBデータインポート")]
		PsbImport = 6,
		[Description("PSBデータエクスポート")]
		PsbExport,

		[Description("スケジュール追加")]
		SkdAdd = 11,
		[Description("スケジュール削除")]
		SkdRemove,
		[Description("スケジュール変更")]
		SkdChange,
		[Description("スケジュール応援者変更")]
		SkdHlpChg,

		[Description("メール送信")]
		MailSend = 21,

		[Description("サービスマスタ追加")]
		SvcAdd = 31,
		[Description("サービスマスタ削除")]
		SvcRemove,
		[Description("サービスマスタ変更")]
		SvcChange,

		[Description("その他職員マスタ追加")]
		HlpOthAdd = 36,
		[Description("その他職員マスタ削除")]
		HlpOthRemove,
		[Description("その他職員マスタ変更")]
		HlpOthChange,

		[Description("職員マスタ追加")]
		HlpAdd = 41,
		[Description("職員マスタ削除")]
		HlpRemove,
		[Description("職員マスタ変更")]
		HlpChange,
		/// <summary>
		/// Set explicitly to 45, so 44 is skipped.
		/// </summary>
		[Description("職員マスタパスワード変更")]
		HlpPwdChg = 45,

		[Description("利用者マスタ追加")]
		RiyAdd = 51,
		[Description("利用者マスタ削除")]
		RiyRemove,
		[Description("利用者マスタ変更")]
		RiyChange,
	}
}
