/*
 * Holds the signed-in user's id, group ids, level, display name and license tier in static fields
 * shared by the whole program, and decides whether the free edition's limit is exceeded.
 */
using System.Windows.Forms;
using SynoTec.Model.User;

namespace SynoTec
{
    /// <summary>
    /// ログイン情報
    /// </summary>
    public static class LoginHelper
    {
        public static int id;
        public static int[] grp;
        public static int level;
        public static string name;
		public static LicenseType license;

        /// <summary>
        /// ログイン情報を設定する
        /// </summary>
        /// <param name="h"></param>
        public static void Set(Helper h)
        {
            // A null helper means no one is signed in; it resets every field to guest values
            // except license, which is left as it is.
            if (h == null)
            {
                id = 0;
				grp = null;
                level = 0;
                name = "ゲスト";
                return;
            }
            id = h.id;
			grp = PeldevexRoleManager.GetGroupId(id);
            level = h.level;
            name = h.GetName();
        }

		/// <summary>
		/// 無料版の制限スケジュールを超えているか
		/// </summary>
		/// <returns></returns>
		public static bool IsLimitedFree()
		{
			// Any license ordered above LimitedFree skips the count and is never limited.
			if (license > LicenseType.LimitedFree)
			{
				return false;
			}

			PeldevexUtil.CountValidRiyHlp();

			// The limit is passed when either count reaches 11 or more.
			if (PeldevexUtil.ValidHlpNum > 10 || PeldevexUtil.ValidRiyNum > 10)
			{
				license = LicenseType.LimitedFree;
				return true;
			}

			// The field is reset to Free here, so a LimitedFree state goes away once both counts
			// drop to 10 or fewer.
			license = LicenseType.Free;
			return false;
		}
    }
}
