// Stand-in for the Infragistics WPF carousel's view settings.
namespace Infragistics.Windows.Controls
{
    /// <summary>
    /// How many items a carousel page shows, and whether the selected item is scrolled into view
    /// when the carousel is first shown.
    /// </summary>
    public class CarouselViewSettings
    {
        public int ItemsPerPage { get; set; } = 5;

        public bool ShouldScrollItemsIntoInitialPosition { get; set; } = true;
    }
}
