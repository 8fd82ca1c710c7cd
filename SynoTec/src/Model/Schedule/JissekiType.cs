/*
 * Four values in two pairs, Jissi1/Jissi2 and Cancel1/Cancel2, numbered 0 to 3.
 */
namespace SynoTec.Model.Schedule
{
	public enum JissekiType
	{
		Jissi1,
		Jissi2,
		Cancel1,
		Cancel2
	}
}
