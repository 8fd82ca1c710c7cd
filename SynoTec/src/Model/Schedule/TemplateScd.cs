/*
 * Serializable template schedule entry with its TemplateScdSub rows, each of which carries scd,
 * hlp and seiq.
 */
using System;

namespace SynoTec.Model.Schedule
{
    [Serializable]
    public class TemplateScd
    {
        public int id;
        public byte dayOfWk;
        public byte sheet;
        public int riy;
        public int sthm;
        public int edhm;
        public int mvhm;
        public string srv = "";
        public string memo = "";
        public byte ninzu = 1;

        /// <summary>
        /// Left out of serialization and null until assigned.
        /// </summary>
        [NonSerialized]
        public TemplateScdSub[] scdsub = null;
    }
    
    [Serializable]
    public class TemplateScdSub
    {
        public int id;
        public int scd;
        public int hlp;
        public byte seiq;
    }
}
