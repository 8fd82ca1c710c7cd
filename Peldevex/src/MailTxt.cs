/*
 * Edits the template list in memory. The list box items are the MailTeikei objects themselves, and
 * edits in the text boxes are written straight into the selected object. Nothing reaches the file
 * until Save calls SaveIds with every item in list order. Cancel closes without saving.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SynoTec.View;

namespace Peldevex
{
	/// <summary>
	/// メール定型文の登録
	/// </summary>
	public partial class MailTxt : Form
	{
		/// <summary>
		/// 選択の切り替えでテキストを入れ直す間、編集内容の反映を止める
		/// </summary>
		private bool _isBusy;

		public MailTxt()
		{
			InitializeComponent();
			PeldevexForm.InitPeldevexForm(this);
		}

		private void MailTxt_Load(object sender, EventArgs e)
		{
			listNames.Items.AddRange(MailTeikei.GetIds());
			if (listNames.Items.Count > 0)
			{
				listNames.SelectedIndex = 0;
			}
			SetEditEnabled();
		}

		/// <summary>
		/// The edit boxes and Delete are active only while an item is selected.
		/// </summary>
		private void SetEditEnabled()
		{
			bool sel = listNames.SelectedIndex != -1;
			textName.Enabled = sel;
			textBody.Enabled = sel;
			btnDel.Enabled = sel;
		}

		private void listNames_SelectedIndexChanged(object sender, EventArgs e)
		{
			_isBusy = true;
			var item = listNames.SelectedItem as MailTeikei;
			// With no selection, both boxes are cleared.
			textName.Text = item != null ? item.name : "";
			textBody.Text = item != null ? item.text : "";
			_isBusy = false;
			SetEditEnabled();
		}

		private void textName_TextChanged(object sender, EventArgs e)
		{
			if (_isBusy || listNames.SelectedIndex == -1) return;
			((MailTeikei)listNames.SelectedItem).name = textName.Text;
			// 一覧の表示名を更新する
			_isBusy = true;
			// Reassigning the same object makes the list box redraw it with the new name. The
			// guard stops the change events this may raise from reloading the boxes while the user
			// types.
			listNames.Items[listNames.SelectedIndex] = listNames.SelectedItem;
			_isBusy = false;
		}

		private void textBody_TextChanged(object sender, EventArgs e)
		{
			if (_isBusy || listNames.SelectedIndex == -1) return;
			((MailTeikei)listNames.SelectedItem).text = textBody.Text;
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			// The default name is numbered from the current count: with 2 items the new one is
			// "定型文3". After deletions the name can repeat an existing one.
			var item = new MailTeikei() { name = "定型文" + (listNames.Items.Count + 1), text = "" };
			// Add returns the new index. Selecting it loads the empty item into the boxes through
			// the selection handler.
			listNames.SelectedIndex = listNames.Items.Add(item);
			textName.Focus();
			textName.SelectAll();
		}

		private void btnDel_Click(object sender, EventArgs e)
		{
			int index = listNames.SelectedIndex;
			if (index == -1) return;
			if (MessageBox.Show(string.Format("「{0}」を削除しますか？", listNames.SelectedItem), "確認",
				MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.OK)
			{
				return;
			}
			listNames.Items.RemoveAt(index);
			// Keeps the same position or moves to the new last item. Removing index 2 of 3 selects
			// Min(2, 1) = 1, and removing the only item gives -1.
			listNames.SelectedIndex = Math.Min(index, listNames.Items.Count - 1);
			if (listNames.SelectedIndex == -1)
			{
				// Setting -1 when the index is already -1 raises no change event, so the handler
				// is called directly to clear and disable the boxes.
				listNames_SelectedIndexChanged(listNames, EventArgs.Empty);
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			var ids = listNames.Items.Cast<MailTeikei>().ToArray();
			MailTeikei.SaveIds(ids);
			DialogResult = DialogResult.OK;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}
	}
}
