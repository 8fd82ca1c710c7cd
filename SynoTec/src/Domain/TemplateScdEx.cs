/*
 * Edits one weekly template entry (TemplateScd) together with its staff rows (TemplateScdSub). It
 * also copies that entry to another sheet and weekday, checking bookings through TemplateScdUtil.
 * The snapshot, Save and Delete pattern matches the other wrappers: deep-cloned baselines are
 * passed to Update and SmartSave and refreshed after each save. ValidateAttendHelpers, CopyToR and
 * CopyToH move clashing staff out of the list into HlpReset, which callers read afterwards.
 */
using SynoTec.Model.Care;
using SynoTec.Model.Schedule;
using SynoTec.Repository.Care;
using SynoTec.Repository.Schedule;
using SynoTec.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SynoTec.Domain
{
	public class TemplateScdEx
	{

		private TemplateScd originalTemplateScd;
		private TemplateScdSub[] originalTemplateScdSubs;

		public bool Exists { get; private set; }
		public TemplateScd TemplateScd { get; private set; }
		public List<TemplateScdSub> TemplateScdSubs { get; private set; }

		private TemplateScdRepository templateScdRepository = new TemplateScdRepository();
		private TemplateScdSubRepository templateScdSubRepository = new TemplateScdSubRepository();
		private RiyouServiceRepository riyouServiceRepository = new RiyouServiceRepository();

		/// <summary>
		/// Loads a stored entry by primary key, along with the staff rows filed under that id.
		/// </summary>
		public TemplateScdEx(int id)
		{
			Exists = true;
			TemplateScd = templateScdRepository.FindByPk(id);
			originalTemplateScdSubs = templateScdSubRepository.FindAllBySkd(id);
			originalTemplateScd = TemplateScd.DeepClone();
			TemplateScdSubs = new List<TemplateScdSub>(originalTemplateScdSubs.DeepClone());
		}

		/// <summary>
		/// Starts an unsaved entry keyed by riy; the overload below keys it by srv instead.
		/// </summary>
		public TemplateScdEx(byte sheet, byte dayOfWk, int riy)
		{
			Exists = false;
			TemplateScd = new TemplateScd() { sheet = sheet, dayOfWk = dayOfWk, riy = riy };
			TemplateScdSubs = new List<TemplateScdSub>();
		}

		public TemplateScdEx(byte sheet, byte dayOfWk, string srv)
		{
			Exists = false;
			TemplateScd = new TemplateScd() { sheet = sheet, dayOfWk = dayOfWk, srv = srv };
			TemplateScdSubs = new List<TemplateScdSub>();
		}

		/// <summary>
		/// 支援区分の配列を返す
		/// </summary>
		public string[] GetRiyouServices()
		{
			// Reads the riy's service codes from the cache, passing 0 as the date argument.
			return PeldevexCache.GetRiyouServicesByYmd(TemplateScd.riy, 0).Select(n => n.srv).ToArray();
		}

		/// <summary>
		/// その他利用者か
		/// </summary>
		public bool IsOther()
		{
			return string.Equals(TemplateScd.srv, "OT");
		}

		public void Delete()
		{
			if (!Exists) return;
			// Staff rows are removed before the entry, and the local list and baseline are emptied
			// to match.
			templateScdSubRepository.DeleteAllBySkd(TemplateScd.id);
			templateScdRepository.Delete(TemplateScd);
			TemplateScdSubs.Clear();
			originalTemplateScdSubs = new TemplateScdSub[] { };
			Exists = false;
		}

		public void Save()
		{
			TemplateScdSub[] newTemplateScdSubs = TemplateScdSubs.ToArray();
			if (Exists)
			{
				templateScdRepository.Update(TemplateScd, originalTemplateScd);
				templateScdSubRepository.SmartSave(TemplateScd.id, newTemplateScdSubs, originalTemplateScdSubs);
			}
			else
			{
				templateScdRepository.Add(TemplateScd);
				templateScdSubRepository.SmartSave(TemplateScd.id, newTemplateScdSubs, new TemplateScdSub[] { });
				Exists = true;
			}
			originalTemplateScd = TemplateScd.DeepClone();
			originalTemplateScdSubs = newTemplateScdSubs.DeepClone();
		}

		/// <summary>
		/// HlpReset stays null until ValidateAttendHelpers, CopyToR or CopyToH has run, so read
		/// these properties only after one of them.
		/// </summary>
		public int HlpResetNum { get { return HlpReset.Length; } }
		public string HlpResetNames { get { return string.Join(",", HlpReset.Select(n => PeldevexCache.GetHelperByID(n.hlp).name1)); } }
		public TemplateScdSub[] HlpReset { get; private set; }

		/// <summary>
		/// 二重登録確認
		/// </summary>
		public bool ValidateAttendHelpers()
		{
			List<TemplateScdSub> list = new List<TemplateScdSub>();
			// Loops over a copy because rows are removed from TemplateScdSubs inside the loop;
			// removing from the list being enumerated would throw.
			foreach (TemplateScdSub scdSub in TemplateScdSubs.ToArray())
			{
				// Unlike the copy checks, which pass 0 and false, this passes the entry's own id
				// and true.
				if (TemplateScdUtil.IsBookingH(TemplateScd.sheet, scdSub.hlp, TemplateScd.dayOfWk, TemplateScd.sthm, TemplateScd.edhm, TemplateScd.id, true))
				{
					TemplateScdSubs.Remove(scdSub);
					list.Add(scdSub);
				}
			}
			HlpReset = list.ToArray();
			// For example, with three staff of whom one is booked elsewhere, two remain, HlpReset
			// holds one and the result is true.
			return (HlpReset.Length != 0);
		}

		/// <summary>
		/// コピーを行う（利用者）
		/// </summary>
		public CopyState CopyToR(byte sheet, byte dayOfWk)
		{
			// R-定員
			if (PeldevexUtil.peldevex_config2.EnableRiyBk && TemplateScdUtil.IsBookingR(sheet, TemplateScd.riy, dayOfWk, TemplateScd.sthm, TemplateScd.edhm, TemplateScd.srv, 0))
			{
				// Nothing is created or saved in this case; the capacity check runs only when
				// EnableRiyBk is on.
				return CopyState.DoubleBooking;
			}
			// データ複製
			TemplateScdEx scdTemplate = new TemplateScdEx(sheet, dayOfWk, TemplateScd.riy);
			scdTemplate.TemplateScd.srv = TemplateScd.srv;
			scdTemplate.TemplateScd.sthm = TemplateScd.sthm;
			scdTemplate.TemplateScd.edhm = TemplateScd.edhm;
			scdTemplate.TemplateScd.mvhm = TemplateScd.mvhm;
			scdTemplate.TemplateScd.ninzu = TemplateScd.ninzu;
			if (PeldevexUtil.peldevex_config2.CopyWithMemo1)
			{
				scdTemplate.TemplateScd.memo = TemplateScd.memo;
			}
			// The new list holds the same TemplateScdSub objects as this entry, not copies.
			scdTemplate.TemplateScdSubs.AddRange(TemplateScdSubs);
			// 担当者ダブルブッキングチェック
			List<TemplateScdSub> list = new List<TemplateScdSub>();
			foreach (TemplateScdSub scdSub in scdTemplate.TemplateScdSubs.ToArray())
			{
				// Each staff member is checked against the target sheet and weekday; anyone booked
				// there is dropped from the copy, not from this entry.
				if (TemplateScdUtil.IsBookingH(sheet, scdSub.hlp, dayOfWk, scdTemplate.TemplateScd.sthm, scdTemplate.TemplateScd.edhm, 0, false))
				{
					scdTemplate.TemplateScdSubs.Remove(scdSub);
					list.Add(scdSub);
				}
			}
			// 保存・結果
			scdTemplate.Save();
			HlpReset = list.ToArray();
			return (HlpReset.Length == 0) ? CopyState.OK : CopyState.RemovedHelper;
		}

		/// <summary>
		/// コピーを行う（職員）
		/// </summary>
		public CopyState CopyToH(byte sheet, byte dayOfWk, int tohlp)
		{
			// H-ダブルブッキングチェック
			if (TemplateScdUtil.IsBookingH(sheet, tohlp, dayOfWk, TemplateScd.sthm, TemplateScd.edhm, 0, false))
			{
				return CopyState.DoubleBooking;
			}
			// R-定員
			if (PeldevexUtil.peldevex_config2.EnableRiyBk && TemplateScdUtil.IsBookingR(sheet, TemplateScd.riy, dayOfWk, TemplateScd.sthm, TemplateScd.edhm, TemplateScd.srv, 0))
			{
				return CopyState.DoubleBooking;
			}
			// データコピー
			TemplateScdEx scdTemplate = new TemplateScdEx(sheet, dayOfWk, TemplateScd.riy);
			scdTemplate.TemplateScd.srv = TemplateScd.srv;
			scdTemplate.TemplateScd.sthm = TemplateScd.sthm;
			scdTemplate.TemplateScd.edhm = TemplateScd.edhm;
			scdTemplate.TemplateScd.mvhm = TemplateScd.mvhm;
			scdTemplate.TemplateScd.ninzu = TemplateScd.ninzu;
			if (PeldevexUtil.peldevex_config2.CopyWithMemo1)
			{
				scdTemplate.TemplateScd.memo = TemplateScd.memo;
			}
			// A staff member's own entry keeps its staff; another's entry goes to the target alone.
			if (TemplateScdSubs.Any(n => n.hlp == tohlp))
				scdTemplate.TemplateScdSubs.AddRange(TemplateScdSubs);
			else
				scdTemplate.TemplateScdSubs.Add(new TemplateScdSub() { hlp = tohlp });
			// 担当者ダブルブッキングチェック
			List<TemplateScdSub> list = new List<TemplateScdSub>();
			foreach (TemplateScdSub scdSub in scdTemplate.TemplateScdSubs.ToArray())
			{
				if (TemplateScdUtil.IsBookingH(sheet, scdSub.hlp, dayOfWk, scdTemplate.TemplateScd.sthm, scdTemplate.TemplateScd.edhm, 0, false))
				{
					scdTemplate.TemplateScdSubs.Remove(scdSub);
					list.Add(scdSub);
				}
			}
			// 保存・結果
			scdTemplate.Save();
			HlpReset = list.ToArray();
			return (HlpReset.Length == 0) ? CopyState.OK : CopyState.RemovedHelper;
		}
	}

	/// <summary>
	/// Result of CopyToR and CopyToH. DoubleBooking means the copy was refused and nothing was
	/// saved; RemovedHelper means it was saved without the staff listed in HlpReset.
	/// </summary>
	public enum CopyState
	{
		OK,
		DoubleBooking,
		ExpiredService,
		RemovedHelper,
		AlreadyExists,
	}
}
