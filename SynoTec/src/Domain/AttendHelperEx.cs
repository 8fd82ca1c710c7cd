/*
 * Wraps one helper's attendance on an existing event. The constructor finds the owner's record
 * with that helper number or prepares a detached new one. Save adds a new record to the owner's
 * list and Delete removes it, and both then call Owner.Save().
 */
using System;
using SynoTec.Model.Schedule;
using SynoTec.Util;

namespace SynoTec.Domain
{
    public class AttendHelperEx
    {
        public bool Exists { get; private set; }
        public RiyouEventEx Owner { get; private set; }
        public AttendHelper AttendHelper { get; private set; }

        private bool eol;

        public AttendHelperEx(RiyouEventEx owner, int hlp)
        {
            // Events still at id 0 are rejected with NotSupportedException.
            if (owner.RiyouEvent.id == 0)
            {
                throw new NotSupportedException();
            }

            Exists = false;
            Owner = owner;
            
            foreach (AttendHelper a in owner.AttendHelpers)
            {
                // The first match wins if the list holds several records for one helper.
                if (a.hlp == hlp)
                {
                    Exists = true;
                    AttendHelper = a;
                    break;
                }
            }

            if (!Exists)
            {
                AttendHelper = new AttendHelper();
                AttendHelper.hlp = hlp;
            }
        }

        public void Delete()
        {
            if (!Exists) return;

            Owner.AttendHelpers.Remove(AttendHelper);
            Owner.Save();
            Exists = false;
            // Marks the wrapper as spent, so a later Save throws instead of adding the removed
            // record again.
            eol = true;
        }

        public void Save()
        {
            if (eol)
            {
                throw new InvalidOperationException();
            }

            if (!Exists)
            {
                Owner.AttendHelpers.Add(AttendHelper);
                Exists = true;
            }

            Owner.Save();
        }
    }
}
