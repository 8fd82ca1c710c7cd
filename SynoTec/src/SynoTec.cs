/*
 * Holds shared enums for the database kind, the database error category, permission operations
 * with Japanese labels, and license tiers. It also holds three static holders that keep a copied
 * schedule or template model with its ids between screens.
 */
namespace SynoTec
{

    using System.ComponentModel;

    public enum DatabaseType
    {
        MS_Access,
        SQLServer,
        MySQL,
        SQLite
    }

    public enum DbExceptionType
    {
        DuplicateValue,
        ForeignKeyConstraint,
        Error
    }

    /// <summary>
    /// None of these members has an explicit value, so each is numbered by its position from 0.
    /// Inserting or reordering members changes the numbers of all later ones.
    /// </summary>
    public enum KOps
    {
        [Description("環境設定")]
        manage_settings,
		[Description("共通基本設定")]
		manage_settings_core,
        [Description("各種マスタメンテナンス")]
        manage_master,
		[Description("パスワード一括設定")]
		manage_master_pwd,
		[Description("他管理者設定変更")]
		manage_master_lvl,
		[Description("PSBインポート/エクスポート")]
		manage_psb,
        [Description("グループ編集")]
        manage_groups,
		[Description("メール送信")]
		manage_mail,
		[Description("テンプレート作成")]
		manage_template,
        [Description("月間スケジュール転記")]
        manage_copy,
		[Description("月間スケジュール転記（月単位）")]
		manage_copy_month,
		[Description("月間スケジュール転記（一部修正）")]
		manage_copy_schedule,
		[Description("月間スケジュール転記（応用転記）")]
		manage_copy_with,
        [Description("印刷一括")]
        manage_print_all,
        [Description("印刷利用者")]
        manage_print_riyou,
        [Description("職員スケジュール")]
        manage_helper_schedule,
        [Description("月間スケジュール（利用者）")]
        manage_riyou_schedule,
        [Description("日付スケジュール")]
        manage_day_schedule,
        [Description("月間スケジュール（一括削除）")]
        delete_schedule,
        [Description("月間スケジュール（個別削除）")]
        delete_schedule_one,
        [Description("月間スケジュール（他職員編集可能）")]
        edit_schedule_helper,
        [Description("月間スケジュール（応援者編集可能）")]
        edit_schedule_other,
        [Description("過去の支援記録等　閲覧・印刷")]
        view_past_schedule,
        [Description("印刷メニュー非表示")]
        view_past_schedule_menu,
		/// <summary>
		/// This and the next two members carry the same label text, so the label alone cannot tell
		/// them apart.
		/// </summary>
		[Description("システム管理者 限定")]
		manage_master_owner_only,
        [Description("システム管理者 限定")]
        manage_schedule_owner_only,
        [Description("システム管理者 限定")]
        manage_schedule_read_only,
		[Description("日付スケジュール/マウス日付移動")]
		x_day_schedule,
    }

	public enum LicenseType
	{
        LimitedFree,
        Free,
        SmallBusiness,
	}

	/// <summary>
	/// Static fields form a single process-wide slot; each assignment replaces what was held
	/// before.
	/// </summary>
	public static class ScdRiyClip
    {
        public static Domain.RiyouEventEx model;
        public static int riy;
        public static int hlp;
	}

	public static class ScdHlpClip
	{
        public static int jump;
        public static int list;
        /// <summary>
        /// Holds a reference to the model itself, so later edits to that object show up here.
        /// </summary>
        public static Domain.RiyouEventEx model;
        public static int riy;
        public static int hlp;
	}

	public static class ScdTplClip
	{
		/// <summary>
		/// Holds the TemplateScdEx instance itself together with a riy, in one shared slot.
		/// </summary>
		public static Domain.TemplateScdEx model;
		public static int riy;
	}
}
