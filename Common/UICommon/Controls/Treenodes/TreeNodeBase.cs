using System.Drawing;
using Infragistics.Win.UltraWinTree;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Treenodes
{
    /// <summary>
    /// Base of the program's tree nodes: a keyed node with a base text (the text without added
    /// counts) and an image that a node may set itself.
    /// </summary>
    public class TreeNodeBase : UltraTreeNode
    {
        private string _baseText = "";

        public TreeNodeBase() { }
        public TreeNodeBase(string key) : base(key) { }
        public TreeNodeBase(string key, string text) : base(key, text) { _baseText = text ?? ""; }

        /// <summary>The node's own text, without what is shown after it.</summary>
        public virtual string BaseText
        {
            get { return _baseText; }
            set { _baseText = value ?? ""; Text = _baseText; }
        }

        /// <summary>When true, the node's image is only set through SetImage.</summary>
        public bool UseCustomImageSetter { get; set; }

        public Image NodeImage { get; private set; }

        /// <summary>Makes the node the selected one of its tree.</summary>
        public virtual void activate()
        {
            Selected = true;
        }

        public void SetImage(Image image)
        {
            NodeImage = image;
            ExecUltraTree tree = TreeView as ExecUltraTree;
            if (tree != null) tree.ApplyImage(this);
        }
    }
}
