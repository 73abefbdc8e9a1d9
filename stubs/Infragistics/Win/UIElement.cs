// Stand-in for the Infragistics UI element tree and draw filters (Infragistics.Win.UIElement,
// IUIElementDrawFilter): the stand-in grid builds one element per cell and lets a draw filter
// paint over it.
using System;
using System.Drawing;

namespace Infragistics.Win
{
    [Flags]
    public enum DrawPhase
    {
        None = 0,
        BeforeDrawElement = 1,
        BeforeDrawBackColor = 2,
        BeforeDrawForeground = 4,
        AfterDrawChildElements = 8,
        AfterDrawElement = 16,
    }

    public class UIElement
    {
        public UIElement(UIElement parent, Rectangle rect) { Parent = parent; Rect = rect; }
        public UIElement Parent { get; }
        public Rectangle Rect { get; }
        /// <summary>
        /// The rectangle is always one pixel in from each side here, whereas the library's element
        /// uses its actual border widths.
        /// </summary>
        public Rectangle RectInsideBorders => Rectangle.Inflate(Rect, -1, -1);

        public UIElement GetAncestor(Type type)
        {
            for (UIElement e = Parent; e != null; e = e.Parent)
            {
                if (type.IsInstanceOfType(e)) return e;
            }
            return null;
        }
    }

    public class EditorWithTextUIElement : UIElement
    {
        public EditorWithTextUIElement(UIElement parent, Rectangle rect) : base(parent, rect) { }
    }

    public struct UIElementDrawParams
    {
        public UIElementDrawParams(UIElement element, Graphics graphics) { Element = element; Graphics = graphics; }
        public UIElement Element { get; }
        public Graphics Graphics { get; }
    }

    public interface IUIElementDrawFilter
    {
        DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams);
        bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams);
    }
}
