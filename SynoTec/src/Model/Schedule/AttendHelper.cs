/*
 * Serializable attendance record whose equality and hash are built from all six fields, so two
 * separately loaded copies with the same values compare equal.
 */
using System;

namespace SynoTec.Model.Schedule
{
    [Serializable]
    public class AttendHelper : IEquatable<AttendHelper>
    {
        public int id;
        public int scd;
        public int hlp;
        /// <summary>
        /// inhm and outhm start at -1 until they are set.
        /// </summary>
        public int inhm = -1;
        public int outhm = -1;
        public byte seiq;

        public bool Equals(AttendHelper other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return id == other.id
                && scd == other.scd
                && hlp == other.hlp 
                && inhm == other.inhm
                && outhm == other.outhm 
                && seiq == other.seiq;
        }

        public override bool Equals(object obj)
        {
            // The exact-type check means a subclass instance is never equal to a base instance.
            if (obj == null || GetType() != obj.GetType())
                return false;
            
            return Equals((AttendHelper)obj);
        }

        public override int GetHashCode()
        {
            // XOR keeps hashes consistent with Equals, but swapped values collide: inhm 1 with
            // outhm 2, and inhm 2 with outhm 1, hash alike while comparing unequal.
            return id.GetHashCode()
                ^ scd.GetHashCode()
                ^ hlp.GetHashCode()
                ^ inhm.GetHashCode()
                ^ outhm.GetHashCode()
                ^ seiq.GetHashCode();
        }
    }
}
