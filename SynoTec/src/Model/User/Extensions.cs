/*
 * Two parallel display-mode enums with Japanese Description labels: full name, nickname, or time
 * slot followed by full name.
 */
using System.ComponentModel;

namespace SynoTec.Model.User
{
	public enum HlpViewType
	{
		[Description("フルネーム表示")]
		Fullname,
		[Description("ニックネーム表示")]
		Nickname,
		[Description("時間帯→フルネーム")]
		HPlus,
	}

	public enum RiyViewType
	{
		[Description("フルネーム表示")]
		Fullname,
		[Description("ニックネーム表示")]
		Nickname,
		[Description("時間帯→フルネーム")]
		RPlus,
	}
}
