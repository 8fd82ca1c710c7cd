/*
 * Shows a dialog for a 10-character registration key and a 19-character registration code, and
 * checks the pair. RegisterNew and IsRegistered reuse one dialog instance in a loop until
 * CheckRegistryKey returns OK or the user cancels. On success they store the pair in
 * peldevex_config2, save the configuration and set LoginHelper.license.
 */
using System;
using System.Windows.Forms;
using SynoTec;
using SynoTec.Model.User;
using SynoTec.Util;

namespace Peldevex
{
	public partial class RegInput : Form
	{
		private enum RegisterState
		{
			OK,
			Error,
			Terminated
		}

		//レジストリキー名
		private const string REG_KEY = "RegKey";
		private const string REG_CODE = "RegCode";

		/// <summary>
		/// These mirror the text boxes through TextChanged. The same dialog is shown again after a
		/// failed check, so the previous entries remain in the boxes.
		/// </summary>
		private string RegKey;
		private string RegCode;

		/// <summary>
		/// RegInputのコンストラクタ
		/// </summary>
		private RegInput()
		{
			InitializeComponent();

			SynoTec.View.PeldevexForm.InitPeldevexDlg(this);

			RegKey = "";
			RegCode = "";
		}

		private void textBox1_TextChanged(object sender, EventArgs e)
		{
			RegKey = textBox1.Text;
		}

		private void textBox2_TextChanged(object sender, EventArgs e)
		{
			RegCode = textBox2.Text;
		}

		/// <summary>
		/// Asks for the pair before any check and saves it only once it is valid. Cancelling
		/// returns false and leaves the stored pair unchanged.
		/// </summary>
		public static bool RegisterNew()
		{
			string tmp_key;
			string tmp_code;

			RegInput dlg = new RegInput();

			RegisterState result;
			do
			{
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					tmp_key = dlg.RegKey;
					tmp_code = dlg.RegCode;
				}
				else
				{
					dlg.Dispose();
					return false;
				}

				switch (result = CheckRegistryKey(tmp_key, tmp_code))
				{
					case RegisterState.Error:
						MessageBox.Show("登録キーが正しくありません", "かいすけ",
							MessageBoxButtons.OK, MessageBoxIcon.Error);
						break;
					case RegisterState.Terminated:
						MessageBox.Show("期限切れです", "かいすけ",
							MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						break;
					default:
						break;
				}
			} while (result != RegisterState.OK);

			dlg.Dispose();

			PeldevexUtil.peldevex_config2.RegKey = tmp_key;
			PeldevexUtil.peldevex_config2.RegCode = tmp_code;

			PeldevexUtil.SavePeldevexConfig();

			//ライセンス種別を設定
			LoginHelper.license = LicenseType.SmallBusiness;
			
			return true;
		}

		/// <summary>
		/// 登録キーを確認する
		/// </summary>
		/// <returns>登録済みならtrue</returns>
		public static bool IsRegistered()
		{
			string key = PeldevexUtil.peldevex_config2.RegKey;
			string code = PeldevexUtil.peldevex_config2.RegCode;

			RegInput dlg = new RegInput();

			bool rc = false;
			RegisterState result;
			// The stored pair is checked first, and the dialog appears only if that check fails.
			// rc records that new values were entered, so the configuration is saved only in that
			// case.
			while ((result = CheckRegistryKey(key, code)) != RegisterState.OK)
			{
				rc = true;
				switch (result)
				{
					case RegisterState.Error:
						MessageBox.Show("登録キーが正しくありません", "かいすけ",
							MessageBoxButtons.OK, MessageBoxIcon.Error);
						break;
					case RegisterState.Terminated:
						MessageBox.Show("期限切れです", "かいすけ",
							MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						break;
					default:
						break;
				}

				if (dlg.ShowDialog() == DialogResult.OK)
				{
					key = dlg.RegKey;
					code = dlg.RegCode;
				}
				else
				{
					dlg.Dispose();
					return false;
				}
			}

			dlg.Dispose();

			if (rc)
			{
				PeldevexUtil.peldevex_config2.RegKey = key;
				PeldevexUtil.peldevex_config2.RegCode = code;

				PeldevexUtil.SavePeldevexConfig();
			}

			//ライセンス種別を設定
			LoginHelper.license = LicenseType.SmallBusiness;

			return true;
		}

		private static RegisterState CheckRegistryKey(string key, string code)
		{
			if (key.Length != 10)
			{
				return RegisterState.Error;
			}

			if (code.Length != 19)
			{
				return RegisterState.Error;
			}

			// The code must be four groups of four characters joined by dashes.
			if (code.Substring(4, 1) != "-" || code.Substring(9, 1) != "-" || code.Substring(14, 1) != "-")
			{
				return RegisterState.Error;
			}

			int loop = 0;
			string s = "";

			// Reads eight character pairs at offsets i + i / 4, which skips the dashes: 0, 2, 5,
			// 7, 10, 12, 15, 17. In each pair the first character must be a digit n and the second
			// must equal key[n]; the length check keeps n in range. The digits are collected in s.
			for (int i = 0; i < 19; i += 2)
			{
				int n;
				if (!Int32.TryParse(code.Substring(i + (i / 4), 1), out n) || n < 0)
				{
					return RegisterState.Error;
				}

				if (code.Substring(i + (i / 4) + 1, 1) != key.Substring(n, 1))
				{
					return RegisterState.Error;
				}

				s += n.ToString();
				loop += 1;
				if (loop == 8)
				{
					break;
				}
			}

			string m = "";
			// Each two-digit pair of s is written as two hex digits, e.g. 32 becomes 20. The eight
			// characters are read as year, month and day, and a pair whose hex form contains a
			// letter fails TryParse.
			m = (m + String.Format("{0:x2}", Int32.Parse(s.Substring(0, 2))));
			m = (m + String.Format("{0:x2}", Int32.Parse(s.Substring(2, 2))));
			m = (m + String.Format("{0:x2}", Int32.Parse(s.Substring(4, 2))));
			m = (m + String.Format("{0:x2}", Int32.Parse(s.Substring(6, 2))));

			int y, d, h;
			if (!Int32.TryParse(m.Substring(0, 4), out y) || !Int32.TryParse(m.Substring(4, 2), out d) || !Int32.TryParse(m.Substring(6, 2), out h)
				|| y < 1 || d < 1 || d > 12 || h < 1 || h > DateTime.DaysInMonth(y, d))
			{
				return RegisterState.Error;
			}

			// The code stays valid through the last millisecond of that day, and after that it
			// reports Terminated.
			DateTime dt = new DateTime(y, d, h, 23, 59, 59, 999);

			if ((DateTime.Now) < dt)
			{
				return RegisterState.OK;
			}
			else
			{
				return RegisterState.Terminated;
			}
		}
	}
}
