using System;
using System.Windows.Forms;

namespace Peldevex
{
    /// <summary>
    /// 設定メニューの各ページの基底クラス
    /// </summary>
    public class ExtendedUserControl : UserControl
    {
        /// <summary>
        /// ページが表示され、設定値が読み込まれたか
        /// </summary>
        protected bool isLoaded;

        /// <summary>
        /// 画面の内容を設定に書き戻す（OK ボタンでページごとに呼ばれる）
        /// </summary>
        public virtual void Save()
        {
        }

        /// <summary>
        /// 設定値を入力欄の範囲に収めて表示する
        /// </summary>
        protected static void SetValue(NumericUpDown num, decimal value)
        {
            num.Value = Math.Max(num.Minimum, Math.Min(num.Maximum, value));
        }
    }
}
