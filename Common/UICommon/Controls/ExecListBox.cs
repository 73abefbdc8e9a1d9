using System.Drawing;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls
{
    /// <summary>A list whose entries show an image of its ImageList before their text.</summary>
    public class ExecListBox : ListBox
    {
        public ExecListBox()
        {
            ImageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16) };
            // Fixed-height owner drawing routes every item through OnDrawItem.
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        public ImageList ImageList { get; set; }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            // Index can be -1, e.g. when an empty box paints its focus. Then only the background
            // and focus rectangle are drawn.
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                object item = Items[e.Index];
                ExecListBoxItem execItem = item as ExecListBoxItem;
                int x = e.Bounds.X + 2;
                if (execItem != null && execItem.ImageIndex >= 0 && ImageList != null && execItem.ImageIndex < ImageList.Images.Count)
                {
                    e.Graphics.DrawImage(ImageList.Images[execItem.ImageIndex], x, e.Bounds.Y + (e.Bounds.Height - ImageList.ImageSize.Height) / 2);
                }
                // The text starts after the image slot even when an item has no image, so all
                // texts stay aligned.
                x += ImageList == null ? 0 : ImageList.ImageSize.Width + 2;
                TextRenderer.DrawText(e.Graphics, item.ToString(), e.Font, new Rectangle(x, e.Bounds.Y, e.Bounds.Right - x, e.Bounds.Height), e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            }
            e.DrawFocusRectangle();
        }
    }

    /// <summary>An entry of an ExecListBox: a value and the index of its image (-1: none).</summary>
    public class ExecListBoxItem
    {
        /// <summary>
        /// -1 means no image. An index beyond the ImageList is drawn without an image too.
        /// </summary>
        public ExecListBoxItem(object value) : this(value, -1) { }

        public ExecListBoxItem(object value, int imageIndex)
        {
            Value = value;
            ImageIndex = imageIndex;
        }

        public object Value { get; set; }

        public int ImageIndex { get; set; }

        public override string ToString()
        {
            return Value == null ? "" : Value.ToString();
        }
    }
}
