/*
 * Serializable data record holding an integer code, short and long text, and ninzu.
 */
using System;

namespace SynoTec.Model.Care
{
    [Serializable]
    public class ServiceKaigo
    {
        public int id;
        public int code;
        public string txtS = "";
        public string txtL = "";
        public int ninzu;
    }
}
