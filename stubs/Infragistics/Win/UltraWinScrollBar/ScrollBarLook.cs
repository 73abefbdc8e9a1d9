// Stand-in for Infragistics.Win.UltraWinScrollBar.ScrollBarLook: the scroll bar colours a grid
// layout holds.
namespace Infragistics.Win.UltraWinScrollBar
{
    public class ScrollBarLook
    {
        public Appearance TrackAppearance { get; set; }
    }
}
