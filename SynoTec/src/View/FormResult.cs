/*
 * Three outcomes, Invalid, DataMod and DataDel, numbered 0 to 2.
 */
namespace SynoTec.View
{
	public enum FormResult
	{
		Invalid,
		DataMod,
		DataDel
	}
}
