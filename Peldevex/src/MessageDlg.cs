/*
 * Wraps MessageBox.Show with Form.ActiveForm as the owner. When no form of the application is
 * active, ActiveForm is null and the box shows without an owner.
 */
using System;
using System.Windows.Forms;

namespace Peldevex
{
    /// <summary>
    /// 確認・警告メッセージ
    /// 入力画面の上に出すため、アクティブな画面をオーナーにして表示する。
    /// </summary>
    public static class MessageDlg
    {
        public static DialogResult ShowBox(string text, string caption,
            MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.None)
        {
            return MessageBox.Show(Form.ActiveForm, text, caption, buttons, icon);
        }
    }
}
