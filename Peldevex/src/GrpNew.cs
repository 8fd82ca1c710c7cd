/*
 * A dialog that creates a group from a name and a leader. Leader candidates are the helpers from
 * GetHelperBy(64, 80) whose ids are not in GetGroupHelpers(false), sorted by kana. They are bound
 * as Name/Id pairs. OK checks both inputs, appends the group to PeldevexRoleManager.groups and
 * saves.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SynoTec;
using SynoTec.Model;
using SynoTec.View;

namespace Peldevex {
  /// <summary>
  /// グループの新規作成（名称とリーダー）。メンバーは作成後にグループメニューで設定する。
  /// </summary>
  public partial class GrpNew : Form {
    public GrpNew() {
      InitializeComponent();
      PeldevexForm.InitPeldevexForm(this);

      // リーダー候補はグループメニューと同じく、リーダー権限があってまだどのグループにも属さないヘルパー
      var hi = PeldevexRoleManager.GetGroupHelpers(false);
      var chh = from n in PeldevexRoleManager.GetHelperBy(64, 80) where !hi.Contains(n.id) orderby n.kana select new { Name = n.GetName(), Id = n.id };
      comboBox1.DisplayMember = "Name";
      comboBox1.ValueMember = "Id";
      // DataSource is set after DisplayMember and ValueMember, so SelectedValue is the int Id.
      // With no candidates, SelectedValue stays null and OK stops at the leader check.
      comboBox1.DataSource = chh.ToList();
    }

    private void btnOK_Click(object sender, EventArgs e) {
      if (textBox1.Text.Trim() == "") {
        MessageBox.Show("グループ名を入力してください。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Information);
        textBox1.Focus();
        return;
      }
      if (comboBox1.SelectedValue == null) {
        MessageBox.Show("リーダーを選択してください。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Information);
        comboBox1.Focus();
        return;
      }
      // The name is stored trimmed, the same text that passed the empty check.
      PeldevexRoleManager.groups.Add(new Groups { name = textBox1.Text.Trim(), leader = (int)comboBox1.SelectedValue });
      PeldevexRoleManager.SaveGroups();
      this.DialogResult = DialogResult.OK;
    }
  }
}
