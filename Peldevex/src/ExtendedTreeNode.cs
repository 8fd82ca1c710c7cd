/*
 * A tree node that carries the settings page for its entry. The page is fixed in the constructor,
 * because the setter is private.
 */
using System;
using System.Windows.Forms;

namespace Peldevex
{
    /// <summary>
    /// 設定ページを持つツリーノード
    /// </summary>
    public class ExtendedTreeNode : TreeNode
    {
        /// <summary>
        /// このノードを選択したときに表示するページ
        /// </summary>
        public ExtendedUserControl Control { get; private set; }

        public ExtendedTreeNode(string text, ExtendedUserControl control)
            : base(text)
        {
            this.Control = control;
        }
    }
}
