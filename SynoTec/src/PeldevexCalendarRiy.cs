/*
 * Fills a user-schedule calendar from one user's usage events and free memos and builds a
 * per-service usage summary checked against that user's limits. ResetAllCellDataByRiy places items
 * in cells, sorts them, then calls GetTotalRiy before recalculating hit boxes. GetTotalRiy sums
 * minutes per service weighted by attendee count and counts sisetsu uses. It passes the summary
 * text and a list of over-limit messages to SetTextTotal.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using SynoTec.Model.Care;
using SynoTec.Model.Schedule;
using SynoTec.Util;

namespace SynoTec
{
	/// <summary>
	/// ホーム・利用者スケジュール用カレンダー
	/// </summary>
	public class PeldevexCalendarRiy : PeldevexCalendar2
	{
		/// <summary>
		/// コンポーネント
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public PeldevexCalendarRiy()
		{
			InitializeComponent();
		}

		/// <summary>
		/// すべてのセルのアイテムデータを登録する
		/// </summary>
		/// <param name="riy">利用者ID</param>
		/// <param name="res">該当期間の利用実績データリスト</param>
		/// <param name="fms">該当期間の自由記述リスト</param>
		public void ResetAllCellDataByRiy(int riy, RiyouEvent[] res, FreeMemo[] fms)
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
				// AutoHeight is true only when the event has attendees or a non-empty memo1.
				var item = new KCalendarItem(re) { Text = RiyouEventFormatter.ToScdRiyouString(re), AutoHeight = re.attend.Length != 0 || re.memo1 != "" };
				// The cell is base.targetValue.Item2 plus the last two digits of ymd, minus one.
				var cellIdx = base.targetValue.Item2 + re.ymd % 100 - 1;
				this.cellItems[cellIdx].Add(item);
			}

			// 自由記述データ登録
			foreach (var fm in fms)
			{
				var item = new KCalendarItem(fm);
				var cellIdx = fm.ymc % 100;
				// Memos use the last two digits of ymc as the cell index with no offset, and any
				// at 42 or above are skipped.
				if (cellIdx < 42)
				{
					this.cellItems[cellIdx].Add(item);
				}
			}

			// 時刻順に並び替え
			foreach (var list in this.cellItems)
			{
				list.Sort();
			}

			this.GetTotalRiy(riy);

			// 計算処理
			this.CalculateHitBox();
		}

		/// <summary>
		/// トータル集計（ケアマネスケジュール用）
		/// </summary>
		private string GetTotalRiy(int riy)
		{
			// サービス名ごとの合計値を算出
			var kvs = new Dictionary<string, int[]>();
			foreach (var items in cellItems)
			{
				var res = items.Where(n => n.IsMemo == false).Select(n => n.RiyouEvent);
				foreach (var re in res)
				{
					// 対応人数
					var cnt = 1;
					// With no attendees the event counts once; otherwise only attendees with seiq
					// 1 are counted, so the weight can be zero and the event then adds no minutes.
					if (re.attend.Length != 0)
					{
						cnt = re.attend.Count(n => n.seiq == 1);
					}

					var srv = PeldevexCache.GetService(re.srv);

					if (kvs.ContainsKey(srv.code) == false)
					{
						kvs[srv.code] = new int[2];
					}
					if (srv.sisetsu == 1)
					{
						kvs[srv.code][1]++;
					}
					// A 9:30 to 11:15 event with two counted attendees adds 105 × 2 = 210 minutes.
					kvs[srv.code][0] += ((re.edhm / 100 * 60 + re.edhm % 100) - (re.sthm / 100 * 60 + re.sthm % 100)) * cnt;

					// In PSB mode, a service for which IsJudo is true also adds its travel time
					// mvhm, weighted by the same count, to the bucket of service code 09.
					if (PeldevexUtil.IsPsbMode() && srv.IsJudo()) // 強度行動障害は移動時間を別サービスとして集計します
					{
						srv = PeldevexCache.GetService("09");
						if (kvs.ContainsKey(srv.code) == false)
						{
							kvs[srv.code] = new int[2];
						}
						kvs[srv.code][0] += (re.mvhm / 100 * 60 + re.mvhm % 100) * cnt;
					}
				}
			}

			// トータル文字列を生成する
			var error = new List<string>();
			var total = new System.Text.StringBuilder();
			// 合計時間
			int sum = 0;
			bool sisetsu = false;
			foreach (var kv in kvs.OrderBy(n => n.Key))
			{
				var srv = PeldevexCache.GetService(kv.Key);
				// サービス略称、キー
				if (srv.sisetsu != 0 || kv.Value[0] != 0)
				{
					var rsi = PeldevexCache.GetRiyouService(riy, srv.code);
					total.AppendFormat("{0} ", srv.txtS);
					if (srv.sisetsu == 1)
					{
						sisetsu = true;
						total.AppendFormat("{0}", kv.Value[1]);
						// sikyu is compared with the use count for sisetsu services and with
						// minutes for the others; the value 99999999 means no limit is printed or
						// checked.
						if (rsi != null && rsi.sikyu != 99999999)
						{
							total.AppendFormat("/{0}", rsi.sikyu);
							if (kv.Value[1] > rsi.sikyu)
							{
								error.Add(string.Format("{0} {1}/{2}回", srv.txtS, kv.Value[1], rsi.sikyu));
							}
						}
						total.Append("回　");
					}
					else
					{
						total.AppendFormat("{0}:{1:00}", kv.Value[0] / 60, kv.Value[0] % 60);
						if (rsi != null && rsi.sikyu != 99999999)
						{
							total.AppendFormat("/{0}:{1:00}", rsi.sikyu / 60, rsi.sikyu % 60);
							// A limit of 600 minutes prints /10:00, and 650 minutes used adds the
							// message with 10:50/10:00 to the error list.
							if (kv.Value[0] > rsi.sikyu)
							{
								error.Add(string.Format("{0} {1}:{2:00}/{3}:{4:00}", srv.txtS, kv.Value[0] / 60, kv.Value[0] % 60, rsi.sikyu / 60, rsi.sikyu % 60));
							}
						}
						total.Append("　");
						// Only time-based services add to the grand total, which is why the total
						// is suffixed below whenever a sisetsu service was listed.
						sum += kv.Value[0];
					}
				}
			}
			if (total.Length > 0)
			{
				total.AppendFormat("トータル {0}:{1:00}", sum / 60, sum % 60);
			}
			if (sisetsu == true)
			{
				total.Append(" 施設除く");
			}

			// 文字列をコントロールにセット
			SetTextTotal(total.ToString(), error);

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
