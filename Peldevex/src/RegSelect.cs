/*
 * Shows the current user and helper counts and offers a key entry or a limited start. The continue
 * button is both accept and cancel button with Cancel as its result, so Enter, Esc and that button
 * all return Cancel; the register button returns OK only when RegInput.RegisterNew returns true,
 * otherwise the dialog stays open.
 */
using System;
using System.Windows.Forms;
using SynoTec;
using SynoTec.View;

namespace Peldevex
{
    /// <summary>
    /// フリー版の制限のお知らせ
    /// 利用者かヘルパーが10人を超えたフリー版で起動時に表示する。
    /// 登録キーを入力するか、制限付きのまま続けるかを選ぶ。
    /// </summary>
    public partial class RegSelect : Form
    {
        public RegSelect()
        {
            InitializeComponent();
            PeldevexForm.InitPeldevexForm(this);

            labelInfo.Text = string.Format(
                "フリー版で利用できるのは利用者・ヘルパー各10人までです。\r\n" +
                "（現在　利用者 {0}人、ヘルパー {1}人）\r\n\r\n" +
                "このまま起動すると、スケジュール・印刷・メール・転記などの機能が制限されます。\r\n" +
                "制限を解除するには登録キーを入力してください。",
                PeldevexUtil.ValidRiyNum, PeldevexUtil.ValidHlpNum);
        }

        private void btnRegister_Click(object sender, EventArgs e)
        {
            if (RegInput.RegisterNew())
            {
                this.DialogResult = DialogResult.OK;
            }
        }
    }
}
