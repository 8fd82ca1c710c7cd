/*
 * Loads role and group data once, in the static constructor, and serves it to the rest of the
 * client. Each master kind is kept twice: a private "original" array holding the last loaded or
 * saved state, and a public list deep-cloned from it for editing. Each save method sends the
 * edited list together with its original to the repository, then takes a new snapshot. GetGroupId,
 * GetGroupHelpers, GetGroupRiyous and UserCan read only the originals, so unsaved edits do not
 * affect them. GetOwnerRiyous and GetOwnerHelpers query the editable lists instead. Helper and
 * base lookups query the database on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SynoTec.Model;
using SynoTec.Model.User;
using SynoTec.Repository;
using SynoTec.Repository.User;
using SynoTec.Util;

namespace SynoTec
{
	/// <summary>
	/// 権限管理・ヘルパー管理の、クライアント側最大公約数処理
	/// マスタテーブルは操作権限に限られるので
	/// グループ構成や拠点、ヘルパー等は別処理で取得する(PeldevexCache推奨)
	/// 操作対象として使用する場合は元データを改変するとよくないので
	/// ToList(IEnumerable拡張メソッド)等でコピーしてから扱うこと。
	/// </summary>
	public static class PeldevexRoleManager
	{
		// マスタリポジトリ
		private static RoleManagerRepository roleManagerRepository;

		// グループマスタ
		public static List<Groups> groups;
		/// <summary>
		/// Snapshot of the groups as last loaded or saved; the save methods compare the edited list
		/// against it.
		/// </summary>
		private static Groups[] originalGroups;

		// リーダー管理区域
		public static List<LeaderGroup> leaderGroup;
		private static LeaderGroup[] originalLeaderGroup;

		// 担当者管理
		public static List<TantoGroup> tantoGroup;
		private static TantoGroup[] originalTantoGroup;

		//操作権限管理
		public static List<OperationPermission> ops;
		private static OperationPermission[] originalOps;

		/// <summary>
		/// ユーザーレベル
		/// </summary>
		public static Dictionary<byte, string> PermissionLevel;

		/// <summary>
		/// コンストラクタ的処理
		/// </summary>
		static PeldevexRoleManager()
		{
			// Runs once, before any member is first used; if a repository call here throws, the
			// whole type becomes unusable for the rest of the process.
			roleManagerRepository = new RoleManagerRepository();

			PermissionLevel = roleManagerRepository.GetPermissionLevel();

			// 上書きチェック用に元情報をnewしておく
			originalGroups = roleManagerRepository.FindAllGroups();
			// The list holds deep clones, so editing it leaves the original untouched and the
			// repository can still see what changed.
			groups = new List<Groups>(originalGroups.DeepClone());

			originalLeaderGroup = roleManagerRepository.FindAllLeaderGroup();
			leaderGroup = new List<LeaderGroup>(originalLeaderGroup.DeepClone());

			originalTantoGroup = roleManagerRepository.FindAllTantoGroup();
			tantoGroup = new List<TantoGroup>(originalTantoGroup.DeepClone());

			originalOps = roleManagerRepository.GetOperationPermission();
			ops = new List<OperationPermission>(originalOps.DeepClone());
		}

		/// <summary>
		/// グループマスタの保存
		/// </summary>
		public static void SaveGroups()
		{
			// 上書き内容チェックし、最少？の保存要求
			roleManagerRepository.SmartSaveGroups(groups.ToArray(), originalGroups);
			// A new snapshot is taken only after the save call returns, so a failed save leaves
			// the old original in place for the next comparison.
			originalGroups = (groups.ToArray()).DeepClone();
		}

		/// <summary>
		/// リーダー管理区域の保存
		/// </summary>
		public static void SaveLeaderGroup()
		{
			// 上書き内容チェックし、最少？の保存要求
			roleManagerRepository.SmartSaveLeaderGroup(leaderGroup.ToArray(), originalLeaderGroup);
			originalLeaderGroup = (leaderGroup.ToArray()).DeepClone();
		}

		/// <summary>
		/// 担当者管理の保存
		/// </summary>
		public static void SaveTantoGroup()
		{
			// 上書き内容チェックし、最少？の保存要求
			roleManagerRepository.SmartSaveTantoGroup(tantoGroup.ToArray(), originalTantoGroup);
			originalTantoGroup = (tantoGroup.ToArray()).DeepClone();
		}

		/// <summary>
		/// グループマスタから
		/// ヘルパーidからそのヘルパーが属する「グループid」を返却 
		/// </summary>
		/// <param name="hlp">ヘルパーid</param>
		public static int[] GetGroupId(int hlp)
		{
			// LeaderGroup上を検索
			IEnumerable<int> id =
				from n in originalLeaderGroup
				where n.hlp == hlp
				select n.grp;
			// The three sources are tried in order, and the first one with any match wins; results
			// are never merged. For example, a helper found in LeaderGroup with grp 3 who also
			// leads group 5 gets {3}. Null, not an empty array, means no match.
			if (id.Any())
			{
				return id.ToArray();
			}
			// Groups.leader上を検索
			id =
				from n in originalGroups
				where n.leader == hlp
				select n.id;
			if (id.Any())
			{
				return id.ToArray();
			}
			// Groups.hlps上を検索
			id =
				from a in originalGroups
				from b in a.hlps
				where b.hlp == hlp
				select a.id;
			// Flattens each group's hlps and returns the id of every group that lists the helper.
			if (id.Any())
			{
				return id.ToArray();
			}
			// とくになし。
			return null;
		}

		/// <summary>
		/// 各グループのヘルパーID一つにまとめて返却
		/// </summary>
		/// <param name="cross">兼任ヘルパーを除去した場合はtrue、兼任含む場合はfalse</param>
		/// <returns></returns>
		public static int[] GetGroupHelpers(bool cross = false)
		{
			// Groups.leaderの集め
			IEnumerable<int> listHelpId =
				from n in originalGroups
				select n.leader;
			// Groups.hlpsの集め
			IEnumerable<int> listHelpId2 =
				from a in originalGroups
				from b in a.hlps
				select b.hlp;

			// 兼任の場合は両方とる
			if (!cross)
			{
				// LeaderGroup.hlpの集め
				var listHelpId3 =
					from n in originalLeaderGroup
					select n.hlp;
				// マージ（重複削除）して返却
				listHelpId = listHelpId.Union(listHelpId3);
			}

			// マージ（重複削除）して返却
			return listHelpId.Union(listHelpId2).ToArray();
		}

		/// <summary>
		/// 各グループの拠点番号を一つにまとめて返却
		/// </summary>
		/// <returns></returns>
		public static int[] GetGroupRiyous()
		{
			// Groups.riysの集め
			var listRiyouSeq =
				from a in originalGroups
				from b in a.riys
				select b.riy;

			// Unlike GetGroupHelpers, this is not de-duplicated, so a base listed in two groups
			// appears twice.
			return listRiyouSeq.ToArray();
		}

		/// <summary>
		/// ログインヘルパーが管理できる拠点呼出しとして
		///　CurrentUserCanで使われる
		/// </summary>
		/// <returns></returns>
		public static IEnumerable<int> GetOwnerRiyous()
		{
			// ヘルパーが属するグループidを抽出し
			var listRiyouSeq =
				from a in groups
				where LoginHelper.grp.Contains(a.id)
				from b in a.riys
				select b.riy;

			// With the owner-only schedule permission, the group-based bases are replaced entirely
			// by the login helper's own tanto assignments.
			if (CurrentUserCan(KOps.manage_schedule_owner_only))
			{
				listRiyouSeq =
					from n in tantoGroup
					where n.hlp == LoginHelper.id
					select n.riy;
			}
			// The query is lazy, so the groups, tantoGroup and LoginHelper values are read each
			// time the caller enumerates it.
			return listRiyouSeq;

		}

		/// <summary>
		/// ログインヘルパーが管理できるヘルパー呼出しとして
		/// </summary>
		/// <returns></returns>
		public static IEnumerable<int> GetOwnerHelpers()
		{
			// ヘルパーが属するグループidを抽出し
			var listRiyouSeq =
				from a in groups
				where LoginHelper.grp.Contains(a.id)
				select a;

			// グループリーダーからヘルパーideを取得
			IEnumerable<int> listHelperSeq =
				listRiyouSeq.SelectMany(a => a.hlps, (a, b) => b.hlp).Concat(
					listRiyouSeq.Select(a => a.leader)
				);

			// 各グループに属さないヘルパーはひとくくりの特殊グループ
			// （レベル95以下）とし、該当するものはログインヘルパーが扱えることとする
			var helper = PeldevexCache.GetHelperByID(LoginHelper.id);
			// A login helper at level 95 or below is added as a manageable helper. Because Concat
			// keeps duplicates, the same id may appear more than once.
			if (helper != null && helper.level < 96)
			{
				listHelperSeq = listHelperSeq.Concat(new[] { helper.id });
			}

			return listHelperSeq;
		}

		/// <summary>
		/// master.helperのめんどくさい処理を
		/// パラメータ無しで全件は、UIからヘルパー名で検索に常用
		/// level之引数として出力制限
		/// </summary>
		/// <param name="lvl"></param>
		/// <returns></returns>
		public static Helper[] GetHelperBy(params int[] lvl)
		{
			// The repository is disposed after FindAll returns its array.
			using (HelperRepository rep = new HelperRepository())
			{
				Criteria cri = new Criteria
				{
					name = "helper",
					columns = HelperRepository.TableColumns,
					condition = "t.nouse = 0 AND t.level < 112"
				};

				// Each level becomes an OR term. For example, lvl {10, 20} adds " AND (t.level =
				// 10 OR t.level = 20)". With no arguments, every helper in use below level 112 is
				// returned.
				if (lvl.Length > 0)
				{
					cri.condition += " AND (t.level = " + string.Join(" OR t.level = ", lvl) + ")";
				}

				return rep.FindAll(cri.CreateFindCommand("t"));
			}
		}

		/// <summary>
		/// master.riyouのめんどくさい処理を
		/// パラメータ無しで全件は、UIから拠点名で検索に常用
		/// </summary>
		/// <returns></returns>
		public static Riyou[] GetRiyou()
		{
			using (RiyouRepository rep = new RiyouRepository())
			{
				Criteria cri = new Criteria
				{
					name = "riyou",
					columns = RiyouRepository.TableColumns,
					condition = "t.nouse = 0 AND psbcd != -1"
				};
				// Returns every base in use except those whose psbcd is -1.
				return rep.FindAll(cri.CreateFindCommand("t"));
			}
		}

		/// <summary>
		/// ユーザーの操作が可能か
		/// </summary>
		/// <param name="e">koperation.e.opsでのopが入った列挙値</param>
		/// <returns></returns>
		public static bool CurrentUserCan(KOps e)
		{
			// Checks the permission at the login helper's level.
			return UserCan(LoginHelper.level, e);
		}

		/// <summary>
		/// 指定したレベルのユーザーの操作が可能か
		/// </summary>
		/// <param name="lvl"></param>
		/// <param name="e"></param>
		/// <returns></returns>
		public static bool UserCan(int lvl, KOps e)
		{
			string v = e.ToStringOps();
			// Returns true only if a row with exactly this level and name exists in originalOps.
			// If there is no such row, the answer is false. Edits to the ops list are not seen
			// here.
			return originalOps.Where(n => n.level == lvl && n.name == v).Any();
		}

		/// <summary>
		/// コードレベルでkoperation.e.opsを指定しやすくするため
		/// 定義をPeldevexRoleManagerへ執り行う。定義後のキャストは不要。
		/// </summary>
		/// <param name="e"></param>
		/// <returns></returns>
		private static string ToStringOps(this KOps e)
		{
			// Each enum member maps to the string of the same spelling, which is stored as the
			// name column. A member with no case here throws ArgumentOutOfRangeException, so a new
			// KOps value needs its own case.
			switch (e)
			{
				case KOps.manage_settings: return "manage_settings";
				case KOps.manage_settings_core: return "manage_settings_core";
				case KOps.manage_master: return "manage_master";
				case KOps.manage_master_pwd: return "manage_master_pwd";
				case KOps.manage_master_lvl: return "manage_master_lvl";
				case KOps.manage_psb: return "manage_psb";
				case KOps.manage_groups: return "manage_groups";
				case KOps.manage_mail: return "manage_mail";
				case KOps.manage_template: return "manage_template";
				case KOps.manage_copy: return "manage_copy";
				case KOps.manage_copy_month: return "manage_copy_month";
				case KOps.manage_copy_schedule: return "manage_copy_schedule";
				case KOps.manage_copy_with: return "manage_copy_with";
				case KOps.manage_print_all: return "manage_print_all";
				case KOps.manage_print_riyou: return "manage_print_riyou";
				case KOps.manage_helper_schedule: return "manage_helper_schedule";
				case KOps.manage_riyou_schedule: return "manage_riyou_schedule";
				case KOps.manage_day_schedule: return "manage_day_schedule";
				case KOps.delete_schedule: return "delete_schedule";
				case KOps.delete_schedule_one: return "delete_schedule_one";
				case KOps.edit_schedule_helper: return "edit_schedule_helper";
				case KOps.edit_schedule_other: return "edit_schedule_other";
				case KOps.view_past_schedule: return "view_past_schedule";
				case KOps.view_past_schedule_menu: return "view_past_schedule_menu";
				case KOps.manage_master_owner_only: return "manage_master_owner_only";
				case KOps.manage_schedule_owner_only: return "manage_schedule_owner_only";
				case KOps.manage_schedule_read_only: return "manage_schedule_read_only";
				case KOps.x_day_schedule: return "x_day_schedule";
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
	}
}
