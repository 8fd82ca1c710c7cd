/*
 * Serializable memo record, looked up in FreeMemoEx by type, hrid and ymc.
 */
using System;

namespace SynoTec.Model.Schedule
{
    [Serializable]
    public class FreeMemo
    {
        public int id;
        public int hrid;
        public int ymc;
        public int day;
        public string type = "";
        public string memo = "";
    }
}
