using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SynoTec.Model.User;
using SynoTec.Properties;
using SynoTec.Repository.User;
using SynoTec.Util;

namespace SynoTec.View
{
    public static class PeldevexForm
    {
        /// <summary>
        /// Centres the form on the mouse cursor, then clamps the position so the form stays inside
        /// the working area of the screen that holds the form.
        /// </summary>
        public static void MoveFormToMouse(this Form form)
        {
            // Example: a 400-pixel-wide form with the cursor at X=100 gives x=-100, which the next
            // check clamps to 0.
            var x = Cursor.Position.X - form.Width / 2;
            var y = Cursor.Position.Y - form.Height / 2;
            if (x < 0)
            {
                x = 0;
            }
            else
            {
                // Right limit is the working-area width minus the form width: with a 1920-wide
                // area and a 400-wide form, x is capped at 1520. The far edge is only checked when
                // x was not negative.
                var v = Screen.GetWorkingArea(form).Width - form.Width;
                if (x > v)
                {
                    x = v;
                }
            }
            if (y < 0)
            {
                y = 0;
            }
            else
            {
                var v = Screen.GetWorkingArea(form).Height - form.Height;
                if (y > v)
                {
                    y = v;
                }
            }
            form.SetDesktopLocation(x, y);
        }

        /// <summary>
        /// Sets only the icon; unlike InitPeldevexForm it leaves the font as designed.
        /// </summary>
        public static void InitPeldevexScd(Form form)
        {
            form.Icon = Resources.Peldevex;
        }

        /// <summary>
        /// Applies the shared icon and the configured system font. A new Font is created only when
        /// the name differs or the size differs by more than float.Epsilon, so a form that already
        /// matches keeps its current Font object.
        /// </summary>
        public static void InitPeldevexForm(this Form form)
        {
            form.Icon = Resources.Peldevex;
            if (form.Font.Name != PeldevexUtil.peldevex_config2.SystemFontName ||
                Math.Abs(form.Font.Size - PeldevexUtil.peldevex_config2.SystemFontSize) > float.Epsilon)
            {
                form.Font = new System.Drawing.Font(PeldevexUtil.peldevex_config2.SystemFontName,
                    PeldevexUtil.peldevex_config2.SystemFontSize);
            }
        }

        public static void InitPeldevexDlg(Form form)
        {
        }

        /// <summary>
        /// Returns 11 buckets. Slot 0 has every visible resident in kana order, and slot
        /// IndexOfHalfKana(kana)+1 has that resident's kana row. The combo is filled from slot 0.
        /// An IndexOfHalfKana result outside 0..9 would make the index fall outside the array and
        /// throw.
        /// </summary>
        public static List<Riyou>[] InitRiyCombo(ComboBox combo)
        {
            var riyous = new List<Riyou>[11];
            for (var i = 0; i < 11; i++)
            {
                riyous[i] = new List<Riyou>();
            }

            // Only rows with psbcd >= 0 and nouse = 0 are read. ORDER BY kana keeps every bucket
            // kana-sorted, because rows are appended in read order.
            var sql = "SELECT id,name1,name2,kana,nickname,gender,psbcd,seqcd FROM riyou WHERE psbcd >= 0 AND nouse = 0 ORDER BY kana";
            // The scope is fetched once before the loop. It is only consulted when a group is
            // logged in.
            var userScope = PeldevexRoleManager.GetOwnerRiyous();
            var db = new PeldevexDbCore(PeldevexUtil.peldevex_config);
            var reader = db.GetSqlReader(sql);
            while (reader.Read())
            {
                var riyou = new Riyou
                {
                    id = reader.GetInt32(0), //id
                    name1 = reader.GetString(1), //name1
                    name2 = reader.GetString(2), //name2
                    kana = reader.GetString(3), //kana
                    nickname = reader.GetString(4), //nickname
                    gender = reader.GetByte(5), //gender
                    psbcd = reader.GetInt32(6), //psbcd
                    seqcd = reader.GetString(7) //seqcd
                };
                // With no logged-in group (grp null) every row is kept. Otherwise only ids in the
                // owner scope are kept. Any is a linear scan, so the cost is rows times scope
                // size.
                if (LoginHelper.grp == null || userScope.Any(n => n == riyou.id))
                {
                    // +1 skips slot 0, which is reserved for everyone. For example, an
                    // IndexOfHalfKana result of 2 puts the resident in slot 3.
                    var index = StringUtil.IndexOfHalfKana(riyou.kana) + 1;
                    riyous[index].Add(riyou);
                    riyous[0].Add(riyou);
                }
            }
            // The reader is closed before the connection it reads from.
            reader.Close();
            db.Close();

            // BeginUpdate/EndUpdate suppress redraws during the bulk add. Combo item i is
            // riyous[0][i], the positional match that SetUserInList relies on.
            combo.BeginUpdate();
            combo.Items.Clear();
            for (var i = 0; i < riyous[0].Count; i++)
            {
                combo.Items.Add(riyous[0][i].GetName());
            }
            combo.EndUpdate();
            return riyous;
        }

        /// <summary>
        /// Same bucketing as InitRiyCombo, applied to helpers with level &lt;= 80 and nouse = 0.
        /// The column named by HelperRepository.CUser is read into the user field.
        /// </summary>
        public static List<Helper>[] InitHlpCombo(ComboBox combo)
        {
            var helpers = new List<Helper>[11];
            for (var i = 0; i < 11; i++)
            {
                helpers[i] = new List<Helper>();
            }

            var sql = string.Format(
                "SELECT id,name1,name2,kana,nickname,gender,{0} FROM helper WHERE level <= 80 AND nouse = 0 ORDER BY kana",
                HelperRepository.CUser);
            var userScope = PeldevexRoleManager.GetOwnerHelpers();
            var db = new PeldevexDbCore(PeldevexUtil.peldevex_config);
            var reader = db.GetSqlReader(sql);
            while (reader.Read())
            {
                var helper = new Helper
                {
                    id = reader.GetInt32(0), //id
                    name1 = reader.GetString(1), //name1
                    name2 = reader.GetString(2), //name2
                    kana = reader.GetString(3), //kana
                    nickname = reader.GetString(4), //nickname
                    gender = reader.GetByte(5), //gender
                    user = reader.GetString(6) //user
                };
                if (LoginHelper.grp == null || userScope.Any(n => n == helper.id))
                {
                    var index = StringUtil.IndexOfHalfKana(helper.kana) + 1;
                    helpers[index].Add(helper);
                    helpers[0].Add(helper);
                }
            }
            reader.Close();
            db.Close();

            combo.BeginUpdate();
            combo.Items.Clear();
            for (var i = 0; i < helpers[0].Count; i++)
            {
                combo.Items.Add(helpers[0][i].GetName());
            }
            combo.EndUpdate();
            return helpers;
        }

        /// <summary>
        /// Fills a caller-supplied array without clearing it. Slot 0 gets the dedicated helpers for
        /// resident riy, with no scope filter. Slot 1 gets every other helper in scope, and kana
        /// row buckets start at slot 2. Helpers whose id appears in interbkhlps get "*" appended to
        /// name2 on the returned object itself.
        /// </summary>
        public static void InitTantoList(List<Helper>[] helpers, int riy, string hlp_not_in, int[] interbkhlps)
        {
            // Collects the dedicated helpers' ids so the second pass does not list them again.
            var ids = new List<int>();

            var helperArray = UserService.GetTantoHelpers(riy, hlp_not_in);
            foreach (var helper in helperArray)
            {
                if (interbkhlps.Where(bk => bk == helper.id).Any())
                {
                    helper.name2 += "*";
                }
                helpers[0].Add(helper);
                ids.Add(helper.id);
            }

            var userScope = PeldevexRoleManager.GetOwnerHelpers();
            helperArray = UserService.GetHelpers(hlp_not_in);
            foreach (var helper in helperArray)
            {
                // A helper already in slot 0 is skipped, so no helper appears in both slot 0 and
                // the other buckets.
                if (!ids.Contains(helper.id))
                {
                    if (interbkhlps.Where(bk => bk == helper.id).Any())
                    {
                        helper.name2 += "*";
                    }
                    if (LoginHelper.grp == null || userScope.Any(a => a == helper.id))
                    {
                        // +2 because slots 0 and 1 come before the kana rows. For example, kana
                        // row 0 goes to slot 2.
                        var index = StringUtil.IndexOfHalfKana(helper.kana) + 2;
                        helpers[index].Add(helper);
                        helpers[1].Add(helper);
                    }
                }
            }
        }

        /// <summary>
        /// Refills the list combo from the bucket at Jump.SelectedIndex. users is dynamic, so both
        /// resident and helper arrays work through runtime binding. Nothing is added when the array
        /// or slot 0 is empty, even if other slots have entries. Jump must have a selection,
        /// because its index is used directly as the bucket index.
        /// </summary>
        public static void SetJumpList(ComboBox Jump, ComboBox List, dynamic users)
        {
            List.BeginUpdate();
            List.Items.Clear();
            List.Text = "";
            if (users.Length > 0 && users[0].Count > 0)
            {
                for (var i = 0; i < users[Jump.SelectedIndex].Count; i++)
                {
                    List.Items.Add(users[Jump.SelectedIndex][i].GetName());
                }
            }
            List.EndUpdate();
        }

        /// <summary>
        /// Resets Jump to slot 0, then looks up target's position in slot 0. That position is used
        /// as the list index, which assumes the list then shows slot 0 in the same order. If target
        /// is not found, the list selection is left as it was.
        /// </summary>
        public static void SetUserInList(ComboBox Jump, ComboBox List, dynamic users, int target)
        {
            Jump.SelectedIndex = 0;
            if (users.Length == 0)
            {
                return;
            }
            for (var i = 0; i < users[0].Count; i++)
            {
                if (users[0][i].id == target)
                {
                    List.SelectedIndex = i;
                    return;
                }
            }
        }

        /// <summary>
        /// カーソルキーの上下で、頭文字を循環させる
        /// </summary>
        /// <param name="Jump"></param>
        /// <param name="up"></param>
        public static bool CycleJump(ComboBox Jump, bool up)
        {
            // Wraps only at the ends: up from the first entry goes to the last, and down from the
            // last goes to the first. It returns true only when it wrapped, so the caller can let
            // default key handling make every other one-step move.
            var jump_index = Jump.SelectedIndex;
            if ((up && jump_index == 0) || (!up && jump_index == Jump.Items.Count - 1))
            {
                if (up)
                {
                    Jump.SelectedIndex = Jump.Items.Count - 1;
                }
                else
                {
                    Jump.SelectedIndex = 0;
                }
                Jump.SelectAll();
                return true;
            }

            return false;
        }

        /// <summary>
        /// カーソルキーの上下で、利用者名を循環させる
        /// </summary>
        /// <param name="Jump"></param>
        /// <param name="List"></param>
        /// <param name="up"></param>
        /// <returns></returns>
        public static bool CycleList(ComboBox Jump, ComboBox List, bool up)
        {
            // When the list is at its top or bottom, or shows a placeholder text, this moves Jump
            // one row in the pressed direction, wrapping around. It then selects the last item
            // (up) or the first item (down) of the new row. It returns true when it took over the
            // key.
            var jump_index = Jump.SelectedIndex;
            var list_index = List.SelectedIndex;

            // With no jump row selected there is no row to move from.
            if (jump_index == -1)
            {
                return false;
            }

            var text = List.Text;
            // A placeholder text counts as being at either end, so an empty row is always passed
            // over in the direction pressed.
            if (text == "利用者無し" || text == "ヘルパー無し" || text == "ﾍﾙﾊﾟ未設定の一覧"
                || (up && list_index == 0) || (!up && list_index == List.Items.Count - 1))
            {
                if (up)
                {
                    if (jump_index == 0)
                    {
                        // Up from the first row: setting the index to Count makes the Count-1
                        // below select the last row.
                        jump_index = Jump.Items.Count;
                    }

                    //HACK: .NETの仕様と思われるが、SelectedIndexの最大値でないとSelectedIndexChangedは呼ばれない
                    var events = (System.ComponentModel.EventHandlerList)typeof(System.ComponentModel.Component).GetProperty("Events",
                        System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .GetValue(List, null);
                    // Uses reflection on the non-public Component.Events list and the
                    // ComboBox.EVENT_SELECTEDINDEXCHANGED key to get the delegate currently
                    // subscribed to the list's SelectedIndexChanged.
                    var handler = (EventHandler)events[typeof(ComboBox).GetField("EVENT_SELECTEDINDEXCHANGED",
                        System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)];
                    if (handler != null)
                    {
                        // The handler is detached while Jump changes, so list selection changes
                        // raised while the row switches are not delivered to it.
                        List.SelectedIndexChanged -= handler;
                    }
                    Jump.SelectedIndex = jump_index - 1;
                    if (handler != null)
                    {
                        List.SelectedIndexChanged += handler;
                    }
                    List.SelectedIndex = List.Items.Count - 1;
                    // If the new row has one item, Count-1 is 0. When the index was already 0,
                    // setting it raises no change event, so the handler is called by hand. Note
                    // that the sender passed is handler.Target, not the combo.
                    if (handler != null && List.SelectedIndex == 0)
                    {
                        handler(handler.Target, EventArgs.Empty);
                    }

                    List.SelectAll();
                }
                else
                {
                    // Down from the last row: -1 makes the +1 below select row 0.
                    if (jump_index == Jump.Items.Count - 1)
                    {
                        jump_index = -1;
                    }
                    Jump.SelectedIndex = jump_index + 1;
                    // An empty row keeps its placeholder text, and no index is set.
                    if (List.Items.Count > 0)
                    {
                        List.SelectedIndex = 0;
                    }
                    List.SelectAll();
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Maps a typed row label (hiragana, lowercase romaji or uppercase romaji) to a Jump index.
        /// offset is the number of jump entries before the あ row. For example, "ka" with offset 1
        /// gives index 2. Matches are exact, so "Ka" matches nothing. Unmatched text returns false
        /// and leaves the selection unchanged.
        /// </summary>
        public static bool SetJump(ComboBox Jump, int offset = 0)
        {
            var result = false;
            switch (Jump.Text)
            {
                case "あ":
                case "a":
                case "A":
                    result = true;
                    Jump.SelectedIndex = offset;
                    break;
                case "か":
                case "ka":
                case "KA":
                    result = true;
                    Jump.SelectedIndex = 1 + offset;
                    break;
                case "さ":
                case "sa":
                case "SA":
                    result = true;
                    Jump.SelectedIndex = 2 + offset;
                    break;
                case "た":
                case "ta":
                case "TA":
                    result = true;
                    Jump.SelectedIndex = 3 + offset;
                    break;
                case "な":
                case "na":
                case "NA":
                    result = true;
                    Jump.SelectedIndex = 4 + offset;
                    break;
                case "は":
                case "ha":
                case "HA":
                    result = true;
                    Jump.SelectedIndex = 5 + offset;
                    break;
                case "ま":
                case "ma":
                case "MA":
                    result = true;
                    Jump.SelectedIndex = 6 + offset;
                    break;
                case "や":
                case "ya":
                case "YA":
                    result = true;
                    Jump.SelectedIndex = 7 + offset;
                    break;
                case "ら":
                case "ra":
                case "RA":
                    result = true;
                    Jump.SelectedIndex = 8 + offset;
                    break;
                case "わ":
                case "wa":
                case "WA":
                    result = true;
                    Jump.SelectedIndex = 9 + offset;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Scans the buckets in array order and selects the first occurrence of target. With arrays
        /// from InitRiyCombo or InitHlpCombo, slot 0 holds everyone, so a match is found there.
        /// Jump is set to i+offset and the list to j. This assumes the list then shows bucket i in
        /// the same order.
        /// </summary>
        public static bool SetJumpAndList(ComboBox Jump, ComboBox List, dynamic users, int target, int offset = 0, bool focus = false)
        {
            for (var i = 0; i < users.Length; i++)
            {
                for (var j = 0; j < users[i].Count; j++)
                {
                    // target -1 acts as a wildcard and selects the first item of the first
                    // non-empty bucket.
                    if (target == -1 || users[i][j].id == target)
                    {
                        Jump.SelectedIndex = i + offset;
                        List.SelectedIndex = j;
                        if (focus)
                        {
                            List.SelectAll();
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Selects the first entry whose kana starts with target. String.StartsWith(string) uses a
        /// culture-sensitive comparison. An empty target would match the first entry, so callers
        /// exclude "".
        /// </summary>
        public static bool SetJumpAndList(ComboBox Jump, ComboBox List, dynamic users, string target, int offset = 0, bool focus = false)
        {
            for (var i = 0; i < users.Length; i++)
            {
                for (var j = 0; j < users[i].Count; j++)
                {
                    if (users[i][j].kana.StartsWith(target))
                    {
                        Jump.SelectedIndex = i + offset;
                        List.SelectedIndex = j;
                        if (focus)
                        {
                            List.SelectAll();
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Lists plain name strings for the selected row. An empty row shows "利用者無し", which
        /// CycleList and SearchSetRiyou treat as "nothing selectable". Jump must have a selection.
        /// </summary>
        public static void JumpRiyou(ComboBox Jump, ComboBox RiyList, List<Riyou>[] riyous)
        {
            var jump_index = Jump.SelectedIndex;

            RiyList.BeginUpdate();
            RiyList.Items.Clear();
            for (var i = 0; i < riyous[jump_index].Count; i++)
            {
                RiyList.Items.Add(riyous[jump_index][i].GetName());
            }
            if (RiyList.Items.Count == 0)
            {
                RiyList.Text = "利用者無し";
            }
            else
            {
                RiyList.SelectedIndex = 0;
            }
            RiyList.EndUpdate();
        }

        /// <summary>
        /// Items are (name, gender) tuples with DisplayMember Item1, which is the shape
        /// SetItemColor expects when it draws each entry.
        /// </summary>
        public static void JumpHelper(ComboBox Jump, ComboBox HlpList, List<Helper>[] helpers)
        {
            var jump_index = Jump.SelectedIndex;

            HlpList.BeginUpdate();
            HlpList.Items.Clear();
            HlpList.DisplayMember = "Item1";
            HlpList.ValueMember = "Item2";
            for (var i = 0; i < helpers[jump_index].Count; i++)
            {
                HlpList.Items.Add(Tuple.Create(helpers[jump_index][i].GetName(), helpers[jump_index][i].gender));
            }
            if (HlpList.Items.Count == 0)
            {
                HlpList.Text = "ヘルパー無し";
            }
            else
            {
                HlpList.SelectedIndex = 0;
            }
            HlpList.EndUpdate();
        }

        /// <summary>
        /// When ShowUserId is set, each name is prefixed with psbcd. In PSB mode the code is
        /// zero-padded to five digits (42 becomes "00042 name"); otherwise it is shown as is ("42
        /// name").
        /// </summary>
        public static void JumpRiyouScd(ComboBox Jump, ComboBox RiyList, List<Riyou>[] riyous)
        {
            var jump_index = Jump.SelectedIndex;

            RiyList.BeginUpdate();
            RiyList.Items.Clear();
            RiyList.DisplayMember = "Item1";
            RiyList.ValueMember = "Item2";
            if (PeldevexUtil.peldevex_config2.ShowUserId)
            {
                for (var i = 0; i < riyous[jump_index].Count; i++)
                {
                    string str;
                    if (PeldevexUtil.IsPsbMode())
                    {
                        str = string.Format("{0:00000} {1}", riyous[jump_index][i].psbcd, riyous[jump_index][i].GetName());
                    }
                    else
                    {
                        str = string.Format("{0} {1}", riyous[jump_index][i].psbcd, riyous[jump_index][i].GetName());
                    }
                    RiyList.Items.Add(Tuple.Create(str, riyous[jump_index][i].gender));
                }
            }
            else
            {
                for (var i = 0; i < riyous[jump_index].Count; i++)
                {
                    RiyList.Items.Add(Tuple.Create(riyous[jump_index][i].GetName(), riyous[jump_index][i].gender));
                }
            }
            if (RiyList.Items.Count == 0)
            {
                RiyList.Text = "利用者無し";
            }
            else
            {
                RiyList.SelectedIndex = 0;
            }
            RiyList.EndUpdate();
        }

        /// <summary>
        /// The bucket is Jump.SelectedIndex minus jump_ofs, so jump entries that have no bucket can
        /// sit first. For example, jump_ofs 1 with Jump index 3 reads bucket 2. It returns false
        /// when the bucket is empty and the placeholder is shown.
        /// </summary>
        public static bool JumpHelperScd(ComboBox Jump, ComboBox HlpList, List<Helper>[] helpers, int jump_ofs = 0)
        {
            var num = Jump.SelectedIndex - jump_ofs;

            HlpList.BeginUpdate();
            HlpList.Items.Clear();
            HlpList.DisplayMember = "Item1";
            HlpList.ValueMember = "Item2";
            if (PeldevexUtil.peldevex_config2.ShowUserId)
            {
                for (var i = 0; i < helpers[num].Count; i++)
                {
                    var str = string.Format("{0} {1}", helpers[num][i].user, helpers[num][i].GetName());
                    HlpList.Items.Add(Tuple.Create(str, helpers[num][i].gender));
                }
            }
            else
            {
                for (var i = 0; i < helpers[num].Count; i++)
                {
                    HlpList.Items.Add(Tuple.Create(helpers[num][i].GetName(), helpers[num][i].gender));
                }
            }
            bool result;
            if (HlpList.Items.Count == 0)
            {
                HlpList.Text = "ヘルパー無し";
                result = false;
            }
            else
            {
                HlpList.SelectedIndex = 0;
                result = true;
            }
            HlpList.EndUpdate();
            return result;
        }

        /// <summary>
        /// Selects helper hlp. If hlp is in bucket 0 it is shown there. Otherwise its kana row is
        /// computed from the cache with a +2 offset into the array.
        /// </summary>
        public static void JumpHelperTanto(ComboBox Jump, ComboBox HlpList, List<Helper>[] helpers, int hlp)
        {
            // Assumes the array layout of InitTantoList (slot 0 dedicated, kana rows from slot 2).
            // The list is filled with plain strings rather than tuples.
            var jump_index = -1;
            for (var i = 0; i < helpers[0].Count; i++)
            {
                if (helpers[0][i].id == hlp)
                {
                    jump_index = 0;
                    break;
                }
            }
            if (jump_index == -1)
            {
                // Example: for a helper in kana row 0, Jump index 2 is the slot InitTantoList put
                // them in. The helper is looked up in PeldevexCache, not in the array.
                jump_index = StringUtil.IndexOfHalfKana(PeldevexCache.GetHelperByID(hlp).kana) + 2;
            }
            Jump.SelectedIndex = jump_index;
            HlpList.BeginUpdate();
            HlpList.Items.Clear();
            for (var i = 0; i < helpers[jump_index].Count; i++)
            {
                HlpList.Items.Add(helpers[jump_index][i].GetName());
            }
            // A second pass finds the helper's position. If the helper is not in that bucket, the
            // list is left with no selection.
            for (var i = 0; i < helpers[jump_index].Count; i++)
            {
                if (helpers[jump_index][i].id == hlp)
                {
                    HlpList.SelectedIndex = i;
                    break;
                }
            }
            HlpList.EndUpdate();
        }

        /// <summary>
        /// DrawItem handler for owner-drawn combos whose items are all Tuple&lt;string, byte&gt;,
        /// as the Jump*Scd and JumpHelper methods produce. An unselected entry gets a translucent
        /// tint by its byte: 1 gives sky blue and 2 gives pink, both at alpha 64. Other values, and
        /// the selected entry, keep the standard background.
        /// </summary>
        public static void SetItemColor(ComboBox cb, DrawItemEventArgs e)
        {
            var t = cb.Items[e.Index] as Tuple<string, byte>;
            // flag is true when the item is not selected.
            var flag = (e.State & DrawItemState.Selected) != DrawItemState.Selected;
            var text = t.Item1;
            var color = e.BackColor;

            if (flag)
            {
                switch (t.Item2)
                {
                    case 1:
                        color = Color.FromArgb(64, Color.SkyBlue);
                        break;
                    case 2:
                        color = Color.FromArgb(64, Color.Pink);
                        break;
                }
            }
            // The standard background is drawn first, the tint is painted over it only for
            // unselected items, and then the text.
            e.DrawBackground();
            using (var brush = new SolidBrush(color))
            {
                using (var brush2 = new SolidBrush(e.ForeColor))
                {
                    if (flag)
                    {
                        e.Graphics.FillRectangle(brush, e.Bounds);
                    }
                    e.Graphics.DrawString(text, e.Font, brush2, e.Bounds.X, e.Bounds.Y);
                }
            }
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// All-digit text is treated as a resident code and looked up via PeldevexCache. Such text
        /// never falls back to the kana search, even when no code matches. Other text is converted
        /// to half-width kana and matched as a kana prefix. The offset is 0, so the Jump index
        /// equals the bucket index.
        /// </summary>
        static bool SearchSetRiyouCore(ComboBox Jump, ComboBox RiyList, List<Riyou>[] riyous, string str)
        {
            var result = false;
            int id;
            if (int.TryParse(str, out id))
            {
                var riyou = PeldevexCache.GetRiyouByCode(id);
                if (riyou != null)
                {
                    result = PeldevexForm.SetJumpAndList(Jump, RiyList, riyous, riyou.id, 0, false);
                }
                return result;
            }
            if (str != "" && str != "利用者無し")
            {
                str = StringUtil.ReplaceKanaToHalfKana(str);
                result = PeldevexForm.SetJumpAndList(Jump, RiyList, riyous, str, 0, false);
            }
            return result;
        }

        static bool SearchSetHelperCore(ComboBox Jump, ComboBox HlpList, List<Helper>[] helpers, string str)
        {
            var result = false;
            int id;
            if (int.TryParse(str, out id))
            {
                // The parse only decides whether the text is numeric; the raw text goes through
                // InputFormatter.GetAdjustmentId before the code lookup.
                var helper = PeldevexCache.GetHelperByCode(InputFormatter.GetAdjustmentId(str));
                if (helper != null)
                {
                    result = PeldevexForm.SetJumpAndList(Jump, HlpList, helpers, helper.id, 0, false);
                }
                return result;
            }
            if (str != "" && str != "ヘルパー無し")
            {
                str = StringUtil.ReplaceKanaToHalfKana(str);
                result = PeldevexForm.SetJumpAndList(Jump, HlpList, helpers, str, 0, false);
            }
            return result;
        }

        /// <summary>
        /// Resolves typed text. In jump mode, "全" is accepted as is, a row label selects its row
        /// (offset 1), and anything else is searched as a code or kana; on failure the list is
        /// cleared. In list mode, the placeholder fails and an existing selection succeeds.
        /// Otherwise the list text is searched, then the Jump text as a last resort.
        /// </summary>
        public static bool SearchSetRiyou(ComboBox Jump, ComboBox RiyList, List<Riyou>[] riyous, bool isJump = false)
        {
            bool result;
            if (isJump)
            {
                if (Jump.Text == "全")
                {
                    result = true;
                }
                else
                {
                    result = PeldevexForm.SetJump(Jump, 1);
                }
                if (!result)
                {
                    result = PeldevexForm.SearchSetRiyouCore(Jump, RiyList, riyous, Jump.Text);
                }
                if (!result)
                {
                    RiyList.Items.Clear();
                }
            }
            else
            {
                if (RiyList.Text == "利用者無し")
                {
                    result = false;
                }
                else if (RiyList.SelectedIndex != -1)
                {
                    result = true;
                }
                else if (PeldevexForm.SearchSetRiyouCore(Jump, RiyList, riyous, RiyList.Text))
                {
                    result = true;
                }
                else
                {
                    if (Jump.Text == "全")
                    {
                        result = false;
                    }
                    else
                    {
                        // The result is inverted: when the Jump text is a row label, SetJump moves
                        // Jump there and the result is false. Only non-label Jump text is
                        // searched.
                        result = !PeldevexForm.SetJump(Jump, 1);
                    }
                    if (result)
                    {
                        result = PeldevexForm.SearchSetRiyouCore(Jump, RiyList, riyous, Jump.Text);
                    }
                }
            }
            return result;
        }

        public static bool SearchSetHelper(ComboBox Jump, ComboBox HlpList, List<Helper>[] helpers, bool isJump = false)
        {
            bool result;
            if (isJump)
            {
                if (Jump.Text == "全")
                {
                    result = true;
                }
                else
                {
                    result = PeldevexForm.SetJump(Jump, 1);
                }
                if (!result)
                {
                    result = PeldevexForm.SearchSetHelperCore(Jump, HlpList, helpers, Jump.Text);
                }
                if (!result)
                {
                    HlpList.Items.Clear();
                }
            }
            else
            {
                if (HlpList.Text == "ヘルパー無し")
                {
                    result = false;
                }
                else if (HlpList.SelectedIndex != -1)
                {
                    result = true;
                }
                else if (PeldevexForm.SearchSetHelperCore(Jump, HlpList, helpers, HlpList.Text))
                {
                    result = true;
                }
                else
                {
                    if (Jump.Text == "全")
                    {
                        result = false;
                    }
                    else
                    {
                        result = !PeldevexForm.SetJump(Jump, 1);
                    }
                    if (result)
                    {
                        result = PeldevexForm.SearchSetHelperCore(Jump, HlpList, helpers, Jump.Text);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Same flow as SearchSetHelper for the dedicated-helper layout: "専任" and "全" are accepted
        /// as is, and row labels use offset 2, matching the two slots before the kana rows.
        /// </summary>
        public static bool SearchSetTanto(ComboBox Jump, ComboBox HlpList, List<Helper>[] helpers, bool isJump = false)
        {
            bool result;
            if (isJump)
            {
                if (Jump.Text == "専任" || Jump.Text == "全")
                {
                    result = true;
                }
                else
                {
                    result = PeldevexForm.SetJump(Jump, 2);
                }
                if (!result)
                {
                    result = PeldevexForm.SearchSetHelperCore(Jump, HlpList, helpers, Jump.Text);
                }
                if (!result)
                {
                    HlpList.Items.Clear();
                }
            }
            else
            {
                if (HlpList.Text == "ヘルパー無し")
                {
                    result = false;
                }
                else if (HlpList.SelectedIndex != -1)
                {
                    result = true;
                }
                else if (PeldevexForm.SearchSetHelperCore(Jump, HlpList, helpers, HlpList.Text))
                {
                    result = true;
                }
                else
                {
                    if (Jump.Text == "専任" || Jump.Text == "全")
                    {
                        result = false;
                    }
                    else
                    {
                        result = !PeldevexForm.SetJump(Jump, 2);
                    }
                    if (result)
                    {
                        result = PeldevexForm.SearchSetHelperCore(Jump, HlpList, helpers, Jump.Text);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Variant with three jump entries before the kana rows ("未設定", "その他", "全"), so row labels
        /// use offset 3. Searching goes through SearchSetHelperScdCore.
        /// </summary>
        public static bool SearchSetHelperScd(ComboBox Jump, ComboBox HlpList, List<Helper>[] helpers,
            bool isJump = false)
        {
            bool result;
            if (isJump)
            {
                if (Jump.Text == "未設定" || Jump.Text == "その他" || Jump.Text == "全")
                {
                    result = true;
                }
                else
                {
                    result = PeldevexForm.SetJump(Jump, 3);
                }
                if (!result)
                {
                    result = SearchSetHelperScdCore(Jump, HlpList, helpers, Jump.Text);
                }
                if (!result)
                {
                    HlpList.Items.Clear();
                }
            }
            else
            {
                // "ﾍﾙﾊﾟ未設定の一覧", shown after a "0" search, counts as no helper selected, just like
                // the empty-row placeholder.
                if (HlpList.Text == "ヘルパー無し" || HlpList.Text == "ﾍﾙﾊﾟ未設定の一覧")
                {
                    result = false;
                }
                else if (HlpList.SelectedIndex != -1)
                {
                    result = true;
                }
                else if (SearchSetHelperScdCore(Jump, HlpList, helpers, HlpList.Text))
                {
                    result = true;
                }
                else
                {
                    if (Jump.Text == "未設定" || Jump.Text == "その他" || Jump.Text == "全")
                    {
                        result = false;
                    }
                    else
                    {
                        result = !PeldevexForm.SetJump(Jump, 3);
                    }
                    if (result)
                    {
                        result = SearchSetHelperScdCore(Jump, HlpList, helpers, Jump.Text);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// "0" in half-width or full-width form selects Jump index 0 and shows "ﾍﾙﾊﾟ未設定の一覧", which
        /// counts as success. This check runs before the numeric parse, so code 0 is never looked
        /// up. Matches use offset 2: bucket 1, the first kana row, lands at Jump index 3, the same
        /// index SetJump gives あ with offset 3.
        /// </summary>
        static bool SearchSetHelperScdCore(ComboBox Jump, ComboBox HlpList, List<Helper>[] helpers, string str)
        {
            var result = false;
            if (str == "0" || str == "０")
            {
                Jump.SelectedIndex = 0;
                HlpList.Text = "ﾍﾙﾊﾟ未設定の一覧";
                result = true;
            }
            else
            {
                int id;
                if (int.TryParse(str, out id))
                {
                    var helper = PeldevexCache.GetHelperByCode(InputFormatter.GetAdjustmentId(str));
                    if (helper != null)
                    {
                        result = PeldevexForm.SetJumpAndList(Jump, HlpList, helpers, helper.id, 2, false);
                    }
                }
                else if (str != "" && str != "ヘルパー無し" && str != "ﾍﾙﾊﾟ未設定の一覧")
                {
                    str = StringUtil.ReplaceKanaToHalfKana(str);
                    result = PeldevexForm.SetJumpAndList(Jump, HlpList, helpers, str, 2, false);
                }
            }
            return result;
        }

        /// <summary>
        /// An existing selection is accepted. Otherwise the first exact text match in services is
        /// selected by position, which assumes services lists the combo's items in the same order.
        /// </summary>
        public static bool SearchSetSrvList(ComboBox SrvList, string[] services)
        {
            if (SrvList.SelectedIndex != -1)
            {
                return true;
            }

            var srv = SrvList.Text;
            for (var i = 0; i < services.Length; i++)
            {
                if (services[i] == srv)
                {
                    SrvList.SelectedIndex = i;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same as SearchSetSrvList, but the typed text is compared with each entry's seqcd, and
        /// the matching position in others is used as the combo index.
        /// </summary>
        public static bool SearchSetSpScdTyp(ComboBox SpScdTyp, Riyou[] others)
        {
            if (SpScdTyp.SelectedIndex != -1)
            {
                return true;
            }

            var spscd = SpScdTyp.Text;
            for (var i = 0; i < others.Length; i++)
            {
                if (others[i].seqcd == spscd)
                {
                    SpScdTyp.SelectedIndex = i;
                    return true;
                }
            }

            return false;
        }
    }
}
