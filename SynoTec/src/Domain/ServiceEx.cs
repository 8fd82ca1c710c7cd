/*
 * Wraps one Service record for editing and saving. A deep clone taken on load and after each Save
 * is the baseline that Update receives.
 */
using SynoTec.Model.Care;
using SynoTec.Repository.Care;
using SynoTec.Util;

namespace SynoTec.Domain
{
	public class ServiceEx
	{
		private Service originalService;
		public bool Exists { get; private set; }
		public Service Service { get; private set; }
		private ServiceRepository serviceRepository = new ServiceRepository();

		public ServiceEx()
		{
			Exists = false;
			// New services start with red, green and blue all at 208.
			Service = new Service() { red = 208, green = 208, blue = 208 };
		}

		public ServiceEx(Service s)
		{
			Exists = true;
			Service = s;
			originalService = s.DeepClone();
		}

		public int GetNewId()
		{
			return serviceRepository.GetNewId();
		}

		public void Delete()
		{
			// A record never saved has nothing to delete.
			if (!Exists) return;
			serviceRepository.Delete(Service);
			Exists = false;
		}

		public void Save()
		{
			if (Exists)
			{
				serviceRepository.Update(Service, originalService);
			}
			else
			{
				serviceRepository.Add(Service);
				Exists = true;
			}
			originalService = Service.DeepClone();
		}

	}
}
