/*
 * Serializable data record; riy starts at -1, srv empty and ninzu at 1 until they are set.
 */
using System;

namespace SynoTec.Model.Care
{
    [Serializable]
    public class RiyouService
    {
        public int id;
        public int stymd;
        public int edymd;
        public int sikyu;
        public int onemax;
        public int riy = -1;
        public string srv = "";
        public byte ninzu = 1;
    }
}
