using System;
using System.Drawing;

namespace SynoTec
{
	/// <summary>
	/// 場所指定アイテムの、マウスダウン時イベントハンドラ用のイベント引数を表します。
	/// </summary>
	public class CalendarTemplateItemMouseDownEventArgs : EventArgs
	{
		/// <summary>
		/// 特定セルのインデックスを取得、設定します
		/// </summary>
		public int CellIndex;

		/// <summary>
		/// 特定アイテムのインデックスを取得、設定します
		/// </summary>
		public int ItemIndex;

		/// <summary>
		/// アイテムデータ
		/// </summary>
		public CalendarTemplateItem CalendarTemplateItem;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="cellIdx">セルインデックス</param>
		/// <param name="itemIdx">アイテムインデックス</param>
		/// <param name="calendarItem">カレンダーアイテム</param>
		public CalendarTemplateItemMouseDownEventArgs(int cellIdx, int itemIdx, CalendarTemplateItem calendarItem)
		{
			this.CellIndex = cellIdx;
			this.ItemIndex = itemIdx;
			this.CalendarTemplateItem = calendarItem;
		}
	}

	/// <summary>
	/// カレンダーセル内表示アイテム
	/// </summary>
	public class CalendarTemplateItem : IComparable<CalendarTemplateItem>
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
		/// アイテムテキスト
		/// </summary>
		public string Text;

		/// <summary>
		/// 自動で行の高さを変更するかどうか
		/// </summary>
		public bool AutoHeight = true;

		/// <summary>
		/// オブジェクトに任意の情報を格納できる汎用的なプロパティ
		/// </summary>
		public object Tag;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="key">ソートキー</param>
		/// <param name="col">背景色</param>
		public CalendarTemplateItem(int key, Color col)
		{
			this.sortKey = key;
			this.bgColor = col;
		}

		/// <summary>
		/// 同じタイプの別のオブジェクトと比較するメソッド。
		/// </summary>
		/// <param name="other">比較するオブジェクト</param>
		/// <returns></returns>
		public int CompareTo(CalendarTemplateItem other)
		{
			// Plain subtraction orders by key; very large keys of opposite sign could overflow.
			return this.sortKey - other.sortKey;
		}
	}
}
