/*
 * Holds one schedule entry for the list view and the event arguments that carry it. The caller
 * sets times, color, name and text. The control fills the internal uid, column, row and rectangle
 * fields when it lays the items out. CompareTo sorts entries by start time, then end time, then
 * color hash.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SynoTec
{
    public class PeldevexScListViewItemMouseDownEventArgs : EventArgs
    {
        public PeldevexScListViewItem PeldevexScListViewItem { get; internal set; }

        public PeldevexScListViewItemMouseDownEventArgs(PeldevexScListViewItem item)
            : base()
        {
            this.PeldevexScListViewItem = item;
        }
    }

    public class PeldevexScListViewItem : IComparable<PeldevexScListViewItem>
	{
		internal int uid;					// コントロールが決定する固有の番号
		internal int colNum;				// コントロールが決定する配置の列
		internal int rowNum;				// コントロールが決定する配置の行
		internal RectangleF cellRect;		// コントロールが決定する描画座標

		/// <summary>
		/// StHm and EdHm are hhmm integers, so 930 means 9:30. The view turns them into minutes
		/// when it places the item.
		/// </summary>
		public int StHm;			// 予定開始時刻
		public int EdHm;			// 予定終了時刻
		public Color BgColor;		// 背景色
		public string Name;			// 予定名称(ユーザー名・ユーザー番号)
		public string Text;			// アイテムのテキスト
		public object Tag;			// アイテムに関連づけるオブジェクト

		public PeldevexScListViewItem(int id, int sthm, int edhm, Color color)
		{
			this.uid = id;
			this.StHm = sthm;
			this.EdHm = edhm;
			this.BgColor = color;
		}

		/// <summary>
		/// (時刻, 終了時刻, 背景色) の順に並べる
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public int CompareTo(PeldevexScListViewItem other)
		{
			// Orders by start, then end, then color: 900–1000 comes before 900–1100. Items with
			// equal times and color compare as 0.
			if (this.StHm - other.StHm == 0)
			{
				if (this.EdHm - other.EdHm == 0)
				{
					return this.BgColor.GetHashCode() - other.BgColor.GetHashCode();
				}
				else
				{
					return this.EdHm - other.EdHm;
				}
			}
			else
			{
				return this.StHm - other.StHm;
			}
		}
	}
}
