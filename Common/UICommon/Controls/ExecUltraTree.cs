using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Treenodes;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls
{
    /// <summary>
    /// The program's tree: tells a right click on a node (selecting it first) from one on empty
    /// space, and shows the images its nodes set.
    /// </summary>
    public class ExecUltraTree : UltraTree
    {
        public delegate void MouseOnNodeEventHandler(object sender, MouseEventArgs e, TreeNodeBase node);

        public event MouseOnNodeEventHandler RightMouseUpOnNode;
        public event MouseEventHandler RightMouseUpOnNonNode;

        public ExecUltraTree()
        {
            ImageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16) };
        }

        public new TreeNodeBase SelectedNode
        {
            get { return base.SelectedNode as TreeNodeBase; }
            set { base.SelectedNode = value; }
        }

        /// <summary>Shows the node's image (a blank one when it has none).</summary>
        internal void ApplyImage(TreeNodeBase node)
        {
            if (node.NodeImage == null) { node.ImageKey = node.SelectedImageKey = ""; return; }
            string key = node.NodeImage.GetHashCode().ToString();
            if (!ImageList.Images.ContainsKey(key)) ImageList.Images.Add(key, node.NodeImage);
            node.ImageKey = node.SelectedImageKey = key;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Right) return;
            TreeNodeBase node = GetNodeAt(e.Location) as TreeNodeBase;
            if (node != null)
            {
                SelectedNode = node;
                RightMouseUpOnNode?.Invoke(this, e, node);
            }
            else
            {
                RightMouseUpOnNonNode?.Invoke(this, e);
            }
        }
    }
}
