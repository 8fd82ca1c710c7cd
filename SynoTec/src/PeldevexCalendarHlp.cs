/*
 * Fills a helper-schedule calendar from usage events and, in one overload, free memos. Each reset
 * method clears the selection and every cell list, wraps each event in a KCalendarItem whose text
 * comes from a different RiyouEventFormatter method, and adds it to the cell found from the
 * event's day. It then sorts every cell, sets the total text and finally recalculates hit boxes.
 * Only the overload that takes memos builds a per-service time total; the other two pass an empty
 * string to SetTextTotal.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using SynoTec.Model.Care;
using SynoTec.Model.Schedule;
using SynoTec.Model.User;
using SynoTec.Util;

namespace SynoTec
{
	/// <summary>
	/// ヘルパースケジュール用カレンダー
	/// </summary>
	public class PeldevexCalendarHlp : PeldevexCalendar2
	{
		/// <summary>
		/// コンポーネント
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public PeldevexCalendarHlp()
		{
			InitializeComponent();
		}

		/// <summary>
		/// すべてのセルのアイテムをデータを登録する
		/// </summary>
		/// <param name="res">実績データリスト</param>
		/// <param name="fms">自由記述リスト</param>
		public void ResetAllCellDataByHlp(RiyouEvent[] res, FreeMemo[] fms)
		{
			// The selection is cleared together with the lists, so no stale index points at an
			// item that is about to be removed.
			SelectedCellIndex = -1;
			SelectedItemIndex = -1;

			// 初期化
			foreach (var list in this.cellItems)
			{
				list.Clear();
			}

			// 利用表データ登録
			foreach (var re in res)
			{
				var item = new KCalendarItem(re) { Text = RiyouEventFormatter.ToScdHelperString(re) };
				// The cell is base.targetValue.Item2 plus the last two decimal digits of ymd,
				// minus one; an offset of 3 with ymd ending in 15 gives cell 17.
				var cellIdx = base.targetValue.Item2 + re.ymd % 100 - 1;
				this.cellItems[cellIdx].Add(item);
			}

			// 自由記述データ登録
			foreach (var fm in fms)
			{
				var item = new KCalendarItem(fm);
				// Memo cells use the last two digits of ymc directly, with no offset, and memos
				// whose index is 42 or more are dropped.
				var cellIdx = fm.ymc % 100;
				if (cellIdx < 42)
				{
					this.cellItems[cellIdx].Add(item);
				}
			}

			// 時刻順に並び替え
			foreach (var list in this.cellItems)
			{
				// List.Sort uses KCalendarItem.CompareTo, which orders by sortKey: events by start
				// time and then end time, and memos, whose key is 99999999, after them.
				list.Sort();
			}

			// The total runs after every cell is filled and sorted because it walks all cell
			// lists; its returned string is not used here.
			this.GetTotalHlp();

			// 計算処理
			this.CalculateHitBox();
		}

		/// <summary>
		/// すべてのセルのアイテムデータを登録する
		/// </summary>
		/// <param name="res">該当期間の利用実績データリスト</param>
		public void ResetAllCellDataByHlp(RiyouEvent[] res)
		{
			SelectedCellIndex = -1;
			SelectedItemIndex = -1;

			// 初期化
			foreach (var list in this.cellItems)
			{
				list.Clear();
			}

			// 利用表データ登録
			foreach (var re in res)
			{
				var item = new KCalendarItem(re) { Text = RiyouEventFormatter.ToScdNoHelperString(re) };
				var cellIdx = base.targetValue.Item2 + re.ymd % 100 - 1;
				this.cellItems[cellIdx].Add(item);
			}

			// 時刻順に並び替え
			foreach (var list in this.cellItems)
			{
				list.Sort();
			}

			this.SetTextTotal("", null);

			// 計算処理
			this.CalculateHitBox();
		}

		/// <summary>
		/// すべてのセルのアイテムデータを登録する
		/// </summary>
		/// <param name="res">該当期間の利用実績データリスト</param>
		public void ResetAllCellDataByOth(RiyouEvent[] res)
		{
			SelectedCellIndex = -1;
			SelectedItemIndex = -1;

			// 初期化
			foreach (var list in this.cellItems)
			{
				list.Clear();
			}

			// 利用表データ登録
			foreach (var re in res)
			{
				var item = new KCalendarItem(re) { Text = RiyouEventFormatter.ToScdHelperOtherString(re) };
				var cellIdx = base.targetValue.Item2 + re.ymd % 100 - 1;
				this.cellItems[cellIdx].Add(item);
			}

			// 時刻順に並び替え
			foreach (var list in this.cellItems)
			{
				list.Sort();
			}

			this.SetTextTotal("", null);

			// 計算処理
			this.CalculateHitBox();
		}

		/// <summary>
		/// トータル集計（ヘルパースケジュール用）
		/// </summary>
		private string GetTotalHlp()
		{
			// サービス名ごとの合計値を算出
			var kvs = new Dictionary<string, int[]>();
			foreach (var items in cellItems)
			{
				// Memo items carry no RiyouEvent, so they are filtered out before any event is
				// read.
				var res = items.Where(n => n.IsMemo == false).Select(n => n.RiyouEvent);
				foreach (var re in res)
				{
					var riy = PeldevexCache.GetRiyouByID(re.riy);
					var srv = PeldevexCache.GetService(re.srv);
					// 集計対象の利用者のみ集計します。
					if (riy.syukflag)
					{
						if (kvs.ContainsKey(srv.code) == false)
						{
							kvs[srv.code] = new int[2];
						}
						if (srv.sisetsu == 1)
						{
							kvs[srv.code][1]++;
						}
						// Each hhmm value is turned into minutes since midnight; sthm 930 and edhm
						// 1115 give 675 - 570 = 105 minutes, added to slot 0 of that service
						// code's two-element array.
						kvs[srv.code][0] += (re.edhm / 100 * 60 + re.edhm % 100) - (re.sthm / 100 * 60 + re.sthm % 100);
					}
				}
			}

			// トータル文字列を生成する
			var total = new System.Text.StringBuilder();
			// 合計時間
			int sum = 0;
			foreach (var kv in kvs.OrderBy(n => n.Key))
			{
				var srv = PeldevexCache.GetService(kv.Key);
				// サービス略称、キー
				if (srv.sisetsu != 0 || kv.Value[0] != 0)
				{
					// Services are listed in code order and skipped when they are not sisetsu
					// services and have zero minutes; minutes print as h:mm, so 105 becomes 1:45
					// and also adds to the grand total.
					total.AppendFormat("{0} {1}:{2:00}　", srv.txtS, kv.Value[0] / 60, kv.Value[0] % 60);
					sum += kv.Value[0];
				}
			}
			if (total.Length > 0)
			{
				total.AppendFormat("トータル {0}:{1:00}", sum / 60, sum % 60);
			}

			// 文字列をコントロールにセット
			SetTextTotal(total.ToString(), null);

			return total.ToString();
		}

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースを破棄する場合は true</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// コンポーネント初期化
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
	}
}
