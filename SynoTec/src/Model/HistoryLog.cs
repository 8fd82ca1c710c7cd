/*
 * HistoryLog is a serializable log row whose memo defaults to empty; HistoryLogData is a
 * DataContract pairing one RiyouEvent with its AttendHelper array.
 */
using System;
using System.Runtime.Serialization;
using SynoTec.Model.Schedule;

namespace SynoTec.Model
{
	[Serializable]
	public class HistoryLog
	{
		public int id;
		public int usrid;
		public int evntype;
		public DateTime created;
		public int scd;
		public int ymd;
		public byte typ;
		public string memo = "";
	}

	[DataContract()]
	public class HistoryLogData
	{
		[DataMember()]
		public RiyouEvent re;
		[DataMember()]
		public AttendHelper[] ahs;
	}
}
