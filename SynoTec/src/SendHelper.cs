using SynoTec.Model.User;

namespace SynoTec {
	/// <summary>
	/// スケジュールメールの送信先ヘルパーと本文
	/// </summary>
	public class SendHelper {
		public Helper h;
		public string txt;
		public string htm;
		public bool sent;

		public SendHelper(Helper h) {
			this.h = h;
		}
	}
}
