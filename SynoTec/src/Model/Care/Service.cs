/*
 * Serializable data record with a code, short and long text, color bytes and several byte flags.
 */
using System;

namespace SynoTec.Model.Care
{
    [Serializable]
    public class Service
    {
        public int id;
        public int no;
        public string code = "";
        public string txtS = "";
        public string txtL = "";
        public byte red;
        public byte green;
        public byte blue;
        public byte hatch;
        public byte psb;
        public byte sisetsu;

        internal bool IsJudo()
        {
            // Exact string match, so "6" or " 06" gives false.
            return code == "06" || code == "07" || code == "08";
        }
    }
}
