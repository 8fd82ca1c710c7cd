/*
 * Serializable records with public fields: Groups holds a group's leader, name, memo, notice byte
 * and its member link arrays; the other classes are small id-pair link rows and a permission
 * record.
 */
using System;

namespace SynoTec.Model
{
	[Serializable]
	public class Groups
	{
		/// <summary>
		/// Starts at -1 rather than the int default of 0.
		/// </summary>
		public int id = -1;
		public int leader;
		public string name;
		public string memo = "";
		/// <summary>
		/// Both arrays start empty, not null, so a new Groups can be looped over without a null
		/// check.
		/// </summary>
		public RiyouGroup[] riys = new RiyouGroup[0];
		public HelperGroup[] hlps = new HelperGroup[0];
		public byte notice;
	}

	[Serializable]
	public class LeaderGroup
	{
		public int id;
		public int grp;
		public int hlp;
	}

	[Serializable]
	public class HelperGroup
	{
		public int id;
		public int grp;
		public int hlp;
	}

	[Serializable]
	public class RiyouGroup
	{
		public int id;
		public int grp;
		public int riy;
	}

	[Serializable]
	public class TantoGroup
	{
		public int id;
		public int hlp;
		public int riy;
	}

	[Serializable]
	public class OperationPermission
	{
		public int id;
		public byte level;
		public string name;
	}
}
