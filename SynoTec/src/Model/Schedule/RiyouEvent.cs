/*
 * Serializable event record with value equality over a subset of its fields. The attend array of
 * helpers is left out of serialization and starts as null.
 */
using System;

namespace SynoTec.Model.Schedule
{
    [Serializable]
    public class RiyouEvent : IEquatable<RiyouEvent>
    {
        public int id;
        public int ymd;
        public int riy;
        public string srv = "";
        public int sthm;
        public int edhm;
        public int mvhm;
        public string memo1 = "";
        public string memo2 = "";
        public bool syokai;
        public bool kinkyu;
        public bool taisei;
        /// <summary>
        /// taion, sinpaku, hainyo, haiben and ksvcd start at -1 until they are set.
        /// </summary>
        public int taion = -1;
        public int sinpaku = -1;
        public int hainyo = -1;
        public int haiben = -1;
        public int ksvcd = -1;
        public int ksthm;
        public int kedhm;
        public byte ninzu = 1;

        /// <summary>
        /// Because this field is NonSerialized, a deserialized event has attend as null.
        /// </summary>
        [NonSerialized]
        public AttendHelper[] attend = null;

        public bool Equals(RiyouEvent other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Only id, ymd, riy, srv, the three times, both memos and the four readings take part.
            // syokai, kinkyu, taisei, ksvcd, ksthm, kedhm, ninzu and attend do not, so events that
            // differ only in those compare equal.
            return id == other.id
                && ymd == other.ymd 
                && riy == other.riy 
                && srv == other.srv
                && sthm == other.sthm
                && edhm == other.edhm
                && mvhm == other.mvhm 
                && memo1 == other.memo1
                && memo2 == other.memo2 
                && taion == other.taion
                && sinpaku == other.sinpaku
                && hainyo == other.hainyo
                && haiben == other.haiben;
        }

        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
                return false;

            return Equals((RiyouEvent)obj);
        }

        public override int GetHashCode()
        {
            // Hashes exactly the fields Equals compares, so events that are equal by Equals always
            // get equal hashes.
            return id.GetHashCode() 
                ^ ymd.GetHashCode() 
                ^ riy.GetHashCode() 
                ^ srv.GetHashCode()
                ^ sthm.GetHashCode() 
                ^ edhm.GetHashCode() 
                ^ mvhm.GetHashCode() 
                ^ memo1.GetHashCode()
                ^ memo2.GetHashCode() 
                ^ taion.GetHashCode() 
                ^ sinpaku.GetHashCode() 
                ^ hainyo.GetHashCode() 
                ^ haiben.GetHashCode();
        }
    }
}
