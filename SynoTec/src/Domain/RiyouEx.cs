/*
 * Wraps one Riyou record and its RiyouService rows so they can be edited and saved as a unit.
 * Opening an existing record loads its service rows by the record's id and keeps deep clones of
 * both as a baseline. Save hands the edited values and that baseline to the repositories, then
 * re-snapshots. Delete removes the service rows before the record. The static helpers each open a
 * repository for a single call and dispose it afterwards.
 */
using SynoTec.Model.Care;
using SynoTec.Model.User;
using SynoTec.Repository.Care;
using SynoTec.Repository.User;
using SynoTec.Util;
using System.Collections.Generic;
using System.Linq;

namespace SynoTec.Domain
{
	public class RiyouEx
	{

		/// <summary>
		/// Baseline as last loaded or saved, passed to Update so the edited Riyou can be compared
		/// with it; unset for a new record.
		/// </summary>
		private Riyou originalRiyou;
		private RiyouService[] originalRiyouServices;

		public bool Exists { get; private set; }
		public Riyou Riyou { get; private set; }
		public List<RiyouService> RiyouService { get; private set; }

		private RiyouRepository riyouRepository = new RiyouRepository();
		private RiyouServiceRepository riyouServiceRepository = new RiyouServiceRepository();

		public RiyouEx()
		{
			Exists = false;
			Riyou = new Riyou();
			RiyouService = new List<RiyouService>();
		}

		public RiyouEx(Riyou r)
		{
			Exists = true;
			Riyou = r;
			originalRiyouServices = riyouServiceRepository.FindAllByRiy(r.id);
			originalRiyou = r.DeepClone();
			// Editing happens on clones, so the baseline array stays as loaded until Save replaces
			// it.
			RiyouService = new List<RiyouService>(originalRiyouServices.DeepClone());
		}

		public void Delete()
		{
			if (!Exists) return;
			// Child service rows go first, then the parent record.
			riyouServiceRepository.DeleteAllByRiy(Riyou.id);
			riyouRepository.Delete(Riyou);
			Exists = false;
			PeldevexUtil.UpdateEditFlagMst();
		}

		public void Save()
		{
			// Taken once so the rows written and the new baseline come from the same array.
			RiyouService[] newRiyouServices = RiyouService.ToArray();
			if (Exists)
			{
				riyouRepository.Update(Riyou, originalRiyou);
				riyouServiceRepository.SmartSave(Riyou.id, newRiyouServices, originalRiyouServices);
			}
			else
			{
				riyouRepository.Add(Riyou);
				// A new record has no stored rows, so an empty array serves as the baseline.
				riyouServiceRepository.SmartSave(Riyou.id, newRiyouServices, new RiyouService[] { });
				Exists = true;
			}
			PeldevexUtil.UpdateEditFlagMst();
			originalRiyou = Riyou.DeepClone();
			originalRiyouServices = newRiyouServices.DeepClone();
		}

		public static int GetNewId(bool isOther = false)
		{
			using (RiyouRepository rr = new RiyouRepository())
			{
				return rr.GetNewId(isOther);
			}
		}

		public static void AddRange(Riyou[] list)
		{
			using (RiyouRepository rr = new RiyouRepository())
			{
				rr.AddRange(list);
			}
			PeldevexUtil.UpdateEditFlagMst();
		}

		public static Riyou[] GetHelperOthers()
		{
			using (RiyouRepository rr = new RiyouRepository())
			{
				return rr.GetHelperOthers();
			}
		}

		public static RiyouService[] GetRiyouServices(int riy)
		{
			using (RiyouServiceRepository rr = new RiyouServiceRepository())
			{
				return rr.FindAllByRiy(riy);
			}
		}

	}
}
