/*
 * Shows and edits one person's template schedule on one of five sheets, for either a helper or a
 * service user depending on the constructor flag. The index combo (jumpList) narrows the name
 * combo (nameList). Choosing a name or a sheet calls RefreshCalendarView, which stores the
 * person's id in _hlp or _riy, loads that person's TemplateScd entries for _selectedSheet, places
 * each entry in the calendar cell given by its dayOfWk and rebuilds the totals label. Clicks on
 * cells and items open creation or editing dialogs, and the context menus copy, delete and paste
 * entries through the static ScdTplClip holder. Every dialog or paste ends in a full reload, while
 * delete removes only the clicked item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using SynoTec.Domain;
using SynoTec.Util;
using SynoTec.Model.Schedule;
using SynoTec.Model.User;
using SynoTec.Model.Care;
using SynoTec;
using SynoTec.View;

namespace Peldevex {
    public class MthTemplate : Form {
        /// <summary>
        /// Id of the person currently loaded; RefreshCalendarView sets the one that matches _isHlp
        /// from the combo selection.
        /// </summary>
        private int _riy;
        private int _hlp;

        /// <summary>
        /// Set once by the constructor; it decides which name array is filled, which provider and
        /// formatter are used and how totals are counted.
        /// </summary>
        private bool _isHlp;
        /// <summary>
        /// Outer index is the jumpList index and inner index is the nameList index, so the name
        /// combo's order must match the inner list for RefreshCalendarView to read the right id.
        /// </summary>
        private List<Riyou>[] _riyous;
        private List<Helper>[] _helpers;

        /// <summary>
        /// Entries for the current person and sheet, replaced on each refresh; CalculateTotal
        /// groups them and UpdateAndMakeItem swaps one in place by id.
        /// </summary>
        private TemplateScd[] _templateScds;

        /// <summary>
        /// The item last clicked, read by the item context menu handlers; a cell click resets it to
        /// null.
        /// </summary>
        private CalendarTemplateItemMouseDownEventArgs _selectedItem;
        /// <summary>
        /// Zero-based sheet number taken from sheetList's Id values, so it ranges over 0 to 4.
        /// </summary>
        private byte _selectedSheet;
        
        public MthTemplate(bool isHlp) {
            InitializeComponent();

            PeldevexForm.InitPeldevexScd(this);

            _isHlp = isHlp;
            if (_isHlp) {
                _helpers = PeldevexForm.InitHlpCombo(nameList);
                calTpl.Title += "【ヘルパー】";
            } else {
                _riyous = PeldevexForm.InitRiyCombo(nameList);
                calTpl.Title += "【利用者】";
            }

            //mthList初期化
            var mthList = from n in Enumerable.Range(1, 5) select new { Name = "シート" + n, Id = n - 1 };
            // Each entry shows a one-based label and carries a zero-based Id, e.g. the third entry
            // is labelled シート3 with Id 2. Any refresh raised by binding the list returns early in
            // RefreshCalendarView while no name is selected.
            sheetList.DisplayMember = "Name";
            sheetList.ValueMember = "Id";
            sheetList.DataSource = mthList.ToList();

            //とりあえずシート１がセットされてる。
            //selectedSheetは初期0

        }

        /// <summary>
        /// Runs the base constructor first so the name arrays exist, then preselects the person
        /// with the given id in both combos.
        /// </summary>
        public MthTemplate(int id, bool isHlp)
            : this(isHlp) {
            //本来不要だが、他のスケジュール画面との兼ね合いもあるので
            if (_isHlp) {
                PeldevexForm.SetJumpAndList(jumpList, nameList, _helpers, id);
            } else {
                PeldevexForm.SetJumpAndList(jumpList, nameList, _riyous, id);
            }
        }

        /// <summary>
        /// Falls back to the first index entry when none is chosen, then puts focus on the name
        /// combo for typing.
        /// </summary>
        private void MthTemplate_Shown(object sender, EventArgs e) {
            BringToFront();
            if (jumpList.SelectedIndex == -1) {
                jumpList.SelectedIndex = 0;
            }
            nameList.Select();
        }

        #region カレンダー一般
        /// <summary>
        /// Ignored until a person is chosen. The right button opens the paste menu. Any other
        /// button opens ScSelectTpl for the current sheet, the clicked cell and the current
        /// person's id, and the view reloads unless the dialog ends Invalid.
        /// </summary>
        private void calTpl_CalendarTemplateCellMouseDown(object sender, EventArgs e) {
            if (jumpList.SelectedIndex == -1 || nameList.SelectedIndex == -1) { return; }
            _selectedItem = null;
            
            // The event args carry no button, so the static Control.MouseButtons state at the
            // moment of the event is tested.
            if ((MouseButtons & MouseButtons.Right) == MouseButtons.Right) {
                //貼り付けのメニューを出力。
                if (_isHlp) {
                    // In helper mode paste is enabled whenever the template clipboard holds a
                    // nonzero riy. In user mode either clipboard must belong to the current user;
                    // e.g. with _riy 12, ScdTplClip.riy 7 and ScdRiyClip.riy 12 it is enabled, and
                    // the paste then builds from the monthly clipboard.
                    toolStripPaste.Enabled = ScdTplClip.riy != 0;
                } else {
                    toolStripPaste.Enabled = ScdTplClip.riy == _riy || ScdRiyClip.riy == _riy;
                }
                contextMenuStrip2.Show(Cursor.Position);
            } else {
                //スケジュール作成
                using (var smt = new ScSelectTpl(_selectedSheet, (byte)calTpl.SelectedCellIndex, _isHlp ? _hlp : _riy, _isHlp)) {
                    smt.ShowDialog();
                    if (smt.EndCode != FormResult.Invalid) {
                        RefreshCalendarView();
                    }
                }
            }
        }

        /// <summary>
        /// Stores the event for the item menu and reads the entry id from the item's Tag, which
        /// MakeItem sets. The right button opens the item menu, the middle button opens
        /// ScInputDokTpl like the helper edit menu, and any other button opens ScInputTpl.
        /// </summary>
        private void calTpl_CalendarTemplateItemMouseDown(object sender, CalendarTemplateItemMouseDownEventArgs e) {
            if (jumpList.SelectedIndex == -1 || nameList.SelectedIndex == -1) { return; }

            _selectedItem = e;
            var skd = ((TemplateScd)e.CalendarTemplateItem.Tag).id;

            if ((MouseButtons & MouseButtons.Right) == MouseButtons.Right) {
                contextMenuStrip1.Show(Cursor.Position);
            } else if ((MouseButtons & MouseButtons.Middle) == MouseButtons.Middle) {
                using (var smt = new ScInputDokTpl(skd)) {
                    smt.ShowDialog();
                    if (smt.EndCode != FormResult.Invalid) {
                        RefreshCalendarView();
                    }
                }
            } else {
                //スケジュール編集
                using (var smt = new ScInputTpl(skd)) {
                    smt.ShowDialog();
                    if (smt.EndCode != FormResult.Invalid) {
                        RefreshCalendarView();
                    }
                }
            }
        }
        #endregion

        #region テキスト変更系
        /// <summary>
        /// Refills the name combo for the chosen index and clears the display when nothing ends up
        /// selected.
        /// </summary>
        private void jumpList_SelectedIndexChanged(object sender, EventArgs e) {
            if(_isHlp){
                PeldevexForm.JumpHelperScd(jumpList, nameList, _helpers, 0);
            }else{
                PeldevexForm.JumpRiyouScd(jumpList, nameList, _riyous);
            }
            if (jumpList.SelectedIndex == -1 || nameList.SelectedIndex == -1) {
                Clear();
            }
        }

        private void nameList_SelectedIndexChanged(object sender, EventArgs e) {
            RefreshCalendarView();
        }

        /// <summary>
        /// Resolves what was typed when focus leaves; the final argument is true when coming from
        /// the index combo and false from the name combo. With no match the name combo shows
        /// placeholder text, and the selection test then clears the view.
        /// </summary>
        private void jumpList_Leave(object sender, EventArgs e) {
            if (_isHlp) {
                if (!PeldevexForm.SearchSetHelper(jumpList, nameList, _helpers, true)) {
                    nameList.Text = "ヘルパー無し";
                }
            } else {
                if (!PeldevexForm.SearchSetRiyou(jumpList, nameList, _riyous, true)) {
                    nameList.Text = "利用者無し";
                }
            }
            
            if (jumpList.SelectedIndex == -1 || nameList.SelectedIndex == -1) {
                Clear();
            }
        }

        private void nameList_Leave(object sender, EventArgs e) {
            if (_isHlp) {
                if (!PeldevexForm.SearchSetHelper(jumpList, nameList, _helpers, false)) {
                    nameList.Text = "ヘルパー無し";
                }
            } else {
                if (!PeldevexForm.SearchSetRiyou(jumpList, nameList, _riyous, false)) {
                    nameList.Text = "利用者無し";
                }
            }
            

            if (jumpList.SelectedIndex == -1 || nameList.SelectedIndex == -1) {
                Clear();
            }
        }
        #endregion

        #region キー関連処理
        /// <summary>
        /// 即キー入力処理
        /// </summary>
        private void MthTemplate_KeyDown(object sender, KeyEventArgs e) {
            // Return in the index combo moves focus to the name combo, and because ActiveControl
            // is tested again afterwards the same key press can then resolve the typed name and
            // select its text.
            if (e.KeyCode == Keys.Return) {
                if (ActiveControl.Name == jumpList.Name) {
                    nameList.Select();
                }
                if (ActiveControl.Name == nameList.Name) {
                    if (_isHlp) {
                        if (!PeldevexForm.SearchSetHelper(jumpList, nameList, _helpers, false)) {
                            nameList.Text = "ヘルパー無し";
                        }
                    } else {
                        if (!PeldevexForm.SearchSetRiyou(jumpList, nameList, _riyous, false)) {
                            nameList.Text = "利用者無し";
                        }
                    }
                    nameList.SelectAll();
                    return;
                }
            } else if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) {
                //索引をサイクリックに動かす。
                if (ActiveControl.Name == jumpList.Name) {
                    // e.Handled takes the helper's result, so the combo's own Up and Down movement
                    // is suppressed only when the cycling helper reports it handled the key.
                    e.Handled = PeldevexForm.CycleJump(jumpList, e.KeyCode == Keys.Up);
                } else if (ActiveControl.Name == nameList.Name) {
                    e.Handled = PeldevexForm.CycleList(jumpList, nameList, e.KeyCode == Keys.Up);
                }
            }

        }

        /// <summary>
        /// ビープ音を消すための処理
        /// </summary>
        private void MthTemplate_KeyPress(object sender, KeyPressEventArgs e) {
            if (e.KeyChar == '\r') {
                e.Handled = true;
            }
        }

        #endregion

        #region 右クリックメニュー
        /// <summary>
        /// Same dialog as a middle click on an item, using the entry id saved in _selectedItem.
        /// </summary>
        private void toolStripHlpEdit_Click(object sender, EventArgs e) {
            var skd = ((TemplateScd)_selectedItem.CalendarTemplateItem.Tag).id;

            using (var smt = new ScInputDokTpl(skd)) {
                smt.ShowDialog();
                if (smt.EndCode != FormResult.Invalid) {
                    RefreshCalendarView();
                }
            }
        }

        /// <summary>
        /// Deletes the stored entry, then removes only that item using the cell and item indexes
        /// captured at click time instead of reloading the sheet.
        /// </summary>
        private void toolStripDel_Click(object sender, EventArgs e) {
            var skd = ((TemplateScd)_selectedItem.CalendarTemplateItem.Tag).id;
            var model = new TemplateScdEx(skd);
            model.Delete();

            calTpl.RemoveCellData(_selectedItem.CellIndex, _selectedItem.ItemIndex);
        }

        /// <summary>
        /// Loads a fresh model of the entry and records its riy separately so the paste checks can
        /// compare owners without opening the model.
        /// </summary>
        private void toolStripCopy_Click(object sender, EventArgs e) {
            var skd = ((TemplateScd)_selectedItem.CalendarTemplateItem.Tag).id;
            ScdTplClip.model = new TemplateScdEx(skd);
            ScdTplClip.riy = ScdTplClip.model.TemplateScd.riy;
        }

        /// <summary>
        /// The copied template is used as is, unless the clipboard is empty or, in user mode,
        /// belongs to another user.
        /// </summary>
        private void toolStripPaste_Click(object sender, EventArgs e) {
            var model = ScdTplClip.model;

            //通常月間から貼り付けたテンプレートを想定
            if (model == null || (!_isHlp && ScdTplClip.riy != _riy)) {
                // With no usable template entry copied, a template is built from the copied monthly
                // entry. This copies its service, times, helpers and, if configured, memo1. The
                // sheet and day values of 0 are only initial, because CopyToH and CopyToR are
                // given the target sheet and cell.
                var riymodel = ScdRiyClip.model;
                model = new TemplateScdEx((byte)0, (byte)0, riymodel.RiyouEvent.riy);

                model.TemplateScd.srv = riymodel.RiyouEvent.srv;
                model.TemplateScd.sthm = riymodel.RiyouEvent.sthm;
                model.TemplateScd.edhm = riymodel.RiyouEvent.edhm;
                if (PeldevexUtil.peldevex_config2.CopyWithMemo1) {
                    model.TemplateScd.memo = riymodel.RiyouEvent.memo1;
                }
                model.TemplateScdSubs.AddRange(
                    from n in riymodel.AttendHelpers
                    select new TemplateScdSub {
                        hlp = n.hlp,
                        seiq = n.seiq
                    }
                );
            }

            // CopyToH gets the current helper as an extra target, while CopyToR gets only the
            // sheet and cell.
            CopyState rst;
            if (_isHlp) {
                rst = model.CopyToH(_selectedSheet, (byte)calTpl.SelectedCellIndex, _hlp);
            } else {
                rst = model.CopyToR(_selectedSheet, (byte)calTpl.SelectedCellIndex);
            }
            // Only DoubleBooking and RemovedHelper show a message. All results still lead to a reload.
            switch (rst) {
                case CopyState.DoubleBooking:
                    MessageDlg.ShowBox("前後のスケジュールとのブッキングがあります。", "かいすけ");
                    break;
                case CopyState.RemovedHelper:
                    MessageBox.Show(string.Format("他スケジュールとブッキングのあったヘルパー\r\n{0}の{1}名をリセットしました。", model.HlpResetNames, model.HlpResetNum), "かいすけ");
                    break;
            }
            RefreshCalendarView();
        }
        #endregion

        /// <summary>
        /// 集計、カレンダー表示初期化
        /// </summary>
        private void Clear() {
            // Empties the totals label and the calendar; called when no person is selected and
            // before each redraw.
            label1.Text = "";
            calTpl.RemoveAllCellData();
        }

        /// <summary>
        /// Returns with the previous display untouched when either combo lacks a selection, so
        /// every caller can call it freely.
        /// </summary>
        private void RefreshCalendarView() {
            if (jumpList.SelectedIndex == -1 || nameList.SelectedIndex == -1) { return; }

            if (_isHlp) {
                _hlp = _helpers[jumpList.SelectedIndex][nameList.SelectedIndex].id;         
                _templateScds = TemplateScdProvider.GetMthTplScdByH(_selectedSheet, _hlp);
            } else {
                _riy = _riyous[jumpList.SelectedIndex][nameList.SelectedIndex].id;
                _templateScds = TemplateScdProvider.GetMthTplScdByR(_selectedSheet, _riy);
            }
                
            // Clearing first keeps AddCellData from adding items beside the ones already drawn.
            Clear(); //一度クリアしてから再表示

            foreach (var scd in _templateScds) {
                calTpl.AddCellData(scd.dayOfWk, MakeItem(scd));
            }

            // Runs last because it reads the _templateScds array just loaded.
            CalculateTotal();
        }

        

        #region 表示系
        /// <summary>
        /// 時間合計を集计
        /// </summary>
        private void CalculateTotal() {
            // Times are HHMM integers turned into minutes by hm / 100 * 60 + hm % 100; e.g. 930 to
            // 1115 gives 675 - 570 = 105 minutes, shown as 1:45.
            var total = new StringBuilder();
            var srvs = RiyouEx.GetRiyouServices(_riy);
            //かいすけ上のサービスコードでグループ化（社協の一緒にまとめる）
            var lst = _templateScds.GroupBy(n => n.srv).ToDictionary(n => n.Key, n => n.ToList());

            //北区の場合ケアマネも一緒。夜間対応型訪問介護はオマケで。
            if (PeldevexUtil.IsPsbMode() && !_isHlp) {
                // For users in this mode the mvhm values of codes 06, 07 and 08 are summed in
                // minutes and stored as a single 09 entry from 0 to that total in HHMM, replacing
                // any real 09 group; e.g. mvhm 30 and 100 give 90 minutes, stored as edhm 130.
                var timeMvhm = 0;
                foreach (var ele in lst.Where(n => n.Key == "06" || n.Key == "07" || n.Key == "08")) {
                    foreach (var scd in ele.Value) {
                        timeMvhm += scd.mvhm / 100 * 60 + scd.mvhm % 100;
                    }
                }
                if (timeMvhm > 0) {
                    lst["09"] = new List<TemplateScd>();
                    lst["09"].Add(new TemplateScd() { sthm = 0, edhm = timeMvhm / 60 * 100 + timeMvhm % 60, scdsub = new TemplateScdSub[0] });
                }
            }

            var totalTime = 0;
            // Services are visited in cache order, so the label follows that order, and codes
            // missing from the cache are never shown.
            for (var i = 0; i < PeldevexCache.GetSrvNum(); i++) {
                var srv = PeldevexCache.GetServiceByNo(i);
                if (lst.ContainsKey(srv.code)) {
                    var time = 0;
                    // Helper mode adds the plain duration of every entry with no multiplier, and
                    // every service listed adds to the overall total.
                    if (_isHlp) {
                        foreach (var scd in lst[srv.code]) {
                            time += (scd.edhm / 100 * 60 + scd.edhm % 100) - (scd.sthm / 100 * 60 + scd.sthm % 100);
                        }
                        totalTime += time;
                        total.AppendFormat("{0}\u3000{1}:{2:00}\u3000", srv.txtS, time / 60, time % 60);
                    } else {
                        foreach (var scd in lst[srv.code]) {
                            // An entry with no sub rows counts once; otherwise each sub row with
                            // seiq 1 counts once, so two such rows double the minutes, e.g. 60
                            // minutes becomes 120, and sub rows without seiq 1 contribute 0.
                            int partCount = 0; //対助数（訪問支援のみ）
                            if (scd.scdsub.Length == 0) {
                                partCount = 1;
                            }
                            foreach(var scdsub in scd.scdsub){
                                if(scdsub.seiq == 1){
                                    partCount+=1;
                                }
                            }
                            //合計時間に 分数*対助数(訪問系の場合）
                            if (srv.sisetsu == 0) {
                                time += ((scd.edhm / 100 * 60 + scd.edhm % 100) - (scd.sthm / 100 * 60 + scd.sthm % 100))*partCount;
                            } else {
                                // Services with nonzero sisetsu count entries instead of minutes
                                // and are left out of totalTime.
                                time++;
                            }
                        }

                        if (time != 0) {
                            // The user's own service row with the same code supplies sikyu, shown
                            // after a slash unless it equals 99999999: as H:MM for minute-counted
                            // services and as a count otherwise.
                            var jsrv = srvs.Where(n => n.srv == srv.code).FirstOrDefault();

                            //とりあえず通所は回数計算
                            if (srv.sisetsu == 0) {
                                total.AppendFormat("{0}\u3000{1}:{2:00}", srv.txtS, time / 60, time % 60);
                                if (jsrv != null && jsrv.sikyu != 99999999) {
                                    total.AppendFormat("/{0}:{1:00}", jsrv.sikyu / 60, jsrv.sikyu % 60);
                                }
                                total.Append("\u3000");
                                totalTime += time;
                            } else {
                                total.AppendFormat("{0}\u3000{1}回", srv.txtS, time);
                                if (jsrv != null && jsrv.sikyu != 99999999) {
                                    total.AppendFormat("/{0}回", jsrv.sikyu);
                                }
                                total.Append("\u3000");
                            }
                        }
                    }
                }
            }

            // The overall line is appended only when some minutes were counted.
            if (totalTime > 0) {
                total.AppendFormat("トータル\u3000{0}:{1:00}", totalTime / 60, totalTime % 60);
            }
            label1.Text = total.ToString();
        }
        #endregion

        #region レコード追加系
        /// <summary>
        /// Reloads one entry with its sub rows attached to scdsub, replaces the cached entry with
        /// the same id (nothing changes if none matches), recomputes totals and returns a fresh
        /// item.
        /// </summary>
        private CalendarTemplateItem UpdateAndMakeItem(int skd) {
            var model = new TemplateScdEx(skd);
            var mdlKus = model.TemplateScd;
            mdlKus.scdsub = model.TemplateScdSubs.ToArray();

            for (var i = 0; i < _templateScds.Length; i++) {
                if (_templateScds[i].id == skd) {
                    _templateScds[i] = mdlKus;
                    break;
                }
            }
            
            CalculateTotal();

            return MakeItem(mdlKus);
        }

        /// <summary>
        /// The item colour comes from the service's RGB values. The first constructor argument
        /// packs start and end into one number, e.g. sthm 930 and edhm 1115 give 9301115.
        /// </summary>
        private CalendarTemplateItem MakeItem(TemplateScd scd) {
            var mdlSrv = PeldevexCache.GetService(scd.srv);
            var color = System.Drawing.Color.FromArgb((int)mdlSrv.red, (int)mdlSrv.green, (int)mdlSrv.blue);
            var tpl = new CalendarTemplateItem((scd.sthm * 10000) + scd.edhm, color);

            if (_isHlp) {
                tpl.Text = TemplateScdFormatter.ToScInputTplStringH(scd, _hlp);
            } else {
                tpl.Text = TemplateScdFormatter.ToScInputTplStringR(scd);
            }
            // Auto height is turned on only for entries that have sub rows.
            tpl.AutoHeight = scd.scdsub.Length != 0;
            // Click and menu handlers recover the entry and its id from this Tag.
            tpl.Tag = scd;

            return tpl;
        }
        #endregion

        /// <summary>
        /// A blank or unmatched sheet selection is reset to Id 0 when focus leaves.
        /// </summary>
        private void sheetList_Leave(object sender, EventArgs e) {
            if (sheetList.SelectedValue == null) {
                sheetList.SelectedValue = 0;
            } 
        }

        /// <summary>
        /// Converts the bound Id (0 to 4) to the byte sheet number before reloading, so the refresh
        /// reads the new sheet.
        /// </summary>
        private void sheetList_SelectedIndexChanged(object sender, EventArgs e) {
            _selectedSheet = Convert.ToByte(sheetList.SelectedValue);
            RefreshCalendarView();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        private System.ComponentModel.IContainer components = null;
        private ComboBox jumpList;
        private ComboBox nameList;
        private ComboBox sheetList;
        private PeldevexCalendarTemplate calTpl;
        private Label label1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem toolStripHlpEdit;
        private ToolStripMenuItem toolStripCopy;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem toolStripDel;
        private ContextMenuStrip contextMenuStrip2;
        private ToolStripMenuItem toolStripPaste;

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.jumpList = new System.Windows.Forms.ComboBox();
            this.nameList = new System.Windows.Forms.ComboBox();
            this.sheetList = new System.Windows.Forms.ComboBox();
            this.calTpl = new SynoTec.PeldevexCalendarTemplate();
            this.label1 = new System.Windows.Forms.Label();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripHlpEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDel = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // jumpList
            // 
            this.jumpList.FormattingEnabled = true;
            this.jumpList.Items.AddRange(new object[] {
            "全",
            "あ",
            "か",
            "さ",
            "た",
            "な",
            "は",
            "ま",
            "や",
            "ら",
            "わ"});
            this.jumpList.Location = new System.Drawing.Point(3, 3);
            this.jumpList.Name = "jumpList";
            this.jumpList.Size = new System.Drawing.Size(33, 20);
            this.jumpList.TabIndex = 0;
            this.jumpList.SelectedIndexChanged += new System.EventHandler(this.jumpList_SelectedIndexChanged);
            this.jumpList.Leave += new System.EventHandler(this.jumpList_Leave);
            // 
            // nameList
            // 
            this.nameList.FormattingEnabled = true;
            this.nameList.Location = new System.Drawing.Point(42, 3);
            this.nameList.Name = "nameList";
            this.nameList.Size = new System.Drawing.Size(121, 20);
            this.nameList.TabIndex = 1;
            this.nameList.SelectedIndexChanged += new System.EventHandler(this.nameList_SelectedIndexChanged);
            this.nameList.Leave += new System.EventHandler(this.nameList_Leave);
            // 
            // sheetList
            // 
            this.sheetList.FormattingEnabled = true;
            this.sheetList.Location = new System.Drawing.Point(169, 3);
            this.sheetList.Name = "sheetList";
            this.sheetList.Size = new System.Drawing.Size(60, 20);
            this.sheetList.TabIndex = 2;
            this.sheetList.SelectedIndexChanged += new System.EventHandler(this.sheetList_SelectedIndexChanged);
            this.sheetList.Leave += new System.EventHandler(this.sheetList_Leave);
            // 
            // calTpl
            // 
            this.calTpl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.calTpl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.calTpl.Location = new System.Drawing.Point(3, 26);
            this.calTpl.Name = "calTpl";
            this.calTpl.Size = new System.Drawing.Size(778, 517);
            this.calTpl.TabIndex = 3;
            this.calTpl.CalendarTemplateItemMouseDown += new System.EventHandler<SynoTec.CalendarTemplateItemMouseDownEventArgs>(this.calTpl_CalendarTemplateItemMouseDown);
            this.calTpl.CalendarTemplateCellMouseDown += new System.EventHandler(this.calTpl_CalendarTemplateCellMouseDown);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 546);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "集計";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripHlpEdit,
            this.toolStripCopy,
            this.toolStripSeparator1,
            this.toolStripDel});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(168, 76);
            // 
            // toolStripHlpEdit
            // 
            this.toolStripHlpEdit.Name = "toolStripHlpEdit";
            this.toolStripHlpEdit.Size = new System.Drawing.Size(167, 22);
            this.toolStripHlpEdit.Text = "ヘルパー編集(&O)";
            this.toolStripHlpEdit.Click += new System.EventHandler(this.toolStripHlpEdit_Click);
            // 
            // toolStripCopy
            // 
            this.toolStripCopy.Name = "toolStripCopy";
            this.toolStripCopy.Size = new System.Drawing.Size(167, 22);
            this.toolStripCopy.Text = "コピー(&C)";
            this.toolStripCopy.Click += new System.EventHandler(this.toolStripCopy_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(164, 6);
            // 
            // toolStripDel
            // 
            this.toolStripDel.Name = "toolStripDel";
            this.toolStripDel.Size = new System.Drawing.Size(167, 22);
            this.toolStripDel.Text = "削除(&D)";
            this.toolStripDel.Click += new System.EventHandler(this.toolStripDel_Click);
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripPaste});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new System.Drawing.Size(142, 26);
            // 
            // toolStripPaste
            // 
            this.toolStripPaste.Name = "toolStripPaste";
            this.toolStripPaste.Size = new System.Drawing.Size(141, 22);
            this.toolStripPaste.Text = "貼り付け(&P)";
            this.toolStripPaste.Click += new System.EventHandler(this.toolStripPaste_Click);
            // 
            // MthTemplate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.calTpl);
            this.Controls.Add(this.sheetList);
            this.Controls.Add(this.nameList);
            this.Controls.Add(this.jumpList);
            this.KeyPreview = true;
            this.Name = "MthTemplate";
            this.Text = "月間テンプレート";
            this.Shown += new System.EventHandler(this.MthTemplate_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MthTemplate_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MthTemplate_KeyPress);
            this.contextMenuStrip1.ResumeLayout(false);
            this.contextMenuStrip2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
