/*
 * Sorts CalendarItem objects in ascending order of the integer before the first comma of each
 * item's m_key; both arguments must be CalendarItem instances.
 */
namespace SynoTec
{
  using System;
  using System.Collections;
  // この比較クラスは、Calendarボタンの
  // ソート順番を制御して、昇順で表示させる為に実装
  public class CalendarItemCmp : IComparer
  {
    public int Compare(Object x, Object y)
    {
		CalendarItem info1 = (CalendarItem)x;
		CalendarItem info2 = (CalendarItem)y;
		
		String[] s1 = info1.m_key.Split(',');
		String[] s2 = info2.m_key.Split(',');

		return int.Parse(s1[0]) - int.Parse(s2[0]);
    }
  }
}
