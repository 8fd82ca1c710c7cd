/*
 * Loads the memo matching type, hrid and ymc through the repository, or builds an unsaved one from
 * the arguments, and Save hands it back to the repository.
 */
using SynoTec.Model.Schedule;
using SynoTec.Repository.Schedule;

namespace SynoTec.Domain
{
    public class FreeMemoEx
    {
        private readonly FreeMemoRepository freeMemoRepository = new FreeMemoRepository();

        public FreeMemo FreeMemo { get; private set; }

        public FreeMemoEx(char type, int hrid, int ymc, int day)
        {
            // The day argument plays no part in the lookup; it only seeds a newly built memo.
            FreeMemo = freeMemoRepository.Find(type, hrid, ymc);
            if (FreeMemo == null)
            {
                FreeMemo = new FreeMemo
                {
                    type = type.ToString(), 
                    hrid = hrid,
                    ymc = ymc,
                    day = day,
                };
            }
        }

        public void Save()
        {
            freeMemoRepository.Save(FreeMemo);
        }
    }
}
