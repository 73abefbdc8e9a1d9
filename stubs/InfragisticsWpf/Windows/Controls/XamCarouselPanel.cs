// Stand-in for the Infragistics WPF carousel panel (XamCarouselPanel).
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Infragistics.Windows.Controls
{
    /// <summary>
    /// Shows ItemsPerPage of its children side by side, starting at the child whose index is the
    /// vertical offset; the others are not shown. The middle slot is drawn full size, slots
    /// further out smaller.
    /// </summary>
    public class XamCarouselPanel : Panel, IScrollInfo
    {
        private double _offset;
        private Size _viewport;

        private int ItemsPerPage
        {
            get
            {
                XamCarouselListBox owner = ItemsControl.GetItemsOwner(this) as XamCarouselListBox;
                return owner != null ? Math.Max(1, owner.ViewSettings.ItemsPerPage) : 5;
            }
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            XamCarouselListBox owner = ItemsControl.GetItemsOwner(this) as XamCarouselListBox;
            if (owner != null)
            {
                owner.ScrollInfo = this;
            }
            double width = double.IsInfinity(availableSize.Width) ? 800 : availableSize.Width;
            double height = double.IsInfinity(availableSize.Height) ? 400 : availableSize.Height;
            _viewport = new Size(width, height);
            Size slot = new Size(width / ItemsPerPage, height);
            foreach (UIElement child in InternalChildren)
            {
                child.Measure(slot);
            }
            ScrollOwner?.InvalidateScrollInfo();
            return _viewport;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            int perPage = ItemsPerPage;
            double slotWidth = finalSize.Width / perPage;
            int first = (int)_offset;
            for (int i = 0; i < InternalChildren.Count; i++)
            {
                UIElement child = InternalChildren[i];
                int slot = i - first;
                if (slot < 0 || slot >= perPage)
                {
                    child.Arrange(new Rect(0, 0, 0, 0));
                    continue;
                }
                // Each step away from the middle slot shrinks the card by a fifth.
                double scale = 1.0 - 0.2 * Math.Abs(slot - (perPage - 1) / 2.0);
                child.RenderTransformOrigin = new Point(0.5, 0.5);
                child.RenderTransform = new ScaleTransform(scale, scale);
                // Children sit in one straight row of equal slots in this stub, while the
                // library's carousel panel places its items along the path that its view settings
                // give.
                child.Arrange(new Rect(slot * slotWidth, 0, slotWidth, finalSize.Height));
            }
            return finalSize;
        }

        #region IScrollInfo

        public bool CanVerticallyScroll { get; set; }

        public bool CanHorizontallyScroll { get; set; }

        public double ExtentWidth => InternalChildren.Count;

        public double ExtentHeight => InternalChildren.Count;

        public double ViewportWidth => _viewport.Width;

        public double ViewportHeight => _viewport.Height;

        public double HorizontalOffset => _offset;

        public double VerticalOffset => _offset;

        public ScrollViewer ScrollOwner { get; set; }

        /// <summary>Makes the child at index <paramref name="offset"/> the first shown; a page never starts past the last full page.</summary>
        public void SetVerticalOffset(double offset)
        {
            _offset = Math.Max(0, Math.Min(offset, InternalChildren.Count - ItemsPerPage));
            InvalidateArrange();
            ScrollOwner?.InvalidateScrollInfo();
        }

        public void SetHorizontalOffset(double offset) => SetVerticalOffset(offset);

        public void LineUp() => SetVerticalOffset(_offset - 1);

        public void LineDown() => SetVerticalOffset(_offset + 1);

        public void LineLeft() => LineUp();

        public void LineRight() => LineDown();

        public void PageUp() => SetVerticalOffset(_offset - ItemsPerPage);

        public void PageDown() => SetVerticalOffset(_offset + ItemsPerPage);

        public void PageLeft() => PageUp();

        public void PageRight() => PageDown();

        public void MouseWheelUp() => LineUp();

        public void MouseWheelDown() => LineDown();

        public void MouseWheelLeft() => LineUp();

        public void MouseWheelRight() => LineDown();

        public Rect MakeVisible(Visual visual, Rect rectangle)
        {
            int index = InternalChildren.IndexOf(visual as UIElement);
            if (index >= 0 && (index < _offset || index >= _offset + ItemsPerPage))
            {
                SetVerticalOffset(index - ItemsPerPage / 2);
            }
            return rectangle;
        }

        #endregion
    }
}
