/*
 * Settings dialog with a tree of setting pages on the left and the selected page's control docked
 * in userControlPanel on the right. InitializeTreeNode builds two plain group nodes whose children
 * are ExtendedTreeNode objects, each holding one page control, and records every page control for
 * disposal. Selecting a node, unchecking expandAll or calling the public SetControlPanel(string)
 * swaps the page shown. OK asks every page in the tree to Save and then persists the configuration
 * through PeldevexUtil and SkdBuilder; the page controls are disposed when the form is.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SynoTec;
using SynoTec.View;
using SynoTec.Util;

namespace Peldevex
{
    /// <summary>
    /// かいすけ設定メニュー
    /// </summary>
    public partial class CfgMenu : Form
    {
        /// <summary>
        /// Page controls to dispose with the form; after CfgMenu_Disposed it holds only those whose
        /// Dispose threw.
        /// </summary>
        List<IDisposable> disposables = new List<IDisposable>();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CfgMenu()
            : base()
        {
            // コンポーネント初期化
            InitializeComponent();
            PeldevexForm.InitPeldevexForm(this);
            // ツリーノード初期化
            InitializeTreeNode();

            // 各種イベント設定
            Disposed += new EventHandler(CfgMenu_Disposed);
        }

        /// <summary>
        /// (コンストラクタ用) ツリーノードを初期化
        /// </summary>
        private void InitializeTreeNode()
        {
            // ツリーノード
            ExtendedTreeNode t1 = new ExtendedTreeNode("全般", new CfgView());
            ExtendedTreeNode t1_1 = new ExtendedTreeNode("支援サービス", new CfgViewService());
            ExtendedTreeNode t1_2 = new ExtendedTreeNode("フォント", new CfgViewFont());
            ExtendedTreeNode t1_3 = new ExtendedTreeNode("名前形式", new CfgViewName());
            ExtendedTreeNode t1_4 = new ExtendedTreeNode("印刷形式", new CfgViewPrint());
            ExtendedTreeNode t1_5 = new ExtendedTreeNode("印刷項目", new CfgViewItem());
            ExtendedTreeNode t1_6 = new ExtendedTreeNode("実験的実装", new CfgViewExtra());
            // Group nodes are plain TreeNode objects without a page; categoryTreeView_AfterSelect
            // shows their first child's page instead.
            TreeNode t1g = new TreeNode("表示", new TreeNode[] { 
                t1,
                t1_1, 
                t1_2, 
                t1_3, 
                t1_4, 
                t1_5,
                t1_6
            });
            ExtendedTreeNode t2 = new ExtendedTreeNode("全般", new CfgOther());
            ExtendedTreeNode t2_1 = new ExtendedTreeNode("履歴", new CfgOtherLog());
            ExtendedTreeNode t2_2 = new ExtendedTreeNode("セキュリティ", new CfgOtherSecurity());
            ExtendedTreeNode t2_3 = new ExtendedTreeNode("システム連携", new CfgOtherLink());
            ExtendedTreeNode t2_4 = new ExtendedTreeNode("情報", new CfgOtherInfo());

            TreeNode t2g = new TreeNode("環境", new TreeNode[] { 
                t2, 
                t2_1,
                t2_2,
                t2_3,
                t2_4
            });

            // このフォームが破棄されるときに、Disposeする
            disposables.Add(t1.Control);
            disposables.Add(t1_1.Control);
            disposables.Add(t1_2.Control);
            disposables.Add(t1_3.Control);
            disposables.Add(t1_4.Control);
            disposables.Add(t1_5.Control);
            disposables.Add(t1_6.Control);
            disposables.Add(t2.Control);
            disposables.Add(t2_1.Control);
            disposables.Add(t2_2.Control);
            disposables.Add(t2_3.Control);
            disposables.Add(t2_4.Control);
            // ツリービューにノードを追加
            categoryTreeView.Nodes.AddRange(new TreeNode[] { t1g, t2g });
        }

        /// <summary>
        /// Walks the subtree depth-first and calls Save on each page control, so every page is
        /// asked to save, not only the one on screen.
        /// </summary>
        private void SaveRecursive(TreeNode treeNode)
        {
            var exNode = treeNode as ExtendedTreeNode;
            if (exNode != null) { exNode.Control.Save(); }
            foreach (TreeNode c in treeNode.Nodes)
            {
                this.SaveRecursive(c);
            }
            return;
        }

        #region イベントハンドラ

        /// <summary>
        /// 「OK」ボタンをクリックしたとき
        /// </summary>
        private void acceptButton_Click(object sender, EventArgs e)
        {
            // CfgOther.Save, for one, writes into PeldevexUtil.peldevex_config2, so the pages save
            // before the configuration is persisted by the next two calls.
            foreach (TreeNode tn in categoryTreeView.Nodes)
            {
                this.SaveRecursive(tn);
            }
            PeldevexUtil.SavePeldevexConfig();
            SkdBuilder.SaveSettings();
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// このフォームが破棄されるとき
        /// </summary>
        private void CfgMenu_Disposed(object sender, EventArgs e)
        {
            // Each control gets its Dispose call even when an earlier one throws; the failures are
            // gathered and thrown together as one AggregateException after all have been tried.
            var exceptions = new List<Exception>();
            var rest = new List<IDisposable>();
            foreach (IDisposable disp in disposables)
            {
                try
                {
                    disp.Dispose();
                }
                catch (Exception ex)
                {
                    exceptions.Add(ex);
                    rest.Add(disp);
                }
            }
            this.disposables = rest;
            if (exceptions.Count > 0)
            { throw new AggregateException(exceptions.ToArray()); }
        }

        /// <summary>
        /// ツリービューで選択項目が変化したとき
        /// </summary>
        private void categoryTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            var exNode = e.Node as ExtendedTreeNode;
            if (exNode == null) 
            { 
                // A group node is expanded and its first child's page is shown; if that child is
                // not an ExtendedTreeNode, exNode is null and the panel is left empty.
                e.Node.Expand();
                //展開ノードはエクステンドではなく普通のノードなので、
                //エクステンドノードの一つ下の階層を要求する
                exNode = e.Node.FirstNode as ExtendedTreeNode;
            }
            SetControlPanel(exNode);
        }

        /// <summary>
        /// すべて展開のチェックが変化したとき
        /// </summary>
        private void expandAll_CheckedChanged(object sender, EventArgs e)
        {
            if (expandAll.Checked)
            {
                // ツリービューを開く
                categoryTreeView.ExpandAll();
            }
            else
            {// ツリービューを閉じる
                // Collapsing hides the selected node, so it is re-selected, its parent group
                // expanded to keep it visible (or the node itself when it is a group), and its
                // page shown again; a group node gives null and an empty panel.
                TreeNode selected = categoryTreeView.SelectedNode;
                categoryTreeView.CollapseAll();
                if(selected != null){
                    categoryTreeView.SelectedNode = selected;
                    if (selected.Parent != null)
                    {
                        selected.Parent.Expand();
                    }
                    else
                    {
                        selected.Expand();
                    }
                    SetControlPanel(selected as ExtendedTreeNode);
                }
            }
        }

        #endregion

        /// <summary>
        /// コントロールパネルを設定
        /// </summary>
        public void SetControlPanel(string name)
        {
            // Matches by node text and takes the first hit in depth-first order, so "全般" finds the
            // page under "表示", never the one under "環境"; when nothing matches the view is left
            // unchanged.
            var candidate = SearchNodeRecursive(categoryTreeView.Nodes, name);
            if (candidate != null)
            {
                categoryTreeView.SelectedNode = candidate;
                if (candidate.Parent != null)
                {
                    candidate.Parent.Expand();
                }
                else
                {
                    candidate.Expand();
                }
                SetControlPanel(candidate as ExtendedTreeNode);
            }
        }

        /// <summary>
        /// コントロールパネルを設定
        /// </summary>
        private void SetControlPanel(ExtendedTreeNode selected)
        {
            // Controls.Clear removes the previous page without disposing it, so the same control
            // can be shown again later; disposal is left to the disposables list.
            this.userControlPanel.Controls.Clear();
            if (selected != null)
            {
                this.userControlPanel.Controls.Add(selected.Control);
                selected.Control.Dock = DockStyle.Fill;
            }
        }

        /// <summary>
        /// Pre-order search: each node is checked before its children, the first match wins, and
        /// null comes back when no node has that text.
        /// </summary>
        private TreeNode SearchNodeRecursive(TreeNodeCollection tns, string str)
        {
            foreach (TreeNode t in tns)
            {
                if (t.Text == str) { return t; }

                if (t.Nodes != null)
                {
                    var res = SearchNodeRecursive(t.Nodes, str);
                    if (res != null) { return res; }
                }
            }
            return null;
        }
    }
}          
