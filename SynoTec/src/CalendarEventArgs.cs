/*
 * Event argument types for a calendar: a year and month pair, and a selected cell whose fields
 * default to -1 and an empty key.
 */
using System;

namespace SynoTec
{
    public class YearMonth : EventArgs
    {
        public int Year;
        public int Month;
    }

    public class CalendarSelectedItem : EventArgs
    {
        public int cel;
        public int idx;
        public int day;
        public string key;

        public CalendarSelectedItem()
        {
            cel = -1;
            idx = -1;
            day = -1;
            key = "";
        }
    }
}
