/*
 * A dialog that edits the free memo for one user or helper on one calendar cell. The constructor
 * builds a FreeMemoEx from the arguments and shows its current memo text. The title is built from
 * ymc, day and the person's cached name. OK saves only an existing memo or non-empty new text,
 * then sets the schedule edit flag.
 */
using System;
using System.Windows.Forms;
using SynoTec;
using SynoTec.Domain;
using SynoTec.View;

namespace Peldevex
{
    /// <summary>
    /// フリーメモ入力ダイアログ
    /// </summary>
    public partial class FreeMemoDlg : Form
    {
        private FreeMemoEx model;

        /// <param name="type">'r' 利用者 / 'h' ヘルパー</param>
        /// <param name="hrid">利用者ID またはヘルパーID</param>
        /// <param name="ymc">yyyymm + カレンダーのセル番号</param>
        /// <param name="day">日（日のないセルは 0）</param>
        public FreeMemoDlg(char type, int hrid, int ymc, int day = 0)
        {
            InitializeComponent();
            PeldevexForm.InitPeldevexForm(this);

            model = new FreeMemoEx(type, hrid, ymc, day);

            // Any type other than 'r' is looked up as a helper. The cast gives both branches the
            // common type UserBase.
            var user = type == 'r' ? (SynoTec.Model.User.UserBase)PeldevexCache.GetRiyouByID(hrid) : PeldevexCache.GetHelperByID(hrid);
            // ymc / 10000 is the year and ymc / 100 % 100 the month, so the last two digits never
            // appear. Day 0 leaves out the day part, and a null user leaves out the name.
            this.Text = string.Format("フリーメモ {0}年{1}月{2} {3}", ymc / 10000, ymc / 100 % 100,
                day > 0 ? day + "日" : "", user != null ? user.GetName() : "");
            textMemo.Text = model.FreeMemo.memo;
        }

        private void FreeMemoDlg_Load(object sender, EventArgs e)
        {
            PeldevexForm.MoveFormToMouse(this);
            // Puts the caret after the last character instead of selecting the whole text.
            textMemo.Select(textMemo.Text.Length, 0);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // 新規で空のメモは保存しない（既存のメモを空にすると削除される）
            if (model.FreeMemo.id != 0 || textMemo.Text != "")
            {
                model.FreeMemo.memo = textMemo.Text;
                model.Save();
                PeldevexUtil.UpdateEditFlagScd();
            }
            // Setting DialogResult closes the modal dialog, whether or not anything was saved.
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
