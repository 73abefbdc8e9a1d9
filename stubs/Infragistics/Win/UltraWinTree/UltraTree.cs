// Stand-in for Infragistics.Win.UltraWinTree (UltraTree, UltraTreeNode and their events): a
// WinForms TreeView whose nodes carry a key, and whose select/expand/collapse events carry the
// Infragistics argument types.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
    public class UltraTreeNode : TreeNode
    {
        public UltraTreeNode() { }
        public UltraTreeNode(string key) { Name = key; }
        public UltraTreeNode(string key, string text) : base(text) { Name = key; }

        public string Key { get => Name; set => Name = value; }
        public new UltraTreeNode Parent => base.Parent as UltraTreeNode;
        public UltraTree Control => TreeView as UltraTree;
        public bool Expanded { get => IsExpanded; set { if (value) Expand(); else Collapse(); } }
        /// <summary>
        /// Visible and Enabled are only stored: a hidden node is still drawn and a disabled node
        /// can still be selected, unlike Infragistics, which hides or disables the node.
        /// </summary>
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;

        public bool Selected
        {
            get => TreeView != null && TreeView.SelectedNode == this;
            set { if (TreeView != null) TreeView.SelectedNode = value ? this : (TreeView.SelectedNode == this ? null : TreeView.SelectedNode); }
        }
    }

    public class SelectedNodesCollection : List<UltraTreeNode>
    {
        public SelectedNodesCollection() { }
        public SelectedNodesCollection(IEnumerable<UltraTreeNode> nodes) : base(nodes) { }
    }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(UltraTreeNode node) { TreeNode = node; }
        public UltraTreeNode TreeNode { get; }
    }

    public class CancelableNodeEventArgs : CancelEventArgs
    {
        public CancelableNodeEventArgs(UltraTreeNode node) { TreeNode = node; }
        public UltraTreeNode TreeNode { get; }
    }

    public class SelectEventArgs : EventArgs
    {
        public SelectEventArgs(SelectedNodesCollection newSelections) { NewSelections = newSelections; }
        public SelectedNodesCollection NewSelections { get; }
    }

    public class BeforeSelectEventArgs : CancelEventArgs
    {
        public BeforeSelectEventArgs(SelectedNodesCollection newSelections) { NewSelections = newSelections; }
        public SelectedNodesCollection NewSelections { get; }
    }

    public delegate void AfterNodeChangedEventHandler(object sender, NodeEventArgs e);
    public delegate void BeforeNodeChangedEventHandler(object sender, CancelableNodeEventArgs e);
    public delegate void AfterNodeSelectEventHandler(object sender, SelectEventArgs e);
    public delegate void BeforeNodeSelectEventHandler(object sender, BeforeSelectEventArgs e);

    public class UltraTree : TreeView, ISupportInitialize
    {
        public new event AfterNodeChangedEventHandler AfterCollapse;
        public new event AfterNodeChangedEventHandler AfterExpand;
        public new event BeforeNodeChangedEventHandler BeforeExpand;
        public new event BeforeNodeChangedEventHandler BeforeCollapse;
        public new event AfterNodeSelectEventHandler AfterSelect;
        public new event BeforeNodeSelectEventHandler BeforeSelect;

        public UltraTree() { HideSelection = false; }

        public new UltraTreeNode SelectedNode { get => base.SelectedNode as UltraTreeNode; set => base.SelectedNode = value; }
        /// <summary>
        /// The active node is the selected node here, while Infragistics keeps the active node
        /// separate from the selection.
        /// </summary>
        public UltraTreeNode ActiveNode { get => SelectedNode; set => SelectedNode = value; }

        public SelectedNodesCollection SelectedNodes
        {
            // The collection holds at most the one selected node, since this stub has single
            // selection only, where Infragistics allows several selected nodes.
            get { var c = new SelectedNodesCollection(); if (SelectedNode != null) c.Add(SelectedNode); return c; }
        }

        /// <summary>The node with the given key anywhere in the tree, or null.</summary>
        public UltraTreeNode GetNodeByKey(string key)
        {
            TreeNode[] found = Nodes.Find(key, true);
            return found.Length > 0 ? found[0] as UltraTreeNode : null;
        }

        public UltraTreeNode GetNodeFromPoint(System.Drawing.Point point) => GetNodeAt(point) as UltraTreeNode;

        public void BeginInit() { }
        public void EndInit() { }

        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            base.OnBeforeSelect(e);
            var args = new BeforeSelectEventArgs(new SelectedNodesCollection(e.Node is UltraTreeNode n ? new[] { n } : new UltraTreeNode[0]));
            BeforeSelect?.Invoke(this, args);
            e.Cancel = args.Cancel;
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            AfterSelect?.Invoke(this, new SelectEventArgs(SelectedNodes));
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            base.OnBeforeExpand(e);
            var args = new CancelableNodeEventArgs(e.Node as UltraTreeNode);
            BeforeExpand?.Invoke(this, args);
            e.Cancel = args.Cancel;
        }

        protected override void OnBeforeCollapse(TreeViewCancelEventArgs e)
        {
            base.OnBeforeCollapse(e);
            var args = new CancelableNodeEventArgs(e.Node as UltraTreeNode);
            BeforeCollapse?.Invoke(this, args);
            e.Cancel = args.Cancel;
        }

        protected override void OnAfterExpand(TreeViewEventArgs e)
        {
            base.OnAfterExpand(e);
            AfterExpand?.Invoke(this, new NodeEventArgs(e.Node as UltraTreeNode));
        }

        protected override void OnAfterCollapse(TreeViewEventArgs e)
        {
            base.OnAfterCollapse(e);
            AfterCollapse?.Invoke(this, new NodeEventArgs(e.Node as UltraTreeNode));
        }
    }
}
