using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using SynoTec.Model.Care;
using SynoTec.Model.Schedule;

namespace SynoTec
{
	/// <summary>
	/// カレンダーセル内表示アイテム
	/// </summary>
	public class KCalendarItem : IComparable<KCalendarItem>
	{
		/// <summary>
		/// セル矩形
		/// </summary>
		internal RectangleF cellRect;

		/// <summary>
		/// ソートキー（Key）
		/// </summary>
		internal int sortKey;

		/// <summary>
		/// 背景色
		/// </summary>
		internal Color bgColor;

		/// <summary>
		/// ハッチスタイル
		/// </summary>
		internal HatchStyle hatch;

		/// <summary>
		/// 自由記述かどうか
		/// </summary>
		public bool IsMemo;

		/// <summary>
		/// 自動で行の高さを変更するかどうか
		/// </summary>
		public bool AutoHeight = true;

		/// <summary>
		/// アイテムテキスト
		/// </summary>
		public string Text;

		/// <summary>
		/// 利用表データ
		/// </summary>
		public RiyouEvent RiyouEvent;

		/// <summary>
		/// 自由記述データ入れ込みインスタンス
		/// </summary>
		public KCalendarItem(FreeMemo fm)
		{
			// This key is larger than any HHMM start-end key, so memos sort after all events.
			sortKey = 99999999;
			Text = fm.memo;
			IsMemo = true;
		}

		/// <summary>
		/// 利用表データ入れ込みインスタンス
		/// </summary>
		public KCalendarItem(RiyouEvent re)
		{
			// Start in the high digits and end in the low ones; 0930 to 1100 gives 9301100,
			// ordering by start then end.
			sortKey = re.sthm * 10000 + re.edhm;
			RiyouEvent = re;
			var srv = PeldevexCache.GetService(re.srv);
			// The colour and hatch come from the service record, so every event with that service
			// looks the same.
			bgColor = Color.FromArgb((int)srv.red, (int)srv.green, (int)srv.blue);
			hatch = (HatchStyle)srv.hatch;
		}

		/// <summary>
		/// 保有するKey情報を元にソートを行う為に必要。
		/// </summary>
		/// <param name="other">比較するオブジェクト</param>
		/// <returns></returns>
		public int CompareTo(KCalendarItem other)
		{
			// Subtraction matches the key ranges used here, which keep the result within int.
			return this.sortKey - other.sortKey;
		}
	}
}
