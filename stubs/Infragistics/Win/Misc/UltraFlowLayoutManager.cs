// Stand-in for Infragistics.Win.Misc.UltraFlowLayoutManager: lays out the controls of its
// container one below the other (left to right while they fit), with the given gaps.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public class UltraFlowLayoutManager : Component, ISupportInitialize
    {
        private Control _container;
        private int _suspend;

        public UltraFlowLayoutManager() { }
        public UltraFlowLayoutManager(IContainer container) { container?.Add(this); }

        public int HorizontalGap { get; set; } = 5;
        public int VerticalGap { get; set; } = 5;
        public Orientation Orientation { get; set; } = Orientation.Horizontal;
        public bool WrapItems { get; set; } = true;
        public Infragistics.Win.Layout.DefaultableFlowLayoutAlignment HorizontalAlignment { get; set; }
        public Infragistics.Win.Layout.DefaultableFlowLayoutAlignment VerticalAlignment { get; set; }

        public Control ContainerControl
        {
            get => _container;
            set
            {
                if (_container != null) { _container.Layout -= OnContainerLayout; }
                _container = value;
                if (_container != null) { _container.Layout += OnContainerLayout; }
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
        public void SuspendLayout() { _suspend++; }
        public void ResumeLayout() { if (_suspend > 0) _suspend--; }

        private void OnContainerLayout(object sender, LayoutEventArgs e) => PerformLayout();

        /// <summary>
        /// HorizontalAlignment and VerticalAlignment are not read here, so items always start at
        /// the near edge, whereas the library's manager aligns them as set.
        /// </summary>
        public void PerformLayout()
        {
            if (_container == null || _suspend > 0) return;
            int x = HorizontalGap, y = VerticalGap, rowHeight = 0;
            int width = _container.ClientSize.Width;
            foreach (Control c in _container.Controls)
            {
                if (!c.Visible) continue;
                if (Orientation == Orientation.Vertical || (WrapItems && x > HorizontalGap && x + c.Width > width))
                {
                    if (x > HorizontalGap) { y += rowHeight + VerticalGap; x = HorizontalGap; rowHeight = 0; }
                }
                c.Location = new System.Drawing.Point(x, y);
                rowHeight = System.Math.Max(rowHeight, c.Height);
                if (Orientation == Orientation.Vertical) { y += c.Height + VerticalGap; rowHeight = 0; }
                else x += c.Width + HorizontalGap;
            }
        }
    }
}

namespace Infragistics.Win.Layout
{
    public enum DefaultableFlowLayoutAlignment { Default, Near, Center, Far }
    public enum GridBagLayoutAllowSpanSizing { Default, None, AllowAll, AllowSpanSizingOnly }
    public enum GridBagLayoutAllowMoving { Default, None, AllowAll }
    public enum LabelPosition { Default, None, Top, Left, Right, Bottom, LabelOnly }
}
