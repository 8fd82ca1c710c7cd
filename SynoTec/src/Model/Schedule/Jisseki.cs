/*
 * Serializable record pairing a JissekiType with inhm and outhm integers.
 */
using System;

namespace SynoTec.Model.Schedule
{
    [Serializable]
    public class Jisseki
    {
        public JissekiType type;
        public int inhm;
        public int outhm;
    }
}
