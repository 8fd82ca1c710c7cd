/*
 * Edits the groups held by PeldevexRoleManager. Choosing a group in comboBox1 fills the name, memo
 * and leader fields and four bound lists. The arrow buttons move tuples between paired
 * BindingLists, and Update writes the group lists back into the selected group and saves.
 * Helper-to-user assignments are edited on tmpTantoList, a deep clone taken at each group
 * selection, and reach PeldevexRoleManager.tantoGroup only on Update. Each list box is bound once
 * to its field list, so later code clears and refills those lists instead of rebinding.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using SynoTec;
using SynoTec.Model;
using SynoTec.Model.User;
using SynoTec.Util;
using SynoTec.View;

namespace Peldevex {
  public partial class GrpMenu : Form {
    /// <summary>
    /// comboBox1's value is the Groups object itself (Tag), and comboBox2's value is a helper id.
    /// Each list box shows Item1, the display text, and keeps Item2, the Helper or Riyou.
    /// </summary>
    public GrpMenu() {
      InitializeComponent();
      PeldevexForm.InitPeldevexForm(this);
      comboBox1.DisplayMember = "Name";
      comboBox1.ValueMember   = "Tag";
      comboBox2.DisplayMember = "Name";
      comboBox2.ValueMember   = "Id";
      listBoxHlp.DisplayMember = "Item1";
      listBoxHlp.ValueMember   = "Item2";
      listBoxHlp.DataSource    = hlpList;
      listBoxHlpG.DisplayMember = "Item1";
      listBoxHlpG.ValueMember   = "Item2";
      listBoxHlpG.DataSource    = hlpListG;
      listBoxRiy.DisplayMember = "Item1";
      listBoxRiy.ValueMember   = "Item2";
      listBoxRiy.DataSource    = riyList;
      listBoxRiyG.DisplayMember = "Item1";
      listBoxRiyG.ValueMember   = "Item2";
      listBoxRiyG.DataSource    = riyListG;
      listBoxTanto.DisplayMember = "Item1";
      listBoxTanto.ValueMember   = "Item2";
      listBoxTanto.DataSource    = tantoList;
    }

    /// <summary>
    /// RefreshView sets comboBox1's data source, which normally selects the first group and so
    /// fills the rest of the form.
    /// </summary>
    private void GrpMenu_Load(object sender, EventArgs e) {
      RefreshView();
    }

    /// <summary>
    /// Working copy of the assignment rows. It is replaced on every group selection, so unsaved
    /// assignment edits are dropped when the selection changes.
    /// </summary>
    private List<TantoGroup> tmpTantoList = new List<TantoGroup>();
    private BindingList<Tuple<string, Helper>> hlpList       = new BindingList<Tuple<string, Helper>>();
    private BindingList<Tuple<string, Helper>> hlpListG      = new BindingList<Tuple<string, Helper>>();
    private BindingList<Tuple<string, Riyou>> riyList        = new BindingList<Tuple<string, Riyou>>();
    private BindingList<Tuple<string, Riyou>> riyListG       = new BindingList<Tuple<string, Riyou>>();
    private BindingList<Tuple<string, Riyou>> tantoList      = new BindingList<Tuple<string, Riyou>>();
    /// <summary>
    /// The group list is reloaded only when the dialog returns OK.
    /// </summary>
    private void btnAdd_Click(object sender, EventArgs e) {
      using (var grpNew = new GrpNew()) {
        grpNew.ShowDialog();
        if (grpNew.DialogResult == DialogResult.OK) {
          RefreshView();
        }
      }
    }

    private void btnCross_Click(object sender, EventArgs e) {
      using (var gc = new GrpCross()) {
        gc.ShowDialog();
        if (gc.DialogResult == DialogResult.OK) {
          RefreshView();
        }
      }
    }

    private void btnDel_Click(object sender, EventArgs e) {
      if (comboBox1.SelectedValue == null) return;
      if (MessageBox.Show("削除しますか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2) != DialogResult.OK) return;
      var g = comboBox1.SelectedValue as Groups;
      // The group and its cross-group leader rows are removed here; SaveTantoGroup writes the
      // assignment list as it stands, without changes made on this form.
      PeldevexRoleManager.groups.RemoveAll((n) => n.id == g.id);
      PeldevexRoleManager.leaderGroup.RemoveAll((n) => n.grp == g.id);
      PeldevexRoleManager.SaveGroups();
      PeldevexRoleManager.SaveLeaderGroup();
      PeldevexRoleManager.SaveTantoGroup();
      RefreshView();
    }

    /// <summary>
    /// First() throws if the selected group is no longer in PeldevexRoleManager.groups. riys and
    /// hlps are rebuilt from the right-hand lists, which replaces the previous membership arrays.
    /// </summary>
    private void btnUpdate_Click(object sender, EventArgs e) {
      if (comboBox1.SelectedValue == null) return;
      var g = comboBox1.SelectedValue as Groups;
      var targetGrp = PeldevexRoleManager.groups.Where(n => n.id == g.id).First();
      // The current leader is kept if no leader is selected in comboBox2.
      if (comboBox2.SelectedValue != null) targetGrp.leader = (int)comboBox2.SelectedValue;
      targetGrp.name   = textBox1.Text;
      targetGrp.memo   = textBox2.Text;
      targetGrp.notice = (byte)(checkBox1.Checked ? 1 : 0);
      targetGrp.riys   = riyListG.Select(n => new RiyouGroup{grp=g.id, riy=n.Item2.id}).ToArray();
      targetGrp.hlps   = hlpListG.Select(n => new HelperGroup{grp=g.id, hlp=n.Item2.id}).ToArray();
      // This assigns a clone of the working copy, so later edits on this form do not change the
      // live list.
      PeldevexRoleManager.tantoGroup = Extension.DeepClone(tmpTantoList);
      PeldevexRoleManager.SaveGroups();
      PeldevexRoleManager.SaveTantoGroup();
      MessageBox.Show("OK");
    }

    /// <summary>
    /// Groups are sorted by name. Tag carries the Groups object, so SelectedValue in the other
    /// handlers is the group itself.
    /// </summary>
    private void RefreshView() {
      var cbb = from n in PeldevexRoleManager.groups orderby n.name select new { Name = n.name, Tag = n };
      comboBox1.DataSource = cbb.ToList();
    }

    private void comboBox1_SelectedIndexChanged(object sender, EventArgs e) {
      // The clone comes before the null check, so the working copy is reset even when no group is
      // selected.
      tmpTantoList = Extension.DeepClone(PeldevexRoleManager.tantoGroup);
      var grp = (comboBox1.SelectedValue as Groups);
      if (grp == null) return;
      textBox1.Text = grp.name;
      textBox2.Text = grp.memo;
      checkBox1.Checked = grp.notice != 0;
      // Leader candidates are the helpers from GetHelperBy(64, 80), minus the ids in hi. The
      // group's own leader is taken out of hi first, so it stays selectable. For example, if
      // helper 7 leads this group and appears in hi, the Where drops 7 from the excluded set and 7
      // remains a candidate.
      var hi = PeldevexRoleManager.GetGroupHelpers(false);
      var chh = from n in PeldevexRoleManager.GetHelperBy(64, 80) select n.id;
      chh = chh.Except(hi.Where((n) => n != grp.leader));
      var chhh = from n in chh select new { n, hlp = PeldevexCache.GetHelperByID(n) };
      var chh3 = from n in chhh orderby n.hlp.kana select new { Name = n.hlp.GetName(), Id = n.hlp.id };
      comboBox2.DataSource = chh3.ToList();
      comboBox2.SelectedValue = grp.leader;

      // The available helpers are those not in hi and below level 96, each shown as name, then
      // "、", then role name, and sorted by kana.
      var hs = from n in PeldevexRoleManager.GetHelperBy() select n.id;
      hs = hs.Except(hi);
      var idsh = from n in hs select new { n, hlp = PeldevexCache.GetHelperByID(n) } into n where n.hlp.level < 96 select Tuple.Create<string, Helper>(n.hlp.GetName() + "、" + n.hlp.GetRoleName(), n.hlp);
      hlpList.Clear();
      foreach (var idh in from n in idsh orderby n.Item2.kana select n) {
        hlpList.Add(idh);
      }

      // Members come from the saved grp.hlps, not from unsaved moves, so reselecting a group
      // discards those moves.
      hlpListG.Clear();
      foreach (var hlp in from n in grp.hlps select new { n, hlp = PeldevexCache.GetHelperByID(n.hlp) } into n select Tuple.Create<string, Helper>(n.hlp.GetName() + "、" + n.hlp.GetRoleName(), n.hlp) into n orderby n.Item2.kana select n) {
        hlpListG.Add(hlp);
      }

      // When chkRiys is checked, users in other groups are listed too and only this group's
      // members are left out. When it is unchecked, every id returned by GetGroupRiyous is left
      // out.
      var ry = PeldevexRoleManager.GetRiyou().Select((n) => n.id);
      if (chkRiys.Checked) {
        ry = ry.Except(grp.riys.Select(n => n.riy));
      } else {
        ry = ry.Except(PeldevexRoleManager.GetGroupRiyous());
      }
      var rye = from n in ry select new { n, riy = PeldevexCache.GetRiyouByID(n) } into n select Tuple.Create<string, Riyou>(n.riy.GetName(), n.riy);

      riyList.Clear();
      foreach (var ryy in from n in rye orderby n.Item2.kana select n) {
        riyList.Add(ryy);
      }
      // Like the helper lists, this list is rebuilt from the saved grp.riys.
      riyListG.Clear();
      foreach (var ryyg in from n in grp.riys select new { n, riy = PeldevexCache.GetRiyouByID(n.riy) } into n select Tuple.Create<string, Riyou>(n.riy.GetName(), n.riy) into n orderby n.Item2.kana select n) {
        riyListG.Add(ryyg);
      }
    }

    /// <summary>
    /// ToArray takes a snapshot first, because removing items from the bound list changes
    /// SelectedItems during the loop. The other three move buttons do the same.
    /// </summary>
    private void btnHlpIn_Click(object sender, EventArgs e) {
      foreach (var it in listBoxHlp.SelectedItems.Cast<Tuple<string, Helper>>().ToArray()) {
        hlpListG.Add(it);
        hlpList.Remove(it);
      }
    }

    private void btnHlpOut_Click(object sender, EventArgs e) {
      foreach (var it in listBoxHlpG.SelectedItems.Cast<Tuple<string, Helper>>().ToArray()) {
        hlpList.Add(it);
        hlpListG.Remove(it);
      }
    }

    private void btnRiyIn_Click(object sender, EventArgs e) {
      foreach (var it in listBoxRiy.SelectedItems.Cast<Tuple<string, Riyou>>().ToArray()) {
        riyListG.Add(it);
        riyList.Remove(it);
      }
    }

    private void btnRiyOut_Click(object sender, EventArgs e) {
      foreach (var it in listBoxRiyG.SelectedItems.Cast<Tuple<string, Riyou>>().ToArray()) {
        riyList.Add(it);
        riyListG.Remove(it);
      }
    }

    /// <summary>
    /// Lists the users assigned to the selected group helper in tmpTantoList. The assign button is
    /// enabled only when exactly one helper is selected and that helper's level passes UserCan for
    /// manage_schedule_owner_only. If nothing is selected, the method returns early and leaves the
    /// button state unchanged.
    /// </summary>
    private void listBoxHlpG_SelectedIndexChanged(object sender, EventArgs e) {
      tantoList.Clear();
      var item = listBoxHlpG.SelectedItem as Tuple<string, Helper>;
      if (item == null) return;
      btnTantoIn.Enabled = listBoxHlpG.SelectedItems.Count == 1 && PeldevexRoleManager.UserCan(item.Item2.level, KOps.manage_schedule_owner_only);
      foreach (var gi in from n in tmpTantoList where n.hlp == item.Item2.id select new { n, riy = PeldevexCache.GetRiyouByID(n.riy) } into n select Tuple.Create<string, Riyou>(n.riy.GetName(), n.riy)) {
        tantoList.Add(gi);
      }
    }

    /// <summary>
    /// Assigns the users selected in the group's user list to the selected helper, which is the
    /// first helper selected. A user already shown is skipped, and a row is added only if that
    /// helper and user pair is not already in tmpTantoList, so no duplicate rows appear.
    /// </summary>
    private void btnTantoIn_Click(object sender, EventArgs e) {
      if (listBoxHlpG.SelectedIndex == -1) return;
      var hid = (listBoxHlpG.SelectedItem as Tuple<string, Helper>).Item2.id;
      foreach (var ryyg in listBoxRiyG.SelectedItems.Cast<Tuple<string, Riyou>>().ToArray()) {
        if (!tantoList.Any((n) => n.Item2.id == ryyg.Item2.id)) {
          tantoList.Add(ryyg);
          if (!tmpTantoList.Any((n) => n.hlp == hid && n.riy == ryyg.Item2.id)) {
            tmpTantoList.Add(new TantoGroup{hlp=hid, riy=ryyg.Item2.id});
          }
        }
      }
    }

    /// <summary>
    /// RemoveAll drops every row for the pair, including any duplicates.
    /// </summary>
    private void btnTantoOut_Click(object sender, EventArgs e) {
      if (listBoxHlpG.SelectedIndex == -1) return;
      var hid = (listBoxHlpG.SelectedItem as Tuple<string, Helper>).Item2.id;
      foreach (var ryyt in listBoxTanto.SelectedItems.Cast<Tuple<string, Riyou>>().ToArray()) {
        tantoList.Remove(ryyt);
        tmpTantoList.RemoveAll((n) => n.hlp == hid && n.riy == ryyt.Item2.id);
      }
    }

    /// <summary>
    /// Rebuilds the lists through the selection handler. This also re-clones tmpTantoList, so
    /// unsaved membership and assignment edits are lost.
    /// </summary>
    private void chkRiys_CheckedChanged(object sender, EventArgs e) {
      if (comboBox1.SelectedIndex != -1) {
        comboBox1_SelectedIndexChanged(this, EventArgs.Empty);
      }
    }
  }
}
